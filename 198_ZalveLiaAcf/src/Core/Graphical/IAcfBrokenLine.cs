/*
 * A graphical part made of a collection of points.
 */
namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfBrokenLine : IAcfGraphicalPart<IAcfBrokenLine>
    {
        IAcfCollection<IAcfPoint> Points { get; }
    }
}
