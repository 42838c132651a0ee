/*
 * Checks the legal texts: the Impressum page opened from the Info tab, the database file copied on
 * a first launch, and the insert, update and delete calls for records from the web service. The
 * tests read through the ILegalAccess service or the raw SQLite connection from ISQLite.
 */
using System;
using System.IO;
using System.Linq;
using VKalkulator.ImpressumFiles;
using VKalkulator.Views;
using VKalkulator.Views.ImpressumFiles;
using VKalkulator.WeitereApps;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VKalkulator.Tests
{
    public class LegalTests
    {
        /// <summary>
        /// Database file in the Documents folder of the test home; deleting it makes the next
        /// launch copy it anew.
        /// </summary>
        static string DatabaseFile => Path.Combine(TestDevice.Home, "Documents", "Fragenkatalog.db");

        [Fact]
        public void ImpressumShowsTheThreeLegalTexts()
        {
            var info = TestDevice.Tab<AboutPage1>(TestDevice.Launch(), 2);

            TestDevice.Click(info, "Impressum");

            var impressum = (Impressum1)((NavigationPage)Platform.CurrentPage).CurrentPage;
            Assert.Equal("Impressum", impressum.Title);
            var pages = impressum.Descendants().OfType<WebView>().Select(w => ((HtmlWebViewSource)w.Source).Html).ToList();
            Assert.Equal(3, pages.Count);
            // Every page must carry the line spacing and an embedded font given as a data URL,
            // with no [de] marker from the stored text left in.
            Assert.All(pages, html =>
            {
                Assert.Contains("line-height: 1.4", html);
                Assert.Contains("font-family: TalvoraFont;src: url(data:font/ttf;base64,AAEAAA", html);
                Assert.DoesNotContain("[de]", html);
            });
            Assert.Contains("<b>Impressum</b><br/>Herausgeber dieser App", pages[0]);
            Assert.Contains("<b>Allgemeine Geschäftsbedingungen</b><br/>", pages[1]);
            Assert.Contains("<b>Datenschutzerklärung</b><br/>", pages[2]);
        }

        [Fact]
        public void TheFirstLaunchCopiesTheDatabaseAndLaterOnesKeepIt()
        {
            TestDevice.Launch();
            File.Delete(DatabaseFile);

            TestDevice.Launch();
            var legal = TalvoraHelper.GetService<ILegalAccess>(true);
            Assert.StartsWith("[de][b]Impressum[/b]", legal.GetImpressum().Text);

            // Changed text saved under obj_id 9 must survive the next launch, so a launch copies
            // the file only when it is missing.
            legal.SaveLegal(new[] { new Legal { obj_id = "9", Bezeichnung = "Impressum", Text = "geändert" } }.ToList());
            TestDevice.Launch();
            Assert.Equal("geändert", TalvoraHelper.GetService<ILegalAccess>(true).GetImpressum().Text);

            // Deleting the file and launching again leaves a fresh copy with the original texts
            // for later tests.
            File.Delete(DatabaseFile);
            TestDevice.Launch();
        }

        [Fact]
        public void WebServiceRecordsAreInsertedUpdatedAndDeleted()
        {
            TestDevice.Launch();
            var legal = TalvoraHelper.GetService<ILegalAccess>(true);

            var database = TalvoraHelper.GetService<ISQLite>().GetConnection();

            legal.InsertFromWebService(new Legal { obj_id = "7", Bezeichnung = "Entwurf", Aenderungsdatum = 1, Text = "alt" });
            Assert.Equal("alt", database.Get<Legal>("7").Text);

            legal.UpdateFromWebService(new Legal { obj_id = "7", Bezeichnung = "Hinweis", Aenderungsdatum = 2, Text = "neu" });
            var updated = database.Get<Legal>("7");
            Assert.Equal(("Hinweis", 2, "neu"), (updated.Bezeichnung, updated.Aenderungsdatum, updated.Text));

            legal.DeleteFromWebService("7");
            Assert.Null(database.Find<Legal>("7"));
            // Once record 7 is gone, three Legal rows must remain in the table.
            Assert.Equal(3, database.Table<Legal>().Count());
        }
    }
}
