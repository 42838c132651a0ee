using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// result for 3rd party information of the device
    /// </summary>
    public class WebServiceThemenDeviceResultItem : DtoBase
    {
        /// <summary>
        /// Used as the primary key ThemaId of WeitereApp.
        /// </summary>
        public string obj_id { get; set; }

        public string Titel { get; set; }

        public string AppStoreLink { get; set; }

        public byte[] IconBlob { get; set; }

        public string Gebiet { get; set; }
    }
}
