/*
 * Declares the base COM dual interface for topology objects. It gives class id, class object,
 * name, object id, numeric OID, path get and set, connection checks and metafile data.
 * IRSTopologyDevice and IRSTopologyNetwork repeat these members at the start of their own
 * declarations, in this same order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComImport]
[ComConversionLoss]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[Guid("DCEAD8E0-2E7A-11CF-B4B5-C46F03C10000")]
[TypeLibType(TypeLibTypeFlags.FDual)]
public interface IRSTopologyObject
{
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetClassID(out Guid pClsId);

	/// <summary>
	/// Hands back the class object for iid as a raw pointer, and under COM rules the caller owns
	/// that reference and must release it.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetClass([In] ref Guid iid, out nint ppIClassUnknown);

	/// <summary>
	/// The caller allocates the StringBuilder and passes its capacity as Count, which tells the
	/// native side how much it may write.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetName([Out][MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetObjectID(out Guid pobjectid);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetOID(out uint pOID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	RSTopologyPath GetPath([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetPath([In][ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In][MarshalAs(UnmanagedType.IUnknown)] object path);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsConnected([In] uint dwFlags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsConnectedTo([In][MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetMetafile([Out][ComAliasName("TelnoRa.wireHENHMETAFILE")] nint phMetafile);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetMetafileSize(out tagSIZE pSize);
}
