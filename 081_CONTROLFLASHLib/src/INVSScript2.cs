/*
 * Extends the script interface with read-only properties that describe a script file and its
 * contents: path and name parts, a description, a driver short name, revision strings, a
 * connection type, a total data-file size, and IDispatch collections of identities and updates.
 * Because a ComImport interface maps its members to vtable slots in declaration order, the
 * inherited Validate is re-declared here at its native position; moving any member would send
 * calls to the wrong slot.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security;

namespace CONTROLFLASHLib
{
	[ComImport]
	[Guid("3F1A53AA-0474-45AF-AFBA-31F4B375DFE2")]
	[DefaultMember("ScriptFilePathName")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface INVSScript2 : INVSScript
	{
		/// <summary>
		/// DispId 0 marks the value property, which matches the DefaultMember attribute above, so a
		/// late-bound client reading the object without a member name gets this full path.
		/// </summary>
		[DispId(0)]
		string ScriptFilePathName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1)]
		string ScriptFilePath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(2)]
		string ScriptFileName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(2)]
			get;
		}

		[DispId(3)]
		string Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(4)]
		string DriverShortName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(5)]
		string NewRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(6)]
		int ConnectionType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			get;
		}

		/// <summary>
		/// Returned as IDispatch, so callers must cast or late-bind to reach the collection's
		/// members.
		/// </summary>
		[DispId(7)]
		object Identities
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(7)]
			get;
		}

		[DispId(8)]
		object Updates
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(9)]
		int TotalDataFileSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			get;
		}

		/// <summary>
		/// new re-declares the base Validate at its DispId 10 slot so the vtable order of this
		/// interface matches the native layout.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		new DeviceValidateConstants Validate([In] [MarshalAs(UnmanagedType.IDispatch)] object IElectronicKey);

		[DispId(11)]
		string DialogNewRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(12)]
		string CatalogRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
