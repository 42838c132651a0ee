/*
 * Shows a page bound to a view model that is created in the constructor and again each time the
 * page appears. A handler opens the Impressum1 page: on iOS it is pushed onto the current
 * navigation stack, and on other platforms it is shown modally.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VKalkulator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage1 : ContentPage
    {
        public VKalkulator.ViewModels.WeitereAppsViewModel viewModel;

        public VKalkulator.Models.WeitereAppsModel Model { get; private set; }
        public AboutPage1()
        {
            InitializeComponent();
            BindingContext = viewModel = new VKalkulator.ViewModels.WeitereAppsViewModel();
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance replaces the binding context with a new instance, so bindings never
            // reuse an earlier view model's state.
            BindingContext = viewModel = new VKalkulator.ViewModels.WeitereAppsViewModel();
        }

        public async void OpenImpressum(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "iOS")
            {
                await Navigation.PushAsync(new VKalkulator.Views.ImpressumFiles.Impressum1());
            }
            else
            {
                // Wrapping the page in a NavigationPage gives the modal its own navigation bar and
                // stack.
                await Navigation.PushModalAsync(new NavigationPage(new VKalkulator.Views.ImpressumFiles.Impressum1()));
            }
        }
    }
}
