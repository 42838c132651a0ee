/*
 * Sets the inherited page title to About for the page bound to this view model.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace VKalkulator.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
            Title = "About";
        }

        public ICommand OpenWebCommand { get; }
    }
}
