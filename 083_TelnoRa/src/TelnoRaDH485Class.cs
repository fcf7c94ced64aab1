/*
 * Wraps a native COM network object so managed code can drive it. Each member is an extern
 * InternalCall entry, so the runtime forwards every call to the native object and no managed code
 * runs. The class has no fields, and any state lives on the native side. The same operations can
 * be reached through public virtual methods with dispatch ids or through explicit implementations
 * of ITopologyBus, ITopologyObject and _ITopologyBus, so which entry runs depends on the static
 * type of the reference used. Addresses, ports and optional arguments cross as VARIANTs (object
 * marshaled as Struct), devices as IUnknown pointers, and text as BSTR or LPWSTR.
 */
namespace TelnoRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With ComImport and the Guid, `new TelnoRaDH485Class()` makes the runtime create the
    /// registered COM class, and creation throws a COMException if that class is not available. The
    /// ComSourceInterfaces string names two event source interfaces, each ended by a null character
    /// with an extra null closing the list, and these back the two implemented _Event interfaces.
    /// </summary>
    [ComImport()]
    [Guid("4F99E99B-96FC-11D0-AD56-00C04FD915B9")]
    [TypeLibType(((short)(18)))]
    [ClassInterface(((short)(0)))]
    [ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
    public class TelnoRaDH485Class : ITopologyNetwork, TelnoRaDH485, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event {
        
        /// <summary>
        /// get_path and set_path share dispatch id 4 and are marked SpecialName, so they are the
        /// getter and setter of one dispatch property that takes a flags argument; C# callers
        /// invoke them as plain methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName()]
        public virtual extern RSTopologyPath get_path([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [SpecialName()]
        public virtual extern void set_path([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object path);
        
        /// <summary>
        /// This returns the answer as a bool, unlike IsConnected further down, which takes raw uint
        /// flags and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [SpecialName()]
        public virtual extern bool get_Connected([In()] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
        
        /// <summary>
        /// depth is an optional VARIANT. When it is omitted, C# passes Type.Missing, which goes
        /// across as the standard "parameter not found" VARIANT rather than a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [SpecialName()]
        public virtual extern bool get_ConnectedTo([In()] [MarshalAs(UnmanagedType.IUnknown)] object other, [In()] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object depth);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern bool Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// port and address are both in/out VARIANTs, so after the call the caller's variables may
        /// hold values the native side wrote back. The bool return carries the answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern bool CanConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// port is in/out here but address is in-only, so nothing comes back through address. A
        /// separate public ConnectDevice overload further down takes an IRSTopologyPort and an
        /// LPWSTR address, and overload resolution picks between them by argument types.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern void ConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Type goes across as a BSTR, and the created port comes back only through the out
        /// VARIANT. Name, portLabel and address are optional VARIANTs that receive Type.Missing
        /// when left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern void ConnectNewDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Name, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern void DisconnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void DisconnectAddress([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// The device goes across as a raw IUnknown, and the address comes back as a boxed VARIANT
        /// whose managed type depends on what the native side stores.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object AddressOf([In()] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyPort PortAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyDevice DeviceAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern bool IsAddressUsed([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// AddressToDisplayString and DisplayStringToAddress form a BSTR-based pair.
        /// AddressToString and StringToAddress further down do the same kind of conversion over
        /// LPWSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AddressToDisplayString([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DisplayStringToAddress([In()] [MarshalAs(UnmanagedType.BStr)] string addressString);
        
        /// <summary>
        /// address is in/out, so the caller's variable may be replaced by the native side as well
        /// as the bool result being returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern bool ValidateAddress([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern void ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// This and the following explicit ITopologyBus members can be reached only through an
        /// ITopologyBus reference. The class exposes no public Name, ObjectID or indexer of its
        /// own.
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
        /// This indexer is read as `((ITopologyBus)bus)[flag]`, and the bool argument is passed
        /// through unchanged to select which string the native side returns.
        /// </summary>
        extern string ITopologyBus.this[[In()] bool guidValue] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Save called through an ITopologyBus reference lands here, while a call on a class-typed
        /// reference uses the public Save with dispatch id 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// Devices and Ports come back as ITopologyCollection interface wrappers, and each property
        /// read makes a new call to the native object.
        /// </summary>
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
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.CanConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectNewDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Name, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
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
        /// ITopologyObject declares the same Name, ObjectID, indexer and Save as ITopologyBus, yet
        /// each gets its own explicit entry here, so the interface a caller casts to decides which
        /// one is invoked.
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
        /// Only ChangeAddress is implemented explicitly for _ITopologyBus, and its parameters are
        /// named oldAddr and newAddr instead of oldAddress and newAddress.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void _ITopologyBus.ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddr, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddr);
        
        /// <summary>
        /// The string parameter is an Out LPWStr buffer. length gives the buffer size that the
        /// native side may write into, so it must not be larger than the buffer's capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddressToString([Out()] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In()] uint length, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// The input is an LPWSTR, and the parsed address comes back through the out VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In()] [MarshalAs(UnmanagedType.LPWStr)] string @string);
        
        /// <summary>
        /// pPort crosses as IUnknown and address as a VARIANT. sendNotify is a plain 32-bit int
        /// rather than a marshaled bool, so whatever integer is passed arrives unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalConnectPort([In()] [MarshalAs(UnmanagedType.IUnknown)] object pPort, [In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] int sendNotify);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectPort([In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] int sendNotify);
        
        /// <summary>
        /// device is passed by ref, so the native side receives a pointer to the caller's Guid.
        /// portName is an LPWSTR, and the port crosses as an ITopologyPort interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectDevice([In()] ref System.Guid device, [In()] [MarshalAs(UnmanagedType.LPWStr)] string portName, [In()] [MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In()] int sendNotify);
        
        /// <summary>
        /// connect is a plain int, not a bool. port and address are passed through to the native
        /// side as an interface pointer and a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TriggerConnectionEvent([In()] int connect, [In()] [MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetConnectionState([In()] int State);
        
        /// <summary>
        /// Like the other void members, this throws a COMException when the native call reports
        /// failure. Its results arrive only through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID([Out()] out System.Guid pClsId);
        
        /// <summary>
        /// The interface pointer comes back as a raw IntPtr, not a wrapper. Under COM rules the
        /// caller holds a reference and must release it, for example with Marshal.Release, or wrap
        /// it with Marshal.GetObjectForIUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In()] ref System.Guid iid, [Out()] out System.IntPtr ppIClassUnknown);
        
        /// <summary>
        /// Count is passed unchanged as the buffer size the native side may fill, so the
        /// StringBuilder needs at least that much capacity before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([Out()] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In()] uint Count);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID([Out()] out System.Guid pobjectid);
        
        /// <summary>
        /// GetObjectID returns a Guid while GetOID returns a uint, so the two calls give different
        /// kinds of identifiers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID([Out()] out uint pOID);
        
        /// <summary>
        /// These mirror get_path and set_path in signature but are separate members with no
        /// dispatch id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath GetPath([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object path);
        
        /// <summary>
        /// IsConnected and IsConnectedTo return nothing, so a caller sees only success or a thrown
        /// COMException. Here depth is a uint rather than the optional VARIANT taken by
        /// get_ConnectedTo.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In()] uint dwFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([In()] [MarshalAs(UnmanagedType.IUnknown)] object other, [In()] uint depth, [In()] uint dwFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out()] [ComAliasName("TelnoRa.wireHENHMETAFILE")] System.IntPtr phMetafile);
        
        /// <summary>
        /// tagSIZE is filled in by value through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize([Out()] out tagSIZE pSize);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount([Out()] out uint pdwCount);
        
        /// <summary>
        /// As with GetClass, the list comes back as a raw interface pointer that the caller must
        /// release or wrap.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In()] ref System.Guid iid, [Out()] out System.IntPtr ppPortList);
        
        /// <summary>
        /// Both addresses go across as LPWSTR strings, and no comparison result is returned as a
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AreAddressesEqual([In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);
        
        /// <summary>
        /// hwnd is a _RemotableHandle struct passed by reference, so the native side receives its
        /// address. len is a plain uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanConnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out()] [MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In()] uint len, [In()] [ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        
        /// <summary>
        /// This overload takes an IRSTopologyPort and an LPWSTR address, unlike the
        /// flags-and-VARIANT ConnectDevice above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);
        
        /// <summary>
        /// Both the device and the port come back as out interface references, which the runtime
        /// wraps before returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsPointToPoint();
        
        /// <summary>
        /// Pen style, width, brush and style count come back through out parameters. tagLOGBRUSH is
        /// returned by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLineAttributes([Out()] out uint pdwPenStyle, [Out()] out uint pdwWidth, [Out()] out tagLOGBRUSH pBrush, [Out()] out uint pdwStyleCount, [Out()] System.IntPtr ppStyleArray);
        
        /// <summary>
        /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments, so all they pass is the
        /// call itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();
        
        /// <summary>
        /// key is passed by ref as a pointer to its first byte, and the native side reads length
        /// bytes from there. To send a 6-byte array k, pass `ref k[0]` with length 6, keeping
        /// length within the bytes that remain after that element.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In()] [ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In()] ref byte key, [In()] uint length, [In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] [MarshalAs(UnmanagedType.LPWStr)] string Name);
        
        /// <summary>
        /// address goes across as a VARIANT, the same form the other address-taking members use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([In()] [MarshalAs(UnmanagedType.Struct)] object address);
    }
}
