/*
 * Declares a COM enumerator of monikers. RemoteNext hands back one IMoniker through a single out
 * parameter plus a fetched count, Skip and Reset move the position, and Clone yields a second
 * enumerator; the order of methods fixes their vtable slots.
 */
namespace TelnoRa
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("00000102-0000-0000-C000-000000000046"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumMoniker
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteNext([In] uint celt, [MarshalAs(UnmanagedType.Interface)] out IMoniker rgelt, out uint pceltFetched);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Skip([In] uint celt);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumMoniker ppenum);
    }
}
