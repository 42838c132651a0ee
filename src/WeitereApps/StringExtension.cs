/*
 * Tells whether a string parses as an Int32; null gives false.
 */
namespace VKalkulator.WeitereApps
{
    public static class StringExtension
    {
        public static bool IsInt(this string value)
        {
            return int.TryParse(value, out _);
        }
    }
}
