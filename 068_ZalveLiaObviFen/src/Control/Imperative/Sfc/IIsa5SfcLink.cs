using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// A ZalveLia 5 SFC link: the directed connection from one chart element to the next.
    /// </summary>
    public interface IIsa5SfcLink : IIsa5SfcElement, IAcfLink
    {
    }
}
