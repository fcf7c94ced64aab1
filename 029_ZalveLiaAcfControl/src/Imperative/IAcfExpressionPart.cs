using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A part of the code of a language container, placed in the text or on the drawing.
    /// </summary>
    public interface IAcfExpressionPart : IAcfServiceProviderElement, IAcfXmlElementProvider, IAcfTextBufferLocationPartProvider
    {
        IAcfPoint Point { get; }
        IAcfRectangle Bounds { get; }
        IAcfBrokenLine BrokenLine { get; }
    }
}
