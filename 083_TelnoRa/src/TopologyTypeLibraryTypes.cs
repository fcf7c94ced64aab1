namespace TelnoRa
{
    using System;
    using System.Runtime.InteropServices;

    // The coclass interfaces of the topology type library: each carries the GUID of its class's
    // default interface, inherits that interface (and the managed events of its default source
    // interface) and names the class that `new` creates.

    [ComImport, Guid("C0188BC0-8772-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaControlNetPortClass))]
    public interface TelnoRaControlNetPort : ITopologyPort
    {
    }

    [ComImport, Guid("C0188BC0-8772-11D0-B77F-F87205C10000"), CoClass(typeof(RSTopologyShortcutPortClass))]
    public interface RSTopologyShortcutPort : ITopologyPort
    {
    }

    [ComImport, Guid("C0188BC0-8772-11D0-B77F-F87205C10000"), CoClass(typeof(RSTopologyGenericPortClass))]
    public interface RSTopologyGenericPort : ITopologyPort
    {
    }

    [ComImport, Guid("C0188BC0-8772-11D0-B77F-F87205C10000"), CoClass(typeof(RSTopologyGenericBackplanePortClass))]
    public interface RSTopologyGenericBackplanePort : ITopologyPort
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaDH485Class))]
    public interface TelnoRaDH485 : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaDHPlusClass))]
    public interface TelnoRaDHPlus : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaControlNetClass))]
    public interface TelnoRaControlNet : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaDataHighwayClass))]
    public interface TelnoRaDataHighway : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaDeviceNetClass))]
    public interface TelnoRaDeviceNet : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaDF1Class))]
    public interface TelnoRaDF1 : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaEthernetClass))]
    public interface TelnoRaEthernet : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaGenericNetworkClass))]
    public interface TelnoRaGenericNetwork : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E002-8775-11D0-B77F-F87205C10000"), CoClass(typeof(TelnoRaRemoteIOClass))]
    public interface TelnoRaRemoteIO : ITopologyNetwork, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("6C39E001-8775-11D0-B77F-F87205C10000"), CoClass(typeof(RSTopologyGenericChassisClass))]
    public interface RSTopologyGenericChassis : ITopologyChassis, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("FB098146-731E-4EBC-88E5-086C20DBE8BA"), CoClass(typeof(RSTopologyGlobalsClass))]
    public interface RSTopologyGlobals : ITopologyServices
    {
    }

    [ComImport, Guid("A3B4C4D4-D4EB-11D3-90F0-00C04FA363C1"), CoClass(typeof(RSTopologyNotifyClass))]
    public interface RSTopologyNotify : ITopologyDeviceEvents, ITopologyBusEvents_Event
    {
    }

    [ComImport, Guid("B2A20A5E-F7B9-11D0-AD73-00C04FD915B9"), CoClass(typeof(TelnoRaUnknownDeviceClass))]
    public interface TelnoRaUnknownDevice : ITopologyDevice, IOnlineDeviceNotify_Event
    {
    }

    [ComImport, Guid("B2A20A5E-F7B9-11D0-AD73-00C04FD915B9"), CoClass(typeof(TelnoRaWorkstationClass))]
    public interface TelnoRaWorkstation : ITopologyDevice, IOnlineDeviceNotify_Event
    {
    }

    [ComImport, Guid("B2A20A5E-F7B9-11D0-AD73-00C04FD915B9"), CoClass(typeof(TelnoRaASADeviceClass))]
    public interface TelnoRaASADevice : ITopologyDevice, IOnlineDeviceNotify_Event
    {
    }

    [ComImport, Guid("B2A20A5E-F7B9-11D0-AD73-00C04FD915B9"), CoClass(typeof(TelnoRaGenericDeviceClass))]
    public interface TelnoRaGenericDevice : ITopologyDevice, IOnlineDeviceNotify_Event
    {
    }

    [ComImport, Guid("B52FD7E0-8C69-11CF-B4BA-C46F03C10000"), CoClass(typeof(RSTopologyClassClass))]
    public interface RSTopologyClass : IRSTopologyClass
    {
    }

    /// <summary>
    /// A topology path object (the list of devices and ports from a start to an end) as the
    /// library hands it out; it is used through ITopologyPath.
    /// </summary>
    [ComImport, Guid("E16E59D4-F703-11D0-AD73-00C04FD915B9")]
    public interface RSTopologyPath : ITopologyPath
    {
    }

    /// <summary>
    /// Hidden bus interface of the network and chassis classes; it holds the second
    /// ChangeAddress slot, which the classes implement explicitly.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ITopologyBus
    {
        void ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddr, [In, MarshalAs(UnmanagedType.Struct)] object newAddr);
    }

    /// <summary>
    /// Managed subscription to ITopologyBusEvents, served by ITopologyBusEvents_EventProvider
    /// over the object's connection point.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(ITopologyBusEvents), typeof(ITopologyBusEvents_EventProvider))]
    public interface ITopologyBusEvents_Event
    {
    }

    /// <summary>
    /// Managed subscription to IRSTopologyOnlineNotify, served by
    /// IRSTopologyOnlineNotify_EventProvider.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IRSTopologyOnlineNotify), typeof(IRSTopologyOnlineNotify_EventProvider))]
    public interface IRSTopologyOnlineNotify_Event
    {
    }

    /// <summary>
    /// Managed subscription to IOnlineDeviceNotify, served by IOnlineDeviceNotify_EventProvider.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IOnlineDeviceNotify), typeof(IOnlineDeviceNotify_EventProvider))]
    public interface IOnlineDeviceNotify_Event
    {
    }

    /// <summary>
    /// The OLE stream interface, as the persistence interfaces pass it; only its
    /// ISequentialStream part is declared.
    /// </summary>
    [ComImport, Guid("0000000C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStream : ISequentialStream
    {
    }

    /// <summary>
    /// tagRECT
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// tagBIND_OPTS2
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct tagBIND_OPTS2
    {
        public uint cbStruct;
        public uint grfFlags;
        public uint grfMode;
        public uint dwTickCountDeadline;
        public uint dwTrackFlags;
        public uint dwClassContext;
        public uint locale;
        public IntPtr pServerInfo;
    }

    /// <summary>
    /// __MIDL_IWinTypes_0006: the handle union of _userHENHMETAFILE.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8)]
    public struct __MIDL_IWinTypes_0006
    {
        [FieldOffset(0)]
        public int hInproc;
        [FieldOffset(0)]
        public IntPtr hRemote;
        [FieldOffset(0)]
        public long hInproc64;
    }
}
