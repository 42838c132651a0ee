using System;
using VKalkulator.ViewModels;
using VKalkulator.WeitereApps;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VKalkulator.Views.AboutPage
{
    /// <summary>
    /// The other apps by area; its binding context is the page's WeitereAppsViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeitereAppsView : ContentView
    {
        public WeitereAppsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting the tapped app opens its store page.
        /// </summary>
        void App_Tapped(object sender, EventArgs e)
        {
            ((WeitereAppsViewModel)BindingContext).Model.SelectedApp = (WeitereApp)((BindableObject)sender).BindingContext;
        }
    }
}
