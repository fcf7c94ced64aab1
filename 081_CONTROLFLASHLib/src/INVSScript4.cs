/*
 * Adds two read-only members after DisableSubminor: an int at DispId 14 and an IDispatch
 * collection of relative devices at DispId 15. As in the earlier versions, every inherited member
 * is re-declared with new in its original order and DispId, because the interop layer builds this
 * interface's vtable only from members declared here. A maintainer adding a later member must
 * append it after RelativeDevices and re-declare all of these in a derived interface, or native
 * calls will hit the wrong slot.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security;

namespace CONTROLFLASHLib
{
	[ComImport]
	[Guid("E96F0C3F-5254-44DB-8789-45BAF1AAA37E")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("ScriptFilePathName")]
	public interface INVSScript4 : INVSScript3
	{
		/// <summary>
		/// Re-declared with new so it keeps the first slot after IDispatch; DispId 0 still matches
		/// DefaultMember for late-bound reads.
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
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1)]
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
		/// Validate stays at DispId 10 between TotalDataFileSize and DialogNewRevision, matching
		/// the native vtable.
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

		[DispId(13)]
		new int DisableSubminor
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			get;
		}

		/// <summary>
		/// Returned as a plain int by the native object; nothing here limits its range or meaning.
		/// </summary>
		[DispId(14)]
		int ShowRelativeDevices
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(14)]
			get;
		}

		/// <summary>
		/// Marshaled as IDispatch, so callers reach its contents only by casting to a known
		/// interface or by late binding.
		/// </summary>
		[DispId(15)]
		object RelativeDevices
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(15)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}
}
