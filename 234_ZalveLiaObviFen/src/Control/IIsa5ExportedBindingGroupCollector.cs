/*
 * An element that exposes its exported binding groups as a collection.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ExportedBindingGroupCollector : IAcfElement
    {
        IAcfCollection<IIsa5ExportedBindingGroup> ExportedBindingGroups { get; }
    }
}
