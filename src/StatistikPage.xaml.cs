/*
 * Code-behind for a statistics page: the constructor creates a fresh view model as binding context
 * and hides the navigation bar on iOS, the info handler shows a fixed help alert, and the back
 * handler pops the top modal page.
 */
using System;
using VKalkulator.Models;
using VKalkulator.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VKalkulator
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StatistikPage : ContentPage
	{
		public StatistikViewModel viewModel;
        public StatistikModel Model { get; private set; }

        public StatistikPage()
		{
            this.InitializeComponent();
            // Each page instance creates its own view model before assigning it as the binding
            // context.
            viewModel = new StatistikViewModel();
            this.BindingContext = viewModel;
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }

        public void MenuItemInfo_Activated(object sender, EventArgs e)
        {
            DisplayAlert("Beschreibung zum Graph", "Auf der linken Skala (grün) sehen Sie die km Anzeige. Die grünen Balken sind die bereits zurückgelegten km. Auf der rechten Seite sehen Sie die Liter pro 100 km Anzeige (rot). Die rote Linie ist der Literverbrauch. Ab dem 8. Datensatz werden unten Navigationspfeile angezeigt um zwischen den verschiedenen Statistikseiten zu navigieren.", "OK");
        }

        /// <summary>
        /// routs user back to main window
        /// </summary>
        public void BackButtonClicked(object sender, EventArgs e)
        {
            // The pop task is not awaited, so the handler returns before the page is removed.
            Navigation.PopModalAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
