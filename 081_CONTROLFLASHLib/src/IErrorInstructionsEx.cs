/*
 * Declares a dual COM interface that reports how many error codes an object holds and reads or
 * writes those codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace CONTROLFLASHLib
{
	[ComImport]
	[Guid("57FE0005-A57C-43C0-9263-A799AEE50D43")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IErrorInstructionsEx
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void NumErrorCodes(out int plNumErrorCodes);

		/// <summary>
		/// get_ErrorCodes and set_ErrorCodes share DispId 2, forming one automation property split
		/// into explicit accessors; the setter is hidden from type-library browsers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		int get_ErrorCodes();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void set_ErrorCodes([In] ref ushort piErrorCodes);
	}
}
