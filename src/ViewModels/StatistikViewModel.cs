using System.Collections.ObjectModel;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.Globalization;
using System.Threading;
using VKalkulator.Models;

namespace VKalkulator.ViewModels
{
    /// <summary>
    /// Shows the stored entries as bars, seven per page; startNumberValues is the index of the next
    /// entry to draw and maxNumberOfValues is the exclusive end of the current page.
    /// </summary>
    public class StatistikViewModel
    {
        //######################################Bar Diagramm

        //Man kann maximal 7 werte in einem Diagramm aus der datenbank auslesen
        private readonly int ANZAHL_ANGEZEIGTER_BALKEN =7;
        private int maxNumberOfValues = 7;
        //wenn max Anzahl in der datenbank größer als das Diagramm kann ist,
        //dann soll die Anzahl der auslesungen erhöht werden
        //addiere 7 zu maxNumberOfValues, wenn button "right" gedrückt wird
        //so wird aus 7 mehr 14 und die nächsten max 7 Werte werden aus der datenbank ausgelesen
        private static int maxNumberOfValuesView = 7;
        //wenn die Anzahl der Werte in der Db > MaxNumberOfValuesView ist, dann soll der Buttongrid in der view angezeigt werden
        private int CountedVluesInDb;
        /// <summary>
        /// Scale factors set as a side effect of GiveKmSteps and GiveLiterMaxValue, so those must
        /// run before the bars are built.
        /// </summary>
        private double AusgleichDistanz = 1;
        private double ausgleichLiter = 1;

        private int startNumberValues;
        public StatistikModel Model { get; private set; }
        public bool ButtonGridVisible { get; set; }
        public ICommand BarLeftButtonClickedCommand { get; set; }
        public ICommand BarRightButtonClickedCommand { get; set; }
        /// <summary>
        /// Commands are created before the model so the bindings exist before the first page is
        /// drawn.
        /// </summary>
        public StatistikViewModel()
        {
            InitCommands();
            //initialisate model
            Model = new StatistikModel();
            Model.XAxisValues = new ObservableCollection<BarDiagramData>();

            SetBarDiagramm();

            //nachdem die Bar values gesetzt setzen, wird gecheckt werden,
            //ob es nötig ist, 2 buttons im UI anzuzeigen
            ButtonGridVisibleMethode();
        }
        private void InitCommands()
        {
            BarLeftButtonClickedCommand = new Command(BarLeftButtonClickedEvent);
            BarRightButtonClickedCommand = new Command(BarRightButtonClickedEvent);
        }
        // setze bis zu 7 neue bar values in das Diagramm
        public void SetBarDiagramm()
        {

            //die Virbrauchswerte sollen 7 oder weniger mal im Diagramm angezeigt werden
            //Die Distanz werte sollen 7 mal im Graphen angezeigt werden
            var result =AppDatabase.Database.Table<Item>();

            // Counted on every redraw, so the right-button check always sees the current number of
            // entries.
            CountedVluesInDb = result.Count(); // Check how much Items are in the database
            int eachStep = 0;
            int countBarElements = 0;
            Model.YAxisMaxValue = 10;
            // GiveLiterMaxValue and GiveKmSteps set ausgleichLiter and AusgleichDistanz, which the
            // bars below are multiplied by.
            Model.LiterMaxValue = GiveLiterMaxValue();
            Model.LiterSteps = GiveLiterSteps();
            Model.KmMaxValue = GiveKmMaxValue();
            Model.KmSteps = GiveKmSteps();
            Model.YAxisSteps = 1;
            Model.Average = GiveAverage();
            foreach (var x in result)
            {
                // The entry just before the page start becomes StartVerbrauchValue; on the first
                // page there is none, so the value stays 0.
                if (eachStep == startNumberValues -1 && startNumberValues < maxNumberOfValues)
                {
                    Model.StartVerbrauchValue = ConvertToDouble(x.Ergebnis);
                }
                else if (eachStep == 0)
                {
                    Model.StartVerbrauchValue = 0;                
                }


                // startNumberValues advances with each bar added, so on the page 7..13 the entries
                // with index 7 to 13 are drawn and then the test fails.
                if ((eachStep == startNumberValues ) && startNumberValues < maxNumberOfValues)
                {

                    Model.XAxisValues.Add(new BarDiagramData()
                    {
                        Distanz = ConvertToDouble(x.Distanz) * AusgleichDistanz,
                        Nr = 1 + countBarElements,
                        Verbrauch = ConvertToDouble(x.Ergebnis) * ausgleichLiter,
                        VerbrauchBefore = ConvertToDouble(x.Ergebnis)  * ausgleichLiter,
                        Datum = x.DatumOhneUhrzeit
                    });
                    countBarElements++;
                    startNumberValues++;
                }

                eachStep++;
            }

        }


