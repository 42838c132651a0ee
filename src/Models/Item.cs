/*
 * Holds one fuel entry as strings for litres (Füllung) and kilometres (Distanz); setting either
 * calls BerechneV, which turns both into litres per 100 km rounded to two places in Ergebnis and
 * stamps Datum with the current time. Ergebnis and the date properties raise PropertyChanged for
 * bindings, and Id is the SQLite primary key.
 */
using System;
using System.ComponentModel;
using SQLite;


namespace VKalkulator.Models
{
    public class Item : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [PrimaryKey]
        [Unique]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Füllung
        {
            get {return liter; }
            set {
                liter = value;
                // A value of "0" skips recalculation, keeps the previous result and does not count
                // towards berechnungen.
                if(value != "0")
                {
                    BerechneV();
                }
            }
        }
        public string Distanz
        {
            get { return kilometer; }
            set {
                kilometer = value;
                if (value != "0")
                {
                    BerechneV();
                }
            }
        }
        public string Ergebnis
        {
            // A dot in the stored result is shown as a comma, so 7.5 reads 7,5.
            get { return replacePoint(ergebnis); }
            set
            {
                ergebnis = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Ergebnis"));
            }
        }
        public string replacePoint(string stringWithPoint)
        {
            return stringWithPoint.Replace(".", ",");
        }
        public string Datum
        {
            get { return datum; }
            set {
                datum = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Datum"));
            }
        }
        public string DatumOhneUhrzeit
        {
            get { return datumOhneUhrzeit; }
            set
            {
                datumOhneUhrzeit = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DatumOhneUhrzeit"));
            }
        }
        /// <summary>
        /// Counts BerechneV calls, including those that produced no result.
        /// </summary>
        int berechnungen = 0;
        string ergebnis = "Verbrauch";
        int id;
        string liter;
        string kilometer;
        string datum;
        string datumOhneUhrzeit;

        /// <summary>
        /// The first call only increments berechnungen and never computes; results appear from the
        /// second qualifying setter call onward.
        /// </summary>
        private void BerechneV()
        {
            if (berechnungen > 0)
            {
                double Km;
                double.TryParse(Distanz, out Km);
                double Li;
                double.TryParse(Füllung, out Li);
                // Both values must parse and be positive, which also keeps Distanz from being zero
                // in the division below.
                if (Km > 0 && Li > 0)
                { 
                    double Verbrauch = 0;
                    // Example: Füllung 45 and Distanz 600 give 45 / 600 * 100 = 7.5.
                    Verbrauch = (double.Parse(Füllung) / double.Parse(Distanz)) * 100;
                    Verbrauch = Math.Round(Verbrauch, 2);
                    Ergebnis = Verbrauch.ToString();
                    DateTime myTime = DateTime.Now;
                    var culture = System.Globalization.CultureInfo.InvariantCulture;
                    // Invariant culture keeps the dot separators, with a two-digit day, an
                    // unpadded month and 24-hour time.
                    string zeit = myTime.ToString("dd.M.yyyy HH:mm", culture);
                    Datum = zeit;
                }
                else
                {
                    // Missing, invalid or non-positive input restores the placeholder text shown
                    // before any result, while Datum keeps its last value.
                    Ergebnis = "Verbrauch";
                }
            }
            berechnungen++;
        }
    }
}
