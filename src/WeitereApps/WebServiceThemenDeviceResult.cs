using System.Collections.Generic;
using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for 3rd party information of the device
    /// </summary>
    public class WebServiceThemenDeviceResult : DtoBase
    {
        /// <summary>
        /// Starts as an empty list, so readers never get a null Themen.
        /// </summary>
        public List<WebServiceThemenDeviceResultItem> Themen { get; set; }

        public WebServiceThemenDeviceResult()
        {
            this.Themen = new List<WebServiceThemenDeviceResultItem>();
        }
    }
}
