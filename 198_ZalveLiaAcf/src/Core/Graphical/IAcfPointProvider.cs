/*
 * Gives a part access to its point.
 */
namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfPointProvider : IAcfPart
    {
        IAcfPoint Point { get; }
    }
}
