/*
 * Draws a two-scale chart on a canvas view: a left "km" scale, a right "Liter/100km" scale, and
 * one column per BarDiagramData entry. Each column gets a thick bar for Distanz and a point for
 * Verbrauch, and a thin line joins each point to the previous column's consumption. Draw rebuilds
 * the whole canvas element list each time. The drawing areas are lambdas that read Width and
 * Height when evaluated, so the layout follows later size changes. Draw runs when XAxisValues is
 * replaced, when that collection raises CollectionChanged, and when StartVerbrauchValue changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VKalkulator.Models;
using Xamarin.Forms;

namespace VKalkulator.Views
{
    public class BarDiagramView : XamarinCanvasView
    {
        /// <summary>
        /// The six scale properties below have no setter and no propertyChanged callback, so they
        /// can only be set through SetValue or a binding. Changing them does not redraw by itself;
        /// Draw only reads them the next time it runs.
        /// </summary>
        public static readonly BindableProperty YAxisMaxValueProperty =
            BindableProperty.Create(
                propertyName: "YAxisMaxValue",
                returnType: typeof(int),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay);
        public int YAxisMaxValue { get { return (int)GetValue(YAxisMaxValueProperty); } }
        public static readonly BindableProperty YAxisStepsProperty =
            BindableProperty.Create(
                propertyName: "YAxisSteps",
                returnType: typeof(int),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay);
        public int YAxisSteps { get { return (int)GetValue(YAxisStepsProperty); } }
        public  static readonly BindableProperty KmMaxValueProperty =
            BindableProperty.Create(
                propertyName: "KmMaxValue",
                returnType: typeof(int),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay);
        public int KmMaxValue { get { return (int)GetValue(KmMaxValueProperty); } }
        public  static readonly BindableProperty KmStepsProperty =
            BindableProperty.Create(
                propertyName: "KmSteps",
                returnType: typeof(int),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay);
        public int KmSteps { get { return (int)GetValue(KmStepsProperty); } }
        public static readonly BindableProperty LiterMaxValueProperty =
            BindableProperty.Create(
                propertyName: "LiterMaxValue",
                returnType: typeof(int),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay);
        public int LiterMaxValue { get { return (int)GetValue(LiterMaxValueProperty); } }
        public static readonly BindableProperty LiterStepsProperty =
            BindableProperty.Create(
                propertyName: "LiterSteps",
                returnType: typeof(int),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay);
        public int LiterSteps { get { return (int)GetValue(LiterStepsProperty); } }
        /// <summary>
        /// The default value comes from the view's own collection. A view therefore has an empty
        /// collection that already triggers Draw before any XAxisValues is assigned.
        /// </summary>
        public static readonly BindableProperty XAxisValuesProperty =
            BindableProperty.Create(
                propertyName: "XAxisValues",
                returnType: typeof(ObservableCollection<BarDiagramData>),
                declaringType: typeof(BarDiagramView),
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: XAxisValuesProperty_Changed,
                defaultValueCreator: bindable => ((BarDiagramView)bindable).ownXAxisValues);

        /// <summary>
        /// Until values are set, each view draws a collection of its own.
        /// </summary>
        readonly ObservableCollection<BarDiagramData> ownXAxisValues = new ObservableCollection<BarDiagramData>();

        public BarDiagramView()
        {
            // The default collection is not passed through XAxisValuesProperty_Changed, so it is
            // subscribed here instead.
            ownXAxisValues.CollectionChanged += BarDiagramView_CollectionChanged;
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one. This
        /// way only the current collection triggers redraws, and Draw runs at once for the new
        /// data.
        /// </summary>
        private static void XAxisValuesProperty_Changed(BindableObject bindable, object oldValue, object newValue)
        {
            var canvas = (BarDiagramView)bindable;
            if (oldValue != null) ((ObservableCollection<BarDiagramData>)oldValue).CollectionChanged -= canvas.BarDiagramView_CollectionChanged;
            canvas.Draw();
            ((ObservableCollection<BarDiagramData>)newValue).CollectionChanged += canvas.BarDiagramView_CollectionChanged;
        }

        void BarDiagramView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Draw();
        }
        public ObservableCollection<BarDiagramData> XAxisValues
        {
            get { return (ObservableCollection<BarDiagramData>)GetValue(XAxisValuesProperty); }
            set { SetValue(XAxisValuesProperty, value); }
        }

        public static readonly BindableProperty StartVerbrauchValueProperty =
            BindableProperty.Create(
                propertyName: "StartVerbrauchValue",
                returnType: typeof(double),
                declaringType: typeof(BarDiagramView),
                defaultValue: 0d,
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: StartVerbrauchValueProperty_Changed);
        /// <summary>
        /// A new start consumption changes where the first connecting line begins, so the whole
        /// chart is rebuilt.
        /// </summary>
        private static void StartVerbrauchValueProperty_Changed(BindableObject bindable, object oldValue, object newValue)
        {
            ((BarDiagramView)bindable).Draw();
        }
        public double StartVerbrauchValue { get { return (double)GetValue(StartVerbrauchValueProperty); } set { SetValue(StartVerbrauchValueProperty, value); } }

        #region Colors
        /// <summary>
        /// The colors are plain fields, copied into the elements when Draw runs, so a change shows
        /// up only after the next Draw. Each "Different" color is used for every second column,
        /// alternating with its partner color.
        /// </summary>
        public Color BackgroundBalkenColor = Color.FromHex("#00B297");
        public Color BackgroundBalkenColorDifferent = Color.FromHex("03FFD8");
        public Color ColorAverageLine = Color.FromHex("#FF4A00");
        public Color ColorAverageLinePoint = Color.FromHex("#FF4A00");
        public Color ColorRightScale = Color.FromHex("#FF4A00");
        public Color ColorLeftScale = Color.FromHex("#00B297");
        public Color horizontalLineColor = Color.Black;
        public Color TextColorXScale = Color.FromHex("#00B297");
        public Color TextColorXScaleDifferent = Color.FromHex("03FFD8");
        public Color TextColorYScaleRight = Color.FromHex("#FF4A00");
        public Color TextColorYScaleLeft = Color.FromHex("#00B297");
        #endregion

        #region FontSizes
        /// <summary>
        /// The font sizes are read through FontSize lambdas when elements render, not copied when
        /// Draw runs.
        /// </summary>
        public int FontSizeTextAchsenBeschriftung = 11;
        public int FontSizeTextAchsenWerte = 12;
        public int FontSizeTextXWerte = 11;
        #endregion
        private void Draw()
        {
            // Redrawing is switched off while the element list is built and switched back on at
            // the end, just before ThrowRedrawEvent.
            AllowRedraw = false;
            // Integer division gives the number of horizontal rows below the top one. For example,
            // YAxisMaxValue 10 and YAxisSteps 2 give yMax 5, so six rows are drawn.
            var yMax = YAxisMaxValue / YAxisSteps;
            ObservableCollection<CanvasElement> canvasElements = new ObservableCollection<CanvasElement>();
            // Both spacings are lambdas, so they use the view's size at render time. With Height
            // 400 and yMax 5, each row is (400-100)/5 = 60 px apart. One axis unit is then
            // 60/YAxisSteps = 30 px, which is the factor used by all bar heights below.
            Func<float> yAxisSpaces = () => (float)(Height - 100) / (YAxisMaxValue / YAxisSteps);
            // Columns split Width-100 into Count+1 gaps, so the vertical lines run from x=50 to
            // x=Width-50.
            Func<float> xAxisSpaces = () => (float)(Width - 100) / (XAxisValues.Count + 1);
            // The loop runs yMax + 1 times, one row per step, so row i stands at i * YAxisSteps
            // units.
            for (var i = 0; i < yMax + 1; i++)
            {
                // Rows sit at 30 + spacing*index. The last row is pinned to Height-70, the
                // baseline every bar and point is measured from.
                var top = new Func<int, float>((index) => index < yMax
                ? (float)(30 + yAxisSpaces() * index)
                : (float)Height - 70);

                // Only the baseline row is drawn solid; the other rows are thin grid lines.
                var thickness = i == yMax ? 1 : 0.2f;
                var line = new LineElement(this)
                {
                    StrokeColorLine = horizontalLineColor,
                    StrokeThickness = thickness,
                    Index = i
                };
                line.DrawingArea = () => new Rectangle(48, (int)top(line.Index), (int)Width - 96, 0);
                canvasElements.Add(line);

                // Left labels count down from KmMaxValue by YAxisSteps*KmSteps per row. For
                // example, KmMaxValue 1000, YAxisSteps 2 and KmSteps 100 give 1000, 800, … down to
                // 0 at row 5.
                var textLeft = new TextElement(this)
                {
                    FontSize = () => FontSizeTextAchsenWerte,
                    Text = (KmMaxValue - (i * YAxisSteps * KmSteps)).ToString(),
                    TextAlignment = TextAlignment.End,
                    StrokeColorLine = TextColorYScaleLeft,
                    Index = i
                };
                textLeft.DrawingArea = () => new Rectangle(0, (int)top(textLeft.Index) + 5, 45, 50);
                canvasElements.Add(textLeft);
                // The right labels count down from LiterMaxValue the same way, in steps of
                // YAxisSteps*LiterSteps.
                var textRight = new TextElement(this)
                {
                    FontSize = () => FontSizeTextAchsenWerte,
                    Text = (LiterMaxValue - (i * YAxisSteps * LiterSteps)).ToString(),
                    TextAlignment = TextAlignment.Start,
                    StrokeColorLine = TextColorYScaleRight,
                    Index = i
                };
                textRight.DrawingArea = () => new Rectangle((int)Width - 45, (int)top(textRight.Index) + 5, 45, 50);
                canvasElements.Add(textRight);

                // The unit captions are added once, placed 10 px above the top row.
                if (i == 0)
                {
                    var textLeftMengeneinheit = new TextElement(this)
                    {
                        FontSize = () => FontSizeTextAchsenBeschriftung,
                        Text = "km",
                        TextAlignment = TextAlignment.End,
                        StrokeColorLine = TextColorYScaleLeft,
                        Index = i
                    };
                    textLeftMengeneinheit.DrawingArea = () => new Rectangle(25, (int)top(textLeftMengeneinheit.Index) - 10, 20, 50);
                    canvasElements.Add(textLeftMengeneinheit);
                    var textRightMengeneinheit = new TextElement(this)
                    {
                        FontSize = () => FontSizeTextAchsenBeschriftung,
                        Text = "Liter/100km",
                        TextAlignment = TextAlignment.End,
                        StrokeColorLine = TextColorYScaleRight,
                        Index = i
                    };
                    textRightMengeneinheit.DrawingArea = () => new Rectangle((int)Width - 75, (int)top(textRightMengeneinheit.Index) - 10, 45, 50);
                    canvasElements.Add(textRightMengeneinheit);
                }
            }
            Color strokeColor = ColorLeftScale;
            // Count+2 vertical lines are drawn: the left border at index 0, one line per entry,
            // and the right border at Count+1.
            for (var i = 0; i < XAxisValues.Count + 2; i++)
            {
                var left = new Func<int, float>((index) => 50f + xAxisSpaces() * index);

                // Both borders are solid. The right border takes the right-scale color, and every
                // other line takes the left-scale color.
                var thickness = i == 0 || i == XAxisValues.Count + 1 ? 1 : 0.2f;
                if (i == XAxisValues.Count + 1)
                {
                    strokeColor = ColorRightScale;
                }
                else
                {
                    strokeColor = ColorLeftScale;
                }
                var line = new LineElement(this)
                {
                    StrokeColorLine = strokeColor,
                    StrokeThickness = thickness,
                    Index = i
                };
                // Vertical lines run from y=30 down to Height-68, just past the baseline.
                line.DrawingArea = () => new Rectangle((int)left(line.Index), 30, 0, (int)Height - 68 - 30);
                canvasElements.Add(line);
            }

            var indexText = 0;
            var textColorXScale = TextColorXScale;
            // Labels follow collection order for alternating color and height, but are placed by
            // item.Nr. So Nr picks the vertical line, at x = 50 + spacing*Nr, that the label is
            // centered on.
            foreach (var item in XAxisValues)
            {
                var left = new Func<int, float>((index) => 50f + xAxisSpaces() * index);
                indexText++;
                if (indexText % 2 == 0)
                {
                    textColorXScale = TextColorXScaleDifferent;
                }
                else
                {
                    textColorXScale = TextColorXScale;
                }
                var text = new TextElement(this)
                {
                    FontSize = () => FontSizeTextXWerte,
                    Text = item.Datum,
                    TextAlignment = TextAlignment.Center,
                    StrokeColorLine = textColorXScale,
                    Index = item.Nr
                };
                // Even-numbered labels sit 13 px lower than odd ones, so neighboring labels are
                // split into two rows.
                if (indexText % 2 == 0)
                {
                    text.DrawingArea = () => new Rectangle((int)left(text.Index) - 25, (int)Height - 35, 50, 50);
                }
                else
                {
                    text.DrawingArea = () => new Rectangle((int)left(text.Index) - 25, (int)Height - 48, 50, 50);
                }
                canvasElements.Add(text);
            }

            Color strokeColorBalken = BackgroundBalkenColor;
            int indexBalken = 0;
            // The first entry's "previous" consumption is StartVerbrauchValue; after that, each
            // entry passes its Verbrauch on to the next.
            double verbrauchBefore = StartVerbrauchValue;
            Func<float> startTop = () => (float)Height - 70;
            // Bars are laid out in Nr order, so the consumption line links entries by Nr, whatever
            // the collection order.
            foreach (var item in XAxisValues.OrderBy(a => a.Nr))
            {
                indexBalken++;
                if (indexBalken % 2 == 0)
                {
                    strokeColorBalken = BackgroundBalkenColorDifferent;
                }
                else
                {
                    strokeColorBalken = BackgroundBalkenColor;
                }
                // Writes the previous consumption back into the data item, where the
                // connecting-line lambda reads it at render time.
                item.VerbrauchBefore = verbrauchBefore;
                startTop = () => (float)Height - 70;
                var left = new Func<float>(() => 50f + xAxisSpaces() * item.Nr);
                // The bar has a negative height, so it rises from the baseline by Distanz/100 axis
                // units. With 30 px per unit, Distanz 500 gives 150 px.
                var barAverage = new LineElement(this)
                {
                    StrokeColorLine = strokeColorBalken,
                    StrokeThickness = 10,
                    DrawingArea = () => new Rectangle((int)left(), (int)startTop(), 0, (startTop() - item.Distanz / 100d * yAxisSpaces() / YAxisSteps) - startTop())
                };
                canvasElements.Add(barAverage);
                // The line starts at this item's point (Verbrauch/2 units above the baseline) and
                // has a width of minus one column spacing. Its height is the difference of the two
                // halved consumptions, so it ends at the previous column at the previous
                // consumption's height. For Nr 1, that is the left border at StartVerbrauchValue.
                var barActual = new LineElement(this)
                {
                    StrokeColorLine = ColorAverageLine,
                    StrokeThickness = 1,
                    DrawingArea = () => new Rectangle((int)left(), (int)(Height - 70 - item.Verbrauch / 2 * yAxisSpaces() / YAxisSteps), (int)(50 + xAxisSpaces() * (item.Nr - 1) - left()), (int)((item.Verbrauch / 2 - item.VerbrauchBefore / 2) * yAxisSpaces() / YAxisSteps))
                };
                canvasElements.Add(barActual);
                // Only when there are exactly seven entries does the last one get a flat line
                // extending its level to the right.
                if (indexBalken == XAxisValues.Count && XAxisValues.Count == 7)
                {
                    var barActualEnd = new LineElement(this)
                    {
                        StrokeColorLine = ColorAverageLine,
                        StrokeThickness = 1,
                        DrawingArea = () => new Rectangle((int)left(), (int)(Height - 70 - item.Verbrauch / 2 * yAxisSpaces() / YAxisSteps), xAxisSpaces() - 0.1 * (item.Nr - 1), 0)
                    };
                    canvasElements.Add(barActualEnd);
                }
                // The 6×6 circle is offset by 3 px in x and y, so it is centered on the
                // consumption point.
                var barActualPoint = new CircleElement(this)
                {
                    FillColor = ColorAverageLinePoint,
                    CanvasDrawMode = CanvasDrawMode.Fill,
                    DrawingArea = () => new Rectangle((int)(left() - 3), Height - 73 - item.Verbrauch / 2 * yAxisSpaces() / YAxisSteps, 6, 6)
                };
                canvasElements.Add(barActualPoint);
                verbrauchBefore = item.Verbrauch;
            }
            // The finished list replaces the old one in a single assignment rather than being
            // edited in place.
            CanvasElements = canvasElements;
            AllowRedraw = true;
            ThrowRedrawEvent();
        }
    }
}
