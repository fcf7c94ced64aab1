/*
 * A rectangle that is also an IAcfPoint, so it keeps Pt, adds a settable Rect, and can be compared
 * for equality with both points and rectangles.
 */
using System;
using System.Drawing;

namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfRectangle : IAcfPoint, IAcfGraphicalPart<IAcfPoint>, System.IEquatable<IAcfPoint>, IAcfGraphicalPart<IAcfRectangle>, System.IEquatable<IAcfRectangle>
    {
        System.Drawing.Rectangle Rect
        {
            get;
            set;
        }
    }
}
