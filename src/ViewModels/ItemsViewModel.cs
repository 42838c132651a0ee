using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using VKalkulator.Models;
using VKalkulator.Views;

namespace VKalkulator.ViewModels
{
    /* Item View model
    * body of the item, contains the items property, as well as the load, add and delete
    * functions for the items
    */
   
    public class ItemsViewModel : BaseViewModel
    {
        #region Properties
        public ObservableCollection<Item> Items { get; set; }
        public Command LoadItemsCommand { get; set; }
        public Item Item { get; set; }
        #endregion
        /// <summary>
        /// Holds the refuelling entries and keeps the list, the SQLite table and the DataStore in
        /// step through messages from ItemsPage.
        /// </summary>
        public ItemsViewModel()
        {
            #region Definition
            //intialize Item Model
            Item = new Item();
            //Title Status
            Title = "Browse";
            //Items define instance
            Items = new ObservableCollection<Item>();
            //Execute Load ItemsView Command
            LoadItemsCommand = new Command(() => ExecuteLoadItemsCommand());
            #endregion

            #region MessageCenter
            /* Messagingcenter sends messages between views
          * It is mainly used for sending inter view memo
          */
            
            MessagingCenter.Subscribe<ItemsPage, Item>(this, "AddItem", async (obj, item) =>
            {
                
                // The item is shown first, then stored in SQLite and then in the DataStore.
                Items.Add(item);
                AppDatabase.Database.Insert(item);
                await DataStore.AddItemAsync(item);
                
            });
            /* Subscribing to the delete message of the items page
           * 
           * The process according to the signal content, update the UI
           * 
           */
                
            MessagingCenter.Subscribe<ItemsPage, Item>(this, "DeleteItem", async (obj, item) =>
            {
                // The list drops the very instance sent, SQLite deletes by primary key and the
                // DataStore by Id.
                Items.Remove(item);
                AppDatabase.Database.Delete(item);
                await DataStore.DeleteItemAsync(item);
            });
            #endregion
        }

        /// <summary>
        /// Rebuilds the list from SQLite with the highest Id first; a call during a running load is
        /// ignored.
        /// </summary>
        void ExecuteLoadItemsCommand()
        {
            /* Update the view based on the database content
            */

            #region StatusUpdateItems
            if (IsBusy)
                return;

            IsBusy = true;
            #endregion
            try
            {
                Items.Clear();

                var result = AppDatabase.Database.Table<Item>().OrderByDescending(item => item.Id);

                foreach (var item in result)
                {
                    #region ItemsValues
                    /*
                   * Update Items Value
                   */
                       Items.Add(item);
                    #endregion
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                #region StatusMethodDone
                // Reset in finally so the next load is never blocked.
                IsBusy = false;
                #endregion
            }
        }
    }
}
