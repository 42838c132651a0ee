/*
 * A BoxView that carries the settings for a tiled background image as bindable properties: the
 * image bytes, padding, a repeat count per axis and an overlap flag. The class only holds these
 * values and has no drawing or layout logic of its own.
 */
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    public class TiledBackgroundImageView : BoxView
    {
        /// <summary>
        /// Each CLR property wraps GetValue/SetValue on its static BindableProperty, so bindings,
        /// styles and XAML setters all share one store.
        /// </summary>
        public byte[] Image { get { return (byte[])GetValue(ImageProperty); } set { SetValue(ImageProperty, value); } }
        public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }
        public int RepeatCountX { get { return (int)GetValue(RepeatCountXProperty); } set { SetValue(RepeatCountXProperty, value); } }
        public int RepeatCountY { get { return (int)GetValue(RepeatCountYProperty); } set { SetValue(RepeatCountYProperty, value); } }
        public bool WithUeberlappung { get { return (bool)GetValue(WithUeberlappungProperty); } set { SetValue(WithUeberlappungProperty, value); } }

        /// <summary>
        /// The defaults are a null Image, a zero Thickness, repeat counts of 0 and a false overlap
        /// flag.
        /// </summary>
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(byte[]), typeof(TiledBackgroundImageView), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(TiledBackgroundImageView), new Thickness());
        /// <summary>
        /// No validation callback is given, so zero or negative repeat counts are stored as they
        /// are.
        /// </summary>
        public static readonly BindableProperty RepeatCountXProperty = BindableProperty.Create(nameof(RepeatCountX), typeof(int), typeof(TiledBackgroundImageView), 0);
        public static readonly BindableProperty RepeatCountYProperty = BindableProperty.Create(nameof(RepeatCountY), typeof(int), typeof(TiledBackgroundImageView), 0);
        public static readonly BindableProperty WithUeberlappungProperty = BindableProperty.Create(nameof(WithUeberlappung), typeof(bool), typeof(TiledBackgroundImageView), false);
    }
}
