/*
 * Android renderer for XamarinCanvasView: it wraps the view in a native XamarinCanvas built with
 * the display density and repaints that control whenever the view raises RedrawCalled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using VKalkulator.Droid;
using VKalkulator.Views;

[assembly: ExportRenderer(typeof(XamarinCanvasView), typeof(VKalkulator.XamarinCanvasRenderer))]
namespace VKalkulator
{
    public class XamarinCanvasRenderer : ViewRenderer
    {
        public XamarinCanvasRenderer(Android.Content.Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
            // Element is null when the renderer is being detached, and then no native control is
            // made.
            if (Element == null) return;
            SetNativeControl(new XamarinCanvas(this.Resources.DisplayMetrics.Density, base.Context) { XamarinCanvasView = (XamarinCanvasView)Element });
            ((XamarinCanvasView)this.Element).RedrawCalled += Element_RedrawCalled;
        }
        void Element_RedrawCalled()
        {
            // Control stays null until SetNativeControl has run, and then nothing is repainted.
            Control?.Invalidate();
        }
    }
}
