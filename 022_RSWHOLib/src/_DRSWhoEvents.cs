/*
 * Declares the dispatch interface the control calls to raise its five events, each of which passes
 * a selection or path as an IDispatch object. The control calls these members by DispId, so
 * DoubleClick is 5 and RightClick is 3 whatever their order here. _DRSWhoEvents_SinkHelper
 * implements this interface and turns the calls into delegate invocations.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RSWHOLib
{
    [ComImport]
    [Guid("172C823E-7624-11D0-A1BF-0060B01A661C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DRSWhoEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void SelChanged([In][MarshalAs(UnmanagedType.IDispatch)] object Selection);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void Enter([In][MarshalAs(UnmanagedType.IDispatch)] object Selection);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void DoubleClick([In][MarshalAs(UnmanagedType.IDispatch)] object Selection);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void RightClick([In][MarshalAs(UnmanagedType.IDispatch)] object Path, [In][MarshalAs(UnmanagedType.IDispatch)] object ClientMenu);

        /// <summary>
        /// MenuID is a short, the same type AddMenuItem takes for its ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void ClientMenuItemSelected([In][MarshalAs(UnmanagedType.IDispatch)] object Path, [In] short MenuID);
    }
}
