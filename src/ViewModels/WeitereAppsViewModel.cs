/*
 * Loads the list of other apps into WeitereAppsModel in the background and opens the app store
 * page when the model's selected app changes. The first load calls the handler without update; an
 * update first checks the web connection and skips loading when none is possible.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using VKalkulator.Models;
using VKalkulator.WeitereApps;
using Xamarin.Forms;

namespace VKalkulator.ViewModels
{
    public class WeitereAppsViewModel
    {
        public WeitereAppsModel Model { get; private set; }
        public WeitereAppsViewModel()
        {
            Model = new WeitereAppsModel();
            LoadData(false);
            // Subscribed after the first load starts; any change of SelectedApp, including one
            // made by a binding, opens the store.
            Model.PropertyChanged += Model_PropertyChanged;
        }

        /// <summary>
        /// The message text is ignored; every call requests a fresh load with update set.
        /// </summary>
        void UpdateData(string message)
        {
            LoadData(true);
        }

        void LoadData(bool update)
        {
            if (update)
            {
                if (!TalvoraHelper.GetService<IWebServiceAccess>(true).ConnectionPossible())
                {
                    TalvoraHelper.GetService<INetworkHandler>(true).IsInternetAvailable();
                    return;
                }
            }

            // Loads off the UI thread; the list is replaced as a whole so bindings see one property
            // change.
            Task.Run(async () =>
            {
                var weitereApps = new ObservableCollection<WeitereAppsGebiet>(await TalvoraHelper.GetService<IWeitereAppsHandler>(true).LoadWeitereAppsAsync(update));
                // The list is shown, so it is replaced on the main thread.
                Device.BeginInvokeOnMainThread(() => Model.WeitereApps = weitereApps);
            });
        }

        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Model.SelectedApp))
            {
                OpenAppStore(Model.SelectedApp);
            }
        }

        void OpenAppStore(WeitereApp selectedApp)
        {
            var link = TalvoraHelper.GetService<IWeitereAppsHandler>(true).GetAppStoreLink(selectedApp);
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the web scheme is swapped for itms-apps so the link opens in the App
                // Store app rather than a browser.
                link = link.Replace("https://", "itms-apps://");
                link = link.Replace("http://", "itms-apps://");
            }

            Device.OpenUri(new System.Uri(link));
        }
    }
}
