using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls.Graph;

namespace RADrvWizardControls
{
    /// <summary>
    /// Chart of named curves and point lists, each on the chart's scale or its own (the X view is
    /// shared). The view zooms (a track bar through the zoom range: the width of X in view) and
    /// scrolls; the chart may overlay everything or tile groups of objects one above the other.
    /// Points of an editable list are dragged with the mouse, or added where AddNewPointActive is
    /// set; the list reports the change and its owner sets the points again. Undo and Redo report
    /// the moves again, backwards or forwards.
    /// </summary>
    public class ChartControl : UserControl
    {
        /// <summary>The chart value under the mouse.</summary>
        public class MouseLocationEventArgs : EventArgs
        {
            public MouseLocationEventArgs(PointF location)
            {
                Location = location;
            }

            public PointF Location { get; private set; }
        }

        public delegate void MouseLocationChangeEventHandler(object obj, MouseLocationEventArgs e);

        public event MouseLocationChangeEventHandler OnMouseLocationChangeEvent;

        private readonly List<GraphDataObject> objects = new List<GraphDataObject>();
        private readonly List<KeyValuePair<PointList, Graph.MouseLocationEventArgs>> undo = new List<KeyValuePair<PointList, Graph.MouseLocationEventArgs>>();
        private readonly List<KeyValuePair<PointList, Graph.MouseLocationEventArgs>> redo = new List<KeyValuePair<PointList, Graph.MouseLocationEventArgs>>();
        private readonly TrackBar zoomTrackBar = new TrackBar { Dock = DockStyle.Bottom, Visible = false, TickStyle = TickStyle.None };
        private readonly HScrollBar hScrollBar = new HScrollBar { Dock = DockStyle.Bottom, Maximum = 1000, LargeChange = 100 };
        private readonly VScrollBar vScrollBar = new VScrollBar { Dock = DockStyle.Right, Maximum = 1000, LargeChange = 100 };
        private GraphScale scale = new GraphScale(0, 0, 100, 100, 0, 0, 100, 100);
        private int[] zoomRange = new int[0];
        private int zoomStart;
        private List<List<string>> tiles;
        private List<string> tileHeaders;
        private PointList dragList;
        private int dragIndex = -1;
        private PointF dragPoint;
        private const int Margin = 40, MarkerSize = 6;

        public ChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Controls.Add(hScrollBar);
            Controls.Add(vScrollBar);
            Controls.Add(zoomTrackBar);
            zoomTrackBar.ValueChanged += (s, e) => Zoom(zoomTrackBar.Value);
            hScrollBar.Scroll += (s, e) => ScrollView();
            vScrollBar.Scroll += (s, e) => ScrollView();
        }

        public bool Show_GraphScale { get; set; }

        public bool Show_hScrollBar
        {
            get { return hScrollBar.Visible; }
            set { hScrollBar.Visible = value; }
        }

        public bool Show_vScrollBar
        {
            get { return vScrollBar.Visible; }
            set { vScrollBar.Visible = value; }
        }

        public bool Show_ZoomTrackBar
        {
            get { return zoomTrackBar.Visible; }
            set { zoomTrackBar.Visible = value; }
        }

        /// <summary>True while the groups of TileGraph are shown one above the other.</summary>
        public bool Tiled { get; set; }

        /// <summary>True while a click in the chart adds a point to some point list.</summary>
        public bool AddNewPointActive
        {
            get { return objects.Exists(o => o is PointList && ((PointList)o).AddNewPointActive); }
        }

        #region Objects

        public void SetGraphScale(GraphScale graphScale)
        {
            scale = graphScale;
            Invalidate();
        }

        public void AddCurve(Curve curve)
        {
            objects.RemoveAll(o => o.Name == curve.Name && o is Curve);
            objects.Add(curve);
            Invalidate();
        }

        public void AddPointList(PointList pointList)
        {
            objects.RemoveAll(o => o.Name == pointList.Name && o is PointList);
            objects.Add(pointList);
            Invalidate();
        }

        private Curve GetCurve(string name)
        {
            return (Curve)objects.Find(o => o.Name == name && o is Curve);
        }

