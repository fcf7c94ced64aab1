/*
 * Groups binding variables and also records file-system and symbol dependencies, with a read-only
 * IsFor61499 flag.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ImportedBindingGroup : IIsa5Group, IAcfFileSystemDependency, IAcfSymbolDependency, IIsa5BindingVariableCollectionProvider
    {
        bool IsFor61499 { get; }
    }
}
