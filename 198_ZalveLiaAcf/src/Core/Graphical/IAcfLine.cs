/*
 * A graphical line with settable start and end points.
 */
namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfLine : IAcfGraphicalPart<IAcfLine>
    {
        IAcfPoint Start { get; set; }
        IAcfPoint End { get; set; }
    }
}
