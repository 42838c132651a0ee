/*
 * Describes what the platform renderer draws. Callers fill CanvasElements with line, arc, circle,
 * text and rectangle elements that carry their colors, thickness, draw mode and area, then call
 * ThrowRedrawEvent, which raises RedrawCalled so the renderer repaints.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace VKalkulator.Views
{
    /// <summary>
    /// A view drawn by the platform from a list of canvas elements, in Forms units.
    /// </summary>
    public class XamarinCanvasView : View
    {
        public delegate void RedrawCalledHandler();

        public event RedrawCalledHandler RedrawCalled;

        /// <summary>
        /// Only code inside this class can raise RedrawCalled, and only ThrowRedrawEvent does, so
        /// changing this list asks for no repaint through that event by itself.
        /// </summary>
        public ObservableCollection<CanvasElement> CanvasElements { get; set; } = new ObservableCollection<CanvasElement>();

        /// <summary>
        /// While false, ThrowRedrawEvent does nothing, so a half-built list is never drawn.
        /// </summary>
        public bool AllowRedraw { get; set; } = true;

        public void ThrowRedrawEvent()
        {
            if (AllowRedraw)
            {
                // With no subscriber, for example before a renderer is attached, the call does
                // nothing.
                RedrawCalled?.Invoke();
            }
        }

        public enum CanvasDrawMode
        {
            Stroke,
            Fill,
            FillAndStroke
        }

        /// <summary>
        /// The constructor only records the view. It does not add the element to CanvasElements, so
        /// the caller adds it.
        /// </summary>
        public class CanvasElement
        {
            public CanvasElement(XamarinCanvasView canvasView)
            {
                CanvasView = canvasView;
            }

            public XamarinCanvasView CanvasView { get; }

            /// <summary>
            /// Read at every draw, so the area follows the view's size.
            /// </summary>
            public Func<Rectangle> DrawingArea { get; set; }
            public Color StrokeColorLine { get; set; }
            public Color FillColor { get; set; }
            public float StrokeThickness { get; set; }
            public CanvasDrawMode CanvasDrawMode { get; set; }
            public int Index { get; set; }
        }

        /// <summary>
        /// LineElement and CircleElement add nothing to the base, so only DrawingArea and the
        /// shared settings describe them.
        /// </summary>
        public class LineElement : CanvasElement
        {
            public LineElement(XamarinCanvasView canvasView) : base(canvasView) { }
        }

        public class ArcElement : CanvasElement
        {
            public ArcElement(XamarinCanvasView canvasView) : base(canvasView) { }

            public float StartAngle { get; set; }
            public float Angle { get; set; }
        }

        public class CircleElement : CanvasElement
        {
            public CircleElement(XamarinCanvasView canvasView) : base(canvasView) { }
        }

        public class TextElement : CanvasElement
        {
            public TextElement(XamarinCanvasView canvasView) : base(canvasView) { }

            public string Text { get; set; }
            /// <summary>
            /// A function, like DrawingArea, rather than a fixed value.
            /// </summary>
            public Func<double> FontSize { get; set; }
            public TextAlignment TextAlignment { get; set; }
        }

        public class RectangleElement : CanvasElement
        {
            public RectangleElement(XamarinCanvasView canvasView) : base(canvasView) { }

            public float BorderRadius { get; set; }
        }
    }
}
