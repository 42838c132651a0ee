/*
 * Code-behind for a page whose layout comes from its compiled XAML and whose bindings resolve
 * against a new RechtlichesViewModel made for each page instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VKalkulator.Views.ImpressumFiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Impressum1 : ContentPage
    {
        public Impressum1()
        {
            InitializeComponent();
            // Impressum, AGB and Datenschutz, read from the database.
            BindingContext = new VKalkulator.ViewModels.RechtlichesViewModel();
        }
    }
}
