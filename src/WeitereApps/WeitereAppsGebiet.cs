using System.Collections.ObjectModel;
using VKalkulator.Models;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// One subject area with its icon and its apps, sorted by title.
    /// </summary>
    public class WeitereAppsGebiet : DtoBase
    {
        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        public ImageSource Icon { get; set; }

        /// <summary>
        /// Gets or sets the gebiet
        /// </summary>
        public string Gebiet { get; set; }

        /// <summary>
        /// Uses ObservableCollection so that bound lists see added and removed apps.
        /// </summary>
        public ObservableCollection<WeitereApp> Themen { get; set; }
    }
}
