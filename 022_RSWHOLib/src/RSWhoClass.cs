/*
 * Binds a creatable COM control class to managed code, with every extern method forwarded to the
 * COM object under the DispId it carries. ComSourceInterfaces names _DRSWhoEvents as the interface
 * the control raises its events through. Selection can be read or set either as an opaque COM
 * object or as a string, and these getters and setters come in pairs whose types match. No method
 * has a managed body, so the COM object decides what happens on bad input.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RSWHOLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [Guid("172C823F-7624-11D0-A1BF-0060B01A661C")]
    [ComSourceInterfaces("RSWHOLib._DRSWhoEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public partial class RSWhoClass : _DRSWho, RSWho, _DRSWhoEvents_Event
    {
        /// <summary>
        /// Returned as a raw IUnknown object, the same kind SetSelectionFromPath accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetPathToSelection();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public virtual extern bool SetSelectionFromPath([In][MarshalAs(UnmanagedType.IUnknown)] object Path);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern bool SetSelectionFromPathString([In][MarshalAs(UnmanagedType.BStr)] string PathString);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPathStringToSelection();

        /// <summary>
        /// FHidden only hides this member from type-library browsers; callers can still reach it by
        /// DispId 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(10)]
        public virtual extern bool SetServer([In][MarshalAs(UnmanagedType.BStr)] string ServerName);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetOnlineNameToSelection();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetClassNameToSelection();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }
}
