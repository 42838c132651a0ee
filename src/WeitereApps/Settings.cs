namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// The user's settings.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Allows the web service to be used over mobile data, not only over WiFi.
        /// </summary>
        public bool DatatransferMobile { get; set; }
    }
}
