/*
 * Declares a COM collection of script objects that managed code can insert into at an index and
 * walk with foreach.
 */
namespace CONTROLFLASHLib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("6f1853b0-18b6-11d5-96c6-0050dac86b52")]
    [TypeLibType((short) 0x1040)]
    public interface INVSScripts : IEnumerable
    {
        [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In] int nIndex, [In, MarshalAs(UnmanagedType.Interface)] INVSScript4 pNVSScript);
        /// <summary>
        /// The custom marshaler wraps the COM enumerator this member returns in a .NET IEnumerator,
        /// which is what lets foreach run over the collection.
        /// </summary>
        [TypeLibFunc((short) 1), DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
