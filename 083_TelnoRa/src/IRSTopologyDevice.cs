/*
 * Declares the COM dual interface for a topology device, which extends IRSTopologyObject with
 * calls to add, remove, count, list and look up ports, fetch the backplane port and report a
 * module width. IRSTopologyNetwork.GetDevice and IRSTopologyPort.GetDevice hand out this
 * interface, and IRSTopologyGlobals takes it as the start and end of path searches. The inherited
 * members come first, redeclared with new in the same order as the base interface. The declaration
 * order must stay as it is, because a dual interface's slots are fixed by position and the runtime
 * calls each method by its index.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual)]
[Guid("DCEAD8E1-2E7A-11CF-B4B5-C46F03C10000")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IRSTopologyDevice : IRSTopologyObject
{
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

	/// <summary>
	/// Takes a class id, label, region and window handle, and returns the object for iid as a raw
	/// pointer. Under COM rules the caller owns that reference, so wrap it with
	/// Marshal.GetObjectForIUnknown and release it with Marshal.Release.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void AddPort([In] ref Guid clsid, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszLabel, [In] ref tagRECT pRegion, [In][ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd, [In] ref Guid iid, out nint ppIUnknown);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void RemovePort([In][MarshalAs(UnmanagedType.LPWStr)] string pwszLabel);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetPortCount([In] uint dwFlags, out uint dwCount);

	/// <summary>
	/// The port list also arrives as an untyped pointer for the requested iid, and it carries the
	/// same ownership rule as AddPort's result.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetPortList([In] uint dwFlags, [In] ref Guid iid, out nint ppPortList);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetPort([In][MarshalAs(UnmanagedType.LPWStr)] string pwszPortName, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetBackplanePort([MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetModuleWidth(out uint pdwWidth);
}
