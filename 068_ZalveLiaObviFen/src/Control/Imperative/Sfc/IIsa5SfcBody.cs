using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// The body of an SFC action or transition: the language containers that hold its code.
    /// </summary>
    public interface IIsa5SfcBody : IAcfServiceProviderElement
    {
        IAcfCollection<IAcfLanguageContainer> LangageContainers { get; }
    }
}
