/*
 * Declares the hidden dispatch interface of the control, with the same eight members under the
 * same DispIds as RSWhoClass. Calls through it are late-bound by DispId, so the numbers pick the
 * member the COM object runs, not the order of declaration. Any change to a DispId here has to be
 * made in RSWhoClass too, or the two paths would reach different members. Strings cross as BSTRs
 * and path objects as IUnknown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RSWHOLib
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [Guid("172C823D-7624-11D0-A1BF-0060B01A661C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _DRSWho
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetPathToSelection();

        /// <summary>
        /// Takes an object of the kind GetPathToSelection returns, marshalled as IUnknown; the COM
        /// object produces the bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        bool SetSelectionFromPath([In][MarshalAs(UnmanagedType.IUnknown)] object Path);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        bool SetSelectionFromPathString([In][MarshalAs(UnmanagedType.BStr)] string PathString);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPathStringToSelection();

        /// <summary>
        /// FHidden only hides this from browsers; the DispId 10 call still works.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        bool SetServer([In][MarshalAs(UnmanagedType.BStr)] string ServerName);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOnlineNameToSelection();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassNameToSelection();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-552)]
        void AboutBox();
    }
}
