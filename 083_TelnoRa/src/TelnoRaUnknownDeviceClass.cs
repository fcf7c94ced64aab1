/*
 * Gives .NET code access to a COM-created topology device object, and defines the flag values its
 * save methods accept. The class has no method bodies. Each extern member is marked InternalCall
 * with Runtime code type, so the runtime forwards every call through COM interop to the object
 * created from the class GUID. The marshalling attributes decide how strings, structs, VARIANTs
 * and interface pointers cross that boundary. Several operations appear in two shapes: a
 * property-style accessor carrying a DispId, and a plain method. Which one a caller reaches
 * depends on the reference it holds.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the class identifier the runtime uses to create the COM object when this class
    /// is constructed. ComSourceInterfaces names the event interface the object raises, written as
    /// a null-separated list ended by two null characters.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), Guid("21E93224-90F5-11D0-AD56-00C04FD915B9"), ComSourceInterfaces("TelnoRa.IOnlineDeviceNotify\0\0")]
    public class TelnoRaUnknownDeviceClass : ITopologyDevice, TelnoRaUnknownDevice, IOnlineDeviceNotify_Event, ICVBTopologyDevice, TelnoRa.ITopologyObject, IRSTopologyDevice, IRSTopologyOnlineNotify, _ITopologyUnknownDevice
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath get_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        /// <summary>
        /// set_path shares DispId 4 with get_path because the two are the accessors of one COM
        /// property. The path crosses as IUnknown, so any COM object can be handed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(4)]
        public virtual extern void set_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(5)]
        public virtual extern bool get_Connected([In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

        /// <summary>
        /// depth is marshalled as a VARIANT and is optional here. IsConnectedTo takes a depth and
        /// flags as plain uints instead of a VARIANT and a typed enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(6)]
        public virtual extern bool get_ConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags connectionFlags, [In, Optional, MarshalAs(UnmanagedType.Struct)] object depth);

        /// <summary>
        /// A call through a class reference reaches this public Save. A call through an
        /// ITopologyObject reference goes to the explicit implementation further down. Flags are
        /// OR-combined bit values of TelnoRaSaveFlags, as telnoRaSaveDefault is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        public virtual extern bool Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(32)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyPort get_SinglePort([In, MarshalAs(UnmanagedType.BStr)] string label);

        /// <summary>
        /// Takes the same RSPortSet filter type as get_Ports and get_Busses below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(33)]
        public virtual extern int get_PortCount([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(34)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyCollection get_Ports([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(35)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyCollection get_Busses([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(38)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyBus get_Bus([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// ref byte passes the address of the first byte of the caller's buffer. So portlist must
        /// be the first element of an array of at least cbMax bytes; a lone byte variable would
        /// give the callee only one byte of valid memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitPortInfo([In] ref byte portlist, int cbMax);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPortInfoCount([In] uint dwFlags, out uint dwCount);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPortInfoAt([In] int index, out _RSTOPOLOGY_PORTKEY portinfo);

        /// <summary>
        /// Both results are out parameters filled by the COM object. SaveDeviceCIPKey takes the
        /// same pair back, with the key struct marshalled by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ReadDeviceCIPKey([ComAliasName("TelnoRa.RSDeviceKeyType")] out RSDeviceKeyType keytype, [ComAliasName("TelnoRa.RSTOPOLOGY_ASAKEY3")] out RSTOPOLOGY_ASAKEY3 cipkey);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveDeviceCIPKey([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In, ComAliasName("TelnoRa.RSTOPOLOGY_ASAKEY3")] ref RSTOPOLOGY_ASAKEY3 cipkey);

        /// <summary>
        /// This explicit implementation can only be called after casting to
        /// TelnoRa.ITopologyObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool TelnoRa.ITopologyObject.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetClassID(out Guid pClsId);

        /// <summary>
        /// The IntPtr is a raw interface pointer for the requested iid. By COM convention it
        /// carries a reference that the caller must release with Marshal.Release, because no
        /// runtime wrapper tracks it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetClass([In] ref Guid iid, out IntPtr ppIClassUnknown);

        /// <summary>
        /// The callee writes into the StringBuilder's buffer. The caller must create it with enough
        /// capacity first and pass a Count no larger than that capacity, or the write can run past
        /// the buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetName([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetObjectID(out Guid pobjectid);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetOID(out uint pOID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath GetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        /// <summary>
        /// This form returns nothing, so any answer from the object arrives only through the call's
        /// HRESULT, which interop turns into an exception on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void IsConnected([In] uint dwFlags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void IsConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetMetafile([Out, ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetMetafileSize(out tagSIZE pSize);

        /// <summary>
        /// The window handle crosses as a struct passed by reference. ppIUnknown is a raw interface
        /// pointer for iid, released by the caller just as with GetClass.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AddPort([In] ref Guid clsid, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszLabel, [In] ref tagRECT pRegion, [In, ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd, [In] ref Guid iid, out IntPtr ppIUnknown);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemovePort([In, MarshalAs(UnmanagedType.LPWStr)] string pwszLabel);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPortCount([In] uint dwFlags, out uint dwCount);

        /// <summary>
        /// ppPortList is a raw pointer for the requested iid, not a managed collection, so the
        /// caller must wrap or release it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPortList([In] uint dwFlags, [In] ref Guid iid, out IntPtr ppPortList);

        /// <summary>
        /// Unlike GetPortList, the port comes back as an interface, so interop wraps it in a
        /// managed object and no manual release is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPort([In, MarshalAs(UnmanagedType.LPWStr)] string pwszPortName, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetBackplanePort([MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetModuleWidth(out uint pdwWidth);

        /// <summary>
        /// Parameterless calls forwarded straight to the COM object, as are BrowseCycled and
        /// BrowseEnded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void BrowseStarted();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void BrowseCycled();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void BrowseEnded();

        /// <summary>
        /// key points at the first of length bytes, as with InitPortInfo, so it must be the first
        /// element of an array at least that long. address crosses as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Found([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In, MarshalAs(UnmanagedType.Struct)] object address, [In, MarshalAs(UnmanagedType.LPWStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void NothingAtAddress([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StandInFor([In, MarshalAs(UnmanagedType.BStr)] string typeName);

        // Properties
        extern string TelnoRa.ITopologyObject.Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Like Name above and the indexer below, this property is readable only through an
        /// ITopologyObject reference, because it is an explicit implementation.
        /// </summary>
        extern string TelnoRa.ITopologyObject.ObjectID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// An indexer keyed by a bool that returns a BStr.
        /// </summary>
        extern string TelnoRa.ITopologyObject.this[[In] bool guidValue] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Each named flag except telnoRaSaveDefault is a distinct power of two, so flags can be
    /// OR-combined. The enum has no Flags attribute, so ToString on an unnamed combination such as
    /// 3 prints the bare number.
    /// </summary>
    [Guid("23B0F996-B271-11D0-AD5E-00C04FD915B9")]
    public enum TelnoRaSaveFlags
    {
        // Fields
        telnoRaSaveChangeMismatches = 8,
        /// <summary>
        /// 44 is 0x2C, which is telnoRaSaveRecursive (0x20) | telnoRaSaveChangeMismatches (8) |
        /// telnoRaSaveUnpublishMissing (4). Changing any of those bit values silently changes what
        /// the default save does.
        /// </summary>
        telnoRaSaveDefault = 44,
        /// <summary>
        /// With telnoRaSaveDefault at 44, the bits for this flag (2), telnoRaSaveDontBotherUser (1)
        /// and telnoRaSaveIgnoreExtra (0x10) are all clear. A default save plus ignoring extras is
        /// therefore 44 | 0x10 = 60.
        /// </summary>
        telnoRaSaveDisconnectMissing = 2,
        telnoRaSaveDontBotherUser = 1,
        telnoRaSaveIgnoreExtra = 0x10,
        telnoRaSaveRecursive = 0x20,
        telnoRaSaveUnpublishMissing = 4
    }
}
