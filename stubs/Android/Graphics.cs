// Stand-in for Android's graphics and views: a Canvas keeps the list of its draw calls, in pixels,
// and View.Invalidate() draws the view again on a new Canvas.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1 }

    public class Paint
    {
        private Style style = Style.Fill;
        private Shader shader;

        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }

        public PaintFlags Flags { get; set; }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public Cap StrokeCap { get; set; }
        public float TextSize { get; set; }
        public Align TextAlign { get; set; }
        public bool Dither { get; set; }

        public void SetStyle(Style style) => this.style = style;
        public Style GetStyle() => style;
        public Shader SetShader(Shader shader) => this.shader = shader;
        public Shader GetShader() => shader;

        public enum Style { Fill, Stroke, FillAndStroke }
        public enum Cap { Butt, Round, Square }
        public enum Align { Left, Center, Right }
    }

    public class Shader
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
        {
            Points = new[] { x0, y0, x1, y1 };
            Colors = new[] { color0, color1 };
            Tile = tile;
        }

        public float[] Points { get; }
        public Color[] Colors { get; }
        public TileMode Tile { get; }
    }

    public class Rect
    {
        public Rect(int left, int top, int right, int bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class RectF
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public float Left { get; }
        public float Top { get; }
        public float Right { get; }
        public float Bottom { get; }
    }

    /// <summary>
    /// Keeps its arcs as numbers: rectangle, start angle and sweep of each.
    /// </summary>
    public class Path
    {
        public List<float> Values { get; } = new List<float>();

        /// <summary>
        /// forceMoveTo is ignored in this stub, unlike Android, where false joins the arc to the
        /// path's last point with a line.
        /// </summary>
        public void ArcTo(RectF oval, float startAngle, float sweepAngle, bool forceMoveTo)
        {
            Values.AddRange(new[] { oval.Left, oval.Top, oval.Right, oval.Bottom, startAngle, sweepAngle });
        }
    }

    /// <summary>
    /// One call on a canvas: its name, its numbers in pixels, the paint's colour, style, stroke
    /// width and shader at that moment, and the text drawn.
    /// </summary>
    public record DrawCall(string Name, float[] Values, Color Color, Paint.Style Style, float StrokeWidth, Shader Shader = null, string Text = null);

    /// <summary>
    /// Nothing is rendered in this stub: each draw method only appends a DrawCall, unlike Android,
    /// whose canvas paints into its bitmap.
    /// </summary>
    public class Canvas
    {
        public List<DrawCall> Calls { get; } = new List<DrawCall>();

        private void Add(string name, Paint paint, string text, params float[] values) =>
            Calls.Add(new DrawCall(name, values, paint.Color, paint.GetStyle(), paint.StrokeWidth, paint.GetShader(), text));

        public void DrawPaint(Paint paint) => Add(nameof(DrawPaint), paint, null);
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) => Add(nameof(DrawLine), paint, null, startX, startY, stopX, stopY);
        public void DrawRect(Rect rect, Paint paint) => Add(nameof(DrawRect), paint, null, rect.Left, rect.Top, rect.Right, rect.Bottom);
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) => Add(nameof(DrawRoundRect), paint, null, rect.Left, rect.Top, rect.Right, rect.Bottom, rx, ry);
        public void DrawCircle(float cx, float cy, float radius, Paint paint) => Add(nameof(DrawCircle), paint, null, cx, cy, radius);
        /// <summary>
        /// useCenter is ignored in this stub, while Android then draws the arc as a wedge closed
        /// through the oval's centre.
        /// </summary>
        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) => Add(nameof(DrawArc), paint, null, oval.Left, oval.Top, oval.Right, oval.Bottom, startAngle, sweepAngle);
        public void DrawPath(Path path, Paint paint) => Add(nameof(DrawPath), paint, null, path.Values.ToArray());
        public void DrawText(string text, float x, float y, Paint paint) => Add(nameof(DrawText), paint, text, x, y, paint.TextSize);
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Android.Content.Context context) { Context = context; }
        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle) : this(context) { }

        public Android.Content.Context Context { get; }
        public Android.Content.Res.Resources Resources => Context.Resources;
        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// The canvas of the last draw.
        /// </summary>
        public Android.Graphics.Canvas DrawnCanvas { get; private set; }

        /// <summary>
        /// Only width and height are kept in this stub; unlike Android, no position is stored and
        /// no layout or size-change callback runs.
        /// </summary>
        public virtual void Layout(int left, int top, int right, int bottom)
        {
            Width = right - left;
            Height = bottom - top;
        }

        public void Draw(Android.Graphics.Canvas canvas)
        {
            DrawnCanvas = canvas;
            OnDraw(canvas);
            DispatchDraw(canvas);
        }

        /// <summary>
        /// Draws at once on a new canvas in this stub, whereas Android only schedules a later draw
        /// on the UI thread.
        /// </summary>
        public void Invalidate() => Draw(new Android.Graphics.Canvas());

        protected virtual void OnDraw(Android.Graphics.Canvas canvas) { }

        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas) { }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Android.Content.Context context) : base(context) { }

        public void AddView(View child)
        {
            children.Add(child);
            child.Layout(0, 0, Width, Height);
        }

        public override void Layout(int left, int top, int right, int bottom)
        {
            base.Layout(left, top, right, bottom);
            children.ForEach(c => c.Layout(0, 0, Width, Height));
        }

        protected override void DispatchDraw(Android.Graphics.Canvas canvas) => children.ForEach(c => c.Draw(canvas));
    }
}
