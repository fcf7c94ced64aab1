using System;
using System.Runtime.InteropServices;

namespace JALROTIX.PVcScreenEditorPackage
{
    /// <summary>
    /// The COM service provider (IServiceProvider of OLE) with the service handed back as an
    /// object, as the command bar lookup of the editor pane asks the automation model for it.
    /// </summary>
    [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleServiceProvider
    {
        [PreserveSig]
        int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }
}
