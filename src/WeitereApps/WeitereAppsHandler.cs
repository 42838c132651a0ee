/*
 * Builds the grouped list of other apps. Apps come from the local database and, when an update is
 * asked for, are replaced by a web service download, which is then stored. They are grouped by
 * Gebiet, with each group's icon looked up in an embedded XML mapping. Web service items become
 * WeitereApp records with the store link put in the field for the running platform.
 * GetAppStoreLink reads that same field back, so both switches must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VKalkulator.ImpressumFiles;
using VKalkulator.Models;
using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// handles other apps
    /// </summary>
    public class WeitereAppsHandler : IWeitereAppsHandler
    {
        /// <summary>
        /// loads them asynchronous
        /// </summary>
        /// <returns>other apps</returns>
        public async System.Threading.Tasks.Task<List<WeitereAppsGebiet>> LoadWeitereAppsAsync(bool update)
        {
            // Database data is the fallback; it stays in use when no update is asked for or the
            // download yields nothing.
            var weitereApps = this.LoadWeitereAppsFromDb();

            if (update)
            {
                // load from webservice
                var loadedWeitereApps = await this.LoadWeitereAppsFromWebServiceAsync();

                // An empty download keeps the stored apps instead of wiping them. This happens
                // when the service result is null, e.g. an entry with fewer than five fields. A
                // non-empty download replaces the stored apps and is saved.
                if (loadedWeitereApps.Count > 0)
                {
                    weitereApps = loadedWeitereApps;

                    TalvoraHelper.GetService<IWeitereAppAccess>().SaveWeitereApps(loadedWeitereApps);
                }
            }

            // Mapping document whose Gebiet elements carry Name and Icon attributes.
            var doc = TalvoraHelper.GetService<IEmbeddedResourceHandler>().LoadWeitereAppsGebieteIconMapping();
            var result = new List<WeitereAppsGebiet>();
            WeitereAppsGebiet sonstigeGebiet = null;
            WeitereAppsGebiet neueGebiet = null;

            // Distinct area names in alphabetical order; each becomes one group, with its apps
            // sorted by title.
            foreach (var gebiet in weitereApps.Select(a => a.Gebiet).OrderBy(a => a).Distinct())
            {
                ImageSource icon = null;
                // A missing mapping or attribute throws here; the catch leaves the icon null.
                try
                {
                    var iconPath = doc.Descendants("Gebiet").Where(a => a.Attribute("Name").Value == gebiet).Select(a => a.Attribute("Icon").Value).FirstOrDefault();

                    if (!string.IsNullOrEmpty(iconPath))
                    {
                        icon = TalvoraHelper.GetService<IEmbeddedResourceHandler>().LoadImageSourceFromConfig(iconPath);
                    }
                }
                catch (Exception)
                {
                    // no icon mapping at all or gebiet not found in mapping
                    // default icon set in resources will be loaded
                }

                var neuesGebiet = new WeitereAppsGebiet
                {
                    Gebiet = gebiet,
                    Icon = icon,
                    Themen = new System.Collections.ObjectModel.ObservableCollection<WeitereApp>(weitereApps.Where(a => a.Gebiet == gebiet).OrderBy(a => a.Titel).ToList())
                };

                // The "Sonstiges" group is held back so it can be appended after all other groups.
                if (gebiet == "Sonstiges")
                {
                    sonstigeGebiet = neuesGebiet;
                }
                else
                {
                    result.Add(neuesGebiet);
                }
            }

            if (sonstigeGebiet != null)
            {
                // aways sort at last position
                result.Add(sonstigeGebiet);
            }

            if (neueGebiet != null)
            {
                // aways sort at first position
                result.Insert(0, neueGebiet);
            }

            return result;
        }

        /// <summary>
        /// Checks if db has data
        /// </summary>
        /// <returns>true if so, otherwise false</returns>
        public bool HasDbData()
        {
            // Uses a new access instance directly rather than the registered service.
            return new WeitereAppAccess().HasDbData();
        }

        /// <summary>
        /// Checks if an web service update is required
        /// </summary>
        /// <returns>true if so, otherwise false</returns>
        public bool UpdateRequired()
        {
            // True when the stored last update time lies more than 30 days before now.
            return TalvoraHelper.GetService<IWeitereAppAccess>().GetLastUpdateTime() < DateTime.Now.AddDays(-30);
        }

        /// <summary>
        /// loads all apps from the database
        /// </summary>
        /// <returns></returns>
        private List<WeitereApp> LoadWeitereAppsFromDb()
        {
            return TalvoraHelper.GetService<IWeitereAppAccess>().GetWeitereApps();
        }

        /// <summary>
        /// loads all apps from the web service
        /// </summary>
        /// <returns></returns>
        private async System.Threading.Tasks.Task<List<WeitereApp>> LoadWeitereAppsFromWebServiceAsync()
        {
            // Android and any other platform ask for the Google Play list; only iOS asks for
            // iTunes.
            Store store = Store.GooglePlay;
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    store = Store.GooglePlay;
                    break;

                case Device.iOS:
                    store = Store.iTunes;
                    break;

                default:
                    store = Store.GooglePlay;
                    break;
            }

            // get data
            var weitereAppsResult = await TalvoraHelper.GetService<IWebServiceAccess>().GetThemenDevice3Async(store, "1");
            // A null result becomes an empty list, which the caller treats as keeping the database
            // data.
            if (weitereAppsResult != null)
            {
                return weitereAppsResult.Themen.Select(a => this.GetWeitereApp(a)).ToList();
            }

            // return an empty list
            return new List<WeitereApp>();
        }

        private WeitereApp GetWeitereApp(WebServiceThemenDeviceResultItem weitereApp)
        {
            // LastUpdateTime starts at 0; the store link goes only into the field for the running
            // platform, and the others stay null.
            var newApp = new WeitereApp
            {
                ThemaId = weitereApp.obj_id,
                Titel = weitereApp.Titel,
                Icon = weitereApp.IconBlob,
                LastUpdateTime = 0,
                Gebiet = weitereApp.Gebiet
            };

            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    newApp.AppStoreLink_GooglePlay = weitereApp.AppStoreLink;
                    break;

                case Device.iOS:
                    newApp.AppStoreLink_iTunes = weitereApp.AppStoreLink;
                    break;

                default:
                    newApp.AppStoreLink_GooglePlay = weitereApp.AppStoreLink;
                    break;
            }

            return newApp;
        }

        /// <summary>
        /// returns the app store link
        /// </summary>
        /// <param name="app">which app the link is for</param>
        /// <returns>link</returns>
        public string GetAppStoreLink(WeitereApp app)
        {
            // Reads the same platform field that GetWeitereApp fills, so Android and other
            // platforms get the Google Play link.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return app.AppStoreLink_GooglePlay;

                case Device.iOS:
                    return app.AppStoreLink_iTunes;

                default:
                    return app.AppStoreLink_GooglePlay;
            }
        }
    }
}
