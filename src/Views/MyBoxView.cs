using Xamarin.Forms;

namespace VKalkulator.Views
{
    /// <summary>
    /// A box that the platform fills in BoxColor.
    /// </summary>
    public class MyBoxView : BoxView
    {
        public Color BoxColor { get; set; }
    }
}
