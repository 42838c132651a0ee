/*
 * Holds the values a statistics view binds to: the BarDiagramData entries along the x axis,
 * integer maxima and step sizes for the y axis and for the Km and Liter scales,
 * StartVerbrauchValue, a double Average and two button visibility flags. Every setter goes through
 * ModelBase's RaisePropertyChanged, with the backing field passed by reference.
 */
using System.Collections.ObjectModel;

namespace VKalkulator.Models
{
    public class StatistikModel : ModelBase
    {
        /// <summary>
        /// Starts as an empty collection rather than null. Adding items raises the collection's own
        /// change events, while replacing the instance goes through the property setter.
        /// </summary>
        private ObservableCollection<BarDiagramData> xAxisValues = new ObservableCollection<BarDiagramData>();
        private int yAxisMaxValue;
        private int yAxisSteps;
        private double startVerbrauchValue;
        private int kmMaxValue;
        private int literMaxValue;
        private int literSteps;
        private int kmSteps;
        private double average;
        private bool buttonLeftIsVisible;
        /// <summary>
        /// Starts true while the left flag defaults to false, so at first only the right button is
        /// visible.
        /// </summary>
        private bool buttonRightIsVisible = true;

        public ObservableCollection<BarDiagramData> XAxisValues
        {
            get => xAxisValues;
            set => RaisePropertyChanged(value, ref xAxisValues);
        }
        public int YAxisMaxValue
        {
            get => yAxisMaxValue;
            set => RaisePropertyChanged(value, ref yAxisMaxValue);
        }
        public int YAxisSteps
        {
            get => yAxisSteps;
            set => RaisePropertyChanged(value, ref yAxisSteps);
        }
        public double StartVerbrauchValue
        {
            get => startVerbrauchValue;
            set => RaisePropertyChanged(value, ref startVerbrauchValue);
        }
        public int KmMaxValue
        {
            get => kmMaxValue;
            set => RaisePropertyChanged(value, ref kmMaxValue);
        }
        public int LiterMaxValue
        {
            get => literMaxValue;
            set => RaisePropertyChanged(value, ref literMaxValue);
        }
        public int LiterSteps
        {
            get => literSteps;
            set => RaisePropertyChanged(value, ref literSteps);
        }
        public int KmSteps
        {
            get => kmSteps;
            set => RaisePropertyChanged(value, ref kmSteps);
        }
        public double Average
        {
            get => average;
            set => RaisePropertyChanged(value, ref average);
        }
        public bool ButtonLeftIsVisible
        {
            get => buttonLeftIsVisible;
            set => RaisePropertyChanged(value, ref buttonLeftIsVisible);
        }
        public bool ButtonRightIsVisible
        {
            get => buttonRightIsVisible;
            set => RaisePropertyChanged(value, ref buttonRightIsVisible);
        }
    }
}
