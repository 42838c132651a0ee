/*
 * Checks the drawing calls recorded on Android canvases. The statistics bar chart is drawn from
 * three saved ItemsPage entries and then redrawn after paging right over more rows. The two
 * calculator tabs must paint their gradient background before anything else.
 */
using System.Linq;
using Android.Graphics;
using VKalkulator.Models;
using VKalkulator.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VKalkulator.Tests
{
    public class RendererTests
    {
        /// <summary>
        /// The renderer's native control records every call made on its canvas, with name, values,
        /// colour, stroke width and text.
        /// </summary>
        static Canvas ChartCanvas(BarDiagramView chart) =>
            ((ViewRenderer)Platform.GetRenderer(chart)).Control.DrawnCanvas;

        [Fact]
        public void TheStatisticsChartIsDrawnAndRedrawnForTheNextPage()
        {
            // This class has no constructor of its own, so the Item table is cleared here.
            TestDevice.DeleteAll<Item>();
            var page = TestDevice.Tab<ItemsPage>(TestDevice.Launch(), 0);
            foreach (var (litres, km) in new[] { ("40", "500"), ("30", "600"), ("20", "400") })
            {
                page.FindByName<Entry>("EingabeFeldFüllung").Text = litres;
                page.FindByName<Entry>("EingabeFeldDistanz").Text = km;
                TestDevice.Click(page, "Speichern");
            }
            // These dates are expected to reappear as chart labels.
            var dates = page.viewModel.Items.Select(i => i.DatumOhneUhrzeit).ToList();

            TestDevice.Click(page, "Statistik anzeigen");

            var statistik = (StatistikPage)((NavigationPage)Platform.CurrentPage).CurrentPage;
            var chart = statistik.Descendants().OfType<BarDiagramView>().Single();
            // Offsets are given in dp and multiplied by density to get pixels; with density 2, the
            // axis at 50 dp lies at x = 100.
            var density = Forms.Context.Resources.DisplayMetrics.Density;
            float width = (float)chart.Width * density, height = (float)chart.Height * density;
            var calls = ChartCanvas(chart).Calls;
            var lines = calls.Where(c => c.Name == "DrawLine").ToList();
            // This is the vertical axis, from (50, 30) dp down to 68 dp above the bottom.
            Assert.Contains(lines, l => l.Values.SequenceEqual(new[] { 50 * density, 30 * density, 50 * density, height - 68 * density }));
            Assert.Contains(lines, l => l.Values[0] == width - 50 * density && l.Color.ToString() == "#FFFF4A00");
            // This is the horizontal axis, 70 dp above the bottom, ending 48 dp from the right
            // edge.
            Assert.Contains(lines, l => l.Values[1] == height - 70 * density && l.Values[2] == width - 48 * density);
            var texts = calls.Where(c => c.Name == "DrawText").Select(c => c.Text).ToList();
            Assert.Contains("km", texts);
            Assert.Contains("Liter/100km", texts);
            // There are three 10 dp bars, one for each entry.
            Assert.Equal(3, lines.Count(l => l.StrokeWidth == 10 * density));
            // Values[0] != Values[2] keeps only thin orange lines whose start and end x differ,
            // which leaves out vertical ones.
            Assert.Equal(3, lines.Count(l => l.StrokeWidth == 1 * density && l.Color.ToString() == "#FFFF4A00" && l.Values[0] != l.Values[2]));
            Assert.Equal(3, calls.Count(c => c.Name == "DrawCircle" && c.Color.ToString() == "#FFFF4A00"));
            Assert.All(dates, d => Assert.Contains(d, texts));

            // Rows are inserted straight into the table, bypassing the page; for i = 5 the date is
            // "05.1.2026".
            for (var i = 0; i < 6; i++)
            {
                AppDatabase.Database.Insert(new Item { Id = 10 + i, Füllung = "10", Distanz = "100", Ergebnis = "10", DatumOhneUhrzeit = "0" + i + ".1.2026" });
            }
            // Reopening the statistics page picks up the inserted rows.
            TestDevice.Click(page, "Statistik anzeigen");
            statistik = (StatistikPage)((NavigationPage)Platform.CurrentPage).CurrentPage;
            chart = statistik.Descendants().OfType<BarDiagramView>().Single();
            statistik.viewModel.BarRightButtonClickedCommand.Execute(null);

            // The canvas is read again because paging right redraws the chart; the new page holds
            // the last date, loses the first one and has only two bars.
            texts = ChartCanvas(chart).Calls.Where(c => c.Name == "DrawText").Select(c => c.Text).ToList();
            Assert.Contains("05.1.2026", texts);
            Assert.DoesNotContain(dates[0], texts);
            Assert.Equal(2, ChartCanvas(chart).Calls.Count(c => c.Name == "DrawLine" && c.StrokeWidth == 10 * density));
        }

        [Fact]
        public void TheCalculatorPagesDrawTheirGradientFirst()
        {
            var tabs = TestDevice.Launch();

            foreach (var page in new Page[] { TestDevice.Tab<ItemsPage>(tabs, 0), TestDevice.Tab<MItemsPage>(tabs, 1) })
            {
                var stack = page.Descendants().OfType<GradientColorStack>().Single();
                // The first recorded call must be DrawPaint with a LinearGradient shader, so the
                // gradient lies under everything else.
                var first = Platform.GetRenderer(stack).View.DrawnCanvas.Calls.First();
                var gradient = Assert.IsType<LinearGradient>(first.Shader);
                Assert.Equal("DrawPaint", first.Name);
                Assert.Equal(new[] { "#FFFFFFFF", "#FFFDF9F2" }, gradient.Colors.Select(c => c.ToString()));
                // The gradient runs vertically from (0, 0) to (0, the stack height in pixels).
                Assert.Equal(new[] { 0f, 0f, 0f, (float)stack.Height * Forms.Context.Resources.DisplayMetrics.Density }, gradient.Points);
            }
        }
    }
}
