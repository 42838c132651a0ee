using System;
using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for version of the device
    /// </summary>
    public class WebServiceVersionResult : DtoBase
    {
        /// <summary>
        /// Gets or sets the AppStore link
        /// </summary>
        public string AppStoreLink { get; set; }

        /// <summary>
        /// Gets or sets the date of the last update
        /// </summary>
        public DateTime Datum { get; set; }

        /// <summary>
        /// Gets or sets the version
        /// </summary>
        public string Version { get; set; }
    }
}
