/*
 * Declares the IDispatch interface for AddMenuItem, which takes a short ID, a label sent as a BSTR
 * and a short attribute, and returns a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RSWHOLib
{
    [ComImport]
    [Guid("D7B9EED9-35CB-11D1-A24F-0060B01A661C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IClientMenu
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        bool AddMenuItem([In] short MenuID, [In][MarshalAs(UnmanagedType.BStr)] string MenuItem, [In] short MenuAttribute);
    }
}
