/*
 * Picks one language section out of a text holding sections such as [de]...[/de]; Translate simply
 * forwards its key here.
 */
using System;
using System.Globalization;

namespace VKalkulator.ImpressumFiles
{
    public class LanguageHandler : ILanguageHandler
    {
        public string Translate(string key)
        {
            return TranslateFromBbCode(key);
        }

        /// <summary>
        /// Tries the current tag, then [en], then [de]. A tag counts only when both markers occur
        /// and the first end marker is not before the first start marker. If none match, the input
        /// comes back unchanged.
        /// </summary>
        public string TranslateFromBbCode(string bbCode)
        {
            var tag = GetLanguageTag();
            var tagStart = $"[{tag}]";
            var tagEnd = $"[/{tag}]";

            if (!(bbCode.Contains(tagStart) && bbCode.Contains(tagEnd) && bbCode.IndexOf(tagEnd) >= bbCode.IndexOf(tagStart)))
            {
                tagStart = "[en]";
                tagEnd = "[/en]";

                if (!(bbCode.Contains(tagStart) && bbCode.Contains(tagEnd) && bbCode.IndexOf(tagEnd) >= bbCode.IndexOf(tagStart)))
                {
                    tagStart = "[de]";
                    tagEnd = "[/de]";

                    if (!(bbCode.Contains(tagStart) && bbCode.Contains(tagEnd) && bbCode.IndexOf(tagEnd) >= bbCode.IndexOf(tagStart)))
                    {
                        return bbCode;
                    }
                }
            }

            // Cuts after the first start marker, then up to the next end marker, e.g.
            // "x[de]Hallo[/de]" gives "Hallo".
            var chapterStart = bbCode.Substring(bbCode.IndexOf(tagStart) + tagStart.Length);
            var chapterEnd = chapterStart.Substring(0, chapterStart.IndexOf(tagEnd));

            return chapterEnd;
        }

        /// <summary>
        /// Yields "de"; the culture's name is read and then overwritten.
        /// </summary>
        private string GetLanguageTag()
        {
            var twoLetterISOLanguageName = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            twoLetterISOLanguageName = "de";

            return twoLetterISOLanguageName;
        }
    }
}
