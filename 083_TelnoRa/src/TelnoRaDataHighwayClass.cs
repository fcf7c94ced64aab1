/*
 * Declares a managed wrapper for a COM class identified by the CLSID in its Guid attribute.
 * Creating it with new asks COM for that class, and every member is an extern marked InternalCall,
 * so the runtime forwards each call to the native object and no managed code runs. The object is
 * reached through several interfaces: a bus interface that works with devices, ports and
 * addresses, an object interface for name, ID and save, and lower-level members that use raw
 * buffers, GUIDs and interface pointers. Many operations appear twice, once public and once as an
 * explicit interface member, and both forward to the same native object.
 */
namespace TelnoRa
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    

    /// <summary>
    /// The source list names two event interfaces, separated by null characters and ended by a
    /// double null. Together with the _Event interfaces in the base list, this lets .NET code
    /// subscribe delegates to events the native object raises. ClassInterfaceType.None means no
    /// class interface is generated, so callers reach the object only through the interfaces it
    /// lists.
    /// </summary>
    [ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CB3BCE56-71A8-11D1-ADA6-00C04FD915B9")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    public class TelnoRaDataHighwayClass : ITopologyNetwork, TelnoRaDataHighway, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event
    {
        
        /// <summary>
        /// DispId 4 is shared with set_path, so late-bound callers see one dispatch property, read
        /// here and written there, and both take the flags argument. The returned interface pointer
        /// is wrapped as RSTopologyPath.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual RSTopologyPath get_path([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
        /// <summary>
        /// The path is marshaled as a plain IUnknown, so any COM object can be passed. The native
        /// object decides whether it is accepted for the given flags.
        /// </summary>
        [DispId(4)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void set_path([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object path);
        
        /// <summary>
        /// Without PreserveSig, a failing HRESULT is thrown as a COMException, and the bool
        /// returned here is the method's out value rather than the HRESULT.
        /// </summary>
        [DispId(5)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool get_Connected([In()] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
        
        /// <summary>
        /// depth is optional. A C# caller may omit it, and the runtime then passes a
        /// missing-argument VARIANT in its place. other travels as IUnknown, so it can be any COM
        /// object.
        /// </summary>
        [DispId(6)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool get_ConnectedTo([In()] [MarshalAs(UnmanagedType.IUnknown)] object other, [In()] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object depth);
        
        /// <summary>
        /// This public Save also serves any interface in the base list that declares a matching
        /// Save without implementing it explicitly. ITopologyBus and ITopologyObject each have
        /// their own explicit Save further down.
        /// </summary>
        [DispId(7)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// port and address are in/out VARIANTs, so the native object may rewrite them. Read both
        /// back after the call, not only the bool. address may be omitted.
        /// </summary>
        [DispId(52)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool CanConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// Unlike CanConnectDevice, only port comes back here. address is in-only, so any change
        /// the native side makes to it is not returned.
        /// </summary>
        [DispId(53)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// port is out-only, so whatever it held before the call is not sent. Name, portLabel and
        /// address are optional VARIANTs and may be left out.
        /// </summary>
        [DispId(54)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ConnectNewDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Name, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Removes a device given as the device object itself. DisconnectAddress below does the
        /// same job using its bus address.
        /// </summary>
        [DispId(55)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void DisconnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [DispId(56)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void DisconnectAddress([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Returns the address as a VARIANT. It goes the opposite way to PortAt and DeviceAt, which
        /// take an address and return the object found there.
        /// </summary>
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.Struct)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual object AddressOf([In()] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime-callable wrapper typed as
        /// ITopologyPort.
        /// </summary>
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Interface)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual ITopologyPort PortAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(59)]
        [return: MarshalAs(UnmanagedType.Interface)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual ITopologyDevice DeviceAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// The address is passed as a VARIANT in the same form that AddressOf returns and that
        /// ValidateAddress checks.
        /// </summary>
        [DispId(60)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool IsAddressUsed([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// AddressToDisplayString and DisplayStringToAddress use BSTR strings that the runtime
        /// allocates and frees. AddressToString and StringToAddress, further down, use
        /// caller-supplied wide-character buffers instead.
        /// </summary>
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual string AddressToDisplayString([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.Struct)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual object DisplayStringToAddress([In()] [MarshalAs(UnmanagedType.BStr)] string addressString);
        
        /// <summary>
        /// address is passed by reference, so the native object can replace it with an adjusted
        /// form. Use the value left in the variable after the call.
        /// </summary>
        [DispId(63)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual bool ValidateAddress([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// Takes the old and new addresses as two separate VARIANTs. The same operation is also
        /// reachable through ITopologyBus and _ITopologyBus as explicit members.
        /// </summary>
        [DispId(64)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// Explicit interface properties such as this one can be read only through an ITopologyBus
        /// reference, for example by casting the object first. They are not visible on the class
        /// type itself.
        /// </summary>
        extern string ITopologyBus.Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
        extern string ITopologyBus.ObjectID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// This is a read-only indexer on ITopologyBus that takes a bool and returns a BSTR.
        /// ITopologyObject declares an identical one below.
        /// </summary>
        extern string ITopologyBus.this[[In()] bool guidValue]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
                            /// <summary>
                            /// This Save runs when it is called through an ITopologyBus reference.
                            /// Called on the class, the public Save runs instead, and both forward
                            /// to the native object.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern bool ITopologyBus.Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// Devices and Ports return interface pointers wrapped as ITopologyCollection, and they can
        /// be read only through ITopologyBus.
        /// </summary>
        extern ITopologyCollection ITopologyBus.Devices
        {
            [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
        extern ITopologyCollection ITopologyBus.Ports
        {
            [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
                            /// <summary>
                            /// This block repeats the public bus members as explicit ITopologyBus
                            /// implementations with the same marshaling. Which copy runs depends on
                            /// the static type of the reference, but each one forwards to the
                            /// native object.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern bool ITopologyBus.CanConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ITopologyBus.ConnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device, [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ITopologyBus.ConnectNewDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Name, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ITopologyBus.DisconnectDevice([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ITopologyBus.DisconnectAddress([In()] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Struct)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern object ITopologyBus.AddressOf([In()] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        [return: MarshalAs(UnmanagedType.Interface)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern ITopologyPort ITopologyBus.PortAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Interface)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern ITopologyDevice ITopologyBus.DeviceAt([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern bool ITopologyBus.IsAddressUsed([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.BStr)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern string ITopologyBus.AddressToDisplayString([In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [return: MarshalAs(UnmanagedType.Struct)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern object ITopologyBus.DisplayStringToAddress([In()] [MarshalAs(UnmanagedType.BStr)] string addressString);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern bool ITopologyBus.ValidateAddress([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ITopologyBus.ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddress);
        
        /// <summary>
        /// These ITopologyObject members have the same shape as the ITopologyBus name, ID, indexer
        /// and Save, and they need an ITopologyObject reference to be called.
        /// </summary>
        extern string ITopologyObject.Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
        extern string ITopologyObject.ObjectID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
        extern string ITopologyObject.this[[In()] bool guidValue]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
                                [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern bool ITopologyObject.Save([In()] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
                            /// <summary>
                            /// This is an explicit _ITopologyBus member whose parameters are named
                            /// differently from the other ChangeAddress declarations. It is called
                            /// only through an _ITopologyBus reference.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void _ITopologyBus.ChangeAddress([In()] [MarshalAs(UnmanagedType.Struct)] object oldAddr, [In()] [MarshalAs(UnmanagedType.Struct)] object newAddr);
        
                            /// <summary>
                            /// The native side writes a wide-character string into the
                            /// StringBuilder's buffer. Give the builder enough capacity beforehand
                            /// and pass that capacity as length, so the text written fits the
                            /// buffer.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void AddressToString([Out()] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In()] uint length, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
                            /// <summary>
                            /// This is the reverse of AddressToString: a wide-character string goes
                            /// in, and a VARIANT address comes back through the out parameter.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In()] [MarshalAs(UnmanagedType.LPWStr)] string @string);
        
                            /// <summary>
                            /// sendNotify is a plain int passed straight through. pPort goes as
                            /// IUnknown and address as a VARIANT.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void InternalConnectPort([In()] [MarshalAs(UnmanagedType.IUnknown)] object pPort, [In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] int sendNotify);
        
                            /// <summary>
                            /// This disconnects by address only and uses the same int sendNotify
                            /// argument as InternalConnectPort.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void InternalDisconnectPort([In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] int sendNotify);
        
                            /// <summary>
                            /// device is passed by reference so that the native side receives a
                            /// pointer to the GUID. A port name and an ITopologyPort travel
                            /// alongside it.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void InternalDisconnectDevice([In()] ref System.Guid device, [In()] [MarshalAs(UnmanagedType.LPWStr)] string portName, [In()] [MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In()] int sendNotify);
        
                            /// <summary>
                            /// connect is an int flag passed unchanged, together with the port and
                            /// the address the event concerns.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void TriggerConnectionEvent([In()] int connect, [In()] [MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In()] [MarshalAs(UnmanagedType.Struct)] object address);
        
                            /// <summary>
                            /// The state is an int passed through without any check on the managed
                            /// side.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void SetConnectionState([In()] int State);
        
                            /// <summary>
                            /// GetClassID and GetObjectID each fill a Guid through an out parameter
                            /// and return nothing else.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetClassID(out System.Guid pClsId);
        
                            /// <summary>
                            /// The interface comes back as a raw IntPtr rather than a wrapper.
                            /// Under COM rules the caller holds a reference to it and must release
                            /// it with Marshal.Release when done.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetClass([In()] ref System.Guid iid, out System.IntPtr ppIClassUnknown);
        
                            /// <summary>
                            /// This follows the same buffer rule as AddressToString: Count should
                            /// be the StringBuilder's capacity, and the native side writes the name
                            /// into that buffer.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetName([Out()] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In()] uint Count);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetObjectID(out System.Guid pobjectid);
        
                            /// <summary>
                            /// Gives a numeric identifier, which is separate from the GUID that
                            /// GetObjectID returns.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetOID(out uint pOID);
        
        /// <summary>
        /// Takes the same arguments as get_path but carries no DispId, and it is declared as a
        /// separate member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual RSTopologyPath GetPath([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
                            /// <summary>
                            /// This pairs with GetPath and has the same arguments as set_path.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void SetPath([In()] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAs(UnmanagedType.IUnknown)] object path);
        
                            /// <summary>
                            /// This returns void and has no PreserveSig, so the runtime does not
                            /// pass the success HRESULT on. Only a failure surfaces, and it
                            /// surfaces as an exception. IsConnectedTo, AreAddressesEqual and
                            /// IsPointToPoint behave the same way.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void IsConnected([In()] uint dwFlags);
        
                            /// <summary>
                            /// depth here is a plain uint, unlike the optional VARIANT depth taken
                            /// by get_ConnectedTo.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void IsConnectedTo([In()] [MarshalAs(UnmanagedType.IUnknown)] object other, [In()] uint depth, [In()] uint dwFlags);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetMetafile([Out()] [ComAliasName("TelnoRa.wireHENHMETAFILE")] System.IntPtr phMetafile);
        
                            /// <summary>
                            /// The size is returned through an out parameter as a tagSIZE struct.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetMetafileSize(out tagSIZE pSize);
        
                            /// <summary>
                            /// GetPortCount returns its count through an out uint.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetPortCount(out uint pdwCount);
        
                            /// <summary>
                            /// Like GetClass, the port list comes back as a raw IntPtr, so the
                            /// caller releases it and must query it for the interface named by iid.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetPortList([In()] ref System.Guid iid, out System.IntPtr ppPortList);
        
                            /// <summary>
                            /// Both addresses are given as wide-character strings, not as the
                            /// VARIANT addresses the bus members take.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void AreAddressesEqual([In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);
        
                            /// <summary>
                            /// The address and hint strings are marshaled as wide-character
                            /// strings, and the window handle is passed by reference as a
                            /// _RemotableHandle struct.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void CanConnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out()] [MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In()] uint len, [In()] [ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);
        
                            /// <summary>
                            /// ConnectPort takes an IRSTopologyPort and a string address, unlike
                            /// the bus members, which take flags and VARIANTs.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ConnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        
                            /// <summary>
                            /// This overload of ConnectDevice is chosen when the arguments are an
                            /// IRSTopologyPort and a string. The overload taking RSConnectFlags, a
                            /// device object and a ref port is a separate member.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void ConnectDevice([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        
                            /// <summary>
                            /// The port to disconnect is identified by its IRSTopologyPort
                            /// interface and no address is given.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void DisconnectPort([In()] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);
        
                            /// <summary>
                            /// Looks up the given address and returns both a device and a port
                            /// through out parameters, each wrapped as its interface type.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetDevice([In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void IsPointToPoint();
        
                            /// <summary>
                            /// Each attribute comes back through its own out parameter.
                            /// ppStyleArray is passed as a raw IntPtr.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out()] System.IntPtr ppStyleArray);
        
                            /// <summary>
                            /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments, so
                            /// each call passes nothing but the fact that it was made.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void BrowseStarted();
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void BrowseCycled();
        
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void BrowseEnded();
        
                            /// <summary>
                            /// key is passed by reference to its first byte, so the native side
                            /// reads length bytes from there onward. Pass the first element of an
                            /// array that holds at least length bytes.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void Found([In()] [ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In()] ref byte key, [In()] uint length, [In()] [MarshalAs(UnmanagedType.Struct)] object address, [In()] [MarshalAs(UnmanagedType.LPWStr)] string Name);
        
                            /// <summary>
                            /// Takes only an address, as a VARIANT, and no device data.
                            /// </summary>
                            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void NothingAtAddress([In()] [MarshalAs(UnmanagedType.Struct)] object address);
    }
}
