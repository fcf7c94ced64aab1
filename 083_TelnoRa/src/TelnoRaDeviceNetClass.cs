/*
 * Exposes a COM class to .NET as a runtime-callable wrapper, so managed code can create the object
 * and call it through any of the listed interfaces. Every member is extern with InternalCall, so
 * the CLR supplies no body and forwards each call to the wrapped COM object. Arguments are
 * marshaled according to their MarshalAs attributes, and a failing HRESULT reaches the caller as
 * an exception. A cast to any listed interface queries the same wrapped COM object for that
 * interface. Managed handlers subscribe to events through the _Event interfaces, which the CLR
 * connects to the event sources named on the class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

/// <summary>
/// ComImport with Guid makes that Guid the class ID: new TelnoRaDeviceNetClass() asks COM to create
/// an instance of that class, and it throws if no server is registered for it. FCanCreate marks the
/// class creatable and FHidden hides it from type browsers. ClassInterface None means no extra
/// class interface is generated. ComSourceInterfaces takes a list of event interface names,
/// separated by null characters and ended by a double null.
/// </summary>
[global::System.Runtime.InteropServices.ComImport]
[global::System.Runtime.InteropServices.Guid("D1F55954-90F0-11D0-AD56-00C04FD915B9")]
[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
[global::System.Runtime.InteropServices.ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
public class TelnoRaDeviceNetClass : ITopologyNetwork, TelnoRaDeviceNet, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event
{
	/// <summary>
	/// Getter half of the COM property with DispId 4, and SpecialName marks it as an accessor.
	/// flags travels as the property's index argument, and the returned interface pointer is
	/// wrapped as a managed RSTopologyPath.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.Interface)]
	[DispId(4)]
	public virtual extern RSTopologyPath get_path([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

	/// <summary>
	/// Setter for the same DispId 4 property. path is sent as a bare IUnknown, so any COM-visible
	/// object can be passed, and the COM side must query it for whatever interface it needs.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(4)]
	public virtual extern void set_path([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object path);

	/// <summary>
	/// A false result and a failed call are distinct: a failure throws instead of returning false.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(5)]
	public virtual extern bool get_Connected([In][ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

	/// <summary>
	/// other goes as IUnknown. depth is marshaled as a VARIANT (UnmanagedType.Struct on object), so
	/// it can hold any automation type, and it is optional in the COM signature.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(6)]
	public virtual extern bool get_ConnectedTo([In][MarshalAs(UnmanagedType.IUnknown)] object other, [In][ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In][Optional][MarshalAs(UnmanagedType.Struct)] object depth);

	/// <summary>
	/// Shares DispId 7 with the explicit ITopologyBus.Save and ITopologyObject.Save below, and each
	/// one calls through whichever interface the call is made on.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(7)]
	public virtual extern bool Save([In][ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

	/// <summary>
	/// port and address are VARIANTs passed both in and out, so the values in the caller's
	/// variables after the call may differ from those passed in.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(52)]
	public virtual extern bool CanConnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object port, [In][Out][Optional][MarshalAs(UnmanagedType.Struct)] ref object address);

	/// <summary>
	/// Unlike CanConnectDevice, address here is in-only, so only port can come back changed.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(53)]
	public virtual extern void ConnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object port, [In][Optional][MarshalAs(UnmanagedType.Struct)] object address);

	/// <summary>
	/// port is out-only: whatever the caller's variable held is not sent and is replaced by the COM
	/// side's value. Type travels as a BSTR, and Name, portLabel and address are optional VARIANTs.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(54)]
	public virtual extern void ConnectNewDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object portLabel, [In][Optional][MarshalAs(UnmanagedType.Struct)] object address);

	/// <summary>
	/// Detaches by device object, while DisconnectAddress below detaches by address.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(55)]
	public virtual extern void DisconnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(56)]
	public virtual extern void DisconnectAddress([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.Struct)] object address);

	/// <summary>
	/// The address comes back as a VARIANT converted to a managed object, so its runtime type
	/// depends on the variant type the COM side returns. It is in the same VARIANT form that
	/// PortAt, DeviceAt and IsAddressUsed take.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	[DispId(57)]
	public virtual extern object AddressOf([In][MarshalAs(UnmanagedType.IUnknown)] object device);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	[DispId(58)]
	public virtual extern ITopologyPort PortAt([In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	[DispId(59)]
	public virtual extern ITopologyDevice DeviceAt([In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(60)]
	public virtual extern bool IsAddressUsed([In][MarshalAs(UnmanagedType.Struct)] object address);

	/// <summary>
	/// Returns a BSTR, which the marshaler copies into a managed string and then frees.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[DispId(61)]
	public virtual extern string AddressToDisplayString([In][MarshalAs(UnmanagedType.Struct)] object address);

	/// <summary>
	/// Reverse of AddressToDisplayString: BSTR text in, VARIANT address out.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	[DispId(62)]
	public virtual extern object DisplayStringToAddress([In][MarshalAs(UnmanagedType.BStr)] string addressString);

	/// <summary>
	/// address is ref, so besides the bool result the COM side may write a different value back
	/// into the caller's variable.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(63)]
	public virtual extern bool ValidateAddress([In][Out][MarshalAs(UnmanagedType.Struct)] ref object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(64)]
	public virtual extern void ChangeAddress([In][MarshalAs(UnmanagedType.Struct)] object oldAddress, [In][MarshalAs(UnmanagedType.Struct)] object newAddress);

	/// <summary>
	/// Explicit ITopologyBus members are reached only through an ITopologyBus reference, and the
	/// call goes through that interface's vtable rather than through the public members above.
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
	/// Indexed property: the bool is sent as the index argument and the BSTR result becomes a
	/// managed string.
	/// </summary>
	extern string ITopologyBus.this[[In] bool guidValue]
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern bool ITopologyBus.Save([In][ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

	/// <summary>
	/// Devices and Ports return interface pointers that arrive wrapped as managed
	/// ITopologyCollection objects.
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

	/// <summary>
	/// These explicit ITopologyBus methods have the same signatures as the public methods with
	/// matching names, and they fulfil the interface for calls made through an ITopologyBus
	/// reference.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern bool ITopologyBus.CanConnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object port, [In][Out][Optional][MarshalAs(UnmanagedType.Struct)] ref object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ITopologyBus.ConnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object port, [In][Optional][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ITopologyBus.ConnectNewDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object portLabel, [In][Optional][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ITopologyBus.DisconnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ITopologyBus.DisconnectAddress([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object ITopologyBus.AddressOf([In][MarshalAs(UnmanagedType.IUnknown)] object device);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern ITopologyPort ITopologyBus.PortAt([In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	extern ITopologyDevice ITopologyBus.DeviceAt([In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern bool ITopologyBus.IsAddressUsed([In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	extern string ITopologyBus.AddressToDisplayString([In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Struct)]
	extern object ITopologyBus.DisplayStringToAddress([In][MarshalAs(UnmanagedType.BStr)] string addressString);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern bool ITopologyBus.ValidateAddress([In][Out][MarshalAs(UnmanagedType.Struct)] ref object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ITopologyBus.ChangeAddress([In][MarshalAs(UnmanagedType.Struct)] object oldAddress, [In][MarshalAs(UnmanagedType.Struct)] object newAddress);

	/// <summary>
	/// Explicit ITopologyObject members duplicate the ITopologyBus Name, ObjectID, indexer and
	/// Save, and are reached only through an ITopologyObject reference.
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
	extern bool ITopologyObject.Save([In][ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

	/// <summary>
	/// Same parameter types as the public ChangeAddress, but reachable only through an
	/// _ITopologyBus reference.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void _ITopologyBus.ChangeAddress([In][MarshalAs(UnmanagedType.Struct)] object oldAddr, [In][MarshalAs(UnmanagedType.Struct)] object newAddr);

	/// <summary>
	/// The caller allocates the StringBuilder, and the marshaler copies its contents to a native
	/// UTF-16 buffer and back. length goes to the COM side alongside that buffer, so it should not
	/// exceed the builder's capacity.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void AddressToString([MarshalAs(UnmanagedType.LPWStr)] [Out] System.Text.StringBuilder @string, [In] uint length, [In][MarshalAs(UnmanagedType.Struct)] object address);

	/// <summary>
	/// addr is out-only and comes back as a VARIANT, while the text goes as a pointer to a
	/// null-terminated UTF-16 string.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In][MarshalAs(UnmanagedType.LPWStr)] string @string);

	/// <summary>
	/// sendNotify is a 4-byte int rather than bool, so the native side receives a plain integer.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void InternalConnectPort([In][MarshalAs(UnmanagedType.IUnknown)] object pPort, [In][MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void InternalDisconnectPort([In][MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

	/// <summary>
	/// device is a Guid passed by reference, so the COM side receives a pointer to the caller's
	/// Guid.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void InternalDisconnectDevice([In] ref Guid device, [In][MarshalAs(UnmanagedType.LPWStr)] string portName, [In][MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In] int sendNotify);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void TriggerConnectionEvent([In] int connect, [In][MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In][MarshalAs(UnmanagedType.Struct)] object address);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void SetConnectionState([In] int State);

	/// <summary>
	/// GetClassID through GetOID deliver their values in out parameters with a void result, so a
	/// failure shows up only as an exception.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetClassID(out Guid pClsId);

	/// <summary>
	/// ppIClassUnknown arrives as a raw interface pointer, not a wrapper. By COM convention it
	/// carries a reference that the caller releases, for example with Marshal.Release.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetClass([In] ref Guid iid, out IntPtr ppIClassUnknown);

	/// <summary>
	/// Same buffer rule as AddressToString: Count goes with the StringBuilder and should not exceed
	/// its capacity.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetName([MarshalAs(UnmanagedType.LPWStr)] [Out] System.Text.StringBuilder Name, [In] uint Count);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetObjectID(out Guid pobjectid);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetOID(out uint pOID);

	/// <summary>
	/// Mirrors get_path under another name, with the same flags and return type.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	public virtual extern RSTopologyPath GetPath([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void SetPath([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object path);

	/// <summary>
	/// IsConnected and IsConnectedTo return nothing: completing without an exception is the only
	/// result the caller sees.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void IsConnected([In] uint dwFlags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void IsConnectedTo([In][MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetMetafile([Out][ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);

	/// <summary>
	/// tagSIZE is filled by value through the out parameter.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetMetafileSize(out tagSIZE pSize);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetPortCount(out uint pdwCount);

	/// <summary>
	/// ppPortList is a raw pointer like ppIClassUnknown in GetClass, so the same COM reference
	/// convention applies.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetPortList([In] ref Guid iid, out IntPtr ppPortList);

	/// <summary>
	/// Like IsPointToPoint below, the only outcome is success or an exception. Addresses here are
	/// wide strings, unlike the VARIANT addresses of the bus methods.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void AreAddressesEqual([In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);

	/// <summary>
	/// hwnd is sent as a pointer to the caller's _RemotableHandle.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void CanConnectPort([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out][MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In] uint len, [In][ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void ConnectPort([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

	/// <summary>
	/// Overload of ConnectDevice. C# picks this one when called with an IRSTopologyPort and a
	/// string, and picks the DispId 53 version when called with flags, a device object and ref
	/// VARIANTs.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void ConnectDevice([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void DisconnectPort([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);

	/// <summary>
	/// Both the device and the port come back through out parameters as wrapped interfaces.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetDevice([In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void IsPointToPoint();

	/// <summary>
	/// The pen style, width, brush and style count come back as out values, and ppStyleArray is
	/// passed as a raw pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out] IntPtr ppStyleArray);

	/// <summary>
	/// BrowseStarted through NothingAtAddress are IRSTopologyOnlineNotify methods. That interface
	/// is also one of the event sources named on the class, so handlers attached through
	/// IRSTopologyOnlineNotify_Event use the same method set.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void BrowseStarted();

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void BrowseCycled();

	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void BrowseEnded();

	/// <summary>
	/// key is a ref byte, so only the address of that one byte is sent, and length travels
	/// alongside it as a separate count.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void Found([In][ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In][MarshalAs(UnmanagedType.Struct)] object address, [In][MarshalAs(UnmanagedType.LPWStr)] string Name);

	/// <summary>
	/// address is an in-only VARIANT, the same as the address parameters of the bus methods.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public virtual extern void NothingAtAddress([In][MarshalAs(UnmanagedType.Struct)] object address);
}
