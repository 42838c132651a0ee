/*
 * Image preset for page footers: fills the width, sits at the bottom, 50 units tall with a 10-unit
 * bottom margin.
 */
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// image used for the footer
    /// </summary>
    public class FooterImage : TalvoraImage
    {
        public FooterImage()
            : base()
        {
            this.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.VerticalOptions = LayoutOptions.End;
            this.HeightRequest = 50;
            this.Margin = new Thickness(0, 0, 0, 10);
        }
    }
}
