using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View.Helpers
{
    /// <summary>
    /// Converter that takes a list of ConnectLinePointVM and converts it to a Geometry, PathGeometry to allow the
    /// the bindings to more easily draw the Path of a connecting line.
    /// </summary>
    internal class ConnectLineGeometryConverter : IValueConverter
    {
        /// <param name="targetType">
        /// The type that wants to consume this object.  It must be a Geometry or a 
        /// class that inherits from Geometry.
        /// </param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Insure the target is a geometry or one of it's derivatives
            if (targetType != typeof(Geometry))
            {
                throw new InvalidOperationException(
                    string.Format("ConnectLineGeometryConverter received target of {0}.  The target must be a Geometry!",
                    targetType.ToString()));
            }

            // Insure the value being converted is a list of ConnectLinePointVM.  Each ConnectLinePointVM
            // represents one point of a multiple point connecting line.
            if (!(value is List<ConnectLinePointVM>))
            {
                throw new InvalidOperationException(
                    string.Format("ConnectLineGeometryConverter received value of {0}.  The value must be a list.",
                    value.GetType().ToString()));
            }

            // Check First and Last Position and decide if the connecting Line is a Direct Connection
            var creationPointList = value as List<ConnectLinePointVM>;
            PathFigure lineFigure;
            // Ends less than 5 units apart vertically count as a direct connection and are drawn
            // as straight segments through every point; otherwise each corner is rounded.
            if (Math.Abs(creationPointList.First().YPos - creationPointList.Last().YPos) < 5)
            {
                var startPoint = new Point();
                var lineSegments = new List<LineSegment>();
                int i = 0;
                // Go through each one of the points and create a line segment out of it.  We'll add 
                // these all to a path geometry and then return that path geometry for binding use.
                foreach (var p in value as List<ConnectLinePointVM>)
                {
                    // The first point becomes the figure's start; each later point adds one
                    // stroked line segment.
                    if (i++ == 0)
                    {
                        startPoint = new Point(p.XPos, p.YPos);
                    }
                    else
                    {
                        // We'll add each ConnectLinePointVM to a list for creating the PathGeometry in a second.
                        lineSegments.Add(new LineSegment(new Point(p.XPos, p.YPos), isStroked: true));
                    }
                }
                // False leaves the figure open, so the last point is not joined back to the first.
                lineFigure = new PathFigure(startPoint, lineSegments, false);
            }
            else
            {
                // Each overlapping triple of consecutive points describes one corner; four points
                // give two triples, (0,1,2) and (1,2,3). With fewer than three points no triple
                // exists and only the placeholder segment below is drawn.
                var bezierPoints = new List<List<Point>>();

                // Create Bezier-Points List
                for (int i = 0; i < creationPointList.Count - 2; i++)
                {
                    var pList = new List<Point>
                    {
                        new Point (creationPointList[i].XPos, creationPointList[i].YPos),
                        new Point (creationPointList[i+1].XPos, creationPointList[i+1].YPos),
                        new Point (creationPointList[i+2].XPos, creationPointList[i+2].YPos)
                    };
                    bezierPoints.Add(pList);
                }

                // Create Connecting Line
                lineFigure = new PathFigure(new Point(creationPointList[0].XPos, creationPointList[0].YPos),
                                            new List<LineSegment>() { new LineSegment(new Point(creationPointList.Last().XPos, creationPointList.Last().YPos), true) }, false);
                // Every corner trims the trailing line segment back and appends a curve plus a new
                // line, so corners must be processed in point order.
                foreach (var pList in bezierPoints)
                {
                    // 2.5 is a fixed distance in drawing units, not a percentage, because
                    // usePercentage keeps its default of false.
                    ConnectLinePoints(ref lineFigure, pList[0], pList[1], pList[2], 2.5);
                }
            }

            var geometry = new PathGeometry(new List<PathFigure>() { lineFigure } );
            return geometry;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #region Private Methods

        /// <summary>
        /// Precondition: the figure's last segment must be a LineSegment, since it is cast and
        /// moved to where the curve begins. The line appended at the end keeps this true for the
        /// next corner.
        /// </summary>
        private static void ConnectLinePoints(ref PathFigure pathFigure, Point p1, Point p2, Point p3, double roundness, bool usePercentage = false)
        {
            Point startBezierPoint;
            Point endBezierPoint;
            if (usePercentage)
            {
                // In percentage mode roundness is read as 0 to 100 percent of each leg rather than
                // an absolute length.
                startBezierPoint = GetPointAtDistancePercent(p1, p2, roundness, false);
                endBezierPoint = GetPointAtDistancePercent(p2, p3, roundness, true);
            }
            else
            {
                // Despite its name, firstPoint false puts the point 'distance' before the leg's
                // end and true puts it 'distance' after the start. With p1=(0,0), p2=(10,0) and
                // distance 2.5, false gives (7.5,0).
                startBezierPoint = GetPointAtDistance(p1, p2, roundness, false);
                endBezierPoint = GetPointAtDistance(p2, p3, roundness, true);
            }

            // Set the line segment to end at the start of the bezier point
            int lastIndex = pathFigure.Segments.Count - 1;
            ((LineSegment)pathFigure.Segments[lastIndex]).Point = startBezierPoint;

            // Setup the Bezier Line
            var bezier = new QuadraticBezierSegment
            {
                Point1 = p2,
                Point2 = endBezierPoint,
            };
            pathFigure.Segments.Add(bezier);

            // End at P3, this will be the final point but will setup for the next one... thus a line segment
            var line = new LineSegment()
            {
                Point = p3,
            };
            pathFigure.Segments.Add(line);
        }


        private static Point GetPointAtDistance(Point p1, Point p2, double distance, bool firstPoint)
        {
            // A zero-length leg divides by zero and yields NaN coordinates, and a leg shorter than
            // distance makes the point overshoot its start.
            double length = System.Math.Sqrt(System.Math.Pow(p2.X - p1.X, 2) + System.Math.Pow(p2.Y - p1.Y, 2));
            double distancePercent;

            if (firstPoint)
            {
                distancePercent = distance / length;
            }
            else
            {
                distancePercent = (length - distance) / length;
            }

            return new Point(p1.X + distancePercent * (p2.X - p1.X) ,
                                     p1.Y + distancePercent * (p2.Y - p1.Y));
        }

        private static Point GetPointAtDistancePercent(Point p1, Point p2, double distancePercent, bool firstPoint)
        {
            double distPercent;

            if (firstPoint)
            {
                // For example, 25 with firstPoint true gives 0.25 of the way along the leg; false
                // gives 0.75.
                distPercent = distancePercent / 100;
            }
            else
            {
                distPercent = (100 - distancePercent) / 100;
            }

            return new Point(p1.X + distPercent * (p2.X - p1.X), p1.Y + distPercent * (p2.Y - p1.Y));
        }

        #endregion
    }
}
