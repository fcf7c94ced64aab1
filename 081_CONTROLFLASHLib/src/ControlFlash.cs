namespace CONTROLFLASHLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using stdole;

    /// <summary>
    /// Coclass interface of the firmware-flash control: what hosts declare and create; creation
    /// goes to ControlFlashClass. It carries the default interface's IID.
    /// </summary>
    [ComImport]
    [Guid("86EB6E5D-89B2-11D4-B175-005004B56933")]
    [CoClass(typeof(ControlFlashClass))]
    public interface ControlFlash : IControlFlash, IControlFlashEvents_Event
    {
    }

    /// <summary>
    /// Coclass interface of the multi-run control; creation goes to ControlFlashMTClass.
    /// </summary>
    [ComImport]
    [Guid("467CF551-15FF-4510-B6C2-E7EF18F07DFE")]
    [CoClass(typeof(ControlFlashMTClass))]
    public interface ControlFlashMT : IControlFlashMT, IControlFlashEvents_Event
    {
    }

    [ComImport]
    [Guid("B113D114-8FCA-11D4-B17A-005004B56933")]
    [CoClass(typeof(DeviceClass))]
    public interface Device : IDevice
    {
    }

    [ComImport]
    [Guid("5F3AE458-9863-11D4-A6F0-006097D41DF7")]
    [CoClass(typeof(IdentitiesClass))]
    public interface Identities : IIdentities
    {
    }

    [ComImport]
    [Guid("86EB6E60-89B2-11D4-B175-005004B56933")]
    [CoClass(typeof(NVSScriptClass))]
    public interface NVSScript : INVSScript
    {
    }

    [ComImport]
    [Guid("6F1853B0-18B6-11D5-96C6-0050DAC86B52")]
    [CoClass(typeof(NVSScriptsClass))]
    public interface NVSScripts : INVSScripts
    {
    }

    [ComImport]
    [Guid("FCA68F45-8BD6-48A9-8FD8-3F5188227150")]
    [CoClass(typeof(RelativeDevicesClass))]
    public interface RelativeDevices : IRelativeDevices
    {
    }

    [ComImport]
    [Guid("5F3AE45A-9863-11D4-A6F0-006097D41DF7")]
    [CoClass(typeof(UpdatesClass))]
    public interface Updates : IUpdates
    {
    }

    /// <summary>
    /// Item of the Identities collection. Neither its default interface nor its class is in the
    /// tree; the IID follows the library's numbering (IIdentities 5F3AE458, IUpdates 5F3AE45A).
    /// </summary>
    [ComImport]
    [Guid("5F3AE457-9863-11D4-A6F0-006097D41DF7")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface Identity
    {
    }

    /// <summary>
    /// Item of the RelativeDevices collection. The tree holds no COM interface ID for it: the GUID
    /// below is this declaration's own, not the server's.
    /// </summary>
    [ComImport]
    [Guid("318B1FCF-73CE-4B8E-A747-8086D5C174B8")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface RelativeDevice
    {
    }

    /// <summary>
    /// First version of the update settings. IUpdate2 and IUpdate3 redeclare the members that
    /// callers use with their DispIds; the IID follows the library's numbering (between IIdentities
    /// and IUpdates).
    /// </summary>
    [ComImport]
    [Guid("5F3AE459-9863-11D4-A6F0-006097D41DF7")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IUpdate
    {
    }

    [ComImport]
    [Guid("5F3AE459-9863-11D4-A6F0-006097D41DF7")]
    public interface Update : IUpdate
    {
    }

    /// <summary>
    /// First version of the electronic key; IElectronicKey2 redeclares its fields (DispIds 1 to 8).
    /// The tree holds no COM interface ID for it: the GUID below is this declaration's own, not the
    /// server's.
    /// </summary>
    [ComImport]
    [Guid("9B71D5E8-AD90-48A8-ABB7-461F3EC1F9FD")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IElectronicKey
    {
    }

    /// <summary>
    /// The control's events as .NET events; subscriptions go through IControlFlashEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(IControlFlashEvents), typeof(IControlFlashEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface IControlFlashEvents_Event
    {
        event IControlFlashEvents_OnProgressChangedEventHandler OnProgressChanged;

        event IControlFlashEvents_OnEventChangedEventHandler OnEventChanged;

        event IControlFlashEvents_OnDoneEventHandler OnDone;

        event IControlFlashEvents_OnRelativeDeviceChangedEventHandler OnRelativeDeviceChanged;

        event IControlFlashEvents_OnProgressChangedMTEventHandler OnProgressChangedMT;

        event IControlFlashEvents_OnEventChangedMTEventHandler OnEventChangedMT;

        event IControlFlashEvents_OnDoneMTEventHandler OnDoneMT;

        event IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler OnRelativeDeviceChangedMT;
    }

    /// <summary>
    /// The provider's add_/remove_ methods as the event interface's events.
    /// </summary>
    internal sealed partial class IControlFlashEvents_EventProvider
    {
        ~IControlFlashEvents_EventProvider()
        {
            ReleaseSinks();
        }

        /// <summary>
        /// Detaches every sink still advised and releases the connection point.
        /// </summary>
        private void ReleaseSinks()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint == null) return;
                    foreach (IControlFlashEvents_SinkHelper sink in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
                catch (System.Exception)
                {
                }
            }
        }

        event IControlFlashEvents_OnProgressChangedEventHandler IControlFlashEvents_Event.OnProgressChanged
        {
            add { add_OnProgressChanged(value); }
            remove { remove_OnProgressChanged(value); }
        }

        event IControlFlashEvents_OnEventChangedEventHandler IControlFlashEvents_Event.OnEventChanged
        {
            add { add_OnEventChanged(value); }
            remove { remove_OnEventChanged(value); }
        }

        event IControlFlashEvents_OnDoneEventHandler IControlFlashEvents_Event.OnDone
        {
            add { add_OnDone(value); }
            remove { remove_OnDone(value); }
        }

        event IControlFlashEvents_OnRelativeDeviceChangedEventHandler IControlFlashEvents_Event.OnRelativeDeviceChanged
        {
            add { add_OnRelativeDeviceChanged(value); }
            remove { remove_OnRelativeDeviceChanged(value); }
        }

        event IControlFlashEvents_OnProgressChangedMTEventHandler IControlFlashEvents_Event.OnProgressChangedMT
        {
            add { add_OnProgressChangedMT(value); }
            remove { remove_OnProgressChangedMT(value); }
        }

        event IControlFlashEvents_OnEventChangedMTEventHandler IControlFlashEvents_Event.OnEventChangedMT
        {
            add { add_OnEventChangedMT(value); }
            remove { remove_OnEventChangedMT(value); }
        }

        event IControlFlashEvents_OnDoneMTEventHandler IControlFlashEvents_Event.OnDoneMT
        {
            add { add_OnDoneMT(value); }
            remove { remove_OnDoneMT(value); }
        }

        event IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler IControlFlashEvents_Event.OnRelativeDeviceChangedMT
        {
            add { add_OnRelativeDeviceChangedMT(value); }
            remove { remove_OnRelativeDeviceChangedMT(value); }
        }
    }

    /// <summary>
    /// The control's stock and own properties, with the DispIds that AxControlFlash declares for
    /// them (347_AxCONTROLFLASHLib).
    /// </summary>
    public partial interface IControlFlash
    {
        [DispId(-512)]
        IFontDisp Font { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(-504)]
        int BorderStyle { get; set; }

        [DispId(-510)]
        uint FillColor { get; set; }

        [DispId(-520)]
        short Appearance { get; set; }

        [DispId(-501)]
        uint BackColor { get; set; }

        [DispId(-502)]
        int BackStyle { get; set; }

        [DispId(-513)]
        uint ForeColor { get; set; }

        [DispId(1)]
        bool ShowText { get; set; }

        [DispId(2)]
        object Device { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// The control's events and properties on the class itself; the runtime routes the events to
    /// the event provider and the properties to the COM object.
    /// </summary>
    public partial class ControlFlashClass
    {
        public virtual extern event IControlFlashEvents_OnProgressChangedEventHandler OnProgressChanged;
        public virtual extern event IControlFlashEvents_OnEventChangedEventHandler OnEventChanged;
        public virtual extern event IControlFlashEvents_OnDoneEventHandler OnDone;
        public virtual extern event IControlFlashEvents_OnRelativeDeviceChangedEventHandler OnRelativeDeviceChanged;
        public virtual extern event IControlFlashEvents_OnProgressChangedMTEventHandler OnProgressChangedMT;
        public virtual extern event IControlFlashEvents_OnEventChangedMTEventHandler OnEventChangedMT;
        public virtual extern event IControlFlashEvents_OnDoneMTEventHandler OnDoneMT;
        public virtual extern event IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler OnRelativeDeviceChangedMT;

        [DispId(-512)]
        public virtual extern IFontDisp Font { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-504)]
        public virtual extern int BorderStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-510)]
        public virtual extern uint FillColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-520)]
        public virtual extern short Appearance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-501)]
        public virtual extern uint BackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-502)]
        public virtual extern int BackStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-513)]
        public virtual extern uint ForeColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1)]
        public virtual extern bool ShowText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        public virtual extern object Device { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ControlFlashMTClass
    {
        public virtual extern event IControlFlashEvents_OnProgressChangedEventHandler OnProgressChanged;
        public virtual extern event IControlFlashEvents_OnEventChangedEventHandler OnEventChanged;
        public virtual extern event IControlFlashEvents_OnDoneEventHandler OnDone;
        public virtual extern event IControlFlashEvents_OnRelativeDeviceChangedEventHandler OnRelativeDeviceChanged;
        public virtual extern event IControlFlashEvents_OnProgressChangedMTEventHandler OnProgressChangedMT;
        public virtual extern event IControlFlashEvents_OnEventChangedMTEventHandler OnEventChangedMT;
        public virtual extern event IControlFlashEvents_OnDoneMTEventHandler OnDoneMT;
        public virtual extern event IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler OnRelativeDeviceChangedMT;

        [DispId(-512)]
        public virtual extern IFontDisp Font { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-504)]
        public virtual extern int BorderStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-510)]
        public virtual extern uint FillColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-520)]
        public virtual extern short Appearance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-501)]
        public virtual extern uint BackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-502)]
        public virtual extern int BackStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-513)]
        public virtual extern uint ForeColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1)]
        public virtual extern bool ShowText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        public virtual extern object Device { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}

namespace CONTROLFLASHLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The identity that IDevice2..4.DeviceId hands back after LoadDeviceId, with the members that
    /// callers read (185_SELDALORControlFlash). The tree holds no COM interface ID and no DispIds for
    /// it: the GUID below is this declaration's own, not the server's, and the DispIds number the
    /// members from 1 in the order declared here, as the library's other interfaces do.
    /// </summary>
    [ComImport]
    [Guid("5B0F8E43-2C7A-4D19-9E61-3A7C1F0B8D24")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDeviceId
    {
        [DispId(1)]
        object ElectronicKey { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(2)]
        string SerialNumber { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(3)]
        string ProductName { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
