/*
 * Declares the COM dual interface for topology-wide services. It maps a PCCC reply or an ASA key
 * to a class id and finds or extends paths between IRSTopologyDevice and IRSTopologyBus objects,
 * returning them as IRSEnumTopologyPath enumerators. It also records which workstation object
 * belongs to a container and looks up ASA strings and vendor names. Every method returns void, so
 * any result comes back through out parameters, and a failing HRESULT reaches .NET code as a
 * COMException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComImport]
[Guid("640DAC76-38E3-11D0-BE25-00C04FC2AA48")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual)]
public interface IRSTopologyGlobals
{
	/// <summary>
	/// ref byte passes the address of the first reply byte, so callers pass element zero of a
	/// buffer that holds the whole reply. No length travels with it.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetClassFromPCCCReply([In] ref byte pReply, out Guid pClassID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetClassFromASAKey([In] ref _RSTOPOLOGY_ASAKEY pASAKey, out Guid pClassID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void FindSinglePath([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceStart, [In][MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceEnd, [MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIPath);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void FindPartialPath([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceStart, [In][MarshalAs(UnmanagedType.Interface)] IRSTopologyBus pIBusEnd, [MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIPath);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void AddToPath([In][MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceEnd, [In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [In][MarshalAs(UnmanagedType.Interface)] IRSEnumTopologyPath pIPathIn, [MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIPathOut);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void ReleasePATHPART([In] ref _RSTOPOLOGY_PATHPART pPathPart);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetThisWorkstationObject([In][MarshalAs(UnmanagedType.IUnknown)] object container, [MarshalAs(UnmanagedType.IUnknown)] out object workstation);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetThisWorkstation([In][MarshalAs(UnmanagedType.IUnknown)] object container, [In][MarshalAs(UnmanagedType.IUnknown)] object workstation);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void UnsetThisWorkstation([In][MarshalAs(UnmanagedType.IUnknown)] object container);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetThisWorkstation([In][MarshalAs(UnmanagedType.IUnknown)] object container, out uint pOID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void RemoveThisWorkstationTopology([In][MarshalAs(UnmanagedType.IUnknown)] object container);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void LookupASAStrings([In] int bProductCode, [In] ref _RSTOPOLOGY_ASAKEY pASAKey, out _RSTOPOLOGY_ASAKEYSTRINGS pASAStringKeys);

	/// <summary>
	/// Takes by ref the same struct type that LookupASAStrings fills, so the struct that lookup
	/// returned is what gets handed back here.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ReleaseASAStrings([In][Out] ref _RSTOPOLOGY_ASAKEYSTRINGS pASAStringKeys);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void ErasePath([In][MarshalAs(UnmanagedType.Interface)] RSTopologyPath path);

	/// <summary>
	/// The marshaller copies the returned native wide string into a .NET string and frees the
	/// native buffer with CoTaskMemFree.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void LookupVendorName([In] ushort vendorID, [MarshalAs(UnmanagedType.LPWStr)] out string vendorname);
}
