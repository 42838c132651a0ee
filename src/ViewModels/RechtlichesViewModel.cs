/*
 * Builds three HTML pages for the legal texts (Datenschutz, AGB, Impressum) shown in web views.
 * Each BB-code text from the legal service is converted to HTML and wrapped in a shared head with
 * embedded styles and a padded body.
 */
using VKalkulator.ImpressumFiles;
using VKalkulator.Models;
using VKalkulator.WeitereApps;
using Xamarin.Forms;

namespace VKalkulator.ViewModels
{
    public class RechtlichesViewModel
    {
        public RechtlichesModel Model { get; private set; }

        public RechtlichesViewModel()
        {
            // The style block joins the configured text style and the custom font's CSS, so all
            // three pages render with the same fonts.
            var style = "<style>";
            style += TalvoraHelper.GetService<IEmbeddedResourceHandler>(true).LoadFrageStyleFromConfig();
            style += TalvoraHelper.GetService<IFontHandler>(true).GetHtmlStyleForCustomFont();
            style += "</style>";

            // The style string already carries its own style tags.
            var htmlStart = "<html><head>" + style + "</head><body style=\"background-color: #F8F7F4;\" >";
            htmlStart += "<div style=\"padding: 15px;\">";
            Model = new RechtlichesModel();

            string bbCodeString = TalvoraHelper.GetService<ILegalAccess>(true).GetDatenschutz().Text;
            // Each page closes the div and body opened in htmlStart; the same header string is
            // reused for all three.
            Model.DatenschutzHtml = new HtmlWebViewSource() { Html = htmlStart + TalvoraHelper.GetService<IBbCodeConverter>(true).ToHtml(bbCodeString, "", "", false) + "</div></body></html>" };

            bbCodeString = TalvoraHelper.GetService<ILegalAccess>(true).GetAgb().Text;
            Model.AgbHtml = new HtmlWebViewSource() { Html = htmlStart + TalvoraHelper.GetService<IBbCodeConverter>(true).ToHtml(bbCodeString, "", "", false) + "</div></body></html>" };

            bbCodeString = TalvoraHelper.GetService<ILegalAccess>(true).GetImpressum().Text;
            Model.ImpressumHtml = new HtmlWebViewSource() { Html = htmlStart + TalvoraHelper.GetService<IBbCodeConverter>(true).ToHtml(bbCodeString, "", "", false) + "</div></body></html>" };
        }
    }
}
