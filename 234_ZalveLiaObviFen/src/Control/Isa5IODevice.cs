using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{

    /// <summary>
    /// An I/O device type. Its properties are read-only here and are set by the concrete type.
    /// </summary>
    public interface IIsa5IODevice : IAcfSymbolicElement, IAcfTypedElement, IAcfDocumentedPart, IIsa5BoardListCollectionProvider, IIsa5OemParameterCollectionProvider
    {
        // get and set will be provided at leaf.
        Isa5Direction Direction { get; }
        // get and set will be provided at leaf.
        int NbMinChannel { get; }
        // get and set will be provided at leaf.
        int NbMaxChannel { get; }
        // get and set will be provided at leaf.
        bool IsSimple { get; }
        // get and set will be provided at leaf.
        string DriverName { get; }
        // get and set will be provided at leaf.
        string PackageName { get; }
        // get and set will be provided at leaf.
        bool IsHidden { get; }
        // get and set will be provided at leaf.
        Isa5IODeviceComplexOption ComplexOption { get; }
    }

    /// <summary>
    /// Owns the set of I/O device types.
    /// </summary>
    public interface IIsa5IODeviceCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IIsa5IODevice> IODevices { get; }

        IIsa5IODevice CreateIODevice();
    }
}
