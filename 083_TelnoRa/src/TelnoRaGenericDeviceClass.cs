/*
 * Wraps a COM class that represents a topology device: reading and setting its path, checking its
 * connections, listing and editing its ports and buses, saving it, reading and storing its device
 * key, and taking browse callbacks. Every member is extern with InternalCall on a ComImport class,
 * so the runtime sends each call straight to the underlying COM object and no managed body runs.
 * Members come as dispatch-style get_/set_ accessors tagged with DispIds and as vtable-style
 * methods that return results through out parameters. Events the object raises reach managed
 * handlers through IOnlineDeviceNotify.
 */
namespace TelnoRa
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Text;
	
	
	/// <summary>
	/// ComImport plus FCanCreate means that calling new creates the COM object registered under
	/// this GUID. ClassInterfaceType.None stops the runtime from generating a class interface, so
	/// callers reach members only through the listed interfaces.
	/// </summary>
	[GuidAttribute("6550834C-A8C6-11CF-AC15-A07C03C10E27")]
	[ClassInterfaceAttribute(ClassInterfaceType.None)]
	[ComSourceInterfacesAttribute(typeof(IOnlineDeviceNotify))]
	[TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	[ComImportAttribute()]
	public class TelnoRaGenericDeviceClass : object, ITopologyDevice, TelnoRaGenericDevice, IOnlineDeviceNotify_Event, ICVBTopologyDevice, ITopologyObject, IRSTopologyDevice, IRSTopologyOnlineNotify
	{
		/// <summary>
		/// get_path and set_path share DispId 4, so together they act as one indexed property whose
		/// index is the flags value.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(4)]
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		public virtual extern RSTopologyPath get_path([InAttribute(), ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
		
		/// <summary>
		/// The path argument is marshalled as IUnknown, so any COM object can be passed; the native
		/// side decides whether it accepts it.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(4)]
		public virtual extern void set_path([InAttribute(), ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [InAttribute(), MarshalAsAttribute(UnmanagedType.IUnknown)] object path);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(5)]
		public virtual extern bool get_Connected([InAttribute(), ComAliasNameAttribute("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
		
		/// <summary>
		/// depth is marshalled as a VARIANT and marked optional, so callers may leave it out.
		/// </summary>
		[DispIdAttribute(6)]
		[SpecialNameAttribute()]
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern bool get_ConnectedTo([MarshalAsAttribute(UnmanagedType.IUnknown), InAttribute()] object other, [InAttribute(), ComAliasNameAttribute("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [InAttribute(), OptionalAttribute(), MarshalAsAttribute(UnmanagedType.Struct)] object depth);
		
		/// <summary>
		/// This public Save and the explicit ITopologyObject.Save below both go to the COM object;
		/// the explicit one can only be reached through an ITopologyObject reference.
		/// </summary>
		[DispIdAttribute(7)]
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern bool Save([InAttribute(), ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(32)]
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		public virtual extern ITopologyPort get_SinglePort([InAttribute(), MarshalAsAttribute(UnmanagedType.BStr)] string label);
		
		/// <summary>
		/// Counts the port set chosen by flags; GetPortCount below does the same through raw uint
		/// flags and an out parameter.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(33)]
		public virtual extern int get_PortCount([InAttribute(), ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet flags);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(34)]
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		public virtual extern ITopologyCollection get_Ports([InAttribute(), ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet flags);
		
		/// <summary>
		/// Busses are filtered by the same RSPortSet flags that select ports.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(35)]
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		public virtual extern ITopologyCollection get_Busses([InAttribute(), ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet flags);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		[SpecialNameAttribute()]
		[DispIdAttribute(38)]
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		public virtual extern ITopologyBus get_Bus([InAttribute(), MarshalAsAttribute(UnmanagedType.BStr)] string Name);

	#region Methods and properties
		
		/// <summary>
		/// portlist is passed by reference to its first byte, so the native side receives an
		/// address; cbMax gives it the buffer length in bytes.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void InitPortInfo([InAttribute()] ref byte portlist, int cbMax);
		
		/// <summary>
		/// The uint count reported here goes with GetPortInfoAt, which reads one entry per int
		/// index.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetPortInfoCount([InAttribute()] uint dwFlags, out uint dwCount);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetPortInfoAt([InAttribute()] int index, out _RSTOPOLOGY_PORTKEY portinfo);
		
		/// <summary>
		/// keytype comes back with the key so the caller knows how to read the RSTOPOLOGY_ASAKEY3
		/// contents.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void ReadDeviceCIPKey([ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] out RSDeviceKeyType keytype, [ComAliasNameAttribute("TelnoRa.RSTOPOLOGY_ASAKEY3")] out RSTOPOLOGY_ASAKEY3 cipkey);
		
		/// <summary>
		/// The key struct is passed by reference and marked In only, so the native side reads it
		/// but nothing is marshalled back to the caller.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void SaveDeviceCIPKey([InAttribute(), ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [InAttribute(), ComAliasNameAttribute("TelnoRa.RSTOPOLOGY_ASAKEY3")] ref RSTOPOLOGY_ASAKEY3 cipkey);
		
		/// <summary>
		/// The explicit ITopologyObject members, this one included, are hidden on the class and can
		/// only be reached after a cast to that interface.
		/// </summary>
		extern string ITopologyObject.Name
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall)]
			[return: MarshalAsAttribute(UnmanagedType.BStr)]
			get;
		}
		
		extern string ITopologyObject.ObjectID
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall)]
			[return: MarshalAsAttribute(UnmanagedType.BStr)]
			get;
		}
		
		/// <summary>
		/// The indexer takes a bool guidValue and returns a BSTR string for it.
		/// </summary>
		extern string ITopologyObject.this[[InAttribute()] bool guidValue]
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall)]
			[return: MarshalAsAttribute(UnmanagedType.BStr)]
			get;
		}
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		extern bool ITopologyObject.Save([InAttribute(), ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetClassID(out System.Guid pClsId);
		
		/// <summary>
		/// The object comes back as a raw IntPtr, not a managed wrapper, so the reference it
		/// carries has to be released through Marshal.Release.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetClass([InAttribute()] ref System.Guid iid, out System.IntPtr ppIClassUnknown);
		
		/// <summary>
		/// The callee writes a wide string into the StringBuilder's buffer. Count tells it the
		/// buffer size in characters, so the builder's capacity needs to be at least Count.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetName([OutAttribute(), MarshalAsAttribute(UnmanagedType.LPWStr)] StringBuilder Name, [InAttribute()] uint Count);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetObjectID(out System.Guid pobjectid);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetOID(out uint pOID);
		
		/// <summary>
		/// Vtable counterparts of get_path/set_path with the same flags.
		/// </summary>
		[return: MarshalAsAttribute(UnmanagedType.Interface)]
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern RSTopologyPath GetPath([InAttribute(), ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void SetPath([InAttribute(), ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [MarshalAsAttribute(UnmanagedType.IUnknown), InAttribute()] object path);
		
		/// <summary>
		/// No return value is declared, so a failing HRESULT shows up as a COMException.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void IsConnected([InAttribute()] uint dwFlags);

		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void IsConnectedTo([InAttribute(), MarshalAsAttribute(UnmanagedType.IUnknown)] object other, [InAttribute()] uint depth, [InAttribute()] uint dwFlags);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetMetafile([OutAttribute(), ComAliasNameAttribute("TelnoRa.wireHENHMETAFILE")] System.IntPtr phMetafile);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetMetafileSize(out tagSIZE pSize);
		
		/// <summary>
		/// The new port is described by its class id, label, region rectangle and window handle.
		/// The interface asked for by iid comes back as a raw pointer that the caller has to
		/// release.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void AddPort([InAttribute()] ref System.Guid clsid, [InAttribute(), MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszLabel, [InAttribute()] ref tagRECT pRegion, [InAttribute(), ComAliasNameAttribute("TelnoRa.wireHWND")] ref _RemotableHandle hwnd, [InAttribute()] ref System.Guid iid, out System.IntPtr ppIUnknown);
		
		/// <summary>
		/// Removes a port by the same label string that AddPort takes.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void RemovePort([MarshalAsAttribute(UnmanagedType.LPWStr), InAttribute()] string pwszLabel);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetPortCount([InAttribute()] uint dwFlags, out uint dwCount);
		
		/// <summary>
		/// Like GetClass, this returns the list as a raw interface pointer for iid, so the caller
		/// has to release it.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetPortList([InAttribute()] uint dwFlags, [InAttribute()] ref System.Guid iid, out System.IntPtr ppPortList);
		
		/// <summary>
		/// Unlike GetPortList, the port is returned as a typed IRSTopologyPort wrapper found by
		/// name.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetPort([InAttribute(), MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszPortName, [MarshalAsAttribute(UnmanagedType.Interface)] out IRSTopologyPort ppPort);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetBackplanePort([MarshalAsAttribute(UnmanagedType.Interface)] out IRSTopologyPort ppPort);
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void GetModuleWidth(out uint pdwWidth);
		
		/// <summary>
		/// BrowseStarted, BrowseCycled and BrowseEnded take no arguments, so any state between them
		/// is kept on the COM side.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void BrowseStarted();
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void BrowseCycled();
		
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void BrowseEnded();
		
		/// <summary>
		/// key points to the first of length bytes, and keytype says how to read them. address
		/// arrives as a VARIANT and Name as a wide string.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void Found([InAttribute(), ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [InAttribute()] ref byte key, [InAttribute()] uint length, [InAttribute(), MarshalAsAttribute(UnmanagedType.Struct)] object address, [InAttribute(), MarshalAsAttribute(UnmanagedType.LPWStr)] string Name);
		
		/// <summary>
		/// The address is passed as a VARIANT, the same way Found receives it.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		public virtual extern void NothingAtAddress([InAttribute(), MarshalAsAttribute(UnmanagedType.Struct)] object address);
	#endregion
	}
}
