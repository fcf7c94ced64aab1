/*
 * Declares a COM enumerator over GUIDs with Next, Skip, Reset and Clone. Next writes into a single
 * Guid out value, and pceltFetched tells how many elements the call returned; the method order is
 * the vtable layout.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("0002e000-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumGUID
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([In] uint celt, out Guid rgelt, out uint pceltFetched);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Skip([In] uint celt);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumGUID ppenum);
    }
}
