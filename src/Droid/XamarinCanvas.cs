/*
 * Draws the element list of a shared XamarinCanvasView onto an Android View. OnDraw walks
 * XamarinCanvasView.CanvasElements in list order, so later elements paint over earlier ones. The
 * element's runtime type selects the routine: line, arc, circle, text or rectangle; any other type
 * is skipped. Positions come from each element's DrawingArea and are scaled to pixels by Resize,
 * using the density given to the constructor. XamarinCanvasView must be assigned before the first
 * draw.
 */
using System;
using Android.Graphics;
using Android.Content;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using VKalkulator.Views;
using static VKalkulator.Views.XamarinCanvasView;

namespace VKalkulator.Droid
{
    
    public class XamarinCanvas : Android.Views.View
    {
        /// <summary>
        /// Pixels per unit of DrawingArea, fixed at construction and used by both Resize overloads.
        /// </summary>
        private readonly float density;

        public XamarinCanvasView XamarinCanvasView { get; set; }

        public XamarinCanvas(float density, Context context) : base(context)
        {
            this.density = density;
        }

        public XamarinCanvas(float density, Context context, Android.Util.IAttributeSet attributes) : base(context, attributes)
        {
            this.density = density;
        }

        public XamarinCanvas(float density, Context context, Android.Util.IAttributeSet attributes, int defStyle) : base(context, attributes, defStyle)
        {
            this.density = density;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            HandleShapeDraw(canvas);
        }

