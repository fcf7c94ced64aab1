/*
 * Managed proxy for a creatable COM class. Each method is extern and is dispatched to the native
 * object by its DispId, with strings passed as BSTRs and script objects as late-bound IDispatch.
 * ComSourceInterfaces names the event interface, so .NET event subscriptions on this class are
 * handled through that interface's connection point.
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
    [Guid("86EB6E5E-89B2-11D4-B175-005004B56933")]
    [ComSourceInterfaces("CONTROLFLASHLib.IControlFlashEvents\0\0")]
    public partial class ControlFlashClass : IControlFlash, ControlFlash, IControlFlashEvents_Event {
        
        /// <summary>
        /// DispId -512 is the standard stock Font property id, and the Bindable and RequestEdit
        /// flags mark it as a data-bound property that asks before changing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-512)]
        [TypeLibFunc(TypeLibFuncFlags.FBindable | TypeLibFuncFlags.FRequestEdit)]
        [SpecialName]
        public extern virtual void let_Font([In, MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IFontDisp")] IFontDisp ppFont);
        
        /// <summary>
        /// The driver short name goes across as a BSTR, and the native boolean result comes back as
        /// a .NET bool.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool LoadDevice([In, MarshalAs(UnmanagedType.BStr)] string DriverShortName);
        
        /// <summary>
        /// The returned IDispatch object has the same late-bound type that Run accepts as its
        /// script argument.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object OpenNVSScript([In, MarshalAs(UnmanagedType.BStr)] string ScriptFilePathName);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Run([In, MarshalAs(UnmanagedType.IDispatch)] object NVSScript);
        
        /// <summary>
        /// Takes any IUnknown. MessageBoxUnadvise below takes no cookie, so it undoes the current
        /// registration as a whole.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void MessageBoxAdvise([In, MarshalAs(UnmanagedType.IUnknown)] object pIMessageBoxUnk);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void MessageBoxUnadvise();
        
        /// <summary>
        /// The five device identifiers are signed 16-bit shorts, so a value above 32767, such as
        /// 40000, has to be passed in its wrapped form, -25536.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object FindNVSFiles([In, MarshalAs(UnmanagedType.BStr)] string directory, [In] short deviceVendorID, [In] short deviceProductType, [In] short deviceProductCode, [In] short deviceMajorRev, [In] short deviceMinorRev);
    }
}
