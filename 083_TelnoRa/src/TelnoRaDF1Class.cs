/*
 * Declares a managed proxy for a COM class identified by its GUID. Constructing TelnoRaDF1Class
 * makes the runtime create the COM object. Every member is an extern InternalCall, so the runtime
 * forwards each call to that object and marshals arguments as the MarshalAs attributes say,
 * keeping no state on the managed side. Members come in two families: the ITopology-style ones
 * pass addresses as VARIANTs and names as BSTRs, while the IRSTopology-style ones use LPWStr
 * strings, Guids and caller-sized buffers. Events flow outward through the source interfaces named
 * on the class.
 */
namespace TelnoRa
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// ClassInterface None means no class interface is generated, so clients reach the object only
	/// through the listed interfaces. ComSourceInterfaces holds a null-separated list of names
	/// ending in a double null, and each named source interface can be subscribed from .NET through
	/// its matching _Event interface. FHidden keeps the type out of type-library browsers, while
	/// FCanCreate still allows it to be instantiated.
	/// </summary>
	[Guid("9C71FC10-C290-11D1-900E-00C04FA363C1")]
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	public class TelnoRaDF1Class : ITopologyNetwork, TelnoRaDF1, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event
	{
		/// <summary>
		/// get_path and set_path share DispId 4 because they are the getter and setter of one
		/// dispatch property parameterized by flags, so late-bound callers see a single property
		/// under that id.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern RSTopologyPath get_path([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_path([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object path);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool get_Connected([In] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

		/// <summary>
		/// depth is an optional VARIANT; C# callers of a COM import may omit it, and the runtime
		/// then passes Type.Missing. The native default then applies, unlike IsConnectedTo, where
		/// depth is a required uint.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool get_ConnectedTo([In] [MarshalAs(UnmanagedType.IUnknown)] object other, [In] [ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object depth);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool Save([In] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

		/// <summary>
		/// port and address are in/out, so the callee may replace the values passed in. Read them
		/// back after the call rather than assuming they are unchanged.
		/// </summary>
		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool CanConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional] [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object address);

		/// <summary>
		/// Unlike CanConnectDevice, address is input-only here while port stays ref, so only the
		/// port can come back changed.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// port is a pure out parameter: anything the caller held in it is discarded and replaced
		/// by the returned VARIANT, while Name, portLabel and address may each be omitted.
		/// </summary>
		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ConnectNewDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Name, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(55)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DisconnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device);

		[DispId(56)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DisconnectAddress([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// AddressOf maps a device to its address VARIANT, while PortAt and DeviceAt below go the
		/// other way, from an address to a port or a device.
		/// </summary>
		[DispId(57)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object AddressOf([In] [MarshalAs(UnmanagedType.IUnknown)] object device);

		[DispId(58)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ITopologyPort PortAt([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(59)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ITopologyDevice DeviceAt([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(60)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsAddressUsed([In] [MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// AddressToDisplayString and DisplayStringToAddress convert between the VARIANT address
		/// and a BSTR; AddressToString and StringToAddress further down do the same with LPWStr
		/// buffers.
		/// </summary>
		[DispId(61)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string AddressToDisplayString([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(62)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object DisplayStringToAddress([In] [MarshalAs(UnmanagedType.BStr)] string addressString);

		/// <summary>
		/// address is passed by ref, so the COM object may rewrite it in place as well as return
		/// the bool. Callers should use the variable's value after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(63)]
		public virtual extern bool ValidateAddress([Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object address);

		[DispId(64)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ChangeAddress([In] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In] [MarshalAs(UnmanagedType.Struct)] object newAddress);
		/// <summary>
		/// From here down, explicit implementations bind only when the object is used through
		/// ITopologyBus, or through ITopologyObject further on. C# maps an interface member to an
		/// explicit implementation before any public member with the same signature, so these
		/// cannot be called on a plain TelnoRaDF1Class reference.
		/// </summary>
		extern string ITopologyBus.Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string ITopologyBus.ObjectID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Read-only indexer taking a single bool; like Name and ObjectID, only a getter is
		/// declared, so it cannot be assigned through this interface.
		/// </summary>
		extern string ITopologyBus.this[[In] bool guidValue]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// The explicit ITopologyBus.Save and ITopologyObject.Save take these interfaces' slots, so
		/// the public Save at DispId 7 serves only the other implemented interfaces that declare
		/// the same signature.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ITopologyBus.Save([In] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

		/// <summary>
		/// Devices and Ports hand back ITopologyCollection interfaces and have no setter.
		/// </summary>
		extern ITopologyCollection ITopologyBus.Devices
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		extern ITopologyCollection ITopologyBus.Ports
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ITopologyBus.CanConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional] [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ITopologyBus.ConnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device, [Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object port, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ITopologyBus.ConnectNewDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object Name, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ITopologyBus.DisconnectDevice([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object device);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ITopologyBus.DisconnectAddress([In] [ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object ITopologyBus.AddressOf([In] [MarshalAs(UnmanagedType.IUnknown)] object device);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern ITopologyPort ITopologyBus.PortAt([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern ITopologyDevice ITopologyBus.DeviceAt([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ITopologyBus.IsAddressUsed([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string ITopologyBus.AddressToDisplayString([In] [MarshalAs(UnmanagedType.Struct)] object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object ITopologyBus.DisplayStringToAddress([In] [MarshalAs(UnmanagedType.BStr)] string addressString);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ITopologyBus.ValidateAddress([Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object address);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ITopologyBus.ChangeAddress([In] [MarshalAs(UnmanagedType.Struct)] object oldAddress, [In] [MarshalAs(UnmanagedType.Struct)] object newAddress);

		/// <summary>
		/// ITopologyObject repeats the Name, ObjectID, indexer and Save members of ITopologyBus;
		/// each interface gets its own explicit slot, so both casts resolve to separate
		/// declarations.
		/// </summary>
		extern string ITopologyObject.Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string ITopologyObject.ObjectID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string ITopologyObject.this[[In] bool guidValue]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool ITopologyObject.Save([In] [ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

		/// <summary>
		/// Only this explicit member serves _ITopologyBus.ChangeAddress, whose parameter names
		/// differ from the public ChangeAddress; callers going through ITopologyBus or the class
		/// itself reach the other declarations.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void _ITopologyBus.ChangeAddress([In] [MarshalAs(UnmanagedType.Struct)] object oldAddr, [In] [MarshalAs(UnmanagedType.Struct)] object newAddr);

		/// <summary>
		/// The buffer is marshalled as an out LPWStr of caller-chosen length, so the buffer passed
		/// in must have room for `length` characters; the native side writes into that memory
		/// rather than returning a new string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddressToString([Out] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In] uint length, [In] [MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// addr is a pure out VARIANT built from the LPWStr input, the LPWStr counterpart of
		/// DisplayStringToAddress.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In] [MarshalAs(UnmanagedType.LPWStr)] string @string);

		/// <summary>
		/// sendNotify crosses as a 32-bit int rather than a marshalled bool, so callers pass an int
		/// value directly; the same holds for the other Internal methods and for connect in
		/// TriggerConnectionEvent.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InternalConnectPort([In] [MarshalAs(UnmanagedType.IUnknown)] object pPort, [In] [MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InternalDisconnectPort([In] [MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

		/// <summary>
		/// device is an [In] ref Guid, so the runtime passes a pointer to the caller's Guid without
		/// copying changes back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InternalDisconnectDevice([In] ref Guid device, [In] [MarshalAs(UnmanagedType.LPWStr)] string portName, [In] [MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In] int sendNotify);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void TriggerConnectionEvent([In] int connect, [In] [MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In] [MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// State is passed as a raw int with no enum or alias attached, so callers supply the
		/// native value directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetConnectionState([In] int State);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetClassID(out Guid pClsId);

		/// <summary>
		/// ppIClassUnknown comes back as a raw IntPtr that the runtime neither wraps nor
		/// reference-counts. The receiver owns that COM reference and must balance it with
		/// Marshal.Release, or wrap it with Marshal.GetObjectForIUnknown; GetPortList follows the
		/// same rule.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetClass([In] ref Guid iid, out IntPtr ppIClassUnknown);

		/// <summary>
		/// Like AddressToString, the caller supplies the StringBuilder and Count, so the builder's
		/// capacity must be at least Count characters for the native side to write into.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetName([Out] [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

		/// <summary>
		/// GetObjectID yields the identifier as a binary Guid, while the ObjectID properties above
		/// return a BSTR; GetOID returns a separate uint value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetObjectID(out Guid pobjectid);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetOID(out uint pOID);

		/// <summary>
		/// GetPath and SetPath have the same signatures as get_path and set_path but carry no
		/// DispId, so they are reached only as ordinary interface methods, not as the dispatch
		/// property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern RSTopologyPath GetPath([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetPath([In] [ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In] [MarshalAs(UnmanagedType.IUnknown)] object path);

		/// <summary>
		/// No value is returned, and without PreserveSig a failing HRESULT from the COM object
		/// surfaces as a .NET exception; this holds for every void member here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsConnected([In] uint dwFlags);

		/// <summary>
		/// depth is a required uint here, unlike the optional VARIANT depth on get_ConnectedTo.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsConnectedTo([In] [MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetMetafile([Out] [ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);

		/// <summary>
		/// tagSIZE is a value type filled through the out parameter and copied into the caller's
		/// variable on return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetMetafileSize(out tagSIZE pSize);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetPortCount(out uint pdwCount);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetPortList([In] ref Guid iid, out IntPtr ppPortList);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AreAddressesEqual([In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);

		/// <summary>
		/// hwnd is passed as a ref to a _RemotableHandle struct, so the native side receives a
		/// pointer to the caller's struct.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CanConnectPort([In] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out] [MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In] uint len, [In] [ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ConnectPort([In] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

		/// <summary>
		/// This ConnectDevice overload is chosen by parameter types: an IRSTopologyPort and an
		/// LPWStr address with no flags, unlike the flags-and-device overload at DispId 53.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ConnectDevice([In] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DisconnectPort([In] [MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);

		/// <summary>
		/// Both the device and its port come back through out parameters, located by the LPWStr
		/// address.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDevice([In] [MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void IsPointToPoint();

		/// <summary>
		/// Pen style, width, brush and style count come back through out parameters, with
		/// tagLOGBRUSH copied into the caller's struct.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out] IntPtr ppStyleArray);

		/// <summary>
		/// BrowseStarted, BrowseCycled, BrowseEnded, Found and NothingAtAddress are inbound calls
		/// forwarded to the COM object like every other member, not the events the object publishes
		/// through its source interfaces.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void BrowseStarted();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void BrowseCycled();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void BrowseEnded();

		/// <summary>
		/// key is marshalled as a pointer to its first byte, so callers pass ref to element zero of
		/// a byte array holding at least length bytes. For example, ref buffer[0] with length 8
		/// requires an array of eight or more bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Found([In] [ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In] [MarshalAs(UnmanagedType.Struct)] object address, [In] [MarshalAs(UnmanagedType.LPWStr)] string Name);

		/// <summary>
		/// address is sent as a VARIANT, the same form that Found takes for its address.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void NothingAtAddress([In] [MarshalAs(UnmanagedType.Struct)] object address);
	}
}
