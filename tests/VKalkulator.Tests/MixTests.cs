/*
 * Drives the MItemsPage tab of a freshly launched app through its two entry fields, the unit
 * image, the save button and the list, and checks what the page shows, which toast appears and
 * what ends up in the MItem table. Each test starts from an empty table and launches the app anew
 * with Start.
 */
using System.Linq;
using VKalkulator.Models;
using VKalkulator.Views;
using Xamarin.Forms;
using Xunit;

namespace VKalkulator.Tests
{
    public class MixTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this clears the MItem table before each
        /// one.
        /// </summary>
        public MixTests()
        {
            TestDevice.DeleteAll<MItem>();
        }

        /// <summary>
        /// Every call relaunches the app, so a later call rebuilds the page and its view model from
        /// the database.
        /// </summary>
        static MItemsPage Start() => TestDevice.Tab<MItemsPage>(TestDevice.Launch(), 1);

        static void Save(MItemsPage page, string fuel, string ratio)
        {
            page.FindByName<Entry>("EingabeFeldTankmenge").Text = fuel;
            page.FindByName<Entry>("EingabeFeldMischverhältnis").Text = ratio;
            TestDevice.Click(page, "Speichern");
        }

        [Fact]
        public void CalculatesTheOilInLitresOrMillilitres()
        {
            var page = Start();
            var unitImage = page.FindByName<Image>("ImageLM");
            // The labels are collected once, before any input, so the later asserts show that
            // these same labels change as the fields are typed into, without saving.
            var labels = page.Descendants().OfType<Label>().ToList();

            // The result is 5 / 50 = 0.1 litres, shown with a comma as "0,1".
            page.FindByName<Entry>("EingabeFeldTankmenge").Text = "5";
            page.FindByName<Entry>("EingabeFeldMischverhältnis").Text = "50";
            Assert.Contains(labels, l => l.Text == "0,1");
            Assert.Contains(labels, l => l.Text == "l");

            // The first tap switches to millilitres (0.1 l = 100 ml), and the second tap switches
            // back to litres.
            TestDevice.Tap(unitImage);
            Assert.Contains(labels, l => l.Text == "100");
            Assert.Contains(labels, l => l.Text == "ml");
            Assert.Equal("milliliter.png", ((FileImageSource)unitImage.Source).File);

            TestDevice.Tap(unitImage);
            Assert.Contains(labels, l => l.Text == "l");
            Assert.Equal("liter.png", ((FileImageSource)unitImage.Source).File);
        }

        [Fact]
        public void SavesAnEntry()
        {
            var page = Start();

            Save(page, "5", "50");

            var saved = Assert.Single(page.viewModel.MItems);
            var stored = Assert.Single(AppDatabase.Database.Table<MItem>().ToList());
            // Datum is compared with the value the view model holds, because the save timestamp is
            // not known in advance.
            Assert.Equal(("5", "50", "0,1", "l", saved.Datum), (stored.Menge, stored.Verhältnis, stored.MErgebnis, stored.Milliliter, stored.Datum));
            Assert.NotNull(stored.Datum);
            Assert.Equal("Gespeichert!", TestDevice.LastToast);
            Assert.True(string.IsNullOrEmpty(page.FindByName<Entry>("EingabeFeldTankmenge").Text));
            Assert.True(string.IsNullOrEmpty(page.FindByName<Entry>("EingabeFeldMischverhältnis").Text));
        }

        /// <summary>
        /// Every row must be refused with its own toast, and nothing may reach the list or the
        /// table.
        /// </summary>
        [Theory]
        [InlineData("", "", "Keine Werte eingetragen")]
        [InlineData("5", "", "Das Feld Mischverhältnis ist leer")]
        [InlineData("5", "0", "Wert kann nicht 0 sein!")]
        [InlineData("2000", "50", "Die Menge kann maximal 1000 l betragen")]
        [InlineData("5", "100", "Das Verhältnis kann maximal 100 betragen")]
        [InlineData("-5", "50", "Menge kann nicht negativ sein!")]
        public void RejectsInvalidValues(string fuel, string ratio, string message)
        {
            var page = Start();

            Save(page, fuel, ratio);

            Assert.Equal(message, TestDevice.LastToast);
            Assert.Empty(page.viewModel.MItems);
            Assert.Empty(AppDatabase.Database.Table<MItem>().ToList());
        }

        [Theory]
        [InlineData(true, 0, "Gelöscht!")]
        [InlineData(false, 1, "Gespeichert!")]
        public void TappingAnEntryAsksBeforeDeleting(bool answer, int left, string toast)
        {
            var page = Start();
            Save(page, "5", "50");

            // This sets the answer that the confirmation alert returns.
            Forms.AlertAnswer = answer;
            page.FindByName<ListView>("MItemsListView").NotifyRowTapped(0, null);

            Assert.Equal("Achtung!: Möchten Sie den Eintrag löschen?", Forms.LastAlert);
            Assert.Equal(left, page.viewModel.MItems.Count);
            Assert.Equal(left, AppDatabase.Database.Table<MItem>().Count());
            Assert.Equal(toast, TestDevice.LastToast);
        }

        [Fact]
        public void EntriesAreListedNewestFirstAfterARestart()
        {
            var page = Start();
            Save(page, "5", "50");
            Save(page, "10", "25");
            // After this update every row has the same Datum, so the newest-first order checked
            // below cannot come from comparing Datum.
            AppDatabase.Database.Execute("UPDATE MItem SET Datum = ?", "01.1.2026 10:00");

            page = Start();

            Assert.Equal(new[] { "10", "5" }, page.viewModel.MItems.Select(i => i.Menge));
            // This shows that Datum was reloaded from the table rather than kept in memory.
            Assert.All(page.viewModel.MItems, i => Assert.Equal("01.1.2026 10:00", i.Datum));
        }
    }
}
