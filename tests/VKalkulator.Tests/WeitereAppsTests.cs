/*
 * Runs a local HTTP service from WebService.Program serving apps.xml, points the app's service URL
 * at it, and seeds the store with a single app titled "Alt" flagged as due for an update. The
 * tests then check that a launch replaces the stored apps, that an empty answer or a missing
 * connection leaves "Alt" in place, and that the info tab groups the apps and opens a store page
 * on tap. Background work is awaited by polling with WaitFor.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.Net;
using VKalkulator.Views;
using VKalkulator.Views.AboutPage;
using VKalkulator.WeitereApps;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VKalkulator.Tests
{
    public class WeitereAppsTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own listener, because xUnit creates a new instance per test and calls
        /// Dispose afterwards.
        /// </summary>
        readonly HttpListener service;

        /// <summary>
        /// Starts the web service replacement on a free port and points the app's setting at it.
        /// </summary>
        public WeitereAppsTests()
        {
            // Port 0 lets the system pick a free port; the probe is stopped again so the service
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            service = WebService.Program.Start(port, Path.Combine(AppContext.BaseDirectory, "apps.xml"));

            // Offline, so that this launch does not update the apps itself.
            ConnectivityManager.Connected = false;
            TestDevice.Launch();
            Application.Current.Properties[WebServiceConnector.WebServiceUrlKey] = $"http://127.0.0.1:{port}";
            // The URL is saved, so later launches read it from the stored properties.
            Application.Current.SavePropertiesAsync().Wait();
            TalvoraHelper.GetService<IWeitereAppAccess>().SaveWeitereApps(new[] { new WeitereApp { ThemaId = "1", Titel = "Alt", Gebiet = "Sonstiges" } }.ToList());
            TalvoraHelper.GetService<IWeitereAppAccess>().Debug_SetUpdateNeeded();
            // Connectivity is turned back on only after the URL and the seed are in place.
            ConnectivityManager.Connected = true;
        }

        public void Dispose()
        {
            service.Stop();
            ConnectivityManager.Connected = true;
        }

        /// <summary>
        /// The titles are sorted, so comparisons do not depend on storage order.
        /// </summary>
        static string[] StoredTitles() =>
            TalvoraHelper.GetService<IWeitereAppAccess>().GetWeitereApps().Select(a => a.Titel).OrderBy(t => t).ToArray();

        static void WaitFor(Func<bool> condition)
        {
            // This polls up to 100 times at 50 ms (about 5 s), running pending platform work
            // between tries so background callbacks can finish; the final assert fails if the
            // condition never held.
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
                Platform.RunPending();
            }
            Assert.True(condition());
        }

        [Fact]
        public void TheLaunchLoadsTheAndroidAppsWhenAnUpdateIsDue()
        {
            TestDevice.Launch();

            WaitFor(() => StoredTitles().Length == 4);
            // "Alt" is missing from the result, so the four downloaded apps replaced the seed
            // rather than joining it.
            Assert.Equal(new[] { "Führerschein Klasse A", "Führerschein Klasse B", "Rechentrainer", "Vokabeltrainer Englisch" }, StoredTitles());
            Assert.False(TalvoraHelper.GetService<IWeitereAppsHandler>().UpdateRequired());
        }

        [Fact]
        public void AnEmptyAnswerKeepsTheStoredApps()
        {
            var empty = Path.Combine(TestDevice.Home, "empty.xml");
            File.WriteAllText(empty, "<Apps />");
            // The constructor's listener is stopped to free the port for the one serving the empty
            // file.
            service.Stop();
            var url = (string)Application.Current.Properties[WebServiceConnector.WebServiceUrlKey];
            using (WebService.Program.Start(new Uri(url).Port, empty))
            {
                // The argument true forces a load even though the seed flagged one anyway.
                TalvoraHelper.GetService<IWeitereAppsHandler>().LoadWeitereAppsAsync(true).Wait();
            }

            Assert.Equal(new[] { "Alt" }, StoredTitles());
        }

        [Fact]
        public void NoConnectionSkipsTheUpdate()
        {
            ConnectivityManager.Connected = false;

            TestDevice.Launch();
            // The pause gives any background update time to run before the titles are checked.
            Thread.Sleep(500);


            Assert.False(TalvoraHelper.GetService<IWebServiceAccess>().ConnectionPossible());
            Assert.Equal(new[] { "Alt" }, StoredTitles());
        }

        [Fact]
        public void TheInfoTabListsTheAppsByAreaAndOpensTheirStorePage()
        {
            TestDevice.Launch();
            WaitFor(() => StoredTitles().Length == 4);

            // A second launch builds the info tab from the apps stored by the first launch.
            var info = TestDevice.Tab<AboutPage1>(TestDevice.Launch(), 2);
            var view = info.Descendants().OfType<WeitereAppsView>().Single();
            // Seven labels are expected: three area names plus four app titles.
            WaitFor(() => view.Descendants().OfType<Label>().Count() == 7);

            var areas = info.viewModel.Model.WeitereApps;
            Assert.Equal(new[] { "Führerschein", "Sprachen", "Sonstiges" }, areas.Select(a => a.Gebiet));
            Assert.Equal(new[] { "Führerschein Klasse A", "Führerschein Klasse B", "Vokabeltrainer Englisch", "Rechentrainer" }, areas.SelectMany(a => a.Themen).Select(t => t.Titel));
            Assert.Equal(new[] { "Führerschein", "Führerschein Klasse A", "Führerschein Klasse B", "Rechentrainer", "Sonstiges", "Sprachen", "Vokabeltrainer Englisch" },
                view.Descendants().OfType<Label>().Select(l => l.Text).OrderBy(t => t));
            Assert.All(view.Descendants().OfType<Image>(), image => Assert.IsType<StreamImageSource>(image.Source));

            // The first StackLayout with a gesture recognizer is the entry for the first app, so
            // the tap must open its store page.
            var app = view.Descendants().OfType<StackLayout>().First(s => s.GestureRecognizers.Count > 0);
            TestDevice.Tap(app);

            Assert.Equal(new Uri("https://play.google.com/store/apps/details?id=example.fuehrerschein.a"), Platform.OpenedUris.Last());
        }
    }
}
