/*
 * Declares the first dual COM interface of a script object, with one method that checks an
 * electronic key.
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
	[Guid("86EB6E60-89B2-11D4-B175-005004B56933")]
	[DefaultMember("ScriptFilePathName")]
	public interface INVSScript
	{
		/// <summary>
		/// The key travels as IDispatch, so any automation object can be passed; the native side
		/// returns a DeviceValidateConstants result.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		DeviceValidateConstants Validate([In] [MarshalAs(UnmanagedType.IDispatch)] object IElectronicKey);
	}
}
