using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// A tag (variable group) of a resource, kept in the order that its Order gives.
    /// </summary>
    public interface IIsa5Tag : IAcfTag, IIsa5OrderedElement
    {
    }
}
