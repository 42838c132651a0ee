/*
 * Lets the user enter a tank amount and a mixing ratio, save them as list entries, and delete
 * entries after confirming. The page creates its MItemsViewModel as binding context. Saving reads
 * the bound MItem and checks it with IsSaveAllowed. It then builds a new MItem with the next free
 * Id and a timestamp and publishes it under the "AddMItem" MessagingCenter key, while deleting
 * publishes under "DeleteMItem". Every outcome is reported through ShowMessage, and the list
 * height is recomputed from the item count after each add or delete.
 */
using VKalkulator.Models;
using System;
using System.Linq;
using VKalkulator.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace VKalkulator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MItemsPage : ContentPage
    {
        public MItemsViewModel viewModel;

        int LMSwitchCounter;

        /// <summary>
        /// These fields hold message keys, not display text; each must match a case label in
        /// ShowMessage exactly, since the switch has no default and an unmatched key shows nothing.
        /// </summary>
        string SaveSuccessful;
        string EntryEmtpyTankCapacity;
        string EntryEmptyRatio;
        string BothFieldsEmpty;
        string DeleteSuccessful;
        string ValueZero;
        string ErrorMaximumCapacity;
        string ErrorMaximumRatio;
        string ErrorNegativeCapacity;
        string ErrorNegativeRatio;

        public MItemsPage()
        {
            EntryEmtpyTankCapacity = "TankmengeEmpty";
            EntryEmptyRatio = "MischverhältnisEmpty";
            BothFieldsEmpty = "BothFieldsEmpty";
            SaveSuccessful = "Saved";
            DeleteSuccessful = "Deleted";
            ValueZero = "ValueIsNull";
            ErrorMaximumCapacity = "MaximalwertMengeZuGroß";
            ErrorMaximumRatio = "MaximalwertVerhaeltnisZuGroß";
            ErrorNegativeCapacity = "MengeIstMinus";
            ErrorNegativeRatio = "VerhaeltnisIstMinus";

            InitializeComponent();

            // viewModel must be set here, because validation, saving and OnAppearing all
            // dereference it.
            BindingContext = viewModel = new MItemsViewModel();
        }

        public void FocusEntryTankmenge(object sender, EventArgs e)
        {
            EingabeFeldTankmenge.Focus();
        }

        public void FocusEntryMischverhältnis(object sender, EventArgs e)
        {
            EingabeFeldMischverhältnis.Focus();
        }

        /// <summary>
        /// Maps a message key to a platform toast resolved through DependencyService on each call;
        /// errors use LongAlert, while the save and delete confirmations use ShortAlert.
        /// </summary>
        void ShowMessage(string message)
        {
            switch (message)
            {
                case "TankmengeEmpty":
                    DependencyService.Get<IMessage>().LongAlert("Das Feld Tankmenge ist leer");
                    break;
                case "MischverhältnisEmpty":
                    DependencyService.Get<IMessage>().LongAlert("Das Feld Mischverhältnis ist leer");
                    break;
                case "Saved":
                    DependencyService.Get<IMessage>().ShortAlert("Gespeichert!");
                    break;
                case "Deleted":
                    DependencyService.Get<IMessage>().ShortAlert("Gelöscht!");
                    break;
                case "BothFieldsEmpty":
                    DependencyService.Get<IMessage>().LongAlert("Keine Werte eingetragen");
                    break;
                case "ValueIsNull":
                    DependencyService.Get<IMessage>().LongAlert("Wert kann nicht 0 sein!");
                    break;
                case "MaximalwertMengeZuGroß":
                    DependencyService.Get<IMessage>().LongAlert("Die Menge kann maximal 1000 l betragen");
                    break;
                case "MaximalwertVerhaeltnisZuGroß":
                    DependencyService.Get<IMessage>().LongAlert("Das Verhältnis kann maximal 100 betragen");
                    break;
                case "MengeIstMinus":
                    DependencyService.Get<IMessage>().LongAlert("Menge kann nicht negativ sein!");
                    break;
                case "VerhaeltnisIstMinus":
                    DependencyService.Get<IMessage>().LongAlert("Verhältnis kann nicht negativ sein!");
                    break;
            }
        }

        public void SetHeightToListview()
        {
            // The height grows linearly with the entry count: three entries request 540 units and
            // an empty list requests 0.
            MItemsListView.HeightRequest = (180) * (viewModel.MItems.Count);
        }

        /// <summary>
        /// Only the first failing check sets allowed to false and shows its message, so the order
        /// of branches decides which single error the user sees.
        /// </summary>
        public bool IsSaveAllowed()
        {
            bool allowed = true;
            if (String.IsNullOrEmpty(viewModel.MItem.Menge) && String.IsNullOrEmpty(viewModel.MItem.Verhältnis))
            {
                allowed = false;
                // Only reached when both fields are null or empty; if just one is empty, the parse
                // checks below report it instead.
                ShowMessage(BothFieldsEmpty);
            } else if(Double.TryParse(viewModel.MItem.Menge, out double amount) == false)
            {
                allowed = false;
                // Reached for an empty or non-numeric Menge, parsed with the current culture; for
                // example Menge "" with Verhältnis "50" shows the empty-amount message.
                ShowMessage(EntryEmtpyTankCapacity);

            } else if(Double.TryParse(viewModel.MItem.Verhältnis, out double ratio) == false)
            {
                allowed = false;
                ShowMessage(EntryEmptyRatio);

            } else if(amount==0 || ratio==0)
            {
                allowed = false;
                // Zero is rejected before the range checks, so a value of 0 never reaches the
                // bound or sign messages.
                ShowMessage(ValueZero);
            }
            else if (amount > 1000)
            {
                allowed = false;
                // The amount bound is exclusive of the limit: 1000 passes while 1000.5 is
                // rejected.
                ShowMessage(ErrorMaximumCapacity);
            }
            else if (ratio >= 100)
            {
                allowed = false;
                // The ratio bound includes the limit itself: 99.9 passes but 100 is rejected.
                ShowMessage(ErrorMaximumRatio);
            }
            else if (amount < 0)
            {
                // Negative values get here only after the zero and upper-bound checks pass; for
                // example, amount -5 with ratio 50 lands here.
                allowed = false;
                ShowMessage(ErrorNegativeCapacity);
            }
            else if (ratio < 0)
            {
                allowed = false;
                ShowMessage(ErrorNegativeRatio);
            }
            return allowed;
        }


        public void Save_Clicked(object sender, EventArgs e)
        {
            // Validation runs first and has already shown any error message by the time the result
            // is tested.
            bool isSaveAllowed = IsSaveAllowed();
            DateTime now = DateTime.Now;
            // The format gives a two-digit day, a month without a leading zero, a four-digit year
            // and a 24-hour time without seconds, using invariant culture so the separators do not
            // depend on the device locale.
            string formatteDatetimeWithoutSeconds = now.ToString("dd.M.yyyy HH:mm", CultureInfo.InvariantCulture);

            if (isSaveAllowed == true)
            {
                MItem item = new MItem()
                {
                    Id = 1,
                    Menge = viewModel.MItem.Menge,
                    Verhältnis = viewModel.MItem.Verhältnis,
                    MErgebnis = viewModel.MItem.MErgebnis,
                    Datum = formatteDatetimeWithoutSeconds,
                    Milliliter = viewModel.MItem.Milliliter
                };

                // The new Id is one above the largest existing Id, not the count: entries with Ids
                // 1, 4 and 2 give 5, and an empty list keeps the initial Id of 1.
                if (viewModel.MItems.Count != 0)
                {
                    int highestId = 0;
                    foreach (MItem i in viewModel.MItems)
                    {
                        if (i.Id > highestId)
                            highestId = i.Id;
                    }

                    item.Id = highestId + 1;
                    item.Menge = viewModel.MItem.Menge;
                    item.Verhältnis = viewModel.MItem.Verhältnis;
                    item.MErgebnis = viewModel.MItem.MErgebnis;
                    item.Datum = formatteDatetimeWithoutSeconds;
                    item.Milliliter = viewModel.MItem.Milliliter;
                }

                // The item is handed off by message key; whichever subscriber handles "AddMItem"
                // is responsible for adding it to the list.
                MessagingCenter.Send(this, "AddMItem", item);
                ShowMessage(SaveSuccessful);

                // The entry fields are cleared only after a successful save, so invalid input
                // stays visible for correction.
                ClearEingabeEntrys();

                MItemsListView.BeginRefresh();
                SetHeightToListview();
            }
        }

        public void ClearEingabeEntrys()
        {
            EingabeFeldTankmenge.Text = String.Empty;
            EingabeFeldMischverhältnis.Text = String.Empty;
        }

        async void OnAlertDeleteYesNoClicked(object sender, ItemTappedEventArgs args)
        {
            // DisplayAlert returns true for the first button and false for the second, so the two
            // branches cover both answers.
            var answer = await DisplayAlert("Achtung!", "Möchten Sie den Eintrag löschen?", "Ja", "Nein");
            if (answer == true)
            {
                DeleteItem(sender, args);
            }
            else if (answer == false)
            {
                // Clearing the selection on "Nein" removes the tap highlight so the same entry can
                // be tapped again.
                MItemsListView.SelectedItem = null;
            }
        }

        public void DeleteItem(object sender, ItemTappedEventArgs args)
        {
            // Taps on anything that is not an MItem return early without sending, messaging or
            // resizing.
            var item = args.Item as MItem;
            if (item == null)
                return;

            MessagingCenter.Send(this, "DeleteMItem", item);
            MItemsListView.SelectedItem = null;
            ShowMessage(DeleteSuccessful);

            SetHeightToListview();
        }

        void SwitchMililiter(object sender, EventArgs e)
        {
            // This toggles the unit: only an exact "ml" switches to liters, and any other value,
            // null included, switches to milliliters with the matching icon.
            if (String.Equals(viewModel.MItem.Milliliter, "ml"))
            {
                viewModel.MItem.Milliliter = "l";
                ImageLM.Source = "liter.png";
            }
            else
            {
                viewModel.MItem.Milliliter = "ml";
                ImageLM.Source = "milliliter.png";
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Items are loaded only when the list is empty, so returning to the page does not
            // reload entries that are already present.
            if (viewModel.MItems.Count == 0)
            {
                viewModel.MLoadItemsCommand.Execute(null);
                LMSwitchCounter++;
            }
        }
    }
}
