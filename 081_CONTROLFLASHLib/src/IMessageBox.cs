/*
 * Declares a COM interface with a single method that shows a message box through the native object
 * and returns an int result.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace CONTROLFLASHLib
{
	/// <summary>
	/// IUnknown-only, so calls go straight through the vtable; there is no IDispatch and no late
	/// binding.
	/// </summary>
	[ComImport]
	[Guid("4DB4C3D0-FC3F-11D4-B1DB-005004B56933")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMessageBox
	{
		/// <summary>
		/// Each string is marshaled as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		int MsgBox([In] [MarshalAs(UnmanagedType.BStr)] string Prompt, [In] int Buttons, [In] [MarshalAs(UnmanagedType.BStr)] string Title, [In] [MarshalAs(UnmanagedType.BStr)] string HelpFile, [In] int Context);
	}
}
