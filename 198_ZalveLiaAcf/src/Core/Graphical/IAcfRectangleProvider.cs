/*
 * Gives a part its bounds as an IAcfRectangle.
 */
namespace ZalveLia.Acf.Core.Graphical
{
    public interface IAcfRectangleProvider : IAcfPart
    {
        IAcfRectangle Bounds { get; }
    }
}
