/*
 * Contract that supplies an HTML style string for a custom font.
 */
namespace VKalkulator.ImpressumFiles
{
    public interface IFontHandler
    {
        string GetHtmlStyleForCustomFont();
    }
}
