/*
 * Tabbed page whose tabs are declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VKalkulator.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPage : TabbedPage
	{
		public MainPage()
		{
			// Builds the XAML-declared tabs.
			InitializeComponent();
		}

	}
}
