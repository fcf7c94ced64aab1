/*
 * Declares the managed view of the standard COM Running Object Table, through which running
 * objects are registered under a moniker, looked up, enumerated and revoked. Because it is an
 * IUnknown-based ComImport interface, calls go straight through the native vtable, so the methods
 * must keep this declared order and these signatures.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    [Guid("00000010-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface IRunningObjectTable
    {
        /// <summary>
        /// The cookie written to pdwRegister is the handle later passed to Revoke and
        /// NoteChangeTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Register([In] uint grfFlags, [MarshalAs(UnmanagedType.IUnknown), In] object punkObject, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkObjectName, out uint pdwRegister);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Revoke([In] uint dwRegister);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsRunning([MarshalAs(UnmanagedType.Interface), In] IMoniker pmkObjectName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetObject([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkObjectName, [MarshalAs(UnmanagedType.IUnknown)] out object ppunkObject);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void NoteChangeTime([In] uint dwRegister, [In] ref _FILETIME pfiletime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetTimeOfLastChange([MarshalAs(UnmanagedType.Interface), In] IMoniker pmkObjectName, out _FILETIME pfiletime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnumRunning([MarshalAs(UnmanagedType.Interface)] out IEnumMoniker ppenumMoniker);
    }
}
