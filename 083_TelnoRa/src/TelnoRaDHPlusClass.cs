/*
 * Wraps a COM class, identified by the GUID on the class, as a .NET type in which every member is
 * an extern InternalCall stub. The runtime forwards each call to the COM object and converts
 * arguments as the MarshalAs attributes direct: Struct becomes a VARIANT, BStr a BSTR, LPWStr a
 * wide-character pointer, and Interface or IUnknown an interface pointer. Creating an instance
 * with new activates the COM object. Callers then use the public members, or cast to one of the
 * listed interfaces to reach the explicitly implemented ones. The class declares no fields, so
 * every value read or written lives in the COM object.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FCanCreate marks the class as creatable and FHidden keeps it out of type browsers.
    /// ClassInterfaceType.None means no class interface is generated, so late-bound callers see
    /// only the listed interfaces. The Guid is the CLSID that activation uses, and
    /// ComSourceInterfaces names the two outgoing interfaces the object can call back through
    /// connection points.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [Guid("4f99e99a-96fc-11d0-ad56-00c04fd915b9")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(TelnoRa.ITopologyBusEvents), typeof(TelnoRa.IRSTopologyOnlineNotify))]
    public class TelnoRaDHPlusClass : ITopologyNetwork, TelnoRaDHPlus, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event
    {
        
        /// <summary>
        /// get_path and set_path share DispId 4, so late-bound callers see them as one dispatch
        /// property that takes a flags argument. SpecialName marks both as accessors rather than
        /// plain methods. The returned interface pointer is wrapped in a runtime callable wrapper.
        /// </summary>
        [DispId(4)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern RSTopologyPath get_path([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        /// <summary>
        /// The path goes across as a bare IUnknown, so any COM object can be passed and the callee
        /// decides which interface it needs from it.
        /// </summary>
        [DispId(4)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_path([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object path);

        [DispId(5)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_Connected([In] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

        /// <summary>
        /// depth is an optional VARIANT, but C# callers must still supply it. Passing Type.Missing
        /// sends the standard "parameter not found" VARIANT, which is how COM signals an omitted
        /// argument.
        /// </summary>
        [DispId(6)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_ConnectedTo([In] [MarshalAs(UnmanagedType.IUnknown)] object other, [In] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object depth);
        
        /// <summary>
        /// This public Save is separate from the explicit ITopologyBus.Save and
        /// ITopologyObject.Save further down. All three have the same signature, and each fills its
        /// own interface slot.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Save([In] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// port and address are in/out VARIANTs, so whatever the callee writes into them replaces
        /// the caller's values after the call. address is optional: pass Type.Missing when there is
        /// none.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object port, [In] [Out] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// This overload differs from the ConnectDevice that takes an IRSTopologyPort and a string,
        /// and C# picks between them by argument types. Here only port is in/out; address is input
        /// only and may be Type.Missing.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object port, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Type crosses as a BSTR, and port is a pure out VARIANT whose incoming value is never
        /// sent. Name, portLabel and address are each optional, so any of them can be given as
        /// Type.Missing.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectNewDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.BStr)] string Type, [Out] [MarshalAs(UnmanagedType.Struct)] out object port, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Name, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// This removes by device object, while DisconnectAddress just below removes by address
        /// VARIANT.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectAddress([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// The address comes back as a VARIANT, and the runtime converts it to the matching boxed
        /// .NET value, for example VT_I4 to int or VT_BSTR to string.
        /// </summary>
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object AddressOf([In] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        /// <summary>
        /// PortAt and DeviceAt return interface pointers wrapped by the runtime, and a null pointer
        /// from the callee arrives as null.
        /// </summary>
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ITopologyPort PortAt([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(59)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ITopologyDevice DeviceAt([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsAddressUsed([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// This method and DisplayStringToAddress convert between the VARIANT address and its
        /// display text, with the text carried as a BSTR in both directions.
        /// </summary>
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string AddressToDisplayString([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object DisplayStringToAddress([In] [MarshalAs(UnmanagedType.BStr)] string addressString);
        
        /// <summary>
        /// The address is passed by reference in both directions, so the callee may rewrite it
        /// while returning its bool result.
        /// </summary>
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidateAddress([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// Both old and new address are input-only VARIANTs.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChangeAddress([In] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In] [MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// This opens the explicit ITopologyBus members, which are reachable only through a
        /// reference cast to that interface. They carry no DispId and bind through that interface's
        /// vtable, which keeps them apart from the public members of the same names.
        /// </summary>
        extern string TelnoRa.ITopologyBus.Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string TelnoRa.ITopologyBus.ObjectID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// In C# this appears as an indexer on the interface that takes a bool and returns a BSTR
        /// converted to string.
        /// </summary>
        extern string TelnoRa.ITopologyBus.this[[In] bool guidValue]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool TelnoRa.ITopologyBus.Save([In] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        extern TelnoRa.ITopologyCollection TelnoRa.ITopologyBus.Devices
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern TelnoRa.ITopologyCollection TelnoRa.ITopologyBus.Ports
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// These ITopologyBus forms repeat the public signatures but fill that interface's own
        /// slots. A call made through an ITopologyBus reference lands here rather than on the
        /// public virtual method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool TelnoRa.ITopologyBus.CanConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object port, [In] [Out] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void TelnoRa.ITopologyBus.ConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object port, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void TelnoRa.ITopologyBus.ConnectNewDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.BStr)] string Type, [Out] [MarshalAs(UnmanagedType.Struct)] out object port, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Name, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void TelnoRa.ITopologyBus.DisconnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void TelnoRa.ITopologyBus.DisconnectAddress([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object TelnoRa.ITopologyBus.AddressOf([In] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern TelnoRa.ITopologyPort TelnoRa.ITopologyBus.PortAt([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern TelnoRa.ITopologyDevice TelnoRa.ITopologyBus.DeviceAt([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool TelnoRa.ITopologyBus.IsAddressUsed([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string TelnoRa.ITopologyBus.AddressToDisplayString([In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object TelnoRa.ITopologyBus.DisplayStringToAddress([In] [MarshalAs(UnmanagedType.BStr)] string addressString);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool TelnoRa.ITopologyBus.ValidateAddress([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void TelnoRa.ITopologyBus.ChangeAddress([In] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In] [MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// ITopologyObject has the same Name, ObjectID, bool indexer and Save shape as
        /// ITopologyBus. Explicit implementation keeps the same names on the two interfaces and the
        /// class apart.
        /// </summary>
        extern string TelnoRa.ITopologyObject.Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string TelnoRa.ITopologyObject.ObjectID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string TelnoRa.ITopologyObject.this[[In] bool guidValue]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool TelnoRa.ITopologyObject.Save([In] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// _ITopologyBus has its own ChangeAddress slot. Its parameter names differ from the public
        /// ChangeAddress, but its types do not.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void TelnoRa._ITopologyBus.ChangeAddress([In] [MarshalAs(UnmanagedType.Struct)] object oldAddr, [In] [MarshalAs(UnmanagedType.Struct)] object newAddr);
        
        /// <summary>
        /// The StringBuilder is marshalled as a writable wide-character buffer and copied back
        /// after the call. A bare pointer carries no size, so the length argument is the only bound
        /// the callee receives. Give the builder at least that capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddressToString([Out] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In] System.UInt32 length, [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// The out VARIANT is converted to a boxed .NET value when the call returns, and the string
        /// goes in as a wide-character pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In] [MarshalAs(UnmanagedType.LPWStr)] string @string);
        
        /// <summary>
        /// The port travels as IUnknown, and sendNotify is a 32-bit integer rather than a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalConnectPort([In] [MarshalAs(UnmanagedType.IUnknown)] object pPort, [In] [MarshalAs(UnmanagedType.Struct)] object address, [In] System.Int32 sendNotify);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectPort([In] [MarshalAs(UnmanagedType.Struct)] object address, [In] System.Int32 sendNotify);
        
        /// <summary>
        /// The Guid is passed by reference, so the callee receives a pointer to the caller's GUID.
        /// The port also goes in as an already-typed ITopologyPort interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectDevice([In] ref System.Guid device, [In] [MarshalAs(UnmanagedType.LPWStr)] string portName, [In] [MarshalAs(UnmanagedType.Interface)] TelnoRa.ITopologyPort pPort, [In] System.Int32 sendNotify);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TriggerConnectionEvent([In] System.Int32 connect, [In] [MarshalAs(UnmanagedType.Interface)] TelnoRa.ITopologyPort port, [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetConnectionState([In] System.Int32 State);
        
        /// <summary>
        /// The class ID comes back through an out Guid rather than as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClsId);
        
        /// <summary>
        /// The result is a raw IntPtr, so no runtime wrapper tracks it. Under the standard COM
        /// rule, an interface pointer returned through an out parameter is owned by the caller and
        /// must be released with Marshal.Release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In] ref System.Guid iid, out IntPtr ppIClassUnknown);
        
        /// <summary>
        /// This uses the same buffer pattern as AddressToString: Count is the only size the callee
        /// gets for the StringBuilder it fills.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([Out] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] System.UInt32 Count);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID(out System.Guid pobjectid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID(out System.UInt32 pOID);
        
        /// <summary>
        /// GetPath and SetPath have the same flags and path shapes as get_path and set_path but are
        /// separate members. They have no DispId and no SpecialName.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TelnoRa.RSTopologyPath GetPath([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] TelnoRa.RSObjectPathFlags flags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] TelnoRa.RSObjectPathFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object path);
        
        /// <summary>
        /// No value is returned here. Only a thrown exception reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In] System.UInt32 dwFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([In] [MarshalAs(UnmanagedType.IUnknown)] object other, [In] System.UInt32 depth, [In] System.UInt32 dwFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out] [ComAliasName("TelnoRa.wireHENHMETAFILE")] System.IntPtr phMetafile);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize(out TelnoRa.tagSIZE pSize);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount(out System.UInt32 pdwCount);
        
        /// <summary>
        /// This is like GetClass: iid selects the requested interface, and the IntPtr result
        /// carries a caller-owned reference that no wrapper releases.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In] ref System.Guid iid, out System.IntPtr ppPortList);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AreAddressesEqual([In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanConnectPort([In] [MarshalAs(UnmanagedType.Interface)] TelnoRa.IRSTopologyPort pIPort, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out] [MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In] System.UInt32 len, [In] [ComAliasName("TelnoRa.wireHWND")] ref TelnoRa._RemotableHandle hwnd);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectPort([In] [MarshalAs(UnmanagedType.Interface)] TelnoRa.IRSTopologyPort pIPort, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        
        /// <summary>
        /// This ConnectDevice overload takes a typed IRSTopologyPort and a wide-character address
        /// string, unlike the public VARIANT-based one above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In] [MarshalAs(UnmanagedType.Interface)] TelnoRa.IRSTopologyPort pPort, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectPort([In] [MarshalAs(UnmanagedType.Interface)] TelnoRa.IRSTopologyPort pIPort);
        
        /// <summary>
        /// Both the device and the port come back as out interface pointers wrapped by the runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out TelnoRa.IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out TelnoRa.IRSTopologyPort ppPort);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsPointToPoint();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out TelnoRa.tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out] System.IntPtr ppStyleArray);
        
        /// <summary>
        /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments and return nothing. The
        /// only outcome a caller sees is success or a thrown exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();
        
        /// <summary>
        /// key is passed as ref byte, which sends the address of one byte. Passing ref to element 0
        /// of a byte array lets the callee read length bytes starting at that address, with keytype
        /// sent alongside.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In] [ComAliasName("TelnoRa.RSDeviceKeyType")] TelnoRa.RSDeviceKeyType keytype, [In] ref byte key, [In] System.UInt32 length, [In] [MarshalAs(UnmanagedType.Struct)] object address, [In] [MarshalAs(UnmanagedType.LPWStr)] string Name);
        
        /// <summary>
        /// The address arrives as a VARIANT and nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([In] [MarshalAs(UnmanagedType.Struct)] object address);
    }
}
