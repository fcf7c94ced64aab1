using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    public class CurrentStepChange : EventArgs
    {
        public readonly int NewStep;
        public CurrentStepChange(int newStep) { NewStep = newStep; }
    }

    public class TimeChange : EventArgs
    {
        public readonly double TimeValue;
        /// <summary>The step dragged, and its time when the drag began.</summary>
        public readonly int WhichStep;
        public readonly double PreDrag_TimeValue;
        public TimeChange(double timeValue) { TimeValue = timeValue; }
        public TimeChange(int whichStep, double timeValue, double preDragTimeValue) { WhichStep = whichStep; TimeValue = timeValue; PreDrag_TimeValue = preDragTimeValue; }
    }

    public class Y_Change : EventArgs
    {
        public readonly double Y_Value;
        /// <summary>The step dragged.</summary>
        public readonly int WhichStep;
        public Y_Change(double yValue) { Y_Value = yValue; }
        public Y_Change(int whichStep, double yValue) { WhichStep = whichStep; Y_Value = yValue; }
    }

    public class SubControlChange : EventArgs
    {
        public readonly int WhichStep;
        public readonly int WhichLine;
        public readonly Control SubControl;
        public SubControlChange(int whichStep, int whichLine, Control subControl) { WhichStep = whichStep; WhichLine = whichLine; SubControl = subControl; }
    }

    public delegate void StepChangeEventHandler(object sender, CurrentStepChange e);
    public delegate void TimeChangeEventHandler(object sender, TimeChange e);
    public delegate void Y_ChangeEventHandler(object sender, Y_Change e);
    public delegate void SubControlEventHandler(object sender, SubControlChange e);

    /// <summary>
    /// Plots a step profile: each step holds points whose X is the time since the step began and Y
    /// the value (speed), and the steps follow each other on the time axis. The axes scale to the
    /// points (or to the Override_* limits that are not NaN). Below the plot stand lines of
    /// controls, one control per step under that step's stretch of time. Clicking a step selects it
    /// (StepChangeEvent); dragging in the selected step reports the value under the mouse
    /// (Y_ChangeEvent) and, where X dragging is allowed and the step is time dependent, the step's
    /// time (TimeChangeEvent).
    /// </summary>
    public class GraphControl : Control
    {
        private class Step
        {
            public List<PointF> Points = new List<PointF>();
            public bool TimeIndependent;
            public string Title;
        }

        private class ControlLine
        {
            public string Label;
            public int Height;
            public Type ControlType;
            public List<Control> Controls = new List<Control>();
            public List<KeyValuePair<string, object[]>> AllSteps = new List<KeyValuePair<string, object[]>>();
            public List<string> Events = new List<string>();
        }

        private readonly List<Step> steps = new List<Step>();
        private readonly List<ControlLine> lines = new List<ControlLine>();
        private int currentStep;
        private bool dragging;
        private double preDragTime;
        private const int LeftMargin = 60, RightMargin = 10, TopMargin = 16, AxisHeight = 18;

        public event StepChangeEventHandler StepChangeEvent;
        public event TimeChangeEventHandler TimeChangeEvent;
        public event Y_ChangeEventHandler Y_ChangeEvent;
        public event SubControlEventHandler SubControlEvent;

        public GraphControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Allow_X_Dragging = true;
        }

        public float Override_X_Min_Global { get; set; } = float.NaN;
        public float Override_X_Max_Global { get; set; } = float.NaN;
        public float Override_X_Min_View { get; set; } = float.NaN;
        public float Override_X_Max_View { get; set; } = float.NaN;
        public float Override_Y_Min_Global { get; set; } = float.NaN;
        public float Override_Y_Max_Global { get; set; } = float.NaN;
        public float Override_Y_Min_View { get; set; } = float.NaN;
        public float Override_Y_Max_View { get; set; } = float.NaN;
        public int MinStepInfoWidth { get; set; }
        public bool ShowNon0Y_Values { get; set; }
        public bool ShowToolTip_Drag { get; set; }
        public bool ShowToolTip_XY { get; set; }
        public float Starting_Y_Value { get; set; }
        public float StartingTime { get; set; }
        public int X_DigPostDec_Disp { get; set; } = 2;
        public int X_SigDig_Disp { get; set; } = 4;
        public int Y_DigPostDec_Disp { get; set; } = 2;
        public int Y_SigDig_Disp { get; set; } = 4;
        public bool Allow_X_Dragging { get; set; }

        /// <summary>When cleared, a drag reports no value (Y_ChangeEvent).</summary>
        public bool Allow_Y_Dragging { get; set; } = true;

        /// <summary>Significant digits and digits after the point that a dragged time is rounded
        /// to by the page that takes it (a fraction of .5 or .2 rounds the last digit to steps of
        /// 5 or 2).</summary>
        public float X_SigDig_Drag { get; set; } = 2;
        public int X_DigPostDec_Drag { get; set; } = 2;

        private string yAxisTitle, actionStepTitle;

        /// <summary>Title of the value axis, shown above it.</summary>
        public string Y_AxisTitle
        {
            get { return yAxisTitle; }
            set { yAxisTitle = value; Invalidate(); }
        }

        /// <summary>Text shown over the selected step (empty: none).</summary>
        public string ActionStepTitle
        {
            get { return actionStepTitle; }
            set { actionStepTitle = value; Invalidate(); }
        }

        /// <summary>The number of steps plotted; steps (and their controls) past it are dropped.</summary>
        public int NumberOfSteps
        {
            get { return steps.Count; }
            set
            {
                int n = Math.Max(0, value);
                while (steps.Count > n)
                {
                    steps.RemoveAt(steps.Count - 1);
                    foreach (ControlLine line in lines)
                    {
                        Control c = line.Controls[line.Controls.Count - 1];
                        line.Controls.RemoveAt(line.Controls.Count - 1);
                        Controls.Remove(c);
                        c.Dispose();
                    }
                }
                if (n > 0) GetStep(n - 1);
                LayoutLines();
                Invalidate();
            }
        }

        /// <summary>The title over a step (in place of its number).</summary>
        public void SetStepTitle(int step, string title)
        {
            GetStep(step).Title = title;
            Invalidate();
        }

        public int CurrentStep
        {
            get { return currentStep; }
            set { currentStep = value; Invalidate(); }
        }

        private Step GetStep(int index)
        {
            while (steps.Count <= index)
            {
                steps.Add(new Step());
                foreach (ControlLine line in lines) AddLineControl(line, steps.Count - 1);
            }
            return steps[index];
        }

        /// <summary>Sets a step's points (PointF: time since the step began, value).</summary>
        public void SetStepValues(int step, ArrayList points)
        {
            Step s = GetStep(step);
            s.Points.Clear();
            foreach (object p in points) s.Points.Add((PointF)p);
            LayoutLines();
            Invalidate();
        }

        public void SetStepTimeIndependant(int step, bool timeIndependent)
        {
            GetStep(step).TimeIndependent = timeIndependent;
            Invalidate();
        }

        /// <summary>Adds a line of controls of the given type below the plot, one per step; a line
        /// that stands already (same label) is kept.</summary>
        public void AddLineOfControls(Type controlType, string label, int height)
        {
            if (lines.Exists(l => l.Label == label)) return;
            var line = new ControlLine { Label = label, Height = height, ControlType = controlType };
            lines.Add(line);
            for (int i = 0; i < steps.Count; i++) AddLineControl(line, i);
            LayoutLines();
            Invalidate();
        }

        private void AddLineControl(ControlLine line, int step)
        {
            var c = (Control)Activator.CreateInstance(line.ControlType);
            c.Tag = step;
            foreach (var set in line.AllSteps) line.ControlType.InvokeMember(set.Key, BindingFlags.SetProperty, null, c, set.Value);
            foreach (string ev in line.Events) Hook(line, c, ev);
            line.Controls.Add(c);
            Controls.Add(c);
        }

        /// <summary>Sets or gets a member of the control of a step (-1: of every step, now and later)
        /// in a line of controls, through reflection.</summary>
        public object EditControl(int step, int line, string member, BindingFlags flags, object[] args)
        {
            ControlLine l = lines[line];
            if (step < 0)
            {
                if ((flags & BindingFlags.SetProperty) != 0) l.AllSteps.Add(new KeyValuePair<string, object[]>(member, args));
                object result = null;
                foreach (Control c in l.Controls) result = l.ControlType.InvokeMember(member, flags, null, c, args);
                return result;
            }
            GetStep(step);
            return l.ControlType.InvokeMember(member, flags, null, l.Controls[step], args);
        }

        /// <summary>Reports the named event of every control in a line as a SubControlEvent.</summary>
        public void AddEventHandler(int line, string eventName)
        {
            ControlLine l = lines[line];
            if (l.Events.Contains(eventName)) return;
            l.Events.Add(eventName);
            foreach (Control c in l.Controls) Hook(l, c, eventName);
        }

        private void Hook(ControlLine line, Control c, string eventName)
        {
            EventInfo ev = line.ControlType.GetEvent(eventName);
            int lineIndex = lines.IndexOf(line);
            ev.AddEventHandler(c, new EventHandler((s, e) => SubControlEvent?.Invoke(this, new SubControlChange((int)c.Tag, lineIndex, c))));
        }

        private float StepDuration(Step s)
        {
            return s.Points.Count == 0 ? 0 : s.Points[s.Points.Count - 1].X;
        }

        private float StepStart(int step)
        {
            float t = StartingTime;
            for (int i = 0; i < step && i < steps.Count; i++) t += StepDuration(steps[i]);
            return t;
        }

        private static float Pick(float view, float global, float auto)
        {
            return !float.IsNaN(view) ? view : !float.IsNaN(global) ? global : auto;
        }

        private RectangleF Range()
        {
            float xMax = StepStart(steps.Count), yMin = Math.Min(0, Starting_Y_Value), yMax = Math.Max(0, Starting_Y_Value);
            foreach (Step s in steps)
                foreach (PointF p in s.Points) { yMin = Math.Min(yMin, p.Y); yMax = Math.Max(yMax, p.Y); }
            float pad = (yMax - yMin) * 0.1f;
            yMax += pad; if (yMin < 0) yMin -= pad;
            float x0 = Pick(Override_X_Min_View, Override_X_Min_Global, StartingTime);
            float x1 = Pick(Override_X_Max_View, Override_X_Max_Global, xMax);
            float y0 = Pick(Override_Y_Min_View, Override_Y_Min_Global, yMin);
            float y1 = Pick(Override_Y_Max_View, Override_Y_Max_Global, yMax);
            if (x1 <= x0) x1 = x0 + 1;
            if (y1 <= y0) y1 = y0 + 1;
            return RectangleF.FromLTRB(x0, y0, x1, y1);
        }

        private Rectangle PlotArea()
        {
            int linesHeight = 0;
            foreach (ControlLine l in lines) linesHeight += l.Height;
            return Rectangle.FromLTRB(LeftMargin, TopMargin, Math.Max(LeftMargin + 1, Width - RightMargin), Math.Max(TopMargin + 1, Height - AxisHeight - linesHeight));
        }

        private float ToScreenX(float x, Rectangle area, RectangleF r) { return area.Left + (x - r.Left) / r.Width * area.Width; }
        private float ToScreenY(float y, Rectangle area, RectangleF r) { return area.Bottom - (y - r.Top) / r.Height * area.Height; }

        private void LayoutLines()
        {
            Rectangle area = PlotArea();
            RectangleF r = Range();
            int y = area.Bottom + AxisHeight;
            foreach (ControlLine l in lines)
            {
                for (int i = 0; i < l.Controls.Count; i++)
                {
                    int x0 = (int)ToScreenX(StepStart(i), area, r), x1 = (int)ToScreenX(StepStart(i + 1), area, r);
                    l.Controls[i].Bounds = new Rectangle(x0, y, Math.Max(MinStepInfoWidth, x1 - x0), l.Height);
                }
                y += l.Height;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutLines();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle area = PlotArea();
            RectangleF r = Range();
            if (currentStep >= 0 && currentStep < steps.Count)
            {
                float x0 = ToScreenX(StepStart(currentStep), area, r), x1 = ToScreenX(StepStart(currentStep + 1), area, r);
                g.FillRectangle(Brushes.LightYellow, x0, area.Top, x1 - x0, area.Height);
            }
            g.DrawRectangle(Pens.Gray, area);
            float zero = ToScreenY(0, area, r);
            g.DrawLine(Pens.Gray, area.Left, zero, area.Right, zero);
            string yFormat = "F" + Y_DigPostDec_Disp;
            TextRenderer.DrawText(g, r.Bottom.ToString(yFormat), Font, new Point(2, area.Top - 6), ForeColor);
            if (!string.IsNullOrEmpty(yAxisTitle)) TextRenderer.DrawText(g, yAxisTitle, Font, new Point(2, area.Top + area.Height / 2), ForeColor);
            TextRenderer.DrawText(g, r.Top.ToString(yFormat), Font, new Point(2, area.Bottom - 12), ForeColor);
            TextRenderer.DrawText(g, r.Left.ToString("F" + X_DigPostDec_Disp), Font, new Point(area.Left, area.Bottom + 2), ForeColor);
            TextRenderer.DrawText(g, r.Right.ToString("F" + X_DigPostDec_Disp), Font, new Point(area.Right - 40, area.Bottom + 2), ForeColor);
            var last = new PointF(ToScreenX(StartingTime, area, r), ToScreenY(Starting_Y_Value, area, r));
            for (int i = 0; i < steps.Count; i++)
            {
                float start = StepStart(i);
                float sx = ToScreenX(start, area, r);
                g.DrawLine(Pens.LightGray, sx, area.Top, sx, area.Bottom);
                TextRenderer.DrawText(g, steps[i].Title ?? i.ToString(), Font, new Point((int)sx + 2, 0), ForeColor);
                if (i == currentStep && !string.IsNullOrEmpty(actionStepTitle))
                    TextRenderer.DrawText(g, actionStepTitle, Font, new Point((int)sx + 2, area.Top + 2), ForeColor);
                using (var pen = new Pen(Color.Blue, 2))
                {
                    if (steps[i].TimeIndependent) pen.DashStyle = DashStyle.Dash;
                    foreach (PointF p in steps[i].Points)
                    {
                        var next = new PointF(ToScreenX(start + p.X, area, r), ToScreenY(p.Y, area, r));
                        g.DrawLine(pen, last, next);
                        last = next;
                    }
                }
                if (ShowNon0Y_Values && steps[i].Points.Count > 0 && steps[i].Points[steps[i].Points.Count - 1].Y != 0)
                    TextRenderer.DrawText(g, steps[i].Points[steps[i].Points.Count - 1].Y.ToString(yFormat), Font, new Point((int)sx + 2, (int)last.Y - 16), ForeColor);
            }
        }

        private int StepAt(float x)
        {
            Rectangle area = PlotArea();
            RectangleF r = Range();
            for (int i = 0; i < steps.Count; i++)
                if (x >= ToScreenX(StepStart(i), area, r) && x < ToScreenX(StepStart(i + 1), area, r)) return i;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int step = StepAt(e.X);
            if (step < 0) return;
            if (step != currentStep)
            {
                CurrentStep = step;
                StepChangeEvent?.Invoke(this, new CurrentStepChange(step));
            }
            else
            {
                dragging = PlotArea().Contains(e.Location);
                preDragTime = StepDuration(steps[step]);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging || currentStep >= steps.Count) return;
            Rectangle area = PlotArea();
            RectangleF r = Range();
            double y = r.Top + (area.Bottom - e.Y) / (double)area.Height * r.Height;
            if (Allow_Y_Dragging) Y_ChangeEvent?.Invoke(this, new Y_Change(currentStep, Math.Round(y, Y_DigPostDec_Disp)));
            if (Allow_X_Dragging && !steps[currentStep].TimeIndependent)
            {
                double t = r.Left + (e.X - area.Left) / (double)area.Width * r.Width - StepStart(currentStep);
                if (t > 0) TimeChangeEvent?.Invoke(this, new TimeChange(currentStep, Math.Round(t, X_DigPostDec_Disp), preDragTime));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }
    }
}
