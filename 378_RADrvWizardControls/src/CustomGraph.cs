using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>
    /// A schematic graph built from named items in graph units: horizontal and vertical lines with
    /// labels, curves through points, an irregular ("random") line, shaded regions, labels with an
    /// arrow to a point, and a labelled range between two vertical lines. The X axis runs from
    /// -XAxisRangeToZero to XAxisRangeZeroTo, the Y axis likewise; the items are scaled into the
    /// control. Adding an item under a name that stands replaces it.
    /// </summary>
    public class CustomGraph : Control
    {
        private abstract class Item
        {
            public abstract void Draw(CustomGraph g, Graphics gr);
        }

        private class HLine : Item
        {
            public double Y, X0 = double.NaN, X1 = double.NaN; public string Label; public Pen Pen;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                float y = g.ScreenY(Y);
                float x0 = g.ScreenX(double.IsNaN(X0) ? g.XMin : X0), x1 = g.ScreenX(double.IsNaN(X1) ? g.XMax : X1);
                gr.DrawLine(Pen, x0, y, x1, y);
                if (!string.IsNullOrEmpty(Label)) gr.DrawString(Label, g.Font, Brushes.Black, x0 + 2, y - g.Font.Height);
            }
        }

        private class VLine : Item
        {
            public double X, Y0 = double.NaN, Height = double.NaN; public string Label; public Pen Pen;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                float x = g.ScreenX(X);
                if (double.IsNaN(Y0)) gr.DrawLine(Pen, x, g.ScreenY(g.YMax), x, g.ScreenY(g.YMin));
                else gr.DrawLine(Pen, x, g.ScreenY(Y0 + Height), x, g.ScreenY(Y0));
                if (!string.IsNullOrEmpty(Label)) gr.DrawString(Label, g.Font, Brushes.Black, x + 2, g.ScreenY(g.YMax));
            }
        }

        private class Curve : Item
        {
            public PointF[] Points; public float Tension; public Pen Pen;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                if (Points.Length < 2) return;
                PointF[] p = Array.ConvertAll(Points, g.Screen);
                gr.DrawCurve(Pen, p, Tension);
            }
        }

        private class EquationLine : Item
        {
            public double X0, X1; public EquationLineFunction Function; public Pen Pen;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                // Sampled at every other pixel; points where the function gives no number break the line.
                List<PointF> run = new List<PointF>();
                float left = g.ScreenX(X0), right = g.ScreenX(X1);
                int steps = Math.Max(2, (int)((right - left) / 2));
                for (int i = 0; i <= steps; i++)
                {
                    double x = X0 + (X1 - X0) * i / steps, y = Function(x);
                    if (double.IsNaN(y) || double.IsInfinity(y))
                    {
                        if (run.Count > 1) gr.DrawLines(Pen, run.ToArray());
                        run.Clear();
                        continue;
                    }
                    run.Add(new PointF(g.ScreenX(x), g.ScreenY(Math.Max(g.YMin, Math.Min(g.YMax, y)))));
                }
                if (run.Count > 1) gr.DrawLines(Pen, run.ToArray());
            }
        }

        private class RandomLine : Item
        {
            public double X0, Y0, X1, Y1, Randomtivity; public int Seed; public Pen Pen;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                Random random = new Random(Seed);
                const int n = 16;
                double stray = Randomtivity * (g.YMax - g.YMin) * 0.05;
                PointF[] points = new PointF[n + 1];
                for (int i = 0; i <= n; i++)
                {
                    double t = (double)i / n;
                    double wobble = i == 0 || i == n ? 0 : (random.NextDouble() * 2 - 1) * stray;
                    points[i] = g.Screen(new PointF((float)(X0 + (X1 - X0) * t), (float)(Y0 + (Y1 - Y0) * t + wobble)));
                }
                gr.DrawLines(Pen ?? Pens.Black, points);
            }
        }

        private class Shade : Item
        {
            public RectangleF Area; public Brush Brush;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                float x0 = g.ScreenX(Area.Left), x1 = g.ScreenX(Area.Right), y0 = g.ScreenY(Area.Top), y1 = g.ScreenY(Area.Bottom);
                gr.FillRectangle(Brush, Math.Min(x0, x1), Math.Min(y0, y1), Math.Abs(x1 - x0), Math.Abs(y1 - y0));
            }
        }

        private class ArrowLabel : Item
        {
            public PointF At; public string Text; public bool Show; public Pen Pen; public Brush Brush;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                if (!Show) return;
                PointF p = g.Screen(At);
                SizeF size = gr.MeasureString(Text, g.Font);
                // The text stands up and to the left of the point, kept inside the control.
                float tx = Math.Max(0, Math.Min(p.X - size.Width - 10, g.Width - size.Width));
                float ty = Math.Max(0, p.Y - size.Height - 14);
                gr.DrawString(Text, g.Font, Brush, tx, ty);
                gr.DrawLine(Pen, tx + size.Width / 2, ty + size.Height, p.X, p.Y);
            }
        }

        private class RangeLabel : Item
        {
            public string Text, From, To; public bool LabelBelow; public Pen Pen;
            public override void Draw(CustomGraph g, Graphics gr)
            {
                Item a, b;
                if (!g.items.TryGetValue(From, out a) || !g.items.TryGetValue(To, out b) || !(a is VLine) || !(b is VLine)) return;
                float x0 = g.ScreenX(((VLine)a).X), x1 = g.ScreenX(((VLine)b).X);
                float y = g.ScreenY(g.YMin) - g.Font.Height * 2;
                gr.DrawLine(Pen, (x0 + x1) / 2, y, x0, y);
                gr.DrawLine(Pen, (x0 + x1) / 2, y, x1, y);
                SizeF size = gr.MeasureString(Text, g.Font);
                gr.DrawString(Text, g.Font, Brushes.Black, (x0 + x1 - size.Width) / 2, LabelBelow ? y + 2 : y - size.Height - 2);
            }
        }

        private readonly Dictionary<string, Item> items = new Dictionary<string, Item>();
        private readonly List<string> order = new List<string>();
        private bool showGraph = true, showAxisNumbers = true;
        private double xToZero, xZeroTo, yToZero, yZeroTo;
        private const int Margin = 24;

        public CustomGraph()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            XAxisColor = YAxisColor = Color.Black;
        }

        /// <summary>The value of a line at x (NaN where it has none).</summary>
        public delegate double EquationLineFunction(double x);

        private string xAxisLabel, yAxisLabel;

        /// <summary>Text at the end of the X axis (its units).</summary>
        public string XAxisLabel { get { return xAxisLabel; } set { xAxisLabel = value; Invalidate(); } }

        /// <summary>Text at the top of the Y axis (its units).</summary>
        public string YAxisLabel { get { return yAxisLabel; } set { yAxisLabel = value; Invalidate(); } }

        public bool ShowGraph { get { return showGraph; } set { showGraph = value; Invalidate(); } }
        public bool ShowAxisNumbers { get { return showAxisNumbers; } set { showAxisNumbers = value; Invalidate(); } }
        public Color XAxisColor { get; set; }
        public Color YAxisColor { get; set; }
        public double XAxisRangeToZero { get { return xToZero; } set { xToZero = value; Invalidate(); } }
        public double XAxisRangeZeroTo { get { return xZeroTo; } set { xZeroTo = value; Invalidate(); } }
        public double YAxisRangeToZero { get { return yToZero; } set { yToZero = value; Invalidate(); } }
        public double YAxisRangeZeroTo { get { return yZeroTo; } set { yZeroTo = value; Invalidate(); } }

        private double XMin { get { return -Math.Abs(xToZero); } }
        private double XMax { get { return xZeroTo; } }
        private double YMin { get { return -Math.Abs(yToZero); } }
        private double YMax { get { return yZeroTo; } }

        private float ScreenX(double x)
        {
            double span = XMax - XMin;
            return (float)(Margin + (span <= 0 ? 0 : (x - XMin) / span * (Width - 2 * Margin)));
        }

        private float ScreenY(double y)
        {
            double span = YMax - YMin;
            return (float)(Height - Margin - (span <= 0 ? 0 : (y - YMin) / span * (Height - 2 * Margin)));
        }

        private PointF Screen(PointF p)
        {
            return new PointF(ScreenX(p.X), ScreenY(p.Y));
        }

        private void Put(string name, Item item)
        {
            if (!items.ContainsKey(name)) order.Add(name);
            items[name] = item;
            Invalidate();
        }

        public void ClearGraph()
        {
            items.Clear();
            order.Clear();
            Invalidate();
        }

        public void AddHorizontalLine(string name, double y, string label, Pen pen)
        {
            Put(name, new HLine { Y = y, Label = label, Pen = pen });
        }

        /// <summary>A horizontal line from x0 to x1 only; NaN for either runs it to that end of the axis.</summary>
        public void AddHorizontalLine(string name, double y, double x0, double x1, string label, Pen pen)
        {
            Put(name, new HLine { Y = y, X0 = x0, X1 = x1, Label = label, Pen = pen });
        }

        public void AddVerticalLine(string name, double x, string label, Pen pen)
        {
            Put(name, new VLine { X = x, Label = label, Pen = pen });
        }

        /// <summary>A vertical line at x from y up by height (graph units).</summary>
        public void AddVerticalLine(string name, double x, double y, double height, string label, Pen pen)
        {
            Put(name, new VLine { X = x, Y0 = y, Height = height, Label = label, Pen = pen });
        }

        /// <summary>The line y = function(x) between xMin and xMax.</summary>
        public void AddEquationLine(string name, double xMin, double xMax, EquationLineFunction function, Pen pen)
        {
            Put(name, new EquationLine { X0 = xMin, X1 = xMax, Function = function, Pen = pen });
        }

        public void AddPointsCurve(string name, PointF[] points, float tension, Pen pen)
        {
            Put(name, new Curve { Points = points, Tension = tension, Pen = pen });
        }

        /// <summary>An irregular line from (x0, y0) to (x1, y1); randomtivity (0-1) sets how far it
        /// strays, as a share of the Y range.</summary>
        public void AddRandomLine(string name, double x0, double y0, double x1, double y1, double randomtivity, Pen pen)
        {
            Put(name, new RandomLine { X0 = x0, Y0 = y0, X1 = x1, Y1 = y1, Randomtivity = randomtivity, Seed = name.GetHashCode(), Pen = pen });
        }

        private T Get<T>(string name) where T : Item
        {
            Item item;
            items.TryGetValue(name, out item);
            Invalidate();
            return item as T ?? (T)Activator.CreateInstance(typeof(T));
        }

        public void ChangeHorizontalLineLocation(string name, double y) { Get<HLine>(name).Y = y; }
        public void ChangeHorizontalLineLocation(string name, double y, double x0, double x1) { HLine l = Get<HLine>(name); l.Y = y; l.X0 = x0; l.X1 = x1; }
        public void ChangeRandomLineRandomtivity(string name, double randomtivity) { Get<RandomLine>(name).Randomtivity = randomtivity; }
        /// <summary>Lays the graph out and draws it again (after it was hidden on another tab).</summary>
        public void RefreshLayout() { PerformLayout(); Refresh(); }
        public void ChangeVerticalLineLocation(string name, double x) { Get<VLine>(name).X = x; }
        public void ChangePointsCurve(string name, PointF[] points) { Get<Curve>(name).Points = points; }
        public void ChangeArrowLabelLocation(string name, float x, float y) { Get<ArrowLabel>(name).At = new PointF(x, y); }
        public void ChangeArrowLabelShowLabel(string name, bool showLabel) { Get<ArrowLabel>(name).Show = showLabel; }
        public void ChangeShadedRegionLocation(string name, float left, float top, float right, float bottom) { Get<Shade>(name).Area = RectangleF.FromLTRB(left, top, right, bottom); }
        public void ChangeRandomLineLocationX(string name, double x0, double x1) { RandomLine r = Get<RandomLine>(name); r.X0 = x0; r.X1 = x1; }
        /// <summary>Draws the irregular line with a new random shape.</summary>
        public void RegenerateRandomLine(string name) { Get<RandomLine>(name).Seed = Environment.TickCount; }
        public void ChangeRandomLineLocationY(string name, double y0, double y1) { RandomLine r = Get<RandomLine>(name); r.Y0 = y0; r.Y1 = y1; }

        public void AddShadedRegion(string name, float left, float top, float right, float bottom, Brush brush)
        {
            Put(name, new Shade { Area = RectangleF.FromLTRB(left, top, right, bottom), Brush = brush });
        }

        public void AddArrowLabel(string name, float x, float y, string text, bool showLabel, Pen pen, Brush textBrush)
        {
            Put(name, new ArrowLabel { At = new PointF(x, y), Text = text, Show = showLabel, Pen = pen, Brush = textBrush });
        }

        /// <summary>Labels the stretch between two vertical lines added before, by their names.</summary>
        public void AddRangeXLabel(string text, string fromLine, string toLine, bool labelBelow, Pen pen)
        {
            Put("Range:" + fromLine + ":" + toLine, new RangeLabel { Text = text, From = fromLine, To = toLine, LabelBelow = labelBelow, Pen = pen });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showGraph) return;
            Graphics g = e.Graphics;
            foreach (string name in order)
                if (items[name] is Shade) items[name].Draw(this, g);
            using (Pen x = new Pen(XAxisColor), y = new Pen(YAxisColor))
            {
                g.DrawLine(x, ScreenX(XMin), ScreenY(0), ScreenX(XMax), ScreenY(0));
                g.DrawLine(y, ScreenX(0), ScreenY(YMin), ScreenX(0), ScreenY(YMax));
            }
            if (showAxisNumbers)
            {
                g.DrawString(XMax.ToString("G4"), Font, Brushes.Black, ScreenX(XMax) - 20, ScreenY(0) + 2);
                g.DrawString(YMax.ToString("G4"), Font, Brushes.Black, 0, ScreenY(YMax));
            }
            if (!string.IsNullOrEmpty(xAxisLabel)) g.DrawString(xAxisLabel, Font, Brushes.Black, ScreenX(XMax) - 20, ScreenY(0) - Font.Height - 2);
            if (!string.IsNullOrEmpty(yAxisLabel)) g.DrawString(yAxisLabel, Font, Brushes.Black, ScreenX(0) + 4, 2);
            foreach (string name in order)
                if (!(items[name] is Shade)) items[name].Draw(this, g);
        }
    }
}
