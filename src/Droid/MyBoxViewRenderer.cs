/*
 * Android renderer for MyBoxView, attached by the assembly attribute. On each draw it paints a
 * fixed rectangle in the element's BoxColor, then runs the standard BoxRenderer drawing.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using VKalkulator;
using VKalkulator.Droid;
using Android.Graphics;
using VKalkulator.Views;

[assembly: ExportRenderer(typeof(MyBoxView), typeof(MyBoxViewRenderer))]
namespace VKalkulator.Droid
{
    public class MyBoxViewRenderer: BoxRenderer
    {
        /// <summary>
        /// Kept in a field and reused, so no Paint is allocated on each draw.
        /// </summary>
        Paint paint = new Paint();

        public MyBoxViewRenderer(Context context): base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            // The cast depends on the export attribute pairing this renderer with MyBoxView.
            paint.Color = ((MyBoxView)this.Element).BoxColor.ToAndroid();
            // The rectangle is fixed at 100 by 100 pixels from the top left, whatever the view's
            // size.
            canvas.DrawRect(new Android.Graphics.Rect(0, 0, 100, 100), paint);
            base.OnDraw(canvas);
        }
    }
}