        protected virtual void HandleShapeDraw(Canvas canvas)
        {
            foreach (var e in XamarinCanvasView.CanvasElements)
            {
                // The far corner is computed as X + Width and Y + Height before scaling.
                var rect = e.DrawingArea();

                if (e is LineElement line)
                {
                    var paint = new Paint(PaintFlags.AntiAlias);
                    paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                    paint.StrokeWidth = Resize(line.StrokeThickness);
                    paint.StrokeCap = Android.Graphics.Paint.Cap.Butt;
                    paint.Color = line.StrokeColorLine.ToAndroid();
                    // A line runs from the area's top-left corner to its far corner. For example,
                    // X 10, Y 20, Width 30, Height 0 at density 2 draws from (20, 40) to (80, 40).
                    // A negative width or height points it the other way.
                    canvas.DrawLine(Resize(rect.X), Resize(rect.Y), Resize(rect.Width + rect.X), Resize(rect.Height + rect.Y), paint);                    
                }
                else if (e is ArcElement arc)
                {
                    switch (arc.CanvasDrawMode)
                    {
                        case CanvasDrawMode.Stroke:
                            var stroke = Resize(arc.StrokeThickness);
                            // The oval is inset by half the stroke width on each side, so the
                            // stroked band stays inside the area. For an area from 0 to 100 at
                            // density 1 with thickness 10, the oval spans 5 to 95.
                            var arcrectstr = new RectF(stroke / 2 + Resize(rect.X), stroke / 2 + Resize(rect.Y), Resize(rect.Width + rect.X) - stroke / 2, Resize(rect.Height + rect.Y) - stroke / 2);
                            var strokePaint = new Paint(PaintFlags.AntiAlias);
                            strokePaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                            strokePaint.StrokeWidth = stroke;
                            strokePaint.StrokeCap = Android.Graphics.Paint.Cap.Butt;
                            strokePaint.Color = arc.StrokeColorLine.ToAndroid();

                            var strokePath = new Android.Graphics.Path();
                            // Subtracting 90 moves angle 0 from Android's 3 o'clock to 12 o'clock,
                            // and the sweep runs clockwise. forceMoveTo true starts a new contour,
                            // so no line joins the arc to the path origin.
                            strokePath.ArcTo(arcrectstr, arc.StartAngle - 90, arc.Angle, true);
                            canvas.DrawPath(strokePath, strokePaint);
                            break;

                        case CanvasDrawMode.Fill:
                            // A filled arc uses the full area without inset. DrawArc with
                            // useCenter true closes it into a pie slice through the centre.
                            var arcrectfill = new RectF(Resize(rect.X), Resize(rect.Y), Resize(rect.Width + rect.X), Resize(rect.Height + rect.Y));
                            var fillPaint = new Paint();
                            fillPaint.SetStyle(Android.Graphics.Paint.Style.Fill);
                            fillPaint.Color = arc.FillColor.ToAndroid();
                            canvas.DrawArc(arcrectfill, arc.StartAngle - 90, arc.Angle, true, fillPaint);
                            break;
                    }
                }
                else if (e is CircleElement circle)
                {
                    // The radius is half the larger side, so for a non-square area the circle
                    // extends past the shorter side. For example, Width 100 and Height 60 give
                    // radius 50 around the centre (50, 30).
                    var radius = Resize((rect.Width > rect.Height ? rect.Width : rect.Height) / 2);
                    var cPaint = new Paint();
                    switch (circle.CanvasDrawMode)
                    {
                        case CanvasDrawMode.Stroke:
                            // The radius is inset by half the stroke width in pixels, so the
                            // stroked band stays inside the area, as for the arc.
                            radius -= Resize(circle.StrokeThickness) / 2;
                            cPaint.Flags = PaintFlags.AntiAlias;
                            cPaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                            cPaint.StrokeWidth = Resize(circle.StrokeThickness);
                            cPaint.StrokeCap = Android.Graphics.Paint.Cap.Butt;
                            cPaint.Color = circle.StrokeColorLine.ToAndroid();
                            canvas.DrawCircle(Resize(rect.Width / 2 + rect.X), Resize(rect.Height / 2 + rect.Y), radius, cPaint);
                            break;
                        case CanvasDrawMode.Fill:
                            // The fill paint has no anti-alias flag, unlike the stroke modes.
                            cPaint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                            cPaint.Color = circle.FillColor.ToAndroid();
                            canvas.DrawCircle(Resize(rect.Width / 2 + rect.X), Resize(rect.Height / 2 + rect.Y), radius, cPaint);
                            break;
                        case CanvasDrawMode.FillAndStroke:
                            // One Paint serves both passes. The fill uses the inset radius, then
                            // the same paint switches to stroke mode and draws the ring, so the
                            // ring's inner half covers the fill's edge.
                            radius -= Resize(circle.StrokeThickness) / 2;
                            cPaint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                            cPaint.Color = circle.FillColor.ToAndroid();
                            canvas.DrawCircle(Resize(rect.Width / 2 + rect.X), Resize(rect.Height / 2 + rect.Y), radius, cPaint);

                            cPaint.Flags = PaintFlags.AntiAlias;
                            cPaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                            cPaint.StrokeWidth = Resize(circle.StrokeThickness);
                            cPaint.StrokeCap = Android.Graphics.Paint.Cap.Butt;
                            cPaint.Color = circle.StrokeColorLine.ToAndroid();
                            canvas.DrawCircle(Resize(rect.Width / 2 + rect.X), Resize(rect.Height / 2 + rect.Y), radius, cPaint);
                            break;
                    }
                }
                else if (e is TextElement textElement)
                {
                    // loc is the anchor x: the area's left edge, centre or right edge. The
                    // matching Paint.TextAlign makes Android start, centre or end the text at that
                    // point.
                    float loc = 0;
                    switch (textElement.TextAlignment)
                    {
                        case TextAlignment.Start:
                            loc = (float)(rect.X);
                            break;
                        case TextAlignment.Center:
                            loc = (float)(rect.Width / 2 + rect.X);
                            break;
                        case TextAlignment.End:
                            loc = (float)(rect.Width + rect.X);
                            break;
                        default:
                            loc = (float)rect.X;
                            break;
                    }

                    var text = textElement.Text;
                    var textPaint = new Paint()
                    {
                        Color = textElement.StrokeColorLine.ToAndroid(),
                        TextSize = Resize(textElement.FontSize()),
                        TextAlign = ConvertToAndroidTextAlignment(textElement.TextAlignment)
                    };
                    // rect.Y is passed as the baseline, not the top, so glyphs rise above the
                    // area's top edge and descenders fall below it.
                    canvas.DrawText(text, Resize(loc), Resize(rect.Y), textPaint);
                }
                else if (e is RectangleElement rectangle)
                {
                    var drawRect = new RectF(Resize(rect.Left), Resize(rect.Top), Resize(rect.Right), Resize(rect.Bottom));
                    // The same corner radius is used for x and y.
                    var br = Resize(rectangle.BorderRadius);
                    var paint = new Paint();

                    switch (rectangle.CanvasDrawMode)
                    {
                        case CanvasDrawMode.Stroke:
                            br -= rectangle.StrokeThickness;
                            paint.Flags = PaintFlags.AntiAlias;
                            paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                            paint.StrokeWidth = Resize(rectangle.StrokeThickness);
                            paint.StrokeCap = Android.Graphics.Paint.Cap.Butt;
                            paint.Color = rectangle.StrokeColorLine.ToAndroid();
                            canvas.DrawRoundRect(drawRect, br, br, paint);
                            break;
                        case CanvasDrawMode.Fill:
                            paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                            paint.Color = rectangle.FillColor.ToAndroid();
                            canvas.DrawRoundRect(drawRect, br, br, paint);
                            break;
                        case CanvasDrawMode.FillAndStroke:
                            paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
                            paint.Color = rectangle.FillColor.ToAndroid();
                            // The fill is drawn first with the full corner radius; the outline
                            // then goes over it with the reduced radius.
                            canvas.DrawRoundRect(drawRect, br, br, paint);

                            br -= rectangle.StrokeThickness;
                            paint.Flags = PaintFlags.AntiAlias;
                            paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                            paint.StrokeWidth = Resize(rectangle.StrokeThickness);
                            paint.StrokeCap = Android.Graphics.Paint.Cap.Butt;
                            paint.Color = rectangle.StrokeColorLine.ToAndroid();
                            canvas.DrawRoundRect(drawRect, br, br, paint);
                            break;
                    }
                }
            }
            
        }

        /// <summary>
        /// Converts units to pixels; for example, 12 at density 3 gives 36.
        /// </summary>
        private float Resize(float input)
        {
            return (input * density);
        }

        /// <summary>
        /// Lets double values be passed straight in; they are narrowed to float before scaling.
        /// </summary>
        private float Resize(double input)
        {
            return Resize((float)input);
        }

        /// <summary>
        /// Unknown alignments fall back to Left, which matches the Start fallback used for the
        /// anchor position.
        /// </summary>
        private Paint.Align ConvertToAndroidTextAlignment(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Start:
                    return Android.Graphics.Paint.Align.Left;                    
                case TextAlignment.Center:
                    return Android.Graphics.Paint.Align.Center;
                case TextAlignment.End:
                    return Android.Graphics.Paint.Align.Right;
                default:
                    return Android.Graphics.Paint.Align.Left;
            }
        }

    }
}
