/*
 * Declares a dual COM collection of Identity objects that .NET code can enumerate with foreach,
 * since it derives from IEnumerable and its enumerator is marshaled from COM.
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
	[Guid("5F3AE458-9863-11D4-A6F0-006097D41DF7")]
	public interface IIdentities : IEnumerable
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Add([In] int nIndex, [In] [MarshalAs(UnmanagedType.Interface)] Identity pIdentity);

		/// <summary>
		/// DispId -4 marks the COM new-enum member; the custom marshaler turns the native
		/// IEnumVARIANT into a .NET IEnumerator, and restricted hides it from scripting clients.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		new IEnumerator GetEnumerator();
	}
}
