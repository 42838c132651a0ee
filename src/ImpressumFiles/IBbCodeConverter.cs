/*
 * Contract for turning a BB code string into HTML for a frageId and parentObjId, optionally as a
 * single line; one variant also returns a list of objects.
 */
using System;
namespace VKalkulator.ImpressumFiles
{
    public interface IBbCodeConverter
    {
        Tuple<string, System.Collections.Generic.List<object>> ToHtmlWithEmptyAnswerSet(string bbCode, string frageId, string parentObjId, bool isSingleLine = false);
        string ToHtml(string bbCode, string frageId, string parentObjId, bool isSingleLine = false);
    }
}
