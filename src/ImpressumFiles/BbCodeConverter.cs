using System;
using System.Collections.Generic;
using VKalkulator.WeitereApps;

namespace VKalkulator.ImpressumFiles
{
    /// <summary>
    /// converts bb codes to html stlye text
    /// </summary>
    public class BbCodeConverter : IBbCodeConverter
    {
        /// <summary>
        /// translates bb code into html code
        /// </summary>
        /// <param name="bbCode">bb code</param>
        /// <param name="frageId">question id, may be empty</param>
        /// <param name="parentObjId">id of the parent element (question or answer) for deferred loading</param>
        /// <returns>html equalent</returns>
        public string ToHtml(string bbCode, string frageId, string parentObjId, bool isSingleLine = false)
        {
            // Only the HTML is returned; the collected input codes are dropped.
            var translationResult = ToHtmlWithEmptyAnswerSet(bbCode, frageId, parentObjId, isSingleLine);
            return translationResult.Item1;
        }

        /// <summary>
        /// translates bb code into html code
        /// </summary>
        /// <param name="bbCode">bb code</param>
        /// <param name="frageId">question id, may be empty</param>
        /// <param name="parentObjId">id of the parent element (question or answer) for deferred loading</param>
        /// <returns>item 1: html equalent, item 2: input codes to identifiy inputs</returns>
        public Tuple<string, List<object>> ToHtmlWithEmptyAnswerSet(string bbCode, string frageId, string parentObjId, bool isSingleLine = false)
        {
            var inputResults = new List<object>();

            // The language section is cut out first, so language tags never reach the tag
            // replacement below.
            bbCode = TalvoraHelper.GetService<ILanguageHandler>().TranslateFromBbCode(bbCode);

            // Removing "\r" first keeps a "\r\n" pair from leaving a stray "\r" next to the
            // "<br/>".
            bbCode = bbCode.Replace("\r", "");
            bbCode = bbCode.Replace("\n", "<br/>");

            bbCode = bbCode.Replace("[b]", "<b>").Replace("[/b]", "</b>");
            bbCode = bbCode.Replace("[i]", "<i>").Replace("[/i]", "</i>");
            bbCode = bbCode.Replace("[u]", "<u>").Replace("[/u]", "</u>");
            bbCode = bbCode.Replace("[sup]", "<sup>").Replace("[/sup]", "</sup>");
            bbCode = bbCode.Replace("[sub]", "<sub>").Replace("[/sub]", "</sub>");
            bbCode = bbCode.Replace("[ul]", "<ul>").Replace("[/ul]", "</ul>");
            bbCode = bbCode.Replace("[li]", "<li>").Replace("[/li]", "</li>");
            // Media tags become "#" markers, so "[img]a[/img]" turns into "#a#".
            bbCode = bbCode.Replace("[img]", "#").Replace("[/img]", "#");
            bbCode = bbCode.Replace("[vid]", "#").Replace("[/vid]", "#");
            bbCode = bbCode.Replace("[dat]", "#").Replace("[/dat]", "#");

            // handle [inp]...[/inp]
            var inpStart = bbCode.IndexOf("[inp]");
            if (inpStart > -1)
            {
                var inpEnd = bbCode.IndexOf("[/inp]", inpStart);
                // The loop stops at the first "[inp]" that has no closing tag after it; that tag
                // stays in the text.
                while (inpStart > -1 && inpEnd > 0)
                {
                    // Skips the 5 characters of "[inp]"; for "[inp]42[/inp]" at index 0 the input
                    // is "42".
                    var input = bbCode.Substring(inpStart + 5, inpEnd - (inpStart + 5));

                    // input may be empty --> should return the input element
                    inputResults.Add(new string[] { "", input });

                    // Inputs that pass IsInt get a number field and all others a text field; the
                    // expected answer goes into the accept attribute.
                    var type = "type='text'";
                    if (input.IsInt())
                    {
                        type = "type='number'";
                    }
                    var toInsert = $"<input class='TextInput' {type} value='' accept='{input}' />";

                    // Skips the 6 characters of "[/inp]". Searching again from the start
                    // afterwards is safe because each replaced tag is gone.
                    bbCode = bbCode.Substring(0, inpStart) + toInsert + bbCode.Substring(inpEnd + 6);

                    inpStart = bbCode.IndexOf("[inp]");
                    if (inpStart > -1)
                    {
                        inpEnd = bbCode.IndexOf("[/inp]", inpStart);
                    }
                }
            }

            return new Tuple<string, List<object>>(bbCode, inputResults);
        }
    }
}
