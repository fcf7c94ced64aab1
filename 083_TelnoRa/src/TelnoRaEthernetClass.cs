/*
 * Exposes a COM class to .NET: every member is an extern InternalCall, so the runtime forwards
 * each call through the matching COM interface to the native object. Arguments are converted as
 * the MarshalAs attributes say: an object marked Struct travels as a VARIANT, and a string travels
 * as a BSTR or an LPWStr. The same operation can appear up to three times: as a public member with
 * a dispatch ID, as an explicit ITopologyBus, ITopologyObject or _ITopologyBus member reached only
 * through a cast, and as a pointer-style method with LPWStr strings and out parameters. Addresses
 * move as VARIANTs throughout, and AddressToDisplayString, DisplayStringToAddress, AddressToString
 * and StringToAddress convert them to and from text.
 */
namespace TelnoRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// For a ComImport class this GUID is the class ID, so `new TelnoRaEthernetClass()` asks COM to
    /// create the object registered under it and throws a COMException if nothing is registered.
    /// ClassInterfaceType.None means no class interface is generated, so clients reach the object
    /// through the implemented interfaces. The source-interface string lists names separated by \0
    /// and ends with a double \0, and it links the native event interfaces to the _Event interfaces
    /// that managed subscribers use.
    /// </summary>
    [GuidAttribute("DB2966F2-A1FB-11D0-AD5B-00C04FD915B9")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(((short)(18)))]
    [ComSourceInterfacesAttribute("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
    [ComImportAttribute()]
    public class TelnoRaEthernetClass : ITopologyNetwork, TelnoRaEthernet, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event {
        
        /// <summary>
        /// get_path and set_path share dispatch ID 4 because they are the get and put halves of one
        /// parameterized COM property, and both take the same flags argument; a late-bound
        /// IDispatch call picks the half by its invoke kind, not by the ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern RSTopologyPath get_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
        /// <summary>
        /// path is marshaled as a bare IUnknown pointer, so a managed object passed here reaches
        /// the native side through a COM-callable wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void set_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern bool get_Connected([In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
        
        /// <summary>
        /// depth is an Optional VARIANT, and the middle flags parameter keeps the name
        /// __MIDL__ITopologyObject0000 as declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern bool get_ConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In, MarshalAs(UnmanagedType.Struct), Optional] object depth);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern bool Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// port and address are in/out VARIANTs, so after the call the caller's variables hold
        /// whatever the native side wrote back; the bool return value is separate from those
        /// write-backs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(52)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern bool CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object address);
        
        /// <summary>
        /// Unlike CanConnectDevice, only port is passed by ref here and address goes by value, so
        /// only port can come back changed; the port and address left by CanConnectDevice can be
        /// passed straight in.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(53)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, MarshalAs(UnmanagedType.Struct), Optional] object address);
        
        /// <summary>
        /// port is out only, so the caller's earlier value is not sent; Name, portLabel and address
        /// are Optional VARIANTs, while Type is a required BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(54)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In, MarshalAs(UnmanagedType.Struct), Optional] object Name, [In, MarshalAs(UnmanagedType.Struct), Optional] object portLabel, [In, MarshalAs(UnmanagedType.Struct), Optional] object address);
        
        /// <summary>
        /// Identifies what to disconnect by the device object, whereas DisconnectAddress identifies
        /// it by a VARIANT address.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(55)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [System.Runtime.InteropServices.DispIdAttribute(56)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Takes a device as IUnknown and returns its address as a VARIANT, in the same form that
        /// PortAt, DeviceAt and IsAddressUsed accept.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(57)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern object AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);
        
        /// <summary>
        /// The result is wrapped as an ITopologyPort runtime-callable wrapper around the native
        /// interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(58)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern ITopologyPort PortAt([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [System.Runtime.InteropServices.DispIdAttribute(59)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern ITopologyDevice DeviceAt([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [System.Runtime.InteropServices.DispIdAttribute(60)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern bool IsAddressUsed([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// The returned BSTR is copied into a .NET string, and the marshaler frees the native BSTR
        /// afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern string AddressToDisplayString([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [System.Runtime.InteropServices.DispIdAttribute(62)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern object DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);
        
        /// <summary>
        /// address is in/out, so the native side may rewrite the caller's VARIANT in place while
        /// also returning the bool verdict.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(63)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidateAddress([In, Out, MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// Both the old and new addresses are passed by value, so neither caller variable changes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// The class declares no public Name, so this getter is reachable only after a cast such as
        /// `((ITopologyBus)obj).Name`.
        /// </summary>
        extern string ITopologyBus.Name {
            // The BSTR result is copied into a managed string, and the marshaler frees the native
            // copy.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string ITopologyBus.ObjectID {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The explicit indexer takes a bool and returns a BSTR; in C# it is written
        /// `((ITopologyBus)obj)[true]`.
        /// </summary>
        extern string ITopologyBus.this[[In] bool guidValue] {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This duplicates the public Save; which one runs depends on the static type at the call
        /// site, and each one dispatches through its own interface on the same COM object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// The collection comes back as an ITopologyCollection wrapper around the native interface.
        /// </summary>
        extern ITopologyCollection ITopologyBus.Devices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        extern ITopologyCollection ITopologyBus.Ports {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The explicit ITopologyBus members from here to ChangeAddress mirror the public members
        /// of the same names and signatures, so the same VARIANT in/out rules apply when they are
        /// called through an ITopologyBus reference.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object address);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, MarshalAs(UnmanagedType.Struct), Optional] object address);
        
        /// <summary>
        /// As in the public form, port is out only and the three trailing VARIANTs are Optional.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In, MarshalAs(UnmanagedType.Struct), Optional] object Name, [In, MarshalAs(UnmanagedType.Struct), Optional] object portLabel, [In, MarshalAs(UnmanagedType.Struct), Optional] object address);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern object ITopologyBus.AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern ITopologyPort ITopologyBus.PortAt([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern ITopologyDevice ITopologyBus.DeviceAt([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.IsAddressUsed([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern string ITopologyBus.AddressToDisplayString([In, MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern object ITopologyBus.DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);
        
        /// <summary>
        /// As in the public form, address is in/out and may come back rewritten.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.ValidateAddress([In, Out, MarshalAs(UnmanagedType.Struct)] ref object address);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// ITopologyObject and ITopologyBus both declare Name, ObjectID, an indexer and Save, and
        /// the explicit forms keep each interface's slot separate.
        /// </summary>
        extern string ITopologyObject.Name {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string ITopologyObject.ObjectID {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This is the same bool-indexed BSTR lookup as ITopologyBus's indexer, reached through an
        /// ITopologyObject cast.
        /// </summary>
        extern string ITopologyObject.this[[In] bool guidValue] {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern bool ITopologyObject.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// This is a third ChangeAddress, reached only through _ITopologyBus, with its parameters
        /// named oldAddr and newAddr.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void _ITopologyBus.ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddr, [In, MarshalAs(UnmanagedType.Struct)] object newAddr);

        /// <summary>
        /// The string is marked Out as LPWStr and comes with a length: the native side writes into
        /// a buffer of length characters.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void AddressToString([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In] uint length, [In, MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// The out VARIANT is filled by the native side; the input text goes as an LPWStr, a UTF-16
        /// copy the marshaler makes for the call and frees afterwards.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void StringToAddress([Out, MarshalAs(UnmanagedType.Struct)] out object addr, [In, MarshalAs(UnmanagedType.LPWStr)] string @string);

        /// <summary>
        /// sendNotify crosses as a 32-bit int, not a bool, so the caller picks the integer value
        /// directly.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void InternalConnectPort([In, MarshalAs(UnmanagedType.IUnknown)] object pPort, [In, MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectPort([In, MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

        /// <summary>
        /// device is a GUID passed by reference as a pointer, and [In] means nothing is copied back
        /// into it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectDevice([In] ref System.Guid device, [In, MarshalAs(UnmanagedType.LPWStr)] string portName, [In, MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In] int sendNotify);

        /// <summary>
        /// connect is a 32-bit int, like sendNotify in InternalConnectPort.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void TriggerConnectionEvent([In] int connect, [In, MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetConnectionState([In] int State);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID([Out] out System.Guid pClsId);

        /// <summary>
        /// The interface comes back as a raw IntPtr, not a wrapper; by COM convention the caller
        /// owns that reference and must release it, for example with Marshal.Release after using
        /// Marshal.GetObjectForIUnknown.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In] ref System.Guid iid, [Out] out System.IntPtr ppIClassUnknown);

        /// <summary>
        /// This follows the same buffer rule as AddressToString: the StringBuilder's capacity has
        /// to cover Count characters.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID([Out] out System.Guid pobjectid);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID([Out] out uint pOID);

        /// <summary>
        /// GetPath and SetPath take the same arguments as get_path and set_path but carry no
        /// dispatch ID, so they are reached only through their vtable interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern RSTopologyPath GetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        /// <summary>
        /// Without PreserveSig, a failing HRESULT from this call is thrown as an exception, and on
        /// success the method returns nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In] uint dwFlags);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out, ComAliasName("TelnoRa.wireHENHMETAFILE")] System.IntPtr phMetafile);

        /// <summary>
        /// tagSIZE is filled by value through the out parameter.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize([Out] out tagSIZE pSize);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount([Out] out uint pdwCount);

        /// <summary>
        /// Like GetClass, iid goes as a pointer to the caller's GUID, and the list is a raw IntPtr
        /// that the caller must release.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In] ref System.Guid iid, [Out] out System.IntPtr ppPortList);

        /// <summary>
        /// Both addresses go as temporary UTF-16 copies made for the call.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void AreAddressesEqual([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);

        /// <summary>
        /// hwnd is passed by reference as a _RemotableHandle struct rather than an IntPtr, and len
        /// travels beside pwszHintAddress.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void CanConnectPort([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out, MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In] uint len, [In, ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectPort([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        /// <summary>
        /// This overload of ConnectDevice is chosen when the arguments are an IRSTopologyPort and a
        /// string; the flags-first overload takes VARIANT port and address instead.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        /// <summary>
        /// The port goes as its interface pointer, with no address argument.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectPort([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);

        /// <summary>
        /// Both results are out interface pointers that arrive wrapped, so one call yields the
        /// device and the port found at the given text address.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out, MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [Out, MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsPointToPoint();

        /// <summary>
        /// The pen style, width, brush and style count come back through out parameters, and
        /// tagLOGBRUSH is copied by value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetLineAttributes([Out] out uint pdwPenStyle, [Out] out uint pdwWidth, [Out] out tagLOGBRUSH pBrush, [Out] out uint pdwStyleCount, [Out] System.IntPtr ppStyleArray);

        /// <summary>
        /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments; per-address results
        /// arrive separately through Found and NothingAtAddress.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();

        /// <summary>
        /// key is passed as a reference to a single byte, with length beside it, so a multi-byte
        /// key is passed as `ref key[0]` with length set to the key's byte count; address is a
        /// VARIANT and Name an LPWStr.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In, MarshalAs(UnmanagedType.Struct)] object address, [In, MarshalAs(UnmanagedType.LPWStr)] string Name);

        /// <summary>
        /// Takes only the VARIANT address, with no key or name, unlike Found.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([In, MarshalAs(UnmanagedType.Struct)] object address);
    }
}
