/*
 * Declares the COM dual callback interface for browse notifications: a browse starting, cycling
 * and ending, a device found at an address, and an address where nothing was found.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComImport]
[Guid("DC9A007C-BA7F-11D0-AD5F-00C04FD915B9")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual)]
public interface IRSTopologyOnlineNotify
{
	[MethodImpl(MethodImplOptions.InternalCall)]
	void BrowseStarted();

	[MethodImpl(MethodImplOptions.InternalCall)]
	void BrowseCycled();

	[MethodImpl(MethodImplOptions.InternalCall)]
	void BrowseEnded();

	/// <summary>
	/// key is the first byte of a buffer holding length bytes, and address travels as a VARIANT
	/// because of UnmanagedType.Struct.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Found([In][ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In][MarshalAs(UnmanagedType.Struct)] object address, [In][MarshalAs(UnmanagedType.LPWStr)] string Name);

	[MethodImpl(MethodImplOptions.InternalCall)]
	void NothingAtAddress([In][MarshalAs(UnmanagedType.Struct)] object address);
}
