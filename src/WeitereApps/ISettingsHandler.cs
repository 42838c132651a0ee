/*
 * Contract for reading Settings and for getting or setting app properties by key, with a default
 * value and optional creation.
 */
namespace VKalkulator.WeitereApps
{
    public interface ISettingsHandler
    {
        Settings GetSettings();
        object GetAppPropertyValue(string key, object defaultValue = null, bool createIfNotExists = true);
        void SetAppPropertyValue(string key, object value);
    }
}
