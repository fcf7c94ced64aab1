/*
 * Declares the COM dual interface for a port on a topology device. It links back to the owning
 * device and to its bus, and reports label, id, type and backplane status. It also reads, sets and
 * validates the port address string, and returns an IEnumGUID enumerator of compatible buses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

[Guid("98E549B2-B27E-11D0-AD5E-00C04FD915B9")]
[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface IRSTopologyPort
{
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetDevice([MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice);

	/// <summary>
	/// The caller preallocates pLabel with a capacity of at least length characters, and the native
	/// side writes the label into it.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetLabel([Out][MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder pLabel, [In] uint length);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetID(out tagPortID pPortID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetType(out Guid pClassID, [Out][MarshalAs(UnmanagedType.LPWStr)] string pwszType, [In] uint len);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsType([In] ref Guid clsid);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsBackplane();

	/// <summary>
	/// The connected bus comes back as a numeric id through pOidBus, the same uint kind that
	/// IRSTopologyObject.GetOID returns.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsConnected(out uint pOidBus);

	/// <summary>
	/// The bus reference comes back as a runtime callable wrapper, which the caller can release
	/// with Marshal.ReleaseComObject when done.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetBus([MarshalAs(UnmanagedType.Interface)] out IRSTopologyBus ppIBus);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void SetAddress([In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetAddress([Out][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [In] uint len);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void IsValidAddress([In][MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void GetCompatibleBusList([MarshalAs(UnmanagedType.Interface)] out IEnumGUID ppenum);
}
