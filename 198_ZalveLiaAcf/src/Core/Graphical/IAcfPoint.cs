/*
 * A graphical point that holds a System.Drawing.Point with integer coordinates.
 */
using System.Drawing;

namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfPoint : IAcfGraphicalPart<IAcfPoint>
    {
        Point Pt { get; set; }
    }
}
