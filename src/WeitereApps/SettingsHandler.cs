/*
 * Reads and writes Application.Current.Properties. GetSettings builds a Settings from the stored
 * DatatransferMobile flag, which is false when absent.
 */
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Keeps the settings in the application's properties.
    /// </summary>
    public class SettingsHandler : ISettingsHandler
    {
        public Settings GetSettings()
        {
            // The cast throws if a value that is not a bool was stored under this key.
            return new Settings { DatatransferMobile = (bool)GetAppPropertyValue(nameof(Settings.DatatransferMobile), false) };
        }

        public object GetAppPropertyValue(string key, object defaultValue = null, bool createIfNotExists = true)
        {
            var properties = Application.Current.Properties;
            if (properties.TryGetValue(key, out var value))
            {
                return value;
            }

            // A missing key is stored with its default on first read, so later reads find that
            // value, and this includes a null default.
            if (createIfNotExists)
            {
                properties[key] = defaultValue;
            }
            return defaultValue;
        }

        public void SetAppPropertyValue(string key, object value)
        {
            Application.Current.Properties[key] = value;
        }
    }
}
