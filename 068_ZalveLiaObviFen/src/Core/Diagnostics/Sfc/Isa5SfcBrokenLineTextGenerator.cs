/*
 * Writes an SFC broken line as a single line listing its points.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    internal class Isa5SfcBrokenLineTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcBrokenLine BrokenLine
        {
            get { return (Isa5SfcBrokenLine)Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Broken line points : {1}", Margin, MakeTextPoints(BrokenLine.Points));
        }

        /// <summary>
        /// Writes each point as "x, y" with "; " between points, so (1,2) and (3,4) give "1, 2; 3,
        /// 4". With no points the result is an empty string.
        /// </summary>
        private static string MakeTextPoints(IEnumerable<IAcfPoint> points)
        {
            var pointList = string.Empty;
            foreach (var point in points)
            {
                if (pointList != string.Empty)
                {
                    pointList += "; ";
                }
                pointList += string.Format("{0}, {1}", point.Pt.X, point.Pt.Y);
            }
            return pointList;
        }
    }
}
