/*
 * Managed proxy for a second creatable COM class that repeats the ControlFlashClass members under
 * the same DispIds 3 to 8 and -512. It adds DispIds 11, 12 and 14 for electronic-key file search,
 * handle-tagged runs and security user names. It shares the same event interface, so it uses the
 * same event provider and sink helper as ControlFlashClass.
 */
namespace CONTROLFLASHLib {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using stdole;
    using System.Runtime.CompilerServices;

    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C5F6B15C-2F9E-4F7F-818F-2437BEB7A7DF")]
    [ComSourceInterfaces("CONTROLFLASHLib.IControlFlashEvents\0\0")]
    public partial class ControlFlashMTClass : IControlFlashMT, ControlFlashMT, IControlFlashEvents_Event {
        
        /// <summary>
        /// DispId -512 is the stock Font property id, and it behaves as it does on
        /// ControlFlashClass.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-512)]
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [SpecialName]
        public extern virtual void let_Font([In, MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IFontDisp")] IFontDisp ppFont);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool LoadDevice([In, MarshalAs(UnmanagedType.BStr)] string DriverShortName);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object OpenNVSScript([In, MarshalAs(UnmanagedType.BStr)] string ScriptFilePathName);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Run([In, MarshalAs(UnmanagedType.IDispatch)] object NVSScript);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void MessageBoxAdvise([In, MarshalAs(UnmanagedType.IUnknown)] object pIMessageBoxUnk);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void MessageBoxUnadvise();
        
        /// <summary>
        /// The shorts carry 16-bit signed device identifiers; FindNVSFiles2 below takes them
        /// bundled in one IDispatch object instead.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object FindNVSFiles([In, MarshalAs(UnmanagedType.BStr)] string directory, [In] short deviceVendorID, [In] short deviceProductType, [In] short deviceProductCode, [In] short deviceMajorRev, [In] short deviceMinorRev);
        
        /// <summary>
        /// The key is passed as an IDispatch object rather than as five separate shorts, and the
        /// result is a late-bound IDispatch object, as with FindNVSFiles.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object FindNVSFiles2([In, MarshalAs(UnmanagedType.BStr)] string directory, [In, MarshalAs(UnmanagedType.IDispatch)] object pIElectronicKeyDisp);
        
        /// <summary>
        /// Same script argument as Run, plus a 32-bit integer handle; the MT event callbacks each
        /// carry an extra leading integer compared with their non-MT counterparts.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RunMT([In, MarshalAs(UnmanagedType.IDispatch)] object NVSScript, [In] int Handle);
        
        /// <summary>
        /// Both names go across as separate BSTR strings, the display name first and the full name
        /// second.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SetSecurityUserName([In, MarshalAs(UnmanagedType.BStr)] string bstrUserDisplayName, [In, MarshalAs(UnmanagedType.BStr)] string bstrUserFullName);
    }
}
