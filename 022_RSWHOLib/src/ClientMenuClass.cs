/*
 * Wraps a creatable COM class whose one method, AddMenuItem, runs inside the COM object; managed
 * code holds no body for it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RSWHOLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [Guid("D7B9EEDB-35CB-11D1-A24F-0060B01A661C")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ClientMenuClass : IClientMenu, ClientMenu
    {
        /// <summary>
        /// DispId 1 must match IClientMenu's, so calls through either type reach the same member.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern bool AddMenuItem([In] short MenuID, [In][MarshalAs(UnmanagedType.BStr)] string MenuItem, [In] short MenuAttribute);
    }
}
