/*
 * Holds three HTML sources for display in a WebView, each null until it is assigned. No setter
 * assigns its field directly: each passes the new value and the backing field by reference to the
 * inherited RaisePropertyChanged.
 */
using Xamarin.Forms;

namespace VKalkulator.Models
{
    public class RechtlichesModel : DtoBase
    {
        private HtmlWebViewSource impressumHtml;
        private HtmlWebViewSource agbHtml;
        private HtmlWebViewSource datenschutzHtml;

        public HtmlWebViewSource ImpressumHtml
        {
            get => impressumHtml;
            set => RaisePropertyChanged(value, ref impressumHtml);
        }
        public HtmlWebViewSource AgbHtml
        {
            get => agbHtml;
            set => RaisePropertyChanged(value, ref agbHtml);
        }
        public HtmlWebViewSource DatenschutzHtml
        {
            get => datenschutzHtml;
            set => RaisePropertyChanged(value, ref datenschutzHtml);
        }
    }
}
