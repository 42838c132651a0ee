/*
 * Keeps the bindable MItems list in step with the SQLite table and the data store. Add and delete
 * messages from MItemsPage update all three, and the load command rebuilds the list from the table
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using VKalkulator.Models;
using VKalkulator.Views;

namespace VKalkulator.ViewModels
{
    public class MItemsViewModel : MBaseViewModel
    {
        public ObservableCollection<MItem> MItems { get; set; }
        public Command MLoadItemsCommand { get; set; }
        public MItem MItem { get; set; }

        public MItemsViewModel()
        {
            MItem = new MItem();

            Title = "Browse";
            MItems = new ObservableCollection<MItem>();
            MLoadItemsCommand = new Command(() => MExecuteLoadItemsCommand());


            // On each AddMItem message the item is shown first, then written to the database and
            // the data store.
            MessagingCenter.Subscribe<MItemsPage, MItem>(this, "AddMItem", async (obj, mitem) =>
            {
                MItems.Add(mitem);
                AppDatabase.Database.Insert(mitem);
                await DataStore.AddItemAsync(mitem);
            });

            MessagingCenter.Subscribe<MItemsPage, MItem>(this, "DeleteMItem", async (obj, mitem) =>
            {
                MItems.Remove(mitem);
                AppDatabase.Database.Delete(mitem);
                await DataStore.DeleteItemAsync(mitem);
            });
        }

        void MExecuteLoadItemsCommand()
        {
            // IsBusy stops a second load from starting while one runs; the finally block clears it
            // even after an exception.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                MItems.Clear();

                // Rows come back ordered from highest Id to lowest; an exception here or while
                // adding is swallowed and leaves the list as far as it got.
                var result = AppDatabase.Database.Table<MItem>().OrderByDescending(mitem => mitem.Id);

                foreach (var mitem in result)
                {

                    MItems.Add(mitem);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
