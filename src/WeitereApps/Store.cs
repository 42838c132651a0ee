/*
 * App store or platform identifier; Unbekannt is the first member and therefore the default value
 * 0.
 */
namespace VKalkulator.WeitereApps
{
    public enum Store { 
        Unbekannt,
        GooglePlay,
        Amazon,
        AmazonUnderground,
        iTunes,
        Windows
    }
}
