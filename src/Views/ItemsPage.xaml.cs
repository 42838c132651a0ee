/*
 * Collects a fill amount and a distance from two entries, validates them, and turns them into a
 * new Item that is sent out through MessagingCenter with the key "AddItem". Saved entries can be
 * deleted after a Yes/No prompt, which sends "DeleteItem". The page and its XAML share one
 * ItemsViewModel: viewModel.Item carries the entry values that IsSaveAllowed and Save_Clicked
 * read, and viewModel.Items is used for new Ids and for the list height. Every validation or
 * status result is passed as a key to ShowMessage, which shows a toast through the platform
 * IMessage service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VKalkulator.Models;
using VKalkulator.ViewModels;
using System.Globalization;

namespace VKalkulator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemsPage : ContentPage
    {
        /// <summary>
        /// This same instance becomes the BindingContext, so values typed into the XAML entries
        /// arrive here through viewModel.Item.
        /// </summary>
        public ItemsViewModel viewModel;

        /// <summary>
        /// Message keys for ShowMessage; each value must match one of its case labels exactly, or
        /// nothing is shown.
        /// </summary>
        readonly string MengeEmpty = "MengeEmpty";
        readonly string KmEmpty = "KmEmpty";
        readonly string BothFieldsEmpty = "BothFieldsEmpty";
        readonly string Saved = "Saved";
        readonly string Deleted = "Deleted";
        readonly string ValueIsNull = "ValueIsNull";
        readonly string MaximalwertMengeZuGroß = "MaximalwertMengeZuGroß";
        readonly string MaximalwertDistanzZuGroß = "MaximalwertDistanzZuGroß";
        readonly string MengeIstMinus = "MengeIstMinus";
        readonly string DistanzIstMinus = "DistanzIstMinus";
        readonly string verbrauchZuGroß6 = "VerbrauchZuGroß6";

        public ItemsPage()
        {
            InitializeComponent();

            // The page and its bindings share one view model, so validation in code reads exactly
            // what the entries wrote.
            BindingContext = viewModel = new ItemsViewModel();

            NavigationPage.SetHasNavigationBar(this, true);
        }

        void ShowMessage(string message)
        {
            // Matching uses string literals, so renaming a key field's value without changing its
            // label silently drops the alert; an unknown key does nothing. Error cases use
            // LongAlert, while the Saved and Deleted confirmations use ShortAlert.
            switch(message)
            {
                case "MengeEmpty":
                    DependencyService.Get<IMessage>().LongAlert("Das Feld Menge ist leer");
                    break;
                case "KmEmpty":
                    DependencyService.Get<IMessage>().LongAlert("Das Feld Gefahrene Km ist leer");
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
                    DependencyService.Get<IMessage>().LongAlert("Die Menge kann maximal 2000 l betragen");
                    break;
                case "MaximalwertDistanzZuGroß":
                    DependencyService.Get<IMessage>().LongAlert("Die Distanz darf maximal 10000 km betragen");
                    break;
                case "MengeIstMinus":
                    DependencyService.Get<IMessage>().LongAlert("Menge kann nicht negativ sein!");
                    break;
                case "DistanzIstMinus":
                    DependencyService.Get<IMessage>().LongAlert("Distanz kann nicht negativ sein!");
                    break;
                case "VerbrauchZuGroß1":
                    DependencyService.Get<IMessage>().LongAlert("Es tut uns leid aber in dieser Version kann der Verbrauch bei 100km nur maximal 10l/km betragen");
                    break;
                case "VerbrauchZuGroß2":
                    DependencyService.Get<IMessage>().LongAlert("Es tut uns leid aber in dieser Version kann der Verbrauch bei 250km nur maximal 10l/km betragen");
                    break;
                case "VerbrauchZuGroß3":
                    DependencyService.Get<IMessage>().LongAlert("Es tut uns leid aber in dieser Version kann der Verbrauch bei 500km nur maximal 20l/km betragen");
                   break;
                case "VerbrauchZuGroß4":
                    DependencyService.Get<IMessage>().LongAlert("Es tut uns leid aber in dieser Version kann der Verbrauch bei 1000km nur maximal 20l/km betragen");
                   break;
                case "VerbrauchZuGroß5":
                    DependencyService.Get<IMessage>().LongAlert("Es tut uns leid aber in dieser Version kann der Verbrauch bei 10000km nur maximal 50l/km betragen");
                   break;
                case "VerbrauchZuGroß6":
                    DependencyService.Get<IMessage>().LongAlert("Es tut uns leid aber der Verbrauch darf 50 l/100 km nicht überschreiten");
                    break;
            }
            
        }
        void FocusEntryFüllung(object sender, EventArgs e)
        {
            EingabeFeldFüllung.Focus();
        }

        void FocusEntryDistanz(object sender, EventArgs e)
        {
            EingabeFeldDistanz.Focus();
        }

        public void SetHeightToListview()
        {
            // Each list row gets 180 units, so 3 items give 540 and an empty list gives 0.
            ItemsListView.HeightRequest = (180 * viewModel.Items.Count);
        }

        /// <summary>
        /// Checks run in a fixed order, and only the first failing check shows its message and
        /// returns false. For example, amount "-5" with distance "20000" parses and is non-zero,
        /// passes the 2000 limit, then fails the 10000 distance limit, so the negative-amount check
        /// is never reached. If Füllung is empty but Distanz holds a number, the Distanz parse
        /// succeeds and the Füllung parse fails, giving MengeEmpty.
        /// </summary>
        public bool IsSaveAllowed()
        {
            bool result = true;
            if (string.IsNullOrEmpty(viewModel.Item.Füllung) && string.IsNullOrEmpty(viewModel.Item.Distanz))
            {
                result = false;
                ShowMessage(BothFieldsEmpty);
                return result;
            }
            else if (!double.TryParse(viewModel.Item.Distanz, out double distance))
            {
                result = false;
                ShowMessage(KmEmpty);
                return result;
            }
            else if (!double.TryParse(viewModel.Item.Füllung, out double amount))
            {
                result = false;
                ShowMessage(MengeEmpty);
                return result;
            }
            else if (distance == 0.000 || amount == 0.000)
            {
                result = false;
                ShowMessage(ValueIsNull);
                return result;
            }
            else if (amount > 2000.00)
            {
                result = false;
                ShowMessage(MaximalwertMengeZuGroß);
                return result;
            }
            else if (distance > 10000.00)
            {
                result = false;
                ShowMessage(MaximalwertDistanzZuGroß);
                return result;
            }
            else if (amount < 0)
            {
                result = false;
                ShowMessage(MengeIstMinus);
                return result;
            }
            else if (distance < 0)
            {
                result = false;
                ShowMessage(DistanzIstMinus);
                return result;
            }
            else if (ConvertToDouble(viewModel.Item.Ergebnis) > 50)
            {
                result = false;
                ShowMessage(verbrauchZuGroß6);
                return result;
            }
            return result;
        }

        private double ConvertToDouble(string s)
        {
            // Uses the first character of the current culture's currency decimal separator as the
            // target separator.
            char sep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0];
            double result = 0;
            // Null gives 0. Text without a comma is parsed with the invariant culture, so "12.5"
            // gives 12.5. Text with a comma has every '.' and ',' replaced by the culture
            // separator and is then converted with the current culture. Under a culture whose
            // separator is ',' this turns "12,5" into 12.5.
            if (s != null)
            if (!s.Contains(","))
                result = double.Parse(s, CultureInfo.InvariantCulture);
            else
                result = Convert.ToDouble(s.Replace(".", sep.ToString()).Replace(",", sep.ToString()));
            return result;
        }

        public void Save_Clicked(System.Object sender, EventArgs e)
        {

            bool isSaveAllowed = IsSaveAllowed();

            // A single timestamp feeds both strings, so Datum and DatumOhneUhrzeit always share
            // the same day. The format pads the day to two digits but leaves the month unpadded.
            DateTime now = DateTime.Now;

            String formatteDatetimeWithoutSeconds = now.ToString("dd.M.yyyy HH:mm", CultureInfo.InvariantCulture);
            String formatteDatetimeOnlyDate = now.ToString("dd.M.yyyy", CultureInfo.InvariantCulture);
            
            //Item bei dem der Datums Index immer um 1 erhöht wird
            if (isSaveAllowed) {

                // Id 1 is used only when the list is empty. Otherwise the branch below replaces
                // it.
                Item newItem = new Item
                {
                    Id = 1,
                    Füllung = viewModel.Item.Füllung,
                    Distanz = viewModel.Item.Distanz,
                    Ergebnis = viewModel.Item.Ergebnis,
                    Datum = formatteDatetimeWithoutSeconds,
                    DatumOhneUhrzeit = formatteDatetimeOnlyDate
                };

                // The new Id is the largest existing Id plus one, so Ids 1, 4 and 2 give 5. Ids
                // freed by deletions are not reused.
                if (viewModel.Items.Count != 0)
                {
                    int highestId = 0;
                    foreach (Item item in viewModel.Items)
                    {
                        if (item.Id > highestId)
                            highestId = item.Id;
                    }
                    newItem.Id = highestId + 1;
                    newItem.Füllung = viewModel.Item.Füllung;
                    newItem.Distanz = viewModel.Item.Distanz;
                    newItem.Ergebnis = viewModel.Item.Ergebnis;
                    newItem.Datum = formatteDatetimeWithoutSeconds;
                    newItem.DatumOhneUhrzeit = formatteDatetimeOnlyDate;
                }

                // The page never adds to viewModel.Items itself. The item leaves only through this
                // message, with the page as the sender.
                MessagingCenter.Send(this, "AddItem", newItem);

                ShowMessage(Saved);
                // This runs after newItem has copied the entry values, so clearing the fields
                // cannot lose the saved data.
                ClearEingabeEntrys();
                ItemsListView.BeginRefresh();
                SetHeightToListview();
            }    
        }

        public void ClearEingabeEntrys()
        {
            EingabeFeldFüllung.Text = string.Empty;
            EingabeFeldDistanz.Text = string.Empty;
        }

        async void OpenGraph(object sender, EventArgs e)
        {
            NavigationPage page = new NavigationPage(new StatistikPage())
            {
                BarBackgroundColor = Xamarin.Forms.Color.White,
                Title = ("Statistik")
            };
            // On iOS the statistics page is pushed onto the current navigation stack. Other
            // platforms show it modally inside its own NavigationPage with a white bar.
            if (Device.RuntimePlatform == "iOS")
            {
                await Navigation.PushAsync(page);
            }
            else
            {
                await Navigation.PushModalAsync(page);
            }
            
        }

        public async void OnAlertDeleteYesNoClicked(object sender, Xamarin.Forms.ItemTappedEventArgs args)
        {
            // DisplayAlert returns true for "Ja" and false for "Nein".
            var answer = await DisplayAlert("Achtung!", "Möchten Sie den Eintrag löschen?", "Ja", "Nein");
            if (answer)
            {
                DeleteItem(sender, args);
            }
            else if(answer == false)
            {
                // Declining only deselects the tapped row and leaves the list unchanged.
                ItemsListView.SelectedItem = null;
            }
        }

        public void DeleteItem(object sender, Xamarin.Forms.ItemTappedEventArgs args)
        {
            // If the tapped object is not an Item, the method returns before sending, deselecting
            // or showing any message.
            var item = args.Item as Item;
            if (item == null)
            {
                return;
            }
            // As with saving, removal is requested through MessagingCenter rather than by editing
            // viewModel.Items here.
            MessagingCenter.Send(this, "DeleteItem", item);

            ItemsListView.SelectedItem = null;
            ShowMessage(Deleted);
            SetHeightToListview();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            NavigationPage.SetHasNavigationBar(this, true);
            // Items are loaded only while the list is empty, so returning to the page does not
            // reload them. The height is then recalculated from the count at that moment.
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
                SetHeightToListview();
            }
        }
    }
}
