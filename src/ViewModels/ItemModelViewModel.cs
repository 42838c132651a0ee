/*
 * Holds an OxyPlot PlotModel for a page to bind to and copies its title into Title, which stays
 * null when no model is passed.
 */
using OxyPlot;
using Xamarin.Forms;


namespace VKalkulator.ViewModels
{
    public class ItemModelViewModel : BaseViewModel
    {
       
        public PlotModel ItemModel{get;set;}
        public ItemModelViewModel(PlotModel itemModel = null)
        {
            #region Definition
            
            //Title Status
            Title = itemModel?.Title;
           
            //PlotModel Status
            ItemModel = itemModel;
            #endregion
        }
    }
}
