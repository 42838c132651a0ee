/*
 * A StackLayout subclass that holds a start and an end color as plain properties.
 */
using Xamarin.Forms;

namespace VKalkulator
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
