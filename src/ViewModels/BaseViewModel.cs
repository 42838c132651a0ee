using VKalkulator.Models;
using VKalkulator.Services;
using Xamarin.Forms;

namespace VKalkulator.ViewModels
{
    /// <summary>
    /// Title and busy state of a page's view model; the lists bind IsRefreshing to IsBusy.
    /// </summary>
    public class BaseViewModel : ModelBase
    {
        private bool isBusy;
        private string title;

        public IDataStore<Item> DataStore => DependencyService.Get<IDataStore<Item>>();

        public bool IsBusy
        {
            get => isBusy;
            set => RaisePropertyChanged(value, ref isBusy);
        }
        public string Title
        {
            get => title;
            set => RaisePropertyChanged(value, ref title);
        }
    }
}
