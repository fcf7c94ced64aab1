/*
 * Declares a COM bind context interface for managed callers. It registers objects bound during an
 * operation, gets and sets bind options, reaches the running object table, and keeps named object
 * parameters by string key. The interface derives from IUnknown, so calls go by vtable slot and
 * the methods must stay in this declared order.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("0000000e-0000-0000-C000-000000000046"), InterfaceType
        (ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBindCtx
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegisterObjectBound([In, MarshalAs(UnmanagedType.IUnknown)] object punk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RevokeObjectBound([In, MarshalAs(UnmanagedType.IUnknown)] object punk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReleaseBoundObjects();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteSetBindOptions([In] ref tagBIND_OPTS2 pbindopts);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteGetBindOptions([In, Out] ref tagBIND_OPTS2 pbindopts);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetRunningObjectTable([MarshalAs(UnmanagedType.Interface)] out IRunningObjectTable pprot);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegisterObjectParam([In, MarshalAs(UnmanagedType.LPWStr)] string pszKey, [In, MarshalAs(UnmanagedType.IUnknown)] object punk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetObjectParam([In,MarshalAs(UnmanagedType.LPWStr)] string pszKey, [MarshalAs(UnmanagedType.IUnknown)] out object ppunk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnumObjectParam([MarshalAs(UnmanagedType.Interface)] out IEnumString ppenum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RevokeObjectParam([In, MarshalAs(UnmanagedType.LPWStr)] string pszKey);
    }
}
