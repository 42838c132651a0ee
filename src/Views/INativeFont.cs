/*
 * Internal contract that maps a given font size to a native size.
 */
namespace VKalkulator.Views
{
    internal interface INativeFont
    {
        float GetNativeSize(float size);
    }
}
