/*
 * Paints a vertical two-colour gradient behind the children of a GradientColorStack on Android.
 * OnElementChanged copies the start and end colours from the new element into private properties.
 * DispatchDraw then fills the whole canvas with the gradient and lets the base class draw the
 * children on top.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using VKalkulator;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(GradientColorStack), typeof(VKalkulator.Droid.GradientColorStackRenderer))]
namespace VKalkulator.Droid
{
    public class GradientColorStackRenderer : Xamarin.Forms.Platform.Android.VisualElementRenderer<StackLayout>
    {
        private Xamarin.Forms.Color StartColor { get; set; }
        private Xamarin.Forms.Color EndColor { get; set; }


        public GradientColorStackRenderer(Context context) : base(context)
        {
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            // The gradient runs from y 0 at the top to the view's Height at the bottom. Mirror
            // tiling only matters for pixels outside that range.
            LinearGradient LG = new LinearGradient(0, 0, 0, Height, StartColor.ToAndroid(), EndColor.ToAndroid(), Shader.TileMode.Mirror);
            Paint paint = new Paint() { Dither = true, };

            paint.SetShader(LG);
            canvas.DrawPaint(paint);

            // Children are drawn after the gradient fill, so they appear above it.
            base.DispatchDraw(canvas);

        }

        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);
            // The colours are read only when a new element is attached. Later changes to the
            // element's colour properties do not reach this renderer.
            if (e.OldElement != null || this.Element == null){
                return;
            }

            try
            {
                var element = e.NewElement as GradientColorStack;
                StartColor = element.StartColor;
                EndColor = element.EndColor;
            }
            catch (System.Exception)
            {
                
            }
            

        }
    }
}
