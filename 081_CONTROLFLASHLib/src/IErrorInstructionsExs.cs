/*
 * Declares a dual COM collection of ErrorInstructionsEx objects that .NET code can walk with
 * foreach, because it derives from IEnumerable and the enumerator is marshaled from COM.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Security;

namespace CONTROLFLASHLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("9729B030-8238-4AA8-AF54-76F2E495D39B")]
	public interface IErrorInstructionsExs : IEnumerable
	{
		/// <summary>
		/// Hidden from type-library browsers; it inserts an item at the given index in the native
		/// collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Add([In] int nIndex, [In] [MarshalAs(UnmanagedType.Interface)] ErrorInstructionsEx pErrorInstructionsEx);

		/// <summary>
		/// DispId -4 is the standard COM new-enum id; the custom marshaler wraps the native
		/// IEnumVARIANT as a .NET IEnumerator, and new re-declares IEnumerable.GetEnumerator so
		/// these attributes apply.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		new IEnumerator GetEnumerator();
	}
}
