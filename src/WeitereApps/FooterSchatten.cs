using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// image used for the footer
    /// </summary>
    public class FooterSchatten : TiledBackgroundImageView
    {
        public FooterSchatten()
            : base()
        {
            this.VerticalOptions = LayoutOptions.Start;
            this.HeightRequest = 16;
            // Stays hidden; the shadow comes from the images.
            this.IsVisible = false; // is done by images
            this.RepeatCountY = 1;
        }
    }
}
