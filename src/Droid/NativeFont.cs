/*
 * Dependency-service implementation that converts density-independent pixels to physical pixels
 * with the display metrics; at density 2, a size of 14 becomes 28.
 */
using Android.Util;
using Android.App;
using VKalkulator.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(NativeFont))]
namespace VKalkulator.Droid
{
    public class NativeFont : Views.INativeFont
    {
        public float GetNativeSize(float size)
        {
            DisplayMetrics metrics = Application.Context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, size, metrics);
        }
    }
}
