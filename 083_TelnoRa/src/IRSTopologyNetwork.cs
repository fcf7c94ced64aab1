/*
 * Declares the COM dual interface for a network bus whose members work with ports and devices by
 * string address. They compare two addresses, check whether a port can connect, connect or
 * disconnect ports and devices, and resolve an address to a device and port. It also reports
 * point-to-point status and line drawing attributes: pen style, width, a LOGBRUSH and a style
 * array. The interface derives from IRSTopologyBus, so its declaration starts with the inherited
 * members redeclared with new, and the network calls follow them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComImport]
[ComConversionLoss]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[Guid("DCEAD8E3-2E7A-11CF-B4B5-C46F03C10000")]
[TypeLibType(TypeLibTypeFlags.FDual)]
public interface IRSTopologyNetwork : IRSTopologyBus
{
	/// <summary>
	/// The thirteen new members, through GetPortList, must keep this order and these signatures.
	/// Their positions fix the slots the runtime calls by index, so moving one sends calls to the
	/// wrong native method.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetClassID(out Guid pClsId);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetClass([In] ref Guid iid, out nint ppIClassUnknown);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetName([Out][MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetObjectID(out Guid pobjectid);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetOID(out uint pOID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	new RSTopologyPath GetPath([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void SetPath([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object path);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void IsConnected([In] uint dwFlags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void IsConnectedTo([In][MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetMetafile([Out][ComAliasName("TelnoRa.wireHENHMETAFILE")] nint phMetafile);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetMetafileSize(out tagSIZE pSize);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetPortCount(out uint pdwCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	new void GetPortList([In] ref Guid iid, out nint ppPortList);

	/// <summary>
	/// Like IsPointToPoint, this returns nothing, so its answer is carried only in the HRESULT. A
	/// failing code surfaces as a COMException.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void AreAddressesEqual([In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void CanConnectPort([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out][MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In] uint len, [In][ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void ConnectPort([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void ConnectDevice([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void DisconnectPort([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);

	/// <summary>
	/// One address yields two out references, a device and a port, and each comes back wrapped as a
	/// runtime callable wrapper.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetDevice([In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsPointToPoint();

	/// <summary>
	/// The style array comes back through a raw pointer, and pdwStyleCount gives the number of
	/// entries it holds.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out] nint ppStyleArray);
}
