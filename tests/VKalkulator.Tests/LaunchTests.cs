/*
 * Launches the app and checks the three tab titles in order, that the first tab shows the fuel
 * page, and that the third tab's page is bound to a WeitereAppsViewModel.
 */
using System.Linq;
using VKalkulator.Views;
using Xamarin.Forms;
using Xunit;

namespace VKalkulator.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void LaunchShowsTheThreeTabsWithTheFuelPage()
        {
            var tabs = TestDevice.Launch();

            Assert.Equal(new[] { "Verbrauch", "Mischung", "Info" }, tabs.Children.Select(c => c.Title));
            Assert.IsType<ItemsPage>(((NavigationPage)tabs.CurrentPage).CurrentPage);

            var info = TestDevice.Tab<AboutPage1>(tabs, 2);
            Assert.IsType<ViewModels.WeitereAppsViewModel>(info.BindingContext);
        }
    }
}