        /// <summary>
        /// Moves back one page: from end 21 the start becomes 21 - 14 = 7 and the end 14.
        /// </summary>
        private void BarLeftButtonClickedEvent()
        {

            Model.XAxisValues.Clear();
            startNumberValues = maxNumberOfValues - ANZAHL_ANGEZEIGTER_BALKEN * 2;
            maxNumberOfValues -= ANZAHL_ANGEZEIGTER_BALKEN;


            // Checked before the redraw, while startNumberValues still holds the new page start.
            CheckIfButtonRightNeeded();
         


            // Redrawing moves startNumberValues to the page end, which the left check then
            // compares against 8.
            SetBarDiagramm();

            CheckIfButtonLeftNeeded();

        }
        private void BarRightButtonClickedEvent()
        {

            Model.XAxisValues.Clear();
            // The start is not reset here, since the previous draw left startNumberValues at the
            // old page end, which is the new page start.
            maxNumberOfValues += ANZAHL_ANGEZEIGTER_BALKEN;


            SetBarDiagramm();

            CheckIfButtonLeftNeeded();
            CheckIfButtonRightNeeded();
        

        }
        // Wenn man in das Diagramm geht, wird die ButtonLeft nur angezeigt,
        // wenn die Anzahl der Angezeigten Werte in dem Diagramm größer ist als 7
        public void CheckIfButtonLeftNeeded()
        {
            // The left button shows only when the drawn page ends beyond the first seven entries,
            // i.e. startNumberValues is at least 8.
            if (startNumberValues < (ANZAHL_ANGEZEIGTER_BALKEN + 1))
            {
                Model.ButtonLeftIsVisible = false;
            }
            else
            {
                Model.ButtonLeftIsVisible = true;
            }
        }
     

        public void CheckIfButtonRightNeeded()
        {
            // After a redraw startNumberValues is the page end, so more entries than the page end
            // mean another page exists.
            if ((CountedVluesInDb - startNumberValues > ANZAHL_ANGEZEIGTER_BALKEN)
           || (CountedVluesInDb > maxNumberOfValues))
            {
                Model.ButtonRightIsVisible = true;
            }
            else
            {
                Model.ButtonRightIsVisible = false;
            }
        }
        
        /// <summary>
        /// Shows the paging buttons only when there are more than seven entries in the database.
        /// </summary>
        public void ButtonGridVisibleMethode()
        {
            var result = AppDatabase.Database.Table<Item>();
            int countedValues = 0;
            foreach (var x in result) // Count how many items are in the database
            {
                countedValues++;
            }
            if (countedValues > maxNumberOfValuesView)
            {
                ButtonGridVisible = true;
            }
            else
            {
                ButtonGridVisible = false;
            }
        }

        // how many steps to show in Y-Axis for kilometers

