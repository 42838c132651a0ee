/*
 * Contract for translating a key, or a BB code string, into text.
 */
namespace VKalkulator.ImpressumFiles
{
    public interface ILanguageHandler
    {
        string Translate(string key);
        string TranslateFromBbCode(string bbCode);
    }
}
