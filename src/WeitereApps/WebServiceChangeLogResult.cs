using System.Collections.Generic;
using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for change log
    /// </summary>
    public class WebServiceChangeLogResult : DtoBase
    {
        /// <summary>
        /// Gets or sets the change log items in this result
        /// </summary>
        public List<WebServiceChangeLogResultItem> Changelogs { get; set; }

        /// <summary>
        /// Gets or sets an error message, if available --> otherwise null
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Starts with an empty list, so callers can loop over it with no null check.
        /// </summary>
        public WebServiceChangeLogResult()
        {
            Changelogs = new List<WebServiceChangeLogResultItem>();
        }
    }
}
