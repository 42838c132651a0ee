/*
 * Holds one oil-mix entry: Menge is an amount and Verhältnis a mixing ratio, both as strings, and
 * Milliliter picks the output unit. Setting any of these three calls BerechneM, which divides the
 * amount by the ratio, rounds to two places and writes the text into MErgebnis, filling Datum the
 * first time a result appears. MErgebnis, Datum, Ergebnis and Milliliter raise PropertyChanged,
 * and Id is the SQLite primary key.
 */
using System;
using System.ComponentModel;
using SQLite;

namespace VKalkulator.Models
{
    public class MItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [PrimaryKey]
        [Unique]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// BerechneM never writes this numeric value; it changes only when set from outside.
        /// </summary>
        public double Ergebnis
        {
            get {return ergebnis; }
            set
            {
                ergebnis = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Ergebnis"));
            }
        }
        public string Menge
        {
            get { return menge; }
            set 
            {
                menge = value;
                BerechneM();
            }
        }
        public string Verhältnis
        {
            get { return verhältnis; }
            set
            {
                verhältnis = value;
                BerechneM();
            }
        }
        public string MErgebnis
        {
            get { return replacePoint(mErgebnis); }
            set
            {
                mErgebnis = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MErgebnis"));
            }
        }
        public string replacePoint(string stringWithPoint)
        {
            return stringWithPoint.Replace(".", ",");
        }
        public string Datum
        {
            get { return datum; }
            set
            {
                datum = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Datum"));
            }
        }
        public string Milliliter
        {
            get { return milliliter; }
            set
            {
                milliliter = value; 
                BerechneM();
                // Raised after the recalculation, so MErgebnis already holds the new result when
                // listeners hear of the unit change.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Milliliter"));
            }
        }

        /// <summary>
        /// Shared by all three setters that call BerechneM.
        /// </summary>
        int berechnungen = 0;
        string mErgebnis = "Öl in ";
        int id;
        double ergebnis;
        string menge;
        string verhältnis;
        string datum;
        /// <summary>
        /// Starts as litres, so results come out in litres until Milliliter is set to "ml".
        /// </summary>
        string milliliter = "l";

        /// <summary>
        /// Like the fuel calculation, the first call only increments berechnungen; since Menge,
        /// Verhältnis and Milliliter all call here, any one of them can use up that first call.
        /// </summary>
        private void BerechneM()
        {
            if (berechnungen > 0)
            {
                double Ratio;
                double.TryParse(Verhältnis, out Ratio);
                double Amount;
                double.TryParse(Menge, out Amount);
                // Both strings must parse to positive numbers, so the division below always has a
                // positive divisor.
                if (Ratio > 0 && Amount > 0)
                {
                    double Oelmenge = 0;
                    // Only the exact text "ml" selects millilitres; any other value is treated as
                    // litres.
                    if (string.Equals(Milliliter, "ml"))
                    {
                        // Example: Menge 5 and Verhältnis 50 give 5 / 50 * 1000 = 100 in
                        // millilitres, or 0.1 in litres in the branch below.
                        Oelmenge = Convert.ToDouble(Menge) / Convert.ToDouble(Verhältnis) * 1000;
                    }
                    else
                    {
                        Oelmenge = Convert.ToDouble(Menge) / Convert.ToDouble(Verhältnis);
                    }
                    Oelmenge = Math.Round(Oelmenge, 2);
                    MErgebnis = Oelmenge.ToString();
                    DateTime myTime = DateTime.Now;
                    var culture = System.Globalization.CultureInfo.InvariantCulture;
                    string zeit = myTime.ToString("dd.M.yyyy HH:mm", culture);
                    // A date already set stays, so loading a stored entry, whose Milliliter
                    // column follows Datum, keeps the date it was saved with.
                    if (Datum == null)
                        Datum = zeit;
                }
                else
                {
                    // Reset to the placeholder when either input is missing, invalid or not
                    // positive; Datum is left as it is.
                    MErgebnis = "Öl in ";
                }
            }
            berechnungen++;
        }
    }
}
