/*
 * Holds the WeitereAppsGebiet groups and the selected WeitereApp, both null until assigned. Each
 * setter passes the value and backing field by reference to the inherited RaisePropertyChanged.
 */
using System.Collections.ObjectModel;
using VKalkulator.WeitereApps;

namespace VKalkulator.Models
{
    public class WeitereAppsModel : DtoBase
    {
        private ObservableCollection<WeitereAppsGebiet> weitereApps;
        private WeitereApp selectedApp;

        public ObservableCollection<WeitereAppsGebiet> WeitereApps
        {
            get => weitereApps;
            set => RaisePropertyChanged(value, ref weitereApps);
        }
        public WeitereApp SelectedApp
        {
            get => selectedApp;
            set => RaisePropertyChanged(value, ref selectedApp);
        }
    }
}
