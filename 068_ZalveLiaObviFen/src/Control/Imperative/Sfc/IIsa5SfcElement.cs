using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// An element of a ZalveLia 5 sequential function chart (step, transition, action, link...).
    /// </summary>
    public interface IIsa5SfcElement : IAcfSfcElement
    {
    }
}
