using System;
using System.Collections.Generic;
using System.Drawing;

namespace RADrvWizardControls.Graph
{
    /// <summary>
    /// The part of a chart's value space in view (X_Min..X_Max, Y_Min..Y_Max) and how far it may
    /// be moved or zoomed (the limits).
    /// </summary>
    public class GraphScale
    {
        public GraphScale(double xMin, double yMin, double xMax, double yMax, double xMinLimit, double yMinLimit, double xMaxLimit, double yMaxLimit)
        {
            X_Min = xMin;
            Y_Min = yMin;
            X_Max = xMax;
            Y_Max = yMax;
            X_MinLimit = xMinLimit;
            Y_MinLimit = yMinLimit;
            X_MaxLimit = xMaxLimit;
            Y_MaxLimit = yMaxLimit;
        }

        public double X_Min { get; set; }
        public double X_Max { get; set; }
        public double Y_Min { get; set; }
        public double Y_Max { get; set; }
        public double X_MinLimit { get; set; }
        public double X_MaxLimit { get; set; }
        public double Y_MinLimit { get; set; }
        public double Y_MaxLimit { get; set; }

        public GraphScale Clone()
        {
            return (GraphScale)MemberwiseClone();
        }
    }

    /// <summary>A point that moved (OldPoint to NewPoint), or that was added (OldPoint NaN).</summary>
    public class MouseLocationEventArgs : EventArgs
    {
        public MouseLocationEventArgs(PointF oldPoint, PointF newPoint)
        {
            OldPoint = oldPoint;
            NewPoint = newPoint;
        }

        public PointF OldPoint { get; private set; }
        public PointF NewPoint { get; private set; }
    }

    /// <summary>Something a chart draws under a name: a curve or a list of points.</summary>
    public abstract class GraphDataObject
    {
        protected GraphDataObject(string name, Color color, bool visible)
        {
            Name = name;
            Color = color;
            Visible = visible;
        }

        public string Name { get; private set; }
        public Color Color { get; set; }
        public bool Visible { get; set; }

        /// <summary>Read-only objects are drawn but not edited with the mouse.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>The object's own scale, or null to use the chart's.</summary>
        public GraphScale Graph_Scale { get; set; }
    }

    /// <summary>A curve: y = function(x), or the polylines a buffer function gives for a scale.</summary>
    public class Curve : GraphDataObject
    {
        public delegate double CurveFunction(double x);

        /// <summary>The curve's polylines within the scale, sampled every increment of x.</summary>
        public delegate List<PointF[]> CurveBufferFunction(GraphScale scale, double increment);

        public Curve(string name, Color color, bool visible, CurveFunction function)
            : base(name, color, visible)
        {
            Function = function;
        }

        public CurveFunction Function { get; private set; }
        public CurveBufferFunction BufferFunction { get; set; }

        /// <summary>The polylines to draw: the buffer function's, else samples of the function
        /// (a value that is no number breaks the line).</summary>
        public List<PointF[]> GetLines(GraphScale scale, double increment)
        {
            if (BufferFunction != null) return BufferFunction(scale, increment);
            List<PointF[]> lines = new List<PointF[]>();
            List<PointF> run = new List<PointF>();
            for (double x = scale.X_Min; x <= scale.X_Max + increment / 2; x += increment)
            {
                double y = Function(x);
                if (double.IsNaN(y) || double.IsInfinity(y))
                {
                    if (run.Count > 1) lines.Add(run.ToArray());
                    run.Clear();
                    continue;
                }
                run.Add(new PointF((float)x, (float)y));
            }
            if (run.Count > 1) lines.Add(run.ToArray());
            return lines;
        }
    }

    /// <summary>
    /// Points drawn as markers, which the user may drag or add to (up to MaxPoints); the list
    /// reports each move or addition (OnSelectedPointChangeEvent) and its owner sets the points
    /// again.
    /// </summary>
    public class PointList : GraphDataObject
    {
        public delegate void SelectedPointChangeEventHandler(object obj, MouseLocationEventArgs e);

        public event SelectedPointChangeEventHandler OnSelectedPointChangeEvent;

        public PointList(string name, Color color, bool visible)
            : base(name, color, visible)
        {
            MaxPoints = int.MaxValue;
            NumDecimalPlaces = 2;
            SelectedIndex = -1;
        }

        public List<PointF> Points { get; } = new List<PointF>();
        public int MaxPoints { get; set; }
        public int NumDecimalPlaces { get; set; }
        public bool AddNewPointActive { get; set; }
        public int SelectedIndex { get; set; }

        /// <summary>Indexes of points that stay where they are.</summary>
        public HashSet<int> ReadOnlyPoints { get; } = new HashSet<int>();

        public PointF Round(PointF p)
        {
            return new PointF((float)Math.Round(p.X, NumDecimalPlaces), (float)Math.Round(p.Y, NumDecimalPlaces));
        }

        /// <summary>Reports a move (or, with oldPoint NaN, an addition) to the list's owner.</summary>
        public void RaiseSelectedPointChange(PointF oldPoint, PointF newPoint)
        {
            OnSelectedPointChangeEvent?.Invoke(this, new MouseLocationEventArgs(oldPoint, newPoint));
        }
    }
}