        public PointList getPointList(string name)
        {
            return (PointList)objects.Find(o => o.Name == name && o is PointList);
        }

        public bool ContainsPointList(string name)
        {
            return getPointList(name) != null;
        }

        private GraphDataObject GetObject(string name)
        {
            return objects.Find(o => o.Name == name);
        }

        public void SetMaxPoints(string name, int maxPoints)
        {
            getPointList(name).MaxPoints = maxPoints;
        }

        public void SetNumDecimalPlaces(string name, int places)
        {
            getPointList(name).NumDecimalPlaces = places;
        }

        public void SetCurveBufferFunction(string name, Curve.CurveBufferFunction function)
        {
            GetCurve(name).BufferFunction = function;
            Invalidate();
        }

        /// <summary>The named curve and point list (all of that name) are not edited.</summary>
        public void SetReadOnlyDataObject(string name)
        {
            foreach (GraphDataObject o in objects)
                if (o.Name == name) o.ReadOnly = true;
        }

        public void SetReadOnlyDataPoint(string name, int index)
        {
            getPointList(name).ReadOnlyPoints.Add(index);
        }

        public void SetCurveScale(string name, GraphScale graphScale)
        {
            GetCurve(name).Graph_Scale = graphScale;
            Invalidate();
        }

        public void SetPointListScale(string name, GraphScale graphScale)
        {
            getPointList(name).Graph_Scale = graphScale;
            Invalidate();
        }

        public void SetCurveVisible(string name, bool visible)
        {
            GetCurve(name).Visible = visible;
            Invalidate();
        }

        public void SetPointListVisible(string name, bool visible)
        {
            getPointList(name).Visible = visible;
            Invalidate();
        }

        public void ChangePointList(string name, List<PointF> points)
        {
            PointList list = getPointList(name);
            list.Points.Clear();
            list.Points.AddRange(points);
            if (list.SelectedIndex >= list.Points.Count) list.SelectedIndex = -1;
            Invalidate();
        }

        /// <summary>Moves a point of the list (the owner changed it, as from its table).</summary>
        public void ChangePoint(string name, PointF oldPoint, PointF newPoint)
        {
            PointList list = getPointList(name);
            int index = list.Points.IndexOf(oldPoint);
            if (index < 0) return;
            list.Points[index] = newPoint;
            Remember(list, new Graph.MouseLocationEventArgs(oldPoint, newPoint));
            Invalidate();
        }

        public void SetSelectedPoint(string name, PointF point)
        {
            PointList list = getPointList(name);
            list.SelectedIndex = list.Points.IndexOf(point);
            Invalidate();
        }

        public void SetAddNewPointActive(string name, bool active)
        {
            getPointList(name).AddNewPointActive = active;
            Cursor = active ? Cursors.Cross : Cursors.Default;
        }

        /// <summary>Lays out and draws the chart again.</summary>
        public void UpdateDisplayItems()
        {
            UpdateScrollBars();
            Invalidate();
        }

        #endregion

        #region Zoom, scroll and tiles

        /// <summary>The widths of X that the zoom track bar steps through, and the first one.</summary>
        public void SetZoomRange(int[] range, int startIndex)
        {
            zoomRange = range ?? new int[0];
            zoomStart = Math.Max(0, Math.Min(startIndex, zoomRange.Length - 1));
            zoomTrackBar.Maximum = Math.Max(0, zoomRange.Length - 1);
            zoomTrackBar.Value = zoomStart;
        }

        private IEnumerable<GraphScale> Scales()
        {
            yield return scale;
            foreach (GraphDataObject o in objects)
                if (o.Graph_Scale != null) yield return o.Graph_Scale;
        }

