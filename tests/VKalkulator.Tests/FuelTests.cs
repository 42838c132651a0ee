/*
 * Drives the fuel page of the launched app through its two entry fields and buttons, then checks
 * the last toast, the page's view model and the Item table together. The constructor empties that
 * table, and xUnit builds a new instance for each test, so every test starts with no saved
 * entries. Start launches the app and takes the page of the first tab; calling it again mid-test,
 * as the restart test does, gives a page whose list comes from the database. Save is Enter plus a
 * click on Speichern.
 */
using System.Globalization;
using System.Linq;
using VKalkulator.Droid;
using VKalkulator.Models;
using VKalkulator.ViewModels;
using VKalkulator.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VKalkulator.Tests
{
    public class FuelTests
    {
        public FuelTests()
        {
            TestDevice.DeleteAll<Item>();
        }

        static ItemsPage Start() => TestDevice.Tab<ItemsPage>(TestDevice.Launch(), 0);

        static void Enter(ItemsPage page, string litres, string km)
        {
            page.FindByName<Entry>("EingabeFeldFüllung").Text = litres;
            page.FindByName<Entry>("EingabeFeldDistanz").Text = km;
        }

        static void Save(ItemsPage page, string litres, string km)
        {
            Enter(page, litres, km);
            TestDevice.Click(page, "Speichern");
        }

        [Fact]
        public void CalculatesAndSavesAnEntry()
        {
            var page = Start();

            Enter(page, "40", "500");
            // 40 l over 500 km gives 40 / 500 × 100 = 8, and this label must show before anything
            // is saved.
            Assert.Contains(page.Descendants().OfType<Label>(), l => l.Text == "8 l/100 km");

            TestDevice.Click(page, "Speichern");

            // The same three values must reach both the view model's list and the database table.
            var saved = Assert.Single(page.viewModel.Items);
            Assert.Equal(("40", "500", "8"), (saved.Füllung, saved.Distanz, saved.Ergebnis));
            var stored = Assert.Single(AppDatabase.Database.Table<Item>().ToList());
            Assert.Equal(("40", "500", "8"), (stored.Füllung, stored.Distanz, stored.Ergebnis));
            Assert.Equal("Gespeichert!", TestDevice.LastToast);
            Assert.True(string.IsNullOrEmpty(page.FindByName<Entry>("EingabeFeldFüllung").Text));
            Assert.True(string.IsNullOrEmpty(page.FindByName<Entry>("EingabeFeldDistanz").Text));
        }

        /// <summary>
        /// Each row must be refused with its toast and leave list and table empty; 2500 l is over
        /// the 2000 l limit, and 60 l over 100 km gives 60 l/100 km, over the 50 limit.
        /// </summary>
        [Theory]
        [InlineData("", "", "Keine Werte eingetragen")]
        [InlineData("40", "", "Das Feld Gefahrene Km ist leer")]
        [InlineData("", "500", "Das Feld Menge ist leer")]
        [InlineData("0", "500", "Wert kann nicht 0 sein!")]
        [InlineData("2500", "5000", "Die Menge kann maximal 2000 l betragen")]
        [InlineData("40", "-500", "Distanz kann nicht negativ sein!")]
        [InlineData("60", "100", "Es tut uns leid aber der Verbrauch darf 50 l/100 km nicht überschreiten")]
        public void RejectsInvalidValues(string litres, string km, string message)
        {
            var page = Start();

            Save(page, litres, km);

            Assert.Equal(message, TestDevice.LastToast);
            Assert.Empty(page.viewModel.Items);
            Assert.Empty(AppDatabase.Database.Table<Item>().ToList());
        }

        [Theory]
        [InlineData(true, 0, "Gelöscht!")]
        [InlineData(false, 1, "Gespeichert!")]
        public void TappingAnEntryAsksBeforeDeleting(bool answer, int left, string toast)
        {
            var page = Start();
            Save(page, "40", "500");
            var list = page.FindByName<ListView>("ItemsListView");

            // Answer the confirmation alert will get; with false the entry stays and the last
            // toast is still the one from saving.
            Forms.AlertAnswer = answer;
            list.NotifyRowTapped(0, null);

            Assert.Equal("Achtung!: Möchten Sie den Eintrag löschen?", Forms.LastAlert);
            Assert.Equal(left, page.viewModel.Items.Count);
            Assert.Equal(left, AppDatabase.Database.Table<Item>().Count());
            Assert.Equal(toast, TestDevice.LastToast);
            // Either way the tapped row must not stay selected.
            Assert.Null(list.SelectedItem);
        }

        [Fact]
        public void EntriesAreListedNewestFirstAfterARestart()
        {
            var page = Start();
            Save(page, "40", "500");
            Save(page, "30", "600");

            page = Start();

            // After relaunching, the second save (600 km) comes first.
            Assert.Equal(new[] { "600", "500" }, page.viewModel.Items.Select(i => i.Distanz));
        }

        [Fact]
        public void StatisticsShowSevenEntriesAPage()
        {
            var page = Start();
            // Nine entries: 5 to 13 l over 100 to 900 km.
            for (var i = 1; i <= 9; i++)
            {
                Save(page, (4 + i).ToString(), (100 * i).ToString());
            }

            TestDevice.Click(page, "Statistik anzeigen");

            var statistik = (StatistikPage)((NavigationPage)Platform.CurrentPage).CurrentPage;
            var model = statistik.viewModel.Model;
            // Ergebnis may hold a decimal comma, so it is read with a point under the invariant
            // culture, and the average must match to six decimal places.
            Assert.Equal(page.viewModel.Items.Average(i => double.Parse(i.Ergebnis.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture)), model.Average, 6);
            // With at most 900 km and 13 l, the axes are expected to reach 1000 km in steps of 100
            // and 20 l in steps of 2.
            Assert.Equal((1000, 100, 20, 2), (model.KmMaxValue, model.KmSteps, model.LiterMaxValue, model.LiterSteps));
            Assert.Equal(7, model.XAxisValues.Count);
            Assert.True(statistik.viewModel.ButtonGridVisible);
            Assert.Equal((false, true), (model.ButtonLeftIsVisible, model.ButtonRightIsVisible));

            // Seven bars a page leave two of nine for the next page, the 800 and 900 km entries,
            // and only the left button then shows.
            statistik.viewModel.BarRightButtonClickedCommand.Execute(null);
            Assert.Equal(new[] { 800.0, 900.0 }, model.XAxisValues.Select(b => b.Distanz));
            Assert.Equal((true, false), (model.ButtonLeftIsVisible, model.ButtonRightIsVisible));

            statistik.viewModel.BarLeftButtonClickedCommand.Execute(null);
            Assert.Equal(7, model.XAxisValues.Count);
            Assert.Equal((false, true), (model.ButtonLeftIsVisible, model.ButtonRightIsVisible));

            ((IMenuItemController)statistik.ToolbarItems.Single()).Activate();
            Assert.StartsWith("Beschreibung zum Graph: ", Forms.LastAlert);
        }

        [Fact]
        public void StatisticsReadAGermanDistanceWithAThousandsPoint()
        {
            var culture = CultureInfo.CurrentCulture;
            // de-DE reads the point as the thousands separator and the comma as the decimal mark;
            // the old culture is restored in finally so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var page = Start();
                Save(page, "40", "1.000,5");

                TestDevice.Click(page, "Statistik anzeigen");

                var statistik = (StatistikPage)((NavigationPage)Platform.CurrentPage).CurrentPage;
                Assert.Equal(100.05, Assert.Single(statistik.viewModel.Model.XAxisValues).Distanz, 6);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
