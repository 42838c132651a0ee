/*
 * Selects the base folder that FileHandler.GetPath resolves for the mode-based file methods.
 */
namespace VKalkulator.WeitereApps
{
    public enum DirectoryMode{
        Documents,
        ExpansionFiles,
        OldScoreDBLocation
    }
}
