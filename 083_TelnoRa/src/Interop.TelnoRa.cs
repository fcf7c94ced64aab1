/*
 * Declares the COM interfaces through which managed code drives an external topology component.
 * These cover chassis and device objects, named collections, a device event callback and device
 * shortcuts. Every method is InternalCall with a Runtime code type, so none has a managed body:
 * the runtime forwards each call to the COM object and marshals arguments and results as their
 * attributes specify. ITopologyChassis and ITopologyDevice repeat their inherited members before
 * their own, because a ComImport interface gets its slot layout only from its own declaration
 * order. Collections returned by ITopologyDevice can be walked with foreach through the custom
 * marshaler on ITopologyCollection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa
{
	/// <summary>
	/// Chassis interface: the first four members repeat the inherited path, connection and save
	/// members in their base order, and the chassis members follow from DispId 52 upward;
	/// reordering, removing or inserting members shifts every later slot and makes calls reach the
	/// wrong native method.
	/// </summary>
	[ComImport]
	[TypeLibType(4176)]
	[Guid("6C39E001-8775-11D0-B77F-F87205C10000")]
	public interface ITopologyChassis : ITopologyBus
	{
		/// <summary>
		/// Getter half of an indexed COM property: SpecialName and the shared DispId 4 pair it with
		/// set_path, so the flags argument selects which form of the path is read.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		RSTopologyPath get_path([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
		/// <summary>
		/// Setter for the same indexed property; the path is passed as a bare IUnknown, so any COM
		/// object can be supplied and the native side decides whether it accepts it.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		void set_path([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object path);
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		bool get_Connected([In][ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
		/// <summary>
		/// The depth argument is an optional VARIANT; a C# caller may omit it, and the runtime then
		/// passes the standard "parameter not found" marker instead of a value.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		bool get_ConnectedTo([In][MarshalAs(UnmanagedType.IUnknown)] object other, [In][ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In][Optional][MarshalAs(UnmanagedType.Struct)] object depth);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool Save([In][ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

		/// <summary>
		/// Port and address are marshalled in both directions as VARIANTs, so whatever the native
		/// side writes into them during the check is visible to the caller after the call returns.
		/// </summary>
		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool CanConnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object port, [In][Out][Optional][MarshalAs(UnmanagedType.Struct)] ref object address);

		/// <summary>
		/// Unlike CanConnectDevice, only port is copied back; address is sent in only, so changes
		/// the native side makes to it are not returned.
		/// </summary>
		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ConnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device, [In][Out][MarshalAs(UnmanagedType.Struct)] ref object port, [In][Optional][MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// Port is out-only: the incoming value is not sent, and the caller receives the port the
		/// new device was attached to. Name, portLabel and address are optional VARIANTs that may
		/// be left out.
		/// </summary>
		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ConnectNewDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object portLabel, [In][Optional][MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(55)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DisconnectDevice([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object device);

		[DispId(56)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DisconnectAddress([In][ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In][MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// AddressOf and the address methods below carry addresses as untyped VARIANTs (object on
		/// the managed side); the concrete type inside is set by the native component.
		/// </summary>
		[DispId(57)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object AddressOf([In][MarshalAs(UnmanagedType.IUnknown)] object device);

		[DispId(58)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ITopologyPort PortAt([In][MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(59)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ITopologyDevice DeviceAt([In][MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(60)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool IsAddressUsed([In][MarshalAs(UnmanagedType.Struct)] object address);

		/// <summary>
		/// AddressToDisplayString and DisplayStringToAddress convert between the VARIANT address
		/// form and a BSTR text form, with the string marshalled as a BSTR in each direction.
		/// </summary>
		[DispId(61)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string AddressToDisplayString([In][MarshalAs(UnmanagedType.Struct)] object address);

		[DispId(62)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object DisplayStringToAddress([In][MarshalAs(UnmanagedType.BStr)] string addressString);

		/// <summary>
		/// The address travels in and out, so the VARIANT the caller passes by ref can be replaced
		/// by the native side; the bool result comes back separately from that write-back.
		/// </summary>
		[DispId(63)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool ValidateAddress([In][Out][MarshalAs(UnmanagedType.Struct)] ref object address);

		[DispId(64)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ChangeAddress([In][MarshalAs(UnmanagedType.Struct)] object oldAddress, [In][MarshalAs(UnmanagedType.Struct)] object newAddress);
	}

	/// <summary>
	/// Named collection of topology objects, dispatch-capable; items are added, removed and fetched
	/// by a string name and held as VARIANTs.
	/// </summary>
	[TypeLibType(4160)]
	[Guid("2D76DE6C-94A0-11D0-AD56-00C04FD915B9")]
	[ComImport]
	public interface ITopologyCollection : System.Collections.IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM new-enumerator identifier; the custom marshaler wraps the
		/// returned IEnumVARIANT as a .NET IEnumerator, which is what lets foreach and the
		/// IEnumerable base work over this collection.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[TypeLibFunc(1)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		System.Collections.IEnumerator GetEnumerator();

		[DispId(1)]
		int Count
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// The item is marshalled as a VARIANT, so boxed values or COM interface references can be
		/// stored under the given name.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.Struct)] object item);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Remove([In][MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetObject([In][MarshalAs(UnmanagedType.BStr)] string Name);
	}

	[TypeLibType(4160)]
	[Guid("B2A20A5E-F7B9-11D0-AD73-00C04FD915B9")]
	[ComImport]
	public interface ITopologyDevice : ITopologyObject
	{
		/// <summary>
		/// As in ITopologyChassis, these five members repeat the inherited ones in the same order
		/// and with the same DispIds so that the device-specific members from DispId 32 land in the
		/// correct slots.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		RSTopologyPath get_path([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		void set_path([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object path);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		bool get_Connected([In][ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		bool get_ConnectedTo([In][MarshalAs(UnmanagedType.IUnknown)] object other, [In][ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In][Optional][MarshalAs(UnmanagedType.Struct)] object depth);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool Save([In][ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

		[DispId(32)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		ITopologyPort get_SinglePort([In][MarshalAs(UnmanagedType.BStr)] string label);

		/// <summary>
		/// Count and collection getters take an RSPortSet flags value, so the result depends on
		/// which port set is requested.
		/// </summary>
		[DispId(33)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		int get_PortCount([In][ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

		/// <summary>
		/// Returns the port set as an ITopologyCollection, which callers can enumerate with foreach
		/// or query by name.
		/// </summary>
		[DispId(34)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		ITopologyCollection get_Ports([In][ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

		[DispId(35)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		ITopologyCollection get_Busses([In][ComAliasName("TelnoRa.RSPortSet")] RSPortSet flags);

		[DispId(38)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		ITopologyBus get_Bus([In][MarshalAs(UnmanagedType.BStr)] string Name);
	}

	/// <summary>
	/// Event callback interface declared as IUnknown-based only (InterfaceType 1), so calls go
	/// through the vtable with no IDispatch; a managed implementation must keep this exact
	/// signature and order.
	/// </summary>
	[ComImport]
	[TypeLibType(16)]
	[InterfaceType(1)]
	[Guid("A3B4C4D4-D4EB-11D3-90F0-00C04FA363C1")]
	public interface ITopologyDeviceEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void OnPortChangeBusState([In][MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In][ComAliasName("TelnoRa.RSPortState")] RSPortState BusState);
	}

	/// <summary>
	/// Shortcut management keyed by a port label string; CreateShortcut takes a second BSTR path,
	/// and IsShortcut returns a bool for the given label.
	/// </summary>
	[TypeLibType(4160)]
	[Guid("19422504-ABEC-11D2-9067-00C04FA363C1")]
	[ComImport]
	public interface ITopologyDeviceShortcut
	{
		[DispId(40)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool IsShortcut([In][MarshalAs(UnmanagedType.BStr)] string label);

		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CreateShortcut([In][MarshalAs(UnmanagedType.BStr)] string label, [In][MarshalAs(UnmanagedType.BStr)] string path);

		[DispId(42)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveShortcut([In][MarshalAs(UnmanagedType.BStr)] string label);
	}
}
