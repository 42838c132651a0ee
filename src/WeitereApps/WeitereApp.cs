using SQLite;
using VKalkulator.Models;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// other app of the same publisher
    /// </summary>
    public class WeitereApp : DtoBase
    {
        /// <summary>
        /// Gets or sets the thema id
        /// </summary>
        [PrimaryKey]
        [NotNull]
        public string ThemaId { get; set; }

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string Titel { get; set; }

        /// <summary>
        /// Gets or sets the Google Play link
        /// </summary>
        public string AppStoreLink_GooglePlay { get; set; }

        /// <summary>
        /// Gets or sets the Amazon link
        /// </summary>
        public string AppStoreLink_Amazon { get; set; }

        /// <summary>
        /// Gets or sets the iTunes link
        /// </summary>
        public string AppStoreLink_iTunes { get; set; }

        /// <summary>
        /// Gets or sets the Windows store link
        /// </summary>
        public string AppStoreLink_Windows { get; set; }

        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        public byte[] Icon { get; set; }

        /// <summary>
        /// Gets or sets the gebiet
        /// </summary>
        public string Gebiet { get; set; }

        /// <summary>
        /// Gets or sets the time of the last update
        /// </summary>
        public int LastUpdateTime { get; set; }
    }
}
