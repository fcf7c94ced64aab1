/*
 * Adds one read-only int property, DisableSubminor, at DispId 13 to the script interface. Every
 * INVSScript2 member is re-declared with new, in the same order and with the same DispIds, because
 * a ComImport interface gets vtable slots only from members declared in it, not from its base
 * interfaces. The new property must stay after CatalogRevision; moving it or any re-declared
 * member would shift the slots and make calls land on the wrong native method.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security;

namespace CONTROLFLASHLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("ScriptFilePathName")]
	[Guid("FF046282-3CAA-4B16-8D44-8D5252D391B4")]
	public interface INVSScript3 : INVSScript2
	{
		/// <summary>
		/// new hides the base declaration so this interface carries its own slot for the property;
		/// DispId 0 stays the default member.
		/// </summary>
		[DispId(0)]
		new string ScriptFilePathName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0)]
			get;
		}

		[DispId(1)]
		new string ScriptFilePath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(2)]
		new string ScriptFileName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(2)]
			get;
		}

		[DispId(3)]
		new string Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(3)]
			get;
		}

		[DispId(4)]
		new string DriverShortName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(4)]
			get;
		}

		[DispId(5)]
		new string NewRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(6)]
		new int ConnectionType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			get;
		}

		[DispId(7)]
		new object Identities
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(8)]
		new object Updates
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(9)]
		new int TotalDataFileSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			get;
		}

		/// <summary>
		/// Validate keeps DispId 10 and its position between TotalDataFileSize and
		/// DialogNewRevision, matching the native order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		new DeviceValidateConstants Validate([In] [MarshalAs(UnmanagedType.IDispatch)] object IElectronicKey);

		[DispId(11)]
		new string DialogNewRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(12)]
		new string CatalogRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// This member exists only from this interface on; its DispId 13 follows directly after
		/// CatalogRevision's 12.
		/// </summary>
		[DispId(13)]
		int DisableSubminor
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			get;
		}
	}
}
