using System;
using VKalkulator.WeitereApps;
using Xamarin.Forms;

namespace VKalkulator.ImpressumFiles
{
    /// <summary>
    /// provides recource for custom fonts
    /// </summary>
    public class FontHandler : IFontHandler
    {
        /// <summary>
        /// generates the html style for the choosen font
        /// </summary>
        /// <returns>style rules</returns>
        public string GetHtmlStyleForCustomFont()
        {
            // The font file is embedded as base64 so the HTML needs no file access; a missing font
            // stream gives null bytes and makes Convert throw.
            var sFontBase64 = Convert.ToBase64String(TalvoraHelper.GetService<IEmbeddedResourceHandler>().LoadFontFileFromConfig().ToByteArray());
            // The family name TalvoraFont must match in both rules, or the body falls back to the
            // default font.
            return "@font-face {font-family: TalvoraFont;src: url(data:font/ttf;base64," + sFontBase64 + ") format('truetype');}body{font-family: TalvoraFont;}";
        }
    }
}
