/*
 * Declares a COM collection of RelativeDevice objects that supports insertion at an index and
 * enumeration from managed code.
 */
namespace CONTROLFLASHLib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x1040), ComImport, Guid("fca68f45-8bd6-48a9-8fd8-3f5188227150")]
    public interface IRelativeDevices : IEnumerable
    {
        /// <summary>
        /// The device is passed as an interface pointer, so the given object must expose that COM
        /// interface. Both arguments travel one way, into the native collection.
        /// </summary>
        [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In] int nIndex, [In, MarshalAs(UnmanagedType.Interface)] RelativeDevice pIRelativeDevice);
        [TypeLibFunc((short) 1), MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
