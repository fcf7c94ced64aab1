/*
 * Declares the .NET bindings for a COM automation component that loads a device by driver short
 * name, opens and runs NVS scripts, and reports back through a dispatch event interface.
 * IControlFlash, IControlFlash2, IControlFlash3 and IControlFlashMT form a chain in which each
 * interface repeats every inherited member with the same dispatch ID before adding its own. COM
 * interop builds an imported interface's layout only from the members that interface declares
 * itself. Script objects come back as late-bound IDispatch objects from OpenNVSScript and go back
 * in through Run or RunMT. The enums name event codes, statuses, error codes and bit-coded
 * validation results; for example, DeviceValidateConstants 0x8 | 0x20 = 0x28 carries both a
 * major-revision upgrade error and a catalog error.
 */
namespace CONTROLFLASHLib {
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    ///Dispatch interface IControlFlash
    ///Supports: Dispatch
    ///Event interface IControlFlashEvents
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("86EB6E5D-89B2-11D4-B175-005004B56933")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public partial interface IControlFlash {
        
        /// <summary>
        /// Write-only Font property setter. DispId -512 is the standard DISPID_FONT, and
        /// TypeLibFunc 12 sets the bindable and request-edit flags. This interface has no
        /// InterfaceType attribute, so it is treated as dual. The members of every interface in
        /// this chain must therefore stay in this order to line up with the native vtable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(12)))]
        void let_Font([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IFontDisp")] stdole.IFontDisp ppFont);

        /// <summary>
        /// The native VARIANT_BOOL result is marshaled to bool, which is the default for bool in
        /// COM interface methods. A failing HRESULT is thrown as an exception instead of being
        /// returned, because the method is not marked PreserveSig. So a false result and an
        /// exception are two separate failure paths the caller has to handle.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool LoadDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DriverShortName);

        /// <summary>
        /// The script comes back as a late-bound IDispatch wrapper typed as object, so callers
        /// reach its members only through dynamic or reflection calls. This is the same kind of
        /// object that Run and RunMT accept. The wrapper keeps its native reference until it is
        /// collected or released with Marshal.ReleaseComObject.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object OpenNVSScript([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ScriptFilePathName);

        /// <summary>
        /// A managed object passed here is marshaled as an IDispatch pointer, so it must be
        /// COM-visible. Nothing is returned, so any outcome reaches the caller only through an
        /// exception or the event interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void Run([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object NVSScript);

        /// <summary>
        /// Any object passed here is marshaled as an IUnknown pointer, and the native side then
        /// queries it for whatever interface it needs. MessageBoxUnadvise takes no argument, so it
        /// cannot name which object to drop.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void MessageBoxAdvise([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pIMessageBoxUnk);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void MessageBoxUnadvise();

        /// <summary>
        /// All five identifiers are signed 16-bit shorts, so a value above 32767 must be passed as
        /// its two's-complement negative. For example, a product code of 0xFFFF goes in as
        /// unchecked((short)0xFFFF), which is -1. The result is another late-bound IDispatch
        /// object, not a typed collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object FindNVSFiles([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string directory, [System.Runtime.InteropServices.InAttribute()] short deviceVendorID, [System.Runtime.InteropServices.InAttribute()] short deviceProductType, [System.Runtime.InteropServices.InAttribute()] short deviceProductCode, [System.Runtime.InteropServices.InAttribute()] short deviceMajorRev, [System.Runtime.InteropServices.InAttribute()] short deviceMinorRev);
    }
    
    /// <summary>
    ///Dispatch interface IControlFlash2
    ///Supports: Dispatch
    ///Event interface IControlFlashEvents
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0E706A71-F623-45C1-BD19-8A114F76B93B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IControlFlash2 : IControlFlash {
        /// <summary>
        /// IControlFlash2 repeats all seven IControlFlash members and adds none. Each is redeclared
        /// with new because an imported COM interface's vtable is built only from its own
        /// declarations, so these members must keep the same order and dispatch IDs as in
        /// IControlFlash. Removing the repeats would shift the slot of every member that follows.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(12)))]
        new void let_Font([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IFontDisp")] stdole.IFontDisp ppFont);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new bool LoadDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DriverShortName);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object OpenNVSScript([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ScriptFilePathName);

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        new void Run([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object NVSScript);

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        new void MessageBoxAdvise([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pIMessageBoxUnk);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        new void MessageBoxUnadvise();

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object FindNVSFiles([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string directory, [System.Runtime.InteropServices.InAttribute()] short deviceVendorID, [System.Runtime.InteropServices.InAttribute()] short deviceProductType, [System.Runtime.InteropServices.InAttribute()] short deviceProductCode, [System.Runtime.InteropServices.InAttribute()] short deviceMajorRev, [System.Runtime.InteropServices.InAttribute()] short deviceMinorRev);
    }
    
    /// <summary>
    ///Dispatch interface IControlFlash3
    ///Supports: Dispatch
    ///Event interface IControlFlashEvents
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("285B02AA-694A-43E3-B864-9E2DECA91305")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IControlFlash3 : IControlFlash2 {
        
        /// <summary>
        /// The same repetition as in IControlFlash2 applies here: the seven inherited members come
        /// first in their original order, followed by FindNVSFiles2, the only member this interface
        /// adds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(12)))]
        new void let_Font([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IFontDisp")] stdole.IFontDisp ppFont);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new bool LoadDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DriverShortName);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object OpenNVSScript([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ScriptFilePathName);

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        new void Run([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object NVSScript);

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        new void MessageBoxAdvise([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pIMessageBoxUnk);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        new void MessageBoxUnadvise();

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object FindNVSFiles([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string directory, [System.Runtime.InteropServices.InAttribute()] short deviceVendorID, [System.Runtime.InteropServices.InAttribute()] short deviceProductType, [System.Runtime.InteropServices.InAttribute()] short deviceProductCode, [System.Runtime.InteropServices.InAttribute()] short deviceMajorRev, [System.Runtime.InteropServices.InAttribute()] short deviceMinorRev);

        /// <summary>
        /// Takes a directory and a single IDispatch object in place of the five short identifiers
        /// of FindNVSFiles. Its dispatch ID is 11; IDs 9 and 10 are declared on none of these
        /// interfaces.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        object FindNVSFiles2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string directory, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pIElectronicKeyDisp);
    }

    /// <summary>
    /// IControlFlashEvents is IDispatch-only (InterfaceIsIDispatch), and TypeLibType 4096 marks it
    /// only as dispatchable. Calls therefore arrive by dispatch ID through IDispatch::Invoke.
    /// Reordering or renaming these members does not change which one is called, but changing a
    /// DispId does.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4096)))]
    [System.Runtime.InteropServices.GuidAttribute("5FFC1440-CAE1-11D4-9678-0050DAC86B52")]
    public interface IControlFlashEvents {
        
        /// <summary>
        /// Has the same parameter shape as IControlFlashEvents_OnProgressChangedEventHandler, so a
        /// handler of that delegate type can be invoked with these arguments unchanged. The BSTR
        /// text arrives as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnProgressChanged([System.Runtime.InteropServices.InAttribute()] int PercentComplete, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);

        /// <summary>
        /// Event and Status are plain ints, not enum types. A cast such as (EventCodeConstants)32
        /// gives a named value, here cfEventProgram, only when the number is defined in that enum.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnEventChanged([System.Runtime.InteropServices.InAttribute()] int Event, [System.Runtime.InteropServices.InAttribute()] int Status, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDone([System.Runtime.InteropServices.InAttribute()] int Retval);

        /// <summary>
        /// Index is a plain int with no range stated here. The MT counterpart,
        /// OnRelativeDeviceChangedMT, passes a catalog-number string instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRelativeDeviceChanged([System.Runtime.InteropServices.InAttribute()] int Index);

        /// <summary>
        /// The four MT events take dispatch IDs 5 to 8. Each repeats its non-MT counterpart with an
        /// extra leading int Handle, the same type RunMT takes alongside its script. Handlers must
        /// keep Handle as the first argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnProgressChangedMT([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] int PercentComplete, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnEventChangedMT([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] int Event, [System.Runtime.InteropServices.InAttribute()] int Status, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDoneMT([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] int Retval);

        /// <summary>
        /// This passes a BSTR, while OnRelativeDeviceChanged passes an int Index. Their handlers
        /// therefore need different delegate types, as the two delegates declared above show.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRelativeDeviceChangedMT([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string CatalogNumber);
    }

    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnProgressChangedEventHandler</summary>
    /// <param name="PercentComplete">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Text">Mapped from ActiveX parameter [in] BSTR</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnProgressChangedEventHandler([System.Runtime.InteropServices.InAttribute()] int PercentComplete, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnEventChangedEventHandler</summary>
    /// <param name="Event">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Status">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Text">Mapped from ActiveX parameter [in] BSTR</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnEventChangedEventHandler([System.Runtime.InteropServices.InAttribute()] int Event, [System.Runtime.InteropServices.InAttribute()] int Status, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnDoneEventHandler</summary>
    /// <param name="Retval">Mapped from ActiveX parameter [in] int</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnDoneEventHandler([System.Runtime.InteropServices.InAttribute()] int Retval);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnRelativeDeviceChangedEventHandler</summary>
    /// <param name="Index">Mapped from ActiveX parameter [in] int</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnRelativeDeviceChangedEventHandler([System.Runtime.InteropServices.InAttribute()] int Index);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnProgressChangedMTEventHandler</summary>
    /// <param name="Handle">Mapped from ActiveX parameter [in] int</param>
    /// <param name="PercentComplete">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Text">Mapped from ActiveX parameter [in] BSTR</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnProgressChangedMTEventHandler([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] int PercentComplete, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnEventChangedMTEventHandler</summary>
    /// <param name="Handle">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Event">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Status">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Text">Mapped from ActiveX parameter [in] BSTR</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnEventChangedMTEventHandler([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] int Event, [System.Runtime.InteropServices.InAttribute()] int Status, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnDoneMTEventHandler</summary>
    /// <param name="Handle">Mapped from ActiveX parameter [in] int</param>
    /// <param name="Retval">Mapped from ActiveX parameter [in] int</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnDoneMTEventHandler([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] int Retval);
    
    /// <summary>
    ///Delegate to handle event IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler</summary>
    /// <param name="Handle">Mapped from ActiveX parameter [in] int</param>
    /// <param name="CatalogNumber">Mapped from ActiveX parameter [in] BSTR</param>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler([System.Runtime.InteropServices.InAttribute()] int Handle, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string CatalogNumber);

    /// <summary>
    ///Dispatch interface IControlFlashMT
    ///Supports: Dispatch
    ///Event interface IControlFlashEvents
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("467CF551-15FF-4510-B6C2-E7EF18F07DFE")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IControlFlashMT : IControlFlash3 {
        
        /// <summary>
        /// IControlFlashMT repeats all eight members of IControlFlash3 in the same order before
        /// adding RunMT and SetSecurityUserName. As in the other derived interfaces, each repeat
        /// uses new and keeps its dispatch ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-512)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(12)))]
        new void let_Font([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IFontDisp")] stdole.IFontDisp ppFont);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new bool LoadDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DriverShortName);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object OpenNVSScript([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ScriptFilePathName);

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        new void Run([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object NVSScript);

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        new void MessageBoxAdvise([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pIMessageBoxUnk);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        new void MessageBoxUnadvise();

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object FindNVSFiles([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string directory, [System.Runtime.InteropServices.InAttribute()] short deviceVendorID, [System.Runtime.InteropServices.InAttribute()] short deviceProductType, [System.Runtime.InteropServices.InAttribute()] short deviceProductCode, [System.Runtime.InteropServices.InAttribute()] short deviceMajorRev, [System.Runtime.InteropServices.InAttribute()] short deviceMinorRev);

        /// <summary>
        /// FindNVSFiles2 keeps dispatch ID 11 and its position after FindNVSFiles. The order of
        /// attributes on a declaration has no effect, so this differs from the IControlFlash3
        /// declaration only by carrying new.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object FindNVSFiles2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string directory, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pIElectronicKeyDisp);

        /// <summary>
        /// Takes the same IDispatch script object as Run, plus an int Handle whose type matches the
        /// leading parameter of the four MT events.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void RunMT([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object NVSScript, [System.Runtime.InteropServices.InAttribute()] int Handle);

        /// <summary>
        /// Both names are passed as BSTRs. Dispatch ID 13, between RunMT and this method, is not
        /// declared on any interface here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void SetSecurityUserName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrUserDisplayName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrUserFullName);
    }

    /// <summary>
    ///Dispatch interface IDevice
    ///Supports: Dispatch</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B113D114-8FCA-11D4-B17A-005004B56933")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IDevice {
        
        /// <summary>
        /// Both IDevice methods take a BSTR and return a VARIANT_BOOL marshaled to bool. Their
        /// dispatch IDs start at 6, so IDs 1 to 5 are not declared on this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool LoadRoute([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string CatalogName);

        /// <summary>
        /// The parameter here is named Route, while LoadRoute's is named CatalogName. The native
        /// side sees only position and dispatch ID, never parameter names.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        bool LoadDeviceId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Route);
    }

    /// <summary>
    /// With Pack = 4 the layout is: hType at bytes 0 to 3, pad1 at 4 to 7, the seven shorts pad2 to
    /// pad8 at 8 to 21, pad9 at 24 to 27, and pad10 at 28. Marshal.SizeOf returns 32. With Pack =
    /// 1, pad9 would sit at 22 and the size would be 27, so changing Pack changes every later
    /// offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct HandleTypeStruct2
    {
        public int hType;
        /// <summary>
        /// pad1 is marshaled inline as exactly four elements (SizeConst = 4) rather than as a
        /// pointer, which is why it fills bytes 4 to 7.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = (UnmanagedType)80)]
        public byte[] pad1;
        public short pad2;
        public short pad3;
        public short pad4;
        public short pad5;
        public short pad6;
        public short pad7;
        public short pad8;
        /// <summary>
        /// The seven shorts before pad9 end at byte 22, so the 4-byte packing inserts two padding
        /// bytes and places this int at offset 24.
        /// </summary>
        public int pad9;
        /// <summary>
        /// pad10 sits at offset 28. The struct is then padded to 32 bytes, the next multiple of the
        /// 4-byte pack.
        /// </summary>
        public byte pad10;
    }

    /// <summary>
    ///Dispatch interface IErrorInstructionsEx
    ///Supports: Dispatch
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.GuidAttribute("E717BD17-F20A-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IErrorInstructionsEx {
        
        /// <summary>
        /// NumErrorCodes hands back its count through an out int rather than a return value, so the
        /// caller needs a variable to receive it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void NumErrorCodes(out int plNumErrorCodes);
        
        /// <summary>
        /// get_ErrorCodes and set_ErrorCodes share dispatch ID 2, the usual COM pattern for the get
        /// and put halves of a single property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int get_ErrorCodes();

        /// <summary>
        /// TypeLibFunc 64 marks this setter hidden in the type library, though it stays callable.
        /// It takes a ushort by reference (range 0 to 65535) while the getter returns an int. A
        /// value read back, such as 70000, therefore cannot be written without a narrowing
        /// conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(64)))]
        void set_ErrorCodes([System.Runtime.InteropServices.InAttribute()] ref ushort piErrorCodes);
    }

    /// <summary>
    ///Dispatch interface ErrorInstructionsEx
    ///Supports: Dispatch</summary>
    [System.Runtime.InteropServices.ComImportAttribute(), 
     System.Runtime.InteropServices.GuidAttribute("E717BD17-F20A-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(ErrorInstructionsExClass))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(2)))]
    public interface ErrorInstructionsEx : IErrorInstructionsEx {
    }
    
    /// <summary>
    ///The class ErrorInstructionsExClass exposes IErrorInstructionsEx.
    ///Supports: Dispatch
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("E717BD17-F20A-11D4-B1D9-000000000000")]
    public class ErrorInstructionsExClass : IErrorInstructionsEx, ErrorInstructionsEx  {
        
        /// <summary>
        /// Every extern InternalCall member here has no managed body; the runtime forwards each
        /// call to the COM object created from this class's Guid. Because ErrorInstructionsEx names
        /// this class in its CoClassAttribute, new ErrorInstructionsEx() in C# creates an instance
        /// of this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void NumErrorCodes(out int plNumErrorCodes);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern int get_ErrorCodes();
        
        /// <summary>
        /// The setter mirrors the interface declaration exactly: dispatch ID 2, the hidden flag,
        /// and a ushort passed by reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(64)))]
        public virtual extern void set_ErrorCodes([System.Runtime.InteropServices.InAttribute()] ref ushort piErrorCodes);
    }

    /// <summary>
    ///Dispatch interface IErrorInstructionsExs
    ///Supports: Dispatch, Enumerable
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.GuidAttribute("E717BD19-F20A-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IErrorInstructionsExs {
        
        /// <summary>
        /// Add takes an index and an ErrorInstructionsEx passed as an interface pointer.
        /// TypeLibFunc 64 marks it hidden, so type-library browsers do not list it, but it remains
        /// callable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(64)))]
        void Add([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ErrorInstructionsEx pErrorInstructionsEx);
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, and TypeLibFunc 1 marks the member restricted.
        /// EnumeratorToEnumVariantMarshaler turns the native IEnumVARIANT into a
        /// System.Collections.IEnumerator, which is what lets foreach walk the collection. The
        /// marshaler is located through the assembly-qualified name in the string, so that name
        /// must resolve at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(1)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    ///Dispatch interface ErrorInstructionsExs
    ///Supports: Dispatch, Enumerable</summary>
    [System.Runtime.InteropServices.ComImportAttribute(), 
     System.Runtime.InteropServices.GuidAttribute("E717BD19-F20A-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(ErrorInstructionsExsClass))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(2)))]
    public interface ErrorInstructionsExs : IErrorInstructionsExs {
    }
    
    /// <summary>
    ///The class ErrorInstructionsExsClass exposes IErrorInstructionsExs.
    ///Supports: Dispatch, Enumerable
    ///Version 1.0</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("E717BD18-F20A-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(2)))]
    public class ErrorInstructionsExsClass : IErrorInstructionsExs, ErrorInstructionsExs, System.Collections.IEnumerable {
        
        /// <summary>
        /// This class's Guid differs from its interface's Guid in one digit. Since
        /// ErrorInstructionsExs names this class in CoClassAttribute, new ErrorInstructionsExs()
        /// creates the COM object using this class's Guid as its CLSID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(64)))]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ErrorInstructionsEx pErrorInstructionsEx);
        
        /// <summary>
        /// Implementing System.Collections.IEnumerable through this extern GetEnumerator makes
        /// foreach on the class go straight to the COM enumerator. Items come back typed as object
        /// and need a cast to the type the caller expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((System.Int16)(1)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// The nonzero values are distinct single bits from 1 to 2048, so they can be OR-ed together
    /// and tested with a mask; for example, 8 | 16 = 24 holds both cfEventLoadScript and
    /// cfEventValidate. The enum has no Flags attribute, so ((EventCodeConstants)24).ToString()
    /// prints 24 rather than both names.
    /// </summary>
    public enum EventCodeConstants {
        
        /// <summary>
        ///0</summary>
        cfEventDriverDefined = 0,
        
        /// <summary>
        ///1</summary>
        cfEventLoadDriver = 1,
        
        /// <summary>
        ///2</summary>
        cfEventInitDriver = 2,
        
        /// <summary>
        ///4</summary>
        cfEventDeviceRoute = 4,
        
        /// <summary>
        ///8</summary>
        cfEventLoadScript = 8,
        
        /// <summary>
        ///16</summary>
        cfEventValidate = 16,
        
        /// <summary>
        ///32</summary>
        cfEventProgram = 32,
        
        /// <summary>
        ///64</summary>
        cfEventUpdate = 64,
        
        /// <summary>
        ///128</summary>
        cfEventTransfer = 128,
        
        /// <summary>
        ///256</summary>
        cfEventReset = 256,
        
        /// <summary>
        ///512</summary>
        cfEventUninitDriver = 512,
        
        /// <summary>
        ///1024</summary>
        cfEventFreeDriver = 1024,
        
        /// <summary>
        ///2048</summary>
        cfEventDeviceIdentify = 2048,
    }
    
    /// <summary>
    /// Statuses are the sequential values 0 to 2, not bits, so they are compared for equality
    /// rather than masked. cfEventStatusNull is 0, which is also the value of
    /// default(EventStatusConstants).
    /// </summary>
    public enum EventStatusConstants {
        
        /// <summary>
        ///0</summary>
        cfEventStatusNull = 0,
        
        /// <summary>
        ///1</summary>
        cfEventStatusSuccess = 1,
        
        /// <summary>
        ///2</summary>
        cfEventStatusFailure = 2,
    }

    /// <summary>
    /// Codes fall in bands by name: 0 to 9 for the cfNVS_ results, 1000 and 1001 for the driver,
    /// 1100 to 1108 for object creation, and 1900 to 1906 for script and data files, with 1904 and
    /// 1905 undefined. They are plain values rather than bits, so 1000 | 1 gives 1001, which is a
    /// different code, not a combination of two.
    /// </summary>
    public enum ErrorConstants {
        
        /// <summary>
        ///0</summary>
        cfNVS_SUCCESS = 0,
        
        /// <summary>
        ///1</summary>
        cfNVS_COMPLETE = 1,
        
        /// <summary>
        ///2</summary>
        cfNVS_ERR_SERVICE_NOT_SUPP = 2,
        
        /// <summary>
        ///3</summary>
        cfNVS_ERR_FAILURE = 3,
        
        /// <summary>
        ///4</summary>
        cfNVS_ERR_INVALID_ROUTE = 4,
        
        /// <summary>
        ///5</summary>
        cfNVS_ERR_INVALID_CONN_ID = 5,
        
        /// <summary>
        ///6</summary>
        cfNVS_ERR_STALE_CONN_ID = 6,
        
        /// <summary>
        ///7</summary>
        cfNVS_ERR_OUT_OF_CONNS = 7,
        
        /// <summary>
        ///8</summary>
        cfNVS_ERR_TIMEOUT = 8,
        
        /// <summary>
        ///9</summary>
        cfNVS_ERR_INVALID_SAID = 9,
        
        /// <summary>
        ///1000</summary>
        cfDriverLoadFailed = 1000,
        
        /// <summary>
        ///1001</summary>
        cfDriverServiceNotFound = 1001,
        
        /// <summary>
        ///1100</summary>
        cfDeviceObjectNotLoaded = 1100,

        /// <summary>
        ///1101</summary>
        cfNVSScriptCreateFailed = 1101,
        
        /// <summary>
        ///1102</summary>
        cfDeviceCreateFailed = 1102,
        
        /// <summary>
        ///1103</summary>
        cfUpdatesCreateFailed = 1103,
        
        /// <summary>
        ///1104</summary>
        cfUpdateCreateFailed = 1104,
        
        /// <summary>
        ///1105</summary>
        cfRelativeDevicesCreateFailed = 1105,
        
        /// <summary>
        ///1106</summary>
        cfRelativeDeviceCreateFailed = 1106,
        
        /// <summary>
        ///1107</summary>
        cfErrorInstructionsExsCreateFailed = 1107,
        
        /// <summary>
        ///1108</summary>
        cfErrorInstructionsExCreateFailed = 1108,
        
        /// <summary>
        ///1900</summary>
        cfNVSScriptOpenFailed = 1900,
        
        /// <summary>
        ///1901</summary>
        cfNVSScriptItemNotFound = 1901,
        
        /// <summary>
        ///1902</summary>
        cfNVSScriptItemInvalid = 1902,
        
        /// <summary>
        ///1903</summary>
        cfNVSScriptItemExceedsLimit = 1903,
        
        /// <summary>
        ///1906</summary>
        cfDataFileOpenFailed = 1906,
    }
    
    /// <summary>
    ///Device Validation Error Constants</summary>
    public enum DeviceValidateConstants {
        
        /// <summary>
        ///0</summary>
        cfDeviceValidateSuccess = 0,
        
        /// <summary>
        ///0x2</summary>
        cfDeviceValidateErrMinRevUpgrade = 0x2,
        
        /// <summary>
        ///0x4</summary>
        cfDeviceValidateErrMinRevDowngrade = 0x4,
        
        /// <summary>
        ///0x8</summary>
        cfDeviceValidateErrMajRevUpgrade = 0x8,
        
        /// <summary>
        ///0x10</summary>
        cfDeviceValidateErrMajRevDowngrade = 0x10,
        
        /// <summary>
        ///0x20</summary>
        cfDeviceValidateErrCatalog = 0x20,
        
        /// <summary>
        ///0x40</summary>
        cfDeviceValidateErrHWMinRev = 0x40,
        
        /// <summary>
        ///0x80</summary>
        cfDeviceValidateErrHWMajRev = 0x80,
    }
}