        private void Zoom(int index)
        {
            if (index < 0 || index >= zoomRange.Length) return;
            double width = zoomRange[index];
            double factor = width / (scale.X_Max - scale.X_Min);
            double centerX = (scale.X_Min + scale.X_Max) / 2;
            foreach (GraphScale s in Scales())
            {
                s.X_Min = centerX - width / 2;
                s.X_Max = centerX + width / 2;
                double centerY = (s.Y_Min + s.Y_Max) / 2, height = (s.Y_Max - s.Y_Min) * factor;
                s.Y_Min = centerY - height / 2;
                s.Y_Max = centerY + height / 2;
                Keep(s);
            }
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>Keeps the view within the scale's limits where it fits them.</summary>
        private static void Keep(GraphScale s)
        {
            double w = s.X_Max - s.X_Min, h = s.Y_Max - s.Y_Min;
            if (w < s.X_MaxLimit - s.X_MinLimit)
            {
                if (s.X_Min < s.X_MinLimit) { s.X_Min = s.X_MinLimit; s.X_Max = s.X_Min + w; }
                if (s.X_Max > s.X_MaxLimit) { s.X_Max = s.X_MaxLimit; s.X_Min = s.X_Max - w; }
            }
            if (h < s.Y_MaxLimit - s.Y_MinLimit)
            {
                if (s.Y_Min < s.Y_MinLimit) { s.Y_Min = s.Y_MinLimit; s.Y_Max = s.Y_Min + h; }
                if (s.Y_Max > s.Y_MaxLimit) { s.Y_Max = s.Y_MaxLimit; s.Y_Min = s.Y_Max - h; }
            }
        }

        private void UpdateScrollBars()
        {
            double xSpan = scale.X_MaxLimit - scale.X_MinLimit - (scale.X_Max - scale.X_Min);
            double ySpan = scale.Y_MaxLimit - scale.Y_MinLimit - (scale.Y_Max - scale.Y_Min);
            hScrollBar.Enabled = xSpan > 0;
            vScrollBar.Enabled = ySpan > 0;
            if (xSpan > 0) hScrollBar.Value = Math.Max(0, Math.Min(900, (int)((scale.X_Min - scale.X_MinLimit) / xSpan * 900)));
            if (ySpan > 0) vScrollBar.Value = Math.Max(0, Math.Min(900, (int)((scale.Y_MaxLimit - scale.Y_Max) / ySpan * 900)));
        }

        /// <summary>Moves the view to where the scroll bars stand (the chart's own scale; the
        /// objects' scales follow it in X).</summary>
        private void ScrollView()
        {
            double w = scale.X_Max - scale.X_Min, h = scale.Y_Max - scale.Y_Min;
            double xSpan = scale.X_MaxLimit - scale.X_MinLimit - w, ySpan = scale.Y_MaxLimit - scale.Y_MinLimit - h;
            if (xSpan > 0)
            {
                double x0 = scale.X_MinLimit + hScrollBar.Value / 900.0 * xSpan;
                foreach (GraphScale s in Scales()) { s.X_Min = x0; s.X_Max = x0 + w; }
            }
            if (ySpan > 0)
            {
                scale.Y_Max = scale.Y_MaxLimit - vScrollBar.Value / 900.0 * ySpan;
                scale.Y_Min = scale.Y_Max - h;
            }
            Invalidate();
        }

        /// <summary>Switches between the overlay of all objects and tiles: each group of object
        /// names in a band of its own, under its header.</summary>
        public void TileGraph(List<List<string>> tileList, List<string> headers)
        {
            tiles = tileList;
            tileHeaders = headers;
            Tiled = !Tiled;
            Invalidate();
        }

        public void UpdateTileDisplay()
        {
            Invalidate();
        }

        #endregion

        #region Undo

        private void Remember(PointList list, Graph.MouseLocationEventArgs change)
        {
            undo.Add(new KeyValuePair<PointList, Graph.MouseLocationEventArgs>(list, change));
            redo.Clear();
        }

        /// <summary>Moves the last moved point back (reported to its list's owner).</summary>
        public void Undo()
        {
            if (undo.Count == 0) return;
            var last = undo[undo.Count - 1];
            undo.RemoveAt(undo.Count - 1);
            redo.Add(last);
            last.Key.RaiseSelectedPointChange(last.Value.NewPoint, last.Value.OldPoint);
            Invalidate();
        }

        public void Redo()
        {
            if (redo.Count == 0) return;
            var last = redo[redo.Count - 1];
            redo.RemoveAt(redo.Count - 1);
            undo.Add(last);
            last.Key.RaiseSelectedPointChange(last.Value.OldPoint, last.Value.NewPoint);
            Invalidate();
        }

        #endregion

        #region Drawing and mouse

        private Rectangle PlotArea(Rectangle band)
        {
            return Rectangle.FromLTRB(band.Left + Margin, band.Top + 8, Math.Max(band.Left + Margin + 1, band.Right - 8), Math.Max(band.Top + 9, band.Bottom - 16));
        }

        private Rectangle ClientArea()
        {
            Rectangle r = ClientRectangle;
            if (vScrollBar.Visible) r.Width -= vScrollBar.Width;
            if (hScrollBar.Visible) r.Height -= hScrollBar.Height;
            if (zoomTrackBar.Visible) r.Height -= zoomTrackBar.Height;
            return r;
        }

        /// <summary>Each band of the chart with the objects drawn in it.</summary>
        private List<KeyValuePair<Rectangle, List<GraphDataObject>>> Bands()
        {
            var bands = new List<KeyValuePair<Rectangle, List<GraphDataObject>>>();
            Rectangle area = ClientArea();
            if (!Tiled || tiles == null || tiles.Count == 0)
            {
                bands.Add(new KeyValuePair<Rectangle, List<GraphDataObject>>(area, objects));
                return bands;
            }
            int h = area.Height / tiles.Count;
            for (int i = 0; i < tiles.Count; i++)
            {
                List<GraphDataObject> inTile = objects.FindAll(o => tiles[i].Contains(o.Name));
                bands.Add(new KeyValuePair<Rectangle, List<GraphDataObject>>(new Rectangle(area.Left, area.Top + i * h, area.Width, h), inTile));
            }
            return bands;
        }

        private GraphScale ScaleOf(GraphDataObject o)
        {
            return o.Graph_Scale ?? scale;
        }

        private static PointF ToScreen(PointF p, GraphScale s, Rectangle area)
        {
            double w = Math.Max(1e-9, s.X_Max - s.X_Min), h = Math.Max(1e-9, s.Y_Max - s.Y_Min);
            double x = area.Left + (p.X - s.X_Min) / w * area.Width;
            double y = area.Bottom - (p.Y - s.Y_Min) / h * area.Height;
            return new PointF((float)Math.Max(-1e5, Math.Min(1e5, x)), (float)Math.Max(-1e5, Math.Min(1e5, y)));
        }

        private static PointF ToValue(Point p, GraphScale s, Rectangle area)
        {
            return new PointF((float)(s.X_Min + (p.X - area.Left) / (double)Math.Max(1, area.Width) * (s.X_Max - s.X_Min)),
                (float)(s.Y_Min + (area.Bottom - p.Y) / (double)Math.Max(1, area.Height) * (s.Y_Max - s.Y_Min)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            List<KeyValuePair<Rectangle, List<GraphDataObject>>> bands = Bands();
            for (int b = 0; b < bands.Count; b++)
            {
                Rectangle area = PlotArea(bands[b].Key);
                g.FillRectangle(Brushes.White, area);
                g.DrawRectangle(Pens.Gray, area);
                if (Tiled && tileHeaders != null && b < tileHeaders.Count)
                    g.DrawString(tileHeaders[b], Font, Brushes.Black, area.Left + 4, area.Top + 2);
                if (Show_GraphScale)
                {
                    g.DrawString(scale.Y_Max.ToString("G5"), Font, Brushes.Black, bands[b].Key.Left, area.Top);
                    g.DrawString(scale.Y_Min.ToString("G5"), Font, Brushes.Black, bands[b].Key.Left, area.Bottom - Font.Height);
                    g.DrawString(scale.X_Min.ToString("G5"), Font, Brushes.Black, area.Left, area.Bottom + 2);
                    g.DrawString(scale.X_Max.ToString("G5"), Font, Brushes.Black, area.Right - 40, area.Bottom + 2);
                }
                g.SetClip(area);
                foreach (GraphDataObject o in bands[b].Value)
                {
                    if (!o.Visible) continue;
                    GraphScale s = ScaleOf(o);
                    using (Pen pen = new Pen(o.Color, 2))
                    using (Brush brush = new SolidBrush(o.Color))
                    {
                        Curve curve = o as Curve;
                        if (curve != null)
                        {
                            double increment = (s.X_Max - s.X_Min) / Math.Max(1, area.Width) * 2;
                            foreach (PointF[] line in curve.GetLines(s, increment))
                                if (line.Length > 1) g.DrawLines(pen, Array.ConvertAll(line, p => ToScreen(p, s, area)));
                            continue;
                        }
                        PointList list = (PointList)o;
                        for (int i = 0; i < list.Points.Count; i++)
                        {
                            PointF p = ToScreen(i == dragIndex && list == dragList ? dragPoint : list.Points[i], s, area);
                            RectangleF marker = new RectangleF(p.X - MarkerSize / 2f, p.Y - MarkerSize / 2f, MarkerSize, MarkerSize);
                            if (i == list.SelectedIndex) g.FillRectangle(Brushes.Orange, marker.X - 2, marker.Y - 2, marker.Width + 4, marker.Height + 4);
                            g.FillRectangle(brush, marker);
                        }
                    }
                }
                g.ResetClip();
            }
        }

        /// <summary>The editable point list and the band in which a screen point falls.</summary>
        private bool Hit(Point at, out PointList list, out int index, out Rectangle area)
        {
            foreach (var band in Bands())
            {
                area = PlotArea(band.Key);
                if (!area.Contains(at)) continue;
                foreach (GraphDataObject o in band.Value)
                {
                    PointList pl = o as PointList;
                    if (pl == null || !pl.Visible || pl.ReadOnly) continue;
                    for (int i = 0; i < pl.Points.Count; i++)
                    {
                        PointF p = ToScreen(pl.Points[i], ScaleOf(pl), area);
                        if (Math.Abs(p.X - at.X) <= MarkerSize && Math.Abs(p.Y - at.Y) <= MarkerSize)
                        {
                            list = pl;
                            index = i;
                            return true;
                        }
                    }
                    if (pl.AddNewPointActive)
                    {
                        list = pl;
                        index = -1;
                        return true;
                    }
                }
            }
            list = null;
            index = -1;
            area = Rectangle.Empty;
            return false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            PointList list;
            int index;
            Rectangle area;
            if (!Hit(e.Location, out list, out index, out area)) return;
            if (index < 0)
            {
                // A click where no point stands adds one (while the list may grow).
                if (list.Points.Count >= list.MaxPoints) return;
                PointF added = list.Round(ToValue(e.Location, ScaleOf(list), area));
                list.RaiseSelectedPointChange(new PointF(float.NaN, float.NaN), added);
                list.SelectedIndex = list.Points.IndexOf(added);
                Invalidate();
                return;
            }
            list.SelectedIndex = index;
            if (list.ReadOnlyPoints.Contains(index)) return;
            dragList = list;
            dragIndex = index;
            dragPoint = list.Points[index];
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (var band in Bands())
            {
                Rectangle area = PlotArea(band.Key);
                if (!area.Contains(e.Location)) continue;
                OnMouseLocationChangeEvent?.Invoke(this, new MouseLocationEventArgs(ToValue(e.Location, scale, area)));
                if (dragList != null)
                {
                    dragPoint = dragList.Round(ToValue(e.Location, ScaleOf(dragList), area));
                    Invalidate();
                }
                break;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragList == null) return;
            PointList list = dragList;
            PointF oldPoint = list.Points[dragIndex], newPoint = dragPoint;
            dragList = null;
            dragIndex = -1;
            if (oldPoint != newPoint)
            {
                Remember(list, new Graph.MouseLocationEventArgs(oldPoint, newPoint));
                list.RaiseSelectedPointChange(oldPoint, newPoint);
                list.SelectedIndex = list.Points.IndexOf(newPoint);
            }
            Invalidate();
        }

        #endregion
    }
}
