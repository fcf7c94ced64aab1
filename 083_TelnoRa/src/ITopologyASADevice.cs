/*
 * Declares an IUnknown-based COM interface for a device that returns a key structure for a given
 * port object and accepts major and minor version bytes, with methods bound to vtable slots by
 * declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    [Guid("0D8EF5DC-A60F-11D0-AD5C-00C04FD915B9"), TypeLibType((short)16), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITopologyASADevice
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetASAKey([In, MarshalAs(UnmanagedType.IUnknown)] object pPort, out _RSTOPOLOGY_ASAKEY pASAKey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMajorVersion([In] byte ver);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMinorVersion([In] byte ver);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsAlphaVersion();
    }
}
