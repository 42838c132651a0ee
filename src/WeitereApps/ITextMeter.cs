/*
 * Contract for measuring text at a given width and font size, and for truncating text to that
 * size.
 */
namespace VKalkulator.WeitereApps
{
    public interface ITextMeter
    {
        double MeasureTextSize(string text, double width, double fontSize);
        string TruncateTextToSize(string text, double width, double fontSize);
    }
}
