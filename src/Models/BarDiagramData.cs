/*
 * One entry of StatistikModel's XAxisValues collection: an integer Nr, the doubles Distanz,
 * Verbrauch and VerbrauchBefore, and Datum as an unparsed string. Each setter passes the new value
 * and its backing field by reference to ModelBase's RaisePropertyChanged, so the field changes
 * only through that helper.
 */
namespace VKalkulator.Models
{
    public class BarDiagramData : ModelBase
    {
        private int nr;
        private double distanz;
        private double verbrauch;
        private double verbrauchBefore;
        private string datum;

        public int Nr
        {
            get => nr;
            set => RaisePropertyChanged(value, ref nr);
        }
        public double Distanz
        {
            get => distanz;
            set => RaisePropertyChanged(value, ref distanz);
        }
        public double Verbrauch
        {
            get => verbrauch;
            set => RaisePropertyChanged(value, ref verbrauch);
        }
        public double VerbrauchBefore
        {
            get => verbrauchBefore;
            set => RaisePropertyChanged(value, ref verbrauchBefore);
        }
        public string Datum
        {
            get => datum;
            set => RaisePropertyChanged(value, ref datum);
        }
    }
}