        public int GiveKmSteps()
        {
            // Each axis maximum maps to a step width and a distance factor; an unknown maximum
            // returns -1.
            switch (GiveKmMaxValue())
            {
                case 100:
                    AusgleichDistanz = 10;
                    return 10;

                case 250:
                    AusgleichDistanz = 4;
                    return 25;

                case 500:
                    AusgleichDistanz = 2;
                    return 50;

                // The factor is left unchanged here, so it keeps its last value, 1 on a new
                // instance.
                case 1000:
                  
                    return 100;

                case 10000:
                    AusgleichDistanz = 0.1;
                    return 1000;

                default:
                    return -1;
            }        }
        //je nach Max Wert in der Db
        //wird die Y-Achse erweitert und verkürzt
        public int GiveLiterMaxValue()
        {

            // The litre axis and ausgleichLiter are chosen from both the km axis and the largest
            // stored consumption.
            int maxKmValue = GiveKmMaxValue();
            double maxLiterValue = 0;

            //Der Maximale Liter-Wert in der Datenbank
            var result = AppDatabase.Database.Table<Item>();
            foreach (var x in result) 
            {
                double ergebnis = ConvertToDouble(x.Ergebnis);
                if (ergebnis > maxLiterValue)
                {
                    maxLiterValue = ergebnis;


                }
            }
            // With max consumption 8 and km axis 100 the litre axis ends at 10 and values are
            // doubled to fill the shared axis.
            if (maxKmValue == 100 && maxLiterValue < 10)
            {
                ausgleichLiter = 2;
                return 10;
            }
            else if (maxKmValue == 100 && maxLiterValue < 20)
            {
                ausgleichLiter = 1;
                return 20;
            }
            else if (maxKmValue == 100 && maxLiterValue >= 20)
            {
                ausgleichLiter = 0.4;
                return 50;
            }
            //falls kmMaxValue = 250
            else if (maxKmValue == 250 && maxLiterValue < 10)
            {         
                ausgleichLiter = 2;
                return 10;
            }
            else if (maxKmValue == 250 && maxLiterValue < 20)
            {
                ausgleichLiter = 1;
                return 20;
            }
            else if (maxKmValue == 250 && maxLiterValue >= 20)
            {
                ausgleichLiter = 0.4;
                return 50;
            }
            //falls km max value = 500 ist
            if (maxKmValue == 500 && maxLiterValue < 20)
            {
              

                ausgleichLiter = 1;
                return 20;
            }
            else if (maxKmValue == 500 && maxLiterValue >= 20)
            {
                ausgleichLiter = 0.4;
                return 50;
            }
            //falls km max value 1000 ist
            if (maxKmValue == 1000 && maxLiterValue < 20)
            {
   

                ausgleichLiter = 1;
                return 20;
            }
            else if (maxKmValue == 1000 && maxLiterValue >= 20)
            {
                ausgleichLiter = 0.4;
                return 50;

            }
            // falls km max value 10000 ist
            if (maxKmValue == 10000) 
            {
              
                ausgleichLiter = 0.4;
                return 50;
            }
            else
            {
                // Only reached for a km maximum not among the five axis values.
                return -1;
            }
        }

