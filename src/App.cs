using System.Threading.Tasks;
using VKalkulator.ImpressumFiles;
using VKalkulator.Models;
using VKalkulator.Services;
using VKalkulator.WeitereApps;
using Xamarin.Forms;

namespace VKalkulator
{
    public class App : Application
    {
        /// <summary>
        /// Registers the shared services (the platform registers its own), puts the shipped
        /// database in place and shows the tabs.
        /// </summary>
        public App()
        {
            DependencyService.Register<IDataStore<Item>, MockDataStore>();
            DependencyService.Register<IDataStore<MItem>, MMockDataStore>();
            DependencyService.Register<IBbCodeConverter, BbCodeConverter>();
            DependencyService.Register<IFontHandler, FontHandler>();
            DependencyService.Register<ILanguageHandler, LanguageHandler>();
            DependencyService.Register<ILegalAccess, LegalAccess>();
            DependencyService.Register<IWebServiceObjectMerger, WebServiceObjectMerger>();
            DependencyService.Register<IDbFileHandler, DbFileHandler>();
            DependencyService.Register<IEmbeddedResourceHandler, EmbeddedResourceHandler>();
            DependencyService.Register<ISettingsHandler, SettingsHandler>();
            DependencyService.Register<IWebServiceAccess, WebServiceAccess>();
            DependencyService.Register<IWebServiceConnector, WebServiceConnector>();
            DependencyService.Register<IWeitereAppAccess, WeitereAppAccess>();
            DependencyService.Register<IWeitereAppsHandler, WeitereAppsHandler>();

            // The legal texts are read from this database, so it must be in place before any page.
            var dbFileHandler = TalvoraHelper.GetService<IDbFileHandler>();
            if (!dbFileHandler.DatabaseExists())
            {
                dbFileHandler.CopyDbToFileSystemAsync();
            }

            MainPage = new Views.MainPage();
        }

        /// <summary>
        /// Loads the other apps from the web service in the background when they are due and a
        /// connection is possible; the stored apps stay when the request fails.
        /// </summary>
        protected override void OnStart()
        {
            var weitereAppsHandler = TalvoraHelper.GetService<IWeitereAppsHandler>();
            if (weitereAppsHandler.UpdateRequired() && TalvoraHelper.GetService<IWebServiceAccess>().ConnectionPossible())
            {
                Task.Run(() => weitereAppsHandler.LoadWeitereAppsAsync(true));
            }
        }
    }
}
