/*
 * Common contract of data types: a complex-type flag, the standard type it maps to, a memory
 * length and its access rights, all read-only except StandardDataType.
 */
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control
{
    public interface IAcfDataType : IAcfSymbolicElement, IAcfNamedPart, IAcfInitializedData, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfViewpointProvider
    {
        bool IsComplexType { get; }

        AcfStandardDataType StandardDataType { get; set; }

        int MemoryLength { get; }

        AcfReadWriteAccess AccessRights { get; }
    }
}
