using VKalkulator.Models;
using VKalkulator.Services;
using Xamarin.Forms;

namespace VKalkulator.ViewModels
{
    /// <summary>
    /// BaseViewModel for the oil mix entries, whose store holds MItem.
    /// </summary>
    public class MBaseViewModel : BaseViewModel
    {
        public new IDataStore<MItem> DataStore => DependencyService.Get<IDataStore<MItem>>();
    }
}
