/*
 * A COM coclass is exposed to managed code here. Because the class is marked ComImport with a
 * Guid, `new TelnoRaASADeviceClass()` asks COM to create the object registered under that CLSID.
 * Every member is extern with InternalCall, so the runtime forwards each call to the native object
 * and no managed body runs. Several overlapping surfaces are declared: automation-style get_/set_
 * members with DispIds and enum flags, and lower-level methods that take raw uint flags, LPWStr
 * strings and out parameters. Where a member appears both publicly and as an explicit
 * ITopologyObject implementation, as Save does, a call through an ITopologyObject reference binds
 * to the explicit one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa
{
    /// <summary>
    /// ComSourceInterfaces takes a null-delimited list of event interface names ending in a double
    /// null, which is what lets managed handlers attach through IOnlineDeviceNotify_Event.
    /// FCanCreate allows instantiation, and FHidden keeps the class out of type browsers.
    /// ClassInterfaceType.None means no class interface is generated, so callers reach members
    /// through the listed interfaces.
    /// </summary>
    [ComImport]
    [ComSourceInterfaces("TelnoRa.IOnlineDeviceNotify\0\0")]
    [Guid("F6F897A2-A7B1-11D0-AD5D-00C04FD915B9")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TelnoRaASADeviceClass : ITopologyDevice, TelnoRaASADevice, IOnlineDeviceNotify_Event, ICVBTopologyDevice, ITopologyObject, IRSTopologyDevice, IRSTopologyOnlineNotify, ITopologyASADevice
    {
        // ITopologyObject property
        extern string ITopologyObject.Name
        {
            // Explicit implementation: it is readable only through an ITopologyObject reference,
            // and the returned BSTR becomes a managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        // ITopologyObject read interface device property
        extern string ITopologyObject.this[[In] bool guidValue]
        {
            // An explicit interface indexer, used as ((ITopologyObject)device)[flag]; the bool
            // argument is passed through to the native getter unchanged.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        // ITopologyObject method
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern bool Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        // ITopologyObject property
        extern string ITopologyObject.ObjectID
        {
            // Also a string, unlike GetObjectID below, which yields the identifier as a Guid.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        // ITopologyObject method
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath get_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        // ITopologyObject method
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void set_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        // ITopologyObject method
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern bool get_Connected([In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

        // ITopologyObject method
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern bool get_ConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags, [MarshalAs(UnmanagedType.Struct), In, Optional] object depth);

        /// <summary>
        /// The port is looked up by its text label and comes back as an ITopologyPort wrapper, not
        /// a raw pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyPort get_SinglePort([In, MarshalAs(UnmanagedType.BStr)] string label);

        /// <summary>
        /// The same RSPortSet filter drives get_Ports, so a count and a collection built with equal
        /// flags describe the same set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
        public virtual extern int get_PortCount([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyCollection get_Ports([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

        /// <summary>
        /// Takes the same RSPortSet filter as the port members but yields buses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(35)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyCollection get_Busses([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

        /// <summary>
        /// Looks up one bus by name; the name goes over as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyBus get_Bus([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The buffer is passed as ref to its first byte, as in InitPortInfo(ref buf[0],
        /// buf.Length), and cbMax tells the native side how many bytes it may use from that
        /// address.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitPortInfo([In] ref byte portlist, int cbMax);

        /// <summary>
        /// The count arrives through the out parameter as a uint, while GetPortInfoAt takes an int
        /// index, so loops over it need a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortInfoCount([In] uint dwFlags, out uint dwCount);

        /// <summary>
        /// The port key struct is filled natively and copied into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortInfoAt([In] int index, out _RSTOPOLOGY_PORTKEY portinfo);

        /// <summary>
        /// Yields the key type and the key struct together, in the same pair of types
        /// SaveDeviceCIPKey accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReadDeviceCIPKey([ComAliasName("TelnoRa.RSDeviceKeyType")] out RSDeviceKeyType keytype, [ComAliasName("TelnoRa.RSTOPOLOGY_ASAKEY3")] out RSTOPOLOGY_ASAKEY3 cipkey);

        /// <summary>
        /// The key struct goes by reference as input only, paired with the key type that says how
        /// to read it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveDeviceCIPKey([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In, ComAliasName("TelnoRa.RSTOPOLOGY_ASAKEY3")] ref RSTOPOLOGY_ASAKEY3 cipkey);

        // ITopologyASADevice method
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetASAKey([In, MarshalAs(UnmanagedType.IUnknown)] object pPort, out _RSTOPOLOGY_ASAKEY pASAKey);

        // ITopologyASADevice method
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMajorVersion([In] byte ver);

        // ITopologyASADevice method
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMinorVersion([In] byte ver);

        // ITopologyASADevice method
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsAlphaVersion();

        // ITopologyObject method
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyObject.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// Writes the object's class identifier into the out Guid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out Guid pClsId);

        /// <summary>
        /// The result is a raw IntPtr, so the runtime adds no wrapper: the caller must turn it into
        /// an object, for example with Marshal.GetObjectForIUnknown, and release the reference
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In] ref Guid iid, out IntPtr ppIClassUnknown);

        /// <summary>
        /// The text the native side writes into the Out LPWStr buffer is copied back into the
        /// string builder; Count is the capacity given in characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

        /// <summary>
        /// Guid form of the object identifier; the ObjectID property returns a string instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID(out Guid pobjectid);

        /// <summary>
        /// Returns a numeric identifier as a uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID(out uint pOID);

        /// <summary>
        /// Same flag type as get_path, but with no DispId, so it is reached through its interface's
        /// vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath GetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        /// <summary>
        /// Counterpart of GetPath; the path object crosses as IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        /// <summary>
        /// Takes connection flags as a plain uint rather than the RSConnectionFlags enum used by
        /// get_Connected.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In] uint dwFlags);

        /// <summary>
        /// Depth here is a required uint, whereas get_ConnectedTo takes it as an optional VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

        /// <summary>
        /// The metafile handle type is declared through the wireHENHMETAFILE alias.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out, ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);

        /// <summary>
        /// Size is returned in a tagSIZE struct copied back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize(out tagSIZE pSize);

        /// <summary>
        /// Creates a port from a CLSID, label, region and window handle; the new object comes back
        /// as a raw IntPtr for the requested iid, with the same ownership duty as GetClass.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddPort([In] ref Guid clsid, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszLabel, [In] ref tagRECT pRegion, [In, ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd, [In] ref Guid iid, out IntPtr ppIUnknown);

        /// <summary>
        /// Removes the port whose label matches the given string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemovePort([In, MarshalAs(UnmanagedType.LPWStr)] string pwszLabel);

        /// <summary>
        /// Flags are a raw uint here, unlike the RSPortSet used by get_PortCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount([In] uint dwFlags, out uint dwCount);

        /// <summary>
        /// The list is returned as a raw interface pointer for the given iid, which the caller must
        /// wrap and release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In] uint dwFlags, [In] ref Guid iid, out IntPtr ppPortList);

        /// <summary>
        /// Unlike GetPortList, the port comes back already wrapped as IRSTopologyPort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPort([In, MarshalAs(UnmanagedType.LPWStr)] string pwszPortName, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        /// <summary>
        /// Returns the backplane port wrapped as IRSTopologyPort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBackplanePort([MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        /// <summary>
        /// Width arrives through an out uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetModuleWidth(out uint pdwWidth);

        /// <summary>
        /// Argument-free browse notifications, together with BrowseCycled and BrowseEnded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();

        /// <summary>
        /// Key points at the first of length bytes, so pass ref keyBytes[0] with length no larger
        /// than the array; the address is marshaled as a VARIANT because of UnmanagedType.Struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In, MarshalAs(UnmanagedType.Struct)] object address, [In, MarshalAs(UnmanagedType.LPWStr)] string Name);

        /// <summary>
        /// The address again crosses as a VARIANT, matching the one given to Found.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([In, MarshalAs(UnmanagedType.Struct)] object address);
    }
}
