/*
 * Wraps a native COM topology object, so that creating or calling this class hands every call to
 * the native object, which holds all the state; the managed class keeps none of its own. The
 * public members with DispIds follow the automation shape: they pass VARIANT, BSTR and bool values
 * and report failures as exceptions. The explicit ITopologyBus, ITopologyObject and _ITopologyBus
 * members reach the same operations through those interfaces' own slots. The lower members take
 * raw wide-string buffers, GUIDs, int flags and interface pointers, while events arrive through
 * the listed source interfaces.
 */
namespace TelnoRa {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// ComImport with Guid makes `new TelnoRaControlNetClass()` create the native object by that
    /// class id. ClassInterfaceType.None means the runtime generates no class interface, so callers
    /// go through the listed interfaces. ComSourceInterfaces names the event source interfaces as
    /// null-separated names ending in a double null, and the runtime wires the matching _Event add
    /// and remove accessors to the native connection points.
    /// </summary>
    [TypeLibType(((short)(18)))]
    [Guid("A0A36160-2B34-11D0-B77F-00A024350CDF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
    [ComImport()]
    public class TelnoRaControlNetClass : ITopologyNetwork, TelnoRaControlNet, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event {

        /// <summary>
        /// get_path and set_path share DispId 4, so a late-bound caller sees one property "path"
        /// with a getter and a setter, both indexed by the flags argument.
        /// </summary>
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual RSTopologyPath get_path([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        /// <summary>
        /// The path is marshalled as a bare IUnknown pointer, so the wrapper accepts any COM object
        /// here and does no type check before the call.
        /// </summary>
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public extern virtual void set_path([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object path);

        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public extern virtual bool get_Connected([In()] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

        /// <summary>
        /// depth is optional and marshalled as a VARIANT; a C# caller that omits it passes
        /// Type.Missing, which reaches the native side as a missing-argument VARIANT rather than a
        /// number.
        /// </summary>
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public extern virtual bool get_ConnectedTo([In()] [MarshalAs(UnmanagedType.IUnknown)] object other, [In()] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object depth);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// port and the optional address are both in/out VARIANTs, so the native side may rewrite
        /// them, and the caller should read them after the call rather than reuse its own values.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool CanConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [In()] [Optional()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);

        /// <summary>
        /// Unlike CanConnectDevice, only port is in/out here; address is input only, so any address
        /// the native side settles on is not handed back through this call.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// port is a pure out parameter, so the caller need not initialise it; Name, portLabel and
        /// address are optional VARIANTs that become missing-argument values when omitted.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConnectNewDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Name, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// Removes a connection by device object, whereas DisconnectAddress below removes one by
        /// its address VARIANT.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void DisconnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device);

        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void DisconnectAddress([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// The returned VARIANT is converted to a managed object, so its runtime type depends on
        /// what the native side stores; the same value shape is what PortAt, DeviceAt and
        /// IsAddressUsed take.
        /// </summary>
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object AddressOf([In()] [MarshalAs(UnmanagedType.IUnknown)] object device);

        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual ITopologyPort PortAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual ITopologyDevice DeviceAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool IsAddressUsed([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// This method and DisplayStringToAddress form a conversion pair between the address
        /// VARIANT and a BSTR for display; AddressToString and StringToAddress further down do the
        /// same job with raw wide strings.
        /// </summary>
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string AddressToDisplayString([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object DisplayStringToAddress([In()] [MarshalAs(UnmanagedType.BStr)] string addressString);

        /// <summary>
        /// The address is passed in/out, so on return it may hold a value the native side changed;
        /// the bool result comes from the native method's return value.
        /// </summary>
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool ValidateAddress([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);

        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddress);

        /// <summary>
        /// The explicit ITopologyBus members are reached only through an ITopologyBus reference,
        /// and each call goes to that interface's own slot on the native object rather than to the
        /// public member with the same name.
        /// </summary>
        extern string ITopologyBus.Name {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string ITopologyBus.ObjectID {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Indexer taking one bool argument and returning a BSTR; reading it needs an ITopologyBus
        /// cast, like the two properties above.
        /// </summary>
        extern string ITopologyBus.this[[In()] bool guidValue] {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        extern ITopologyCollection ITopologyBus.Devices {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern ITopologyCollection ITopologyBus.Ports {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// These ITopologyBus methods repeat the public signatures one for one, including the
        /// in/out port and address VARIANTs, so the notes on the public versions hold for them as
        /// well.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.CanConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [In()] [Optional()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectNewDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Name, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectAddress([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object ITopologyBus.AddressOf([In()] [MarshalAs(UnmanagedType.IUnknown)] object device);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern ITopologyPort ITopologyBus.PortAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern ITopologyDevice ITopologyBus.DeviceAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.IsAddressUsed([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string ITopologyBus.AddressToDisplayString([In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object ITopologyBus.DisplayStringToAddress([In()] [MarshalAs(UnmanagedType.BStr)] string addressString);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.ValidateAddress([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddress);

        /// <summary>
        /// ITopologyObject exposes the same Name, ObjectID, indexer and Save shapes as
        /// ITopologyBus, but through its own interface slots.
        /// </summary>
        extern string ITopologyObject.Name {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string ITopologyObject.ObjectID {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string ITopologyObject.this[[In()] bool guidValue] {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyObject.Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// Same shape as the public ChangeAddress with differently named parameters; it is
        /// reachable only through an _ITopologyBus reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void _ITopologyBus.ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddr, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddr);

        /// <summary>
        /// The string buffer is declared Out and marshalled as LPWStr; the native side writes the
        /// text into it. The length argument gives the buffer size the native side may write into.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void AddressToString([Out()] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In()] uint length, [In()] [MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// addr is a pure out VARIANT and the text goes in as a null-terminated wide string, not a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In()] [MarshalAs(UnmanagedType.LPWStr)] string @string);

        /// <summary>
        /// sendNotify is passed as a plain 32-bit int rather than a marshalled bool, so the managed
        /// caller chooses the exact value sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void InternalConnectPort([In()] [MarshalAs(UnmanagedType.IUnknown)] object pPort, [In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] int sendNotify);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void InternalDisconnectPort([In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] int sendNotify);

        /// <summary>
        /// The device GUID is passed by reference, which sends a pointer to the caller's GUID;
        /// because it is marked In, nothing is copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void InternalDisconnectDevice([In()] ref Guid device, [In()] [MarshalAs(UnmanagedType.LPWStr)] string portName, [In()] [MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In()] int sendNotify);

        /// <summary>
        /// connect is a plain int flag like sendNotify above; port and address have the same shapes
        /// as the connect methods use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void TriggerConnectionEvent([In()] int connect, [In()] [MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In()] [MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SetConnectionState([In()] int State);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetClassID(out Guid pClsId);

        /// <summary>
        /// The out IntPtr is a raw interface pointer that the runtime neither wraps nor releases;
        /// under COM out-parameter rules the caller holds that reference and must release it with
        /// Marshal.Release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetClass([In()] ref Guid iid, out IntPtr ppIClassUnknown);

        /// <summary>
        /// Same Out LPWStr pattern as AddressToString: Count is the buffer size.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetName([Out()] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In()] uint Count);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetObjectID(out Guid pobjectid);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetOID(out uint pOID);

        /// <summary>
        /// Vtable forms of get_path and set_path with the same flags and path shapes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual RSTopologyPath GetPath([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SetPath([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object path);

        /// <summary>
        /// Returns nothing; under default HRESULT translation a failing code comes back as a thrown
        /// COMException, and a success code is not passed to the caller. The same holds for every
        /// void method here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void IsConnected([In()] uint dwFlags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void IsConnectedTo([In()] [MarshalAs(UnmanagedType.IUnknown)] object other, [In()] uint depth, [In()] uint dwFlags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetMetafile([Out()] [ComAliasName("TelnoRa.wireHENHMETAFILE")] System.IntPtr phMetafile);

        /// <summary>
        /// tagSIZE is filled by value in the caller's out variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetMetafileSize(out tagSIZE pSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetPortCount(out uint pdwCount);

        /// <summary>
        /// Same ownership as GetClass: ppPortList is a raw interface pointer for the requested iid
        /// that the caller must release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetPortList([In()] ref Guid iid, out IntPtr ppPortList);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void AreAddressesEqual([In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void CanConnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out()] [MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In()] uint len, [In()] [ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);

        /// <summary>
        /// ConnectPort and the ConnectDevice overload below take an IRSTopologyPort and a
        /// wide-string address, and the parameter types keep this overload apart from the DispId 53
        /// ConnectDevice.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConnectDevice([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void DisconnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);

        /// <summary>
        /// Both results are out interface references that the runtime wraps, so one address lookup
        /// yields both the device and the port.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetDevice([In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void IsPointToPoint();

        /// <summary>
        /// Pen style, width, brush and style count come back as separate out values; tagLOGBRUSH is
        /// copied into the caller's struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out()] System.IntPtr ppStyleArray);

        /// <summary>
        /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments and simply forward the
        /// call to the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void BrowseStarted();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void BrowseCycled();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void BrowseEnded();

        /// <summary>
        /// key is passed as a ref to a single byte, so the native side receives a pointer to that
        /// byte and reads length bytes from it. To pass an array of 6 bytes, call with ref arr[0]
        /// and length 6. A length larger than the array lets the native side read past its end.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Found([In()] [ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In()] ref byte key, [In()] uint length, [In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] [MarshalAs(UnmanagedType.LPWStr)] string Name);

        /// <summary>
        /// Takes only the address VARIANT, in the same shape that Found receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void NothingAtAddress([In()] [MarshalAs(UnmanagedType.Struct)] object address);
    }
}
