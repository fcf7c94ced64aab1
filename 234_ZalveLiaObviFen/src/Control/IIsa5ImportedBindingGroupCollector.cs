/*
 * An element that exposes its imported binding groups as a collection, in the same shape as the
 * exported collector.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ImportedBindingGroupCollector : IAcfElement
    {
        IAcfCollection<IIsa5ImportedBindingGroup> ImportedBindingGroups { get; }
    }
}