        //######################### Method for give intervals in Statisic Axis
        public int GiveLiterSteps()
        {

            int maxKmValue = GiveKmMaxValue();
            // Holds the km axis maximum despite its name, so the branches below compare against km
            // values, like GiveLiterMaxValue.
            int maxLiterValue = GiveKmMaxValue();
            double maxLiterRealValue =	0;

            //Der Maximale Liter-Wert in der Datenbank
            var result = AppDatabase.Database.Table<Item>();
            foreach (var x in result)
            {
                double ergebnis = ConvertToDouble(x.Ergebnis);
                if (ergebnis > maxLiterRealValue)
                {
                    maxLiterRealValue = ergebnis;
                }
            }
            if (maxLiterValue == 100 && maxLiterRealValue < 10)
            {
                return 1;
            }
            else if (maxLiterValue == 100 && maxLiterRealValue < 20)
            {
                return 2;
            }
            else if (maxLiterValue == 100 && maxLiterRealValue >= 20)
            {
                return 5;
            }
            //falls kmMaxValue = 250
            else if (maxLiterValue == 250 && maxLiterRealValue < 10)
            {

                return 1;
            }
            else if (maxLiterValue == 250 && maxLiterRealValue < 20)
            {
                return 2;
            }
            else if (maxLiterValue == 250 && maxLiterRealValue >= 20)
            {
                return 5;
            }
            //falls km max value = 500 ist
            if (maxLiterValue == 500 && maxLiterRealValue < 20)
            {

                return 2;
            }
            else if (maxLiterValue == 500 && maxLiterRealValue >= 20)
            {
                return 5;
            }
            //falls km max value 1000 ist
            if (maxLiterValue == 1000 && maxLiterRealValue < 20)
            {

                return 2;
            }
            else if (maxLiterValue == 1000 && maxLiterRealValue >= 20)
            {
                return 5;

            }
            // falls km max value 10000 ist
            if (maxLiterValue == 10000)
            {

                return 5;
            }
            else
            {
                return -1;
            }


        }
        //In der Datenbank werden alle Distanzwerte durchgegangen und der Höchste Wert wird in int 
        // konvertiert und der maximal Wert wird dann mit einem von 5 
        // werten überschrieben (in Abhängigkeit der Werte im intValue!!
        public int GiveKmMaxValue()
        {
            int intValue = 0;
            double maxDistanceValue = 0;
         
            //Der Maximale Distanz-Wert in der Datenbank
            var result = AppDatabase.Database.Table<Item>();

            foreach (var x in result)
            {
                double distanz = ConvertToDouble(x.Distanz);
                double mengel = ConvertToDouble(x.Füllung);
                //ziel ist, immer eine Achsenwert grüßer zu geben, aus der Datenbank
                // Wenn der Wert in der Db höher ist als die Auswertung. 
                if (distanz > maxDistanceValue)
                {
                    maxDistanceValue = distanz;
                }
      
            }
            // Rounded before snapping up, e.g. 99.6 becomes 100 and therefore moves to the 250
            // axis.
            maxDistanceValue = Math.Round(maxDistanceValue, 0);
            intValue = (int)maxDistanceValue;
            if (intValue < 100)
            {
                intValue = 100;
            }
            else if (intValue < 250)
            {
                intValue = 250;
            }
            else if (intValue < 500)
            {
                intValue = 500;
            }
            else if (intValue < 1000)
            {
                intValue = 1000;
            }
            else if (intValue < 10000)
            {
                // Distances of 10000 or more keep their own rounded value, which GiveKmSteps then
                // maps to -1.
                intValue = 10000;
            }
            return (intValue);
        }

        //_###################################Average value in the middle of the Y-Axis und an Average line

        public double GiveAverage()
        {
            double AverageValue = 0;

            int counter = 0;
            double maxLiterValue = 0;

            //Der Average-Liter-Wert in der Statistik
            var result = AppDatabase.Database.Table<Item>();
            foreach (var x in result)
            {

                AverageValue = AverageValue + ConvertToDouble(x.Ergebnis);
                counter++;
            }
            // With no entries this is 0/0, giving NaN; the check below is false for NaN, so 0 is
            // returned.
            maxLiterValue = AverageValue / counter;
            if (maxLiterValue > 0)
            {
                return maxLiterValue;
            }
            else
            {
                return 0;
            }
        }

            // String to Double
            /*
            * Umwandeln String Typ in double Typ
            * @var s: der in double umzuwandelnde String
            * @var symbol: Locale-abhängiges Dezimaltrennzeichen
            * @var result: umgewandelter Double
            */
            private double ConvertToDouble(string s)

        {
            char symbol = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0];
            double result = 0.0;
            if (s != null)
            {
                // Text without a comma is parsed as invariant, so "5.5" is 5.5; null gives 0.
                if (!s.Contains(","))
                {
                    result = Double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                  // The comma is the decimal separator and a point a thousands point, so
                  // "1.234,5" is 1234.5.
                  result=  Convert.ToDouble(s.Replace(".", "").Replace(",", symbol.ToString()));
                }
            }
            return result;
        }
    }
}
