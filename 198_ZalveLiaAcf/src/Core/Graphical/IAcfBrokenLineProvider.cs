/*
 * Gives a part access to its broken line.
 */
namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfBrokenLineProvider : IAcfPart
    {
        IAcfBrokenLine BrokenLine { get; }
    }
}
