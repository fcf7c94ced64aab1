/*
 * Drives an Ethernet settings page for one device slot. It keeps an offline pair of TCP/IP and
 * Ethernet link objects, backed by the working configuration, next to an online pair filled by
 * uploads from the device. Setters write user edits into the offline objects and raise
 * notifications for the enable and validity flags that depend on them. IsApplySettingEnabled
 * compares the two pairs to decide whether Apply is allowed. When online, UpdatePageShown compares
 * the pairs once per connection and offers to download or upload, and monitor-task events keep the
 * online copies current. Initialize subscribes to build and monitor events, and Cleanup removes
 * those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using IConfigObject = TORLELIX.ModelInterface.Common.IConfigObject;
using EthernetUtil = TORLELIX.Utility.EthernetUtil;
using ICIPObject = TORLELIX.ModelInterface.Common.ICIPObject;
using MismatchType = TORLELIX.ModelInterface.Common.MismatchDlgResult;
using MonitorEthernetTask = TORLELIX.UIFramework.ScannerTask.MonitorEthernetTask;
using OnlineOfflineAction = TORLELIX.ModelInterface.Comms.OnlineOfflineAction;
using OnlineDeviceState = TORLELIX.ModelInterface.Comms.OnlineDeviceState;
using StringExtensions = TORLELIX.Utility.StringExtensions;
using Guids = TORLELIX.Utility.Guids;
using StartupConfig = TORLELIX.ModelInterface.Common.StartupConfig;
using ShellUtils = TORLELIX.Utility.ShellUtils;
using Res = TORLELIX.Vsx.Globalization.MessageViewRes;

namespace TORLELIX.ExtensionModules.Modules
{
    public class EthernetPluginViewModel : PluginViewModelBase
    {
        /// <summary>
        /// Passes the slot to the base and then builds the offline and online objects. Almost every
        /// property dereferences those objects without a null check, so Initialize must finish
        /// before any binding reads them.
        /// </summary>
        public EthernetPluginViewModel(int slotIndex)
            : base(slotIndex)
        {
            Initialize();
        }

        #region Properties

        /// <summary>
        /// SelectedPortSpeed is set to this value when auto-negotiation is switched on, although
        /// the getter still reports Speed_10 while AutoNegoConfig is true.
        /// </summary>
        private const int PortSpeedWithAutoNego = 0;
        /// <summary>
        /// One numbered line of a change summary: two-space indent, index, caption, CRLF. For
        /// example, index 2 with a caption C formats to "  2. C\r\n".
        /// </summary>
        private const string ChangedItemDesFormat = "  {0}. {1}\r\n";

        /// <summary>
        /// The offline wrappers sit over the working-configuration CIP objects the user edits. The
        /// online wrappers sit over tcpipOnlineCipObj_ and linkOnlineCipObj_, which are refreshed
        /// by uploads from the device.
        /// </summary>
        private TORLELIX.ModelInterface.Module.TCPIPObject TCPIPOnlineObj { get; set; }
        private TORLELIX.ModelInterface.Module.TCPIPObject TCPIPOfflineObj { get; set; }
        private TORLELIX.ModelInterface.Module.EthernetLinkObject EthernetLinkOnlineObj { get; set; }
        private TORLELIX.ModelInterface.Module.EthernetLinkObject EthernetLinkOfflineObj { get; set; }
        /// <summary>
        /// Obtained from the active device view's monitor task manager. Its TaskActions and
        /// ACDStatusUpdated events drive OnEthernetObjsChanged and OnACDStatusChanged.
        /// </summary>
        private TORLELIX.UIFramework.ScannerTask.MonitorEthernetTask EthernetTask { get; set; }

        /// <summary>
        /// Raw CIP objects behind the online wrappers. They are passed by ref to
        /// OnlineSession.UploadCIPObject in CompareTCPIPObject, CompareEthernetLinkObject and
        /// UpdateOnlineCipObj.
        /// </summary>
        private IConfigObject tcpipOnlineCipObj_;
        private IConfigObject linkOnlineCipObj_;
        /// <summary>
        /// Latest change summaries, rewritten as out parameters on every read of
        /// IsEthernetConfigChanged and every GenerateChangedItemMessage call. ConfirmDownload
        /// checks them to decide whether the session must disconnect.
        /// </summary>
        private string tcpipChangedMsg_;
        private string ethernetlinkChangedMsg_;

        /// <summary>
        /// The address text is cached in this field so that OnEthernetObjsChanged can update the
        /// shown value without going through the setter.
        /// </summary>
        private string ipAddress_;
        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        public string IPAddress
        {
            get { return ipAddress_; }
            set
            {
                // An ordinal comparison makes re-assigning the same text a no-op. RefreshUI
                // depends on this: it re-assigns every address, but only differing values are
                // written and notified.
                if (!StringExtensions.EqualsOrdinal(ipAddress_, value))
                {
                    ipAddress_ = value;
                    // Update TCPIPObj and notify that property has changed
                    TCPIPOfflineObj.IPAddress = value;
                    // The first argument is true only after initialization and when the view is
                    // editable, so the assignment made inside Initialize passes false.
                    OnPropertyChanged("IPAddress", IsInitialized && !IsReadOnly);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                    // All three validity flags are re-raised because IsGatewayValid depends on the
                    // IP address and the subnet mask as well as the gateway.
                    UpdateAddressValidation();
                }
            }
        }

        private string subnetMask_;
        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        /// <value>The subnet mask.</value>
        public string SubnetMask
        {
            get { return subnetMask_; }
            set
            {
                if (!StringExtensions.EqualsOrdinal(subnetMask_, value))
                {
                    subnetMask_ = value;
                    // Update TCPIPObj and notify that property has changed
                    TCPIPOfflineObj.SubnetMask = value;
                    OnPropertyChanged("SubnetMask", IsInitialized && !IsReadOnly);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                    UpdateAddressValidation();
                }
            }
        }

        private string gatewayAddress_;
        /// <summary>
        /// Gets or sets the gateway address.
        /// </summary>
        /// <value>The gateway address.</value>
        public string GatewayAddress
        {
            get { return gatewayAddress_; }
            set
            {
                if (!StringExtensions.EqualsOrdinal(gatewayAddress_, value))
                {
                    gatewayAddress_ = value;
                    // Update TCPIPObj and notify that property has changed
                    TCPIPOfflineObj.GatewayAddress = value;
                    OnPropertyChanged("GatewayAddress", IsInitialized && !IsReadOnly);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                    UpdateAddressValidation();
                }
            }
        }

        /// <summary>
        /// Gets or sets the port state config.
        /// </summary>
        /// <value>The port state config.</value>
        public TORLELIX.ModelInterface.Common.AdminState PortStateConfig
        {
            // No cached field here; the value is read from and written to the offline link object
            // directly.
            get { return EthernetLinkOfflineObj.PortStateConfig; }
            set
            {
                if (EthernetLinkOfflineObj.PortStateConfig != value)
                {
                    EthernetLinkOfflineObj.PortStateConfig = value;
                    OnPropertyChanged("PortStateConfig", true);
                    // IsAutoNegoEnabled requires the port to be Enabled, and
                    // IsPortSpeedAndModeEnabled depends on it, so a state change can enable or
                    // disable both controls.
                    OnPropertyChanged("IsAutoNegoEnabled", false);
                    OnPropertyChanged("IsPortSpeedAndModeEnabled", false);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto nego config].
        /// </summary>
        /// <value><c>true</c> if [auto nego config]; otherwise, <c>false</c>.</value>
        public bool AutoNegoConfig
        {
            get { return EthernetLinkOfflineObj.AutoNegoConfig; }
            set
            {
                if (EthernetLinkOfflineObj.AutoNegoConfig != value)
                {
                    EthernetLinkOfflineObj.AutoNegoConfig = value;
                    // Each toggle resets duplex to Full and sets the speed: 0 when
                    // auto-negotiation turns on, Speed_10 when it turns off. Those setters compare
                    // against their cached fields, which the getters refresh only when not
                    // auto-negotiating, so a write is skipped if the cache already holds the new
                    // value.
                    SelectedDuplexMode = TORLELIX.ModelInterface.Common.DuplexMode.Full;
                    if(value)
                        SelectedPortSpeed = PortSpeedWithAutoNego;
                    else
                        SelectedPortSpeed = (int)TORLELIX.ModelInterface.Common.EthernetPortSpeed.Speed_10;
                    OnPropertyChanged("AutoNegoConfig", true);
                    OnPropertyChanged("IsPortSpeedAndModeEnabled", false);
                    OnPropertyChanged("SelectedPortSpeed", false);
                    OnPropertyChanged("SelectedDuplexMode", false);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                }
            }
        }

        /// <summary>
        /// Gets the port speed values.
        /// </summary>
        /// <value>The port speed values.</value>
        public List<int> PortSpeedValues
        {
            get
            {
                if (portSpeedValues_ == null)
                {
                    // Built lazily and cached, one int per defined EthernetPortSpeed value.
                    portSpeedValues_ = Enum.GetValues(typeof(TORLELIX.ModelInterface.Common.EthernetPortSpeed)).Cast<int>().ToList();
                }
                return portSpeedValues_;
            }
        }

        private List<int> portSpeedValues_;
        private int selectedPortSpeed_ = (int)TORLELIX.ModelInterface.Common.EthernetPortSpeed.Speed_10;
        /// <summary>
        /// Gets or sets the selected port speed.
        /// </summary>
        /// <value>The selected port speed.</value>
        public int SelectedPortSpeed
        {
            get
            {
                // While auto-negotiating, the UI always shows Speed_10, whatever ForcedInfSpeed
                // holds.
                if (AutoNegoConfig)
                    return (int)TORLELIX.ModelInterface.Common.EthernetPortSpeed.Speed_10;

                // Any value not defined in EthernetPortSpeed is overwritten with Speed_10 in the
                // offline object itself, so reading this getter can change the configuration.
                if (!Enum.IsDefined(typeof(TORLELIX.ModelInterface.Common.EthernetPortSpeed), EthernetLinkOfflineObj.ForcedInfSpeed))
                {
                    EthernetLinkOfflineObj.ForcedInfSpeed = (int)TORLELIX.ModelInterface.Common.EthernetPortSpeed.Speed_10;
                }
                // The cache is refreshed from the offline object so that the setter's comparison
                // sees the current stored value.
                selectedPortSpeed_ = EthernetLinkOfflineObj.ForcedInfSpeed;
                return selectedPortSpeed_;
            }
            set
            {
                // The comparison uses the cached field, not EthernetLinkOfflineObj.ForcedInfSpeed.
                if (selectedPortSpeed_ != value)
                {
                    selectedPortSpeed_ = value;
                    EthernetLinkOfflineObj.ForcedInfSpeed = value;
                    OnPropertyChanged("SelectedPortSpeed", true);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                }
            }
        }

        private List<TORLELIX.Utility.ListItem<TORLELIX.ModelInterface.Common.DuplexMode>> duplexModeValues_;
        /// <summary>
        /// Gets the duplex mode values.
        /// </summary>
        /// <value>The duplex mode values.</value>
        public List<TORLELIX.Utility.ListItem<TORLELIX.ModelInterface.Common.DuplexMode>> DuplexModeValues
        {
            get
            {
                if (duplexModeValues_ == null)
                {
                    // EnumUtil builds the selectable items from the DuplexMode enum. The list is
                    // created on the first read and reused afterwards.
                    duplexModeValues_ = TORLELIX.Utility.EnumUtil<TORLELIX.ModelInterface.Common.DuplexMode>.GetEnumItems();
                }
                return duplexModeValues_;
            }
        }

        private TORLELIX.ModelInterface.Common.DuplexMode selectedDuplexMode_;
        /// <summary>
        /// Gets or sets the mode of the selected duplex.
        /// </summary>
        /// <value>The mode of the selected duplex.</value>
        public TORLELIX.ModelInterface.Common.DuplexMode SelectedDuplexMode
        {
            get
            {
                // Auto-negotiation always reports Full. Otherwise the cache is refreshed from the
                // offline object, which the setter then compares against.
                if (AutoNegoConfig)
                    return TORLELIX.ModelInterface.Common.DuplexMode.Full;

                selectedDuplexMode_ = EthernetLinkOfflineObj.ForcedDuplexMode;
                return selectedDuplexMode_;
            }
            set
            {
                if (selectedDuplexMode_ != value)
                {
                    selectedDuplexMode_ = value;
                    EthernetLinkOfflineObj.ForcedDuplexMode = value;
                    OnPropertyChanged("SelectedDuplexMode", true);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                }
            }
        }

        private bool showACDErrorIcon_;
        /// <summary>
        /// Gets or sets a value indicating whether [show ACD error icon].
        /// </summary>
        /// <value><c>true</c> if [show ACD error icon]; otherwise, <c>false</c>.</value>
        public bool ShowACDErrorIcon
        {
            // The stored flag survives going offline but is hidden until the device is online
            // again.
            get { return IsOnline && showACDErrorIcon_; }
            set
            {
                showACDErrorIcon_ = value;
                // Notifies on every assignment, even when the value is unchanged.
                NotifyPropertyChanged("ShowACDErrorIcon");
            }
        }

        /// <summary>
        /// Gets the show diagnostic command.
        /// </summary>
        /// <value>The show diagnostic command.</value>
        public TORLELIX.UIFramework.DelegateCommand ShowDiagnosticCmd
        {
            // Each read creates a new DelegateCommand that runs ShowDiagnosticExecution.
            get { return new TORLELIX.UIFramework.DelegateCommand(ShowDiagnosticExecution); }
        }

        /// <summary>
        /// Gets the apply setting command.
        /// </summary>
        /// <value>The apply setting command.</value>
        public TORLELIX.UIFramework.DelegateCommand ApplySettingCmd
        {
            // Each read creates a new command that runs ApplySettingExecution, which goes through
            // ConfirmDownload.
            get { return new TORLELIX.UIFramework.DelegateCommand(ApplySettingExecution); }
        }

        public bool IsDHCPSettingsEnabled
        {
            // DHCP controls are editable only outside run mode and when the offline TCP/IP object
            // reports it is a DHCP client.
            get { return !IsRunMode && IsDHCPClient; }
        }

        public bool IsStaticSettingsEnabled
        {
            get { return !IsRunMode && IsConfigurationSettable; }
        }

        public bool IsStaticIP
        {
            get
            {
                // Store is the static-address startup mode; the three Is*Valid checks and Validate
                // only apply in this mode.
                return StartupMode == StartupConfig.Store;
            }
        }

        /// <summary>
        /// Gets or sets the startup mode.
        /// </summary>
        /// <value>The startup mode.</value>
        public StartupConfig StartupMode
        {
            get { return TCPIPOfflineObj.StartupMode; }
            set
            {
                if (TCPIPOfflineObj.StartupMode != value)
                {
                    // Switching to DHCP leaves the address text unchanged; it only re-raises
                    // notifications for the three address properties.
                    TCPIPOfflineObj.StartupMode = value;
                    //clean the ip setting when change to DHCP
                    if (value == StartupConfig.DHCP)
                    {
                        OnPropertyChanged("IPAddress", false);
                        OnPropertyChanged("SubnetMask", false);
                        OnPropertyChanged("GatewayAddress", false);
                    }
                    OnPropertyChanged("StartupConfig", true);
                    // All three validity flags depend on IsStaticIP and read as true in DHCP mode,
                    // so they are re-raised with it.
                    OnPropertyChanged("IsStaticIP", false);
                    OnPropertyChanged("IsIPAddressValid", false);
                    OnPropertyChanged("IsSubnetMaskValid", false);
                    OnPropertyChanged("IsGatewayValid", false);
                    OnPropertyChanged("IsApplySettingEnabled", false);
                }
            }
        }

        public bool IsPortSpeedAndModeEnabled
        {
            get { return !AutoNegoConfig && IsAutoNegoEnabled; }
        }

        public bool IsIPAddressValid
        {
            // In DHCP mode this is always true; in static mode the cached text is checked by
            // EthernetUtil.
            get { return !IsStaticIP || EthernetUtil.VerifyIP(ipAddress_); }
        }

        public bool IsSubnetMaskValid
        {
            get { return !IsStaticIP || EthernetUtil.VerifySubnetMask(subnetMask_); }
        }

        public bool IsGatewayValid
        {
            // The gateway is validated against the current IP address and subnet mask, not on its
            // own.
            get { return !IsStaticIP || EthernetUtil.VerifyGateway(IPAddress, SubnetMask, gatewayAddress_); }
        }

        /// <summary>
        /// Reading this property has a side effect: it overwrites both change-message fields.
        /// Offline it returns false and leaves them untouched.
        /// </summary>
        public bool IsEthernetConfigChanged
        {
            get 
            {
                if (!IsOnline) 
                    return false;
                
                // Both comparisons run before the result is combined, so both message fields are
                // refreshed even when the TCP/IP check already returns true.
                var tcpipChanged = GetProtocolChanged(out tcpipChangedMsg_);
                var ethernetlinkChanged = GetPortSettingChanged(out ethernetlinkChangedMsg_);
                
                if (tcpipChanged)
                {
                    return true;
                }

                return ethernetlinkChanged;
            }
        }

        public bool IsPortStateButtonEnable
        {
            get { return !IsRunMode; }
        }

        public bool IsAutoNegoEnabled
        {
            // Auto-negotiation is editable only when the port is set to Enabled and the device is
            // not in run mode.
            get { return IsPortStateEnableChecked && !IsRunMode; }
        }

        public bool IsPortStateEnableChecked
        {
            get { return PortStateConfig == TORLELIX.ModelInterface.Common.AdminState.Enabled;}
        }

        public bool IsViewEnable
        {
            // If an online action was triggered but the session is not online yet, the view is
            // disabled. Otherwise editability depends only on read-only and run mode.
            get
            {
                //if the config is not selected deviceInfo, disable the IP view
                if (OnlineOfflineTriggerAction == OnlineOfflineAction.Online && !IsOnline)
                {
                    return false; 
                }
                return !IsReadOnly && !IsRunMode;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get;
            set;
        }

        private bool IsDHCPClient
        {
            get { return TCPIPOfflineObj.IsDHCPClient; }
        }

        private bool IsConfigurationSettable
        {
            get { return TCPIPOfflineObj.IsConfigurationSettable; }
        }

        private bool IsEthernetConnection
        {
            // True only when a session exists and its current port is Ethernet. ConfirmDownload
            // then warns and disconnects after download if settings changed.
            get { return OnlineSession != null && OnlineSession.IsCurrentEthernetPort; }
        }

        public bool IsSelectACDEnabled
        {
            // ACD selection requires both non-run mode and an ACD-capable TCP/IP object.
            get { return !IsRunMode && TCPIPOfflineObj.IsACDCapable; }
        }

        public bool SelectACDConfigured
        {
            get { return TCPIPOfflineObj.SelectACD; }
            set
            {
                if (TCPIPOfflineObj.SelectACD != value)
                {
                    TCPIPOfflineObj.SelectACD = value;
                    OnPropertyChanged("SelectACDConfigured", true);
                    // Raises IsApplySettingEnabled through NotifyPropertyChanged, where the other
                    // setters use OnPropertyChanged with false.
                    NotifyPropertyChanged("IsApplySettingEnabled");
                }
            }
        }

        public bool IsDiagnoseEnabled
        {
            get
            {
                return IsOnline;
            }
        }

        /// <summary>
        /// One-shot gate for the mismatch dialog. Initialize and going offline set it, and
        /// UpdatePageShown clears it, so the comparison runs at most once per online session.
        /// </summary>
        private bool CanShowSyncDlg { get; set; }

        /// <summary>
        /// The cheap state checks run first; IsEthernetConfigChanged runs last because it compares
        /// every field and rebuilds both messages. For example, when online and editable with valid
        /// static addresses, an offline IP that differs from the online one enables Apply, and
        /// identical values disable it.
        /// </summary>
        public bool IsApplySettingEnabled
        {
            get
            {
                if (IsReadOnly)
                    return false;
                
                if (!IsOnline)
                    return false;

                if (IsRunMode)
                    return false;

                // Any invalid address in static mode disables Apply even when settings differ;
                // DHCP makes all three checks pass.
                var ipSettingValid = IsIPAddressValid && IsSubnetMaskValid && IsGatewayValid;
                if (!ipSettingValid)
                    return false;

                return IsEthernetConfigChanged;
            }
        }

        private bool isControlFocused_;
        
        public bool IsControlFocused
        {
            get { return isControlFocused_; }
            set
            {
                isControlFocused_ = value;
                // Gaining focus starts the mismatch check; losing focus only stops the automatic
                // updates in OnEthernetObjsChanged.
                if(value)
                    UpdatePageShown();
            }
        }

        private bool IsAutoUpdating
        {
            // Monitor updates are applied only while online and while this page has focus.
            get { return IsOnline && IsControlFocused; }
        }

        /// <summary>
        /// Stays false while Initialize assigns the address properties, and becomes true at the end
        /// of Initialize.
        /// </summary>
        private bool IsInitialized
        {
            get;
            set;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Build events trigger address validation into the error list; this handler is removed
            // in Cleanup.
            GSRBuildMgr.BuildEvent += BuildManager_BuildEvent;

            // The working-configuration objects are cast with "as", so a different type yields
            // null and the wrappers below receive null.
            var workingTcpipObj = WorkingConfig.GetCIPObj(TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_TCPIPObj) as ICIPObject;
            var workingLinkObj = WorkingConfig.GetCIPObj(TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_EthernetLinkObj) as ICIPObject;

            // Fresh CIP objects for the online side. They hold nothing from the device until an
            // upload fills them.
            tcpipOnlineCipObj_ = DataMgr.CreateCIPObjByKey(TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_TCPIPObj);
            linkOnlineCipObj_ = DataMgr.CreateCIPObjByKey(TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_EthernetLinkObj);

            // The offline wrappers sit over the working configuration and the online wrappers over
            // the fresh objects; the setters below need TCPIPOfflineObj to exist.
            TCPIPOfflineObj = new TORLELIX.ModelInterface.Module.TCPIPObject(workingTcpipObj);
            TCPIPOnlineObj = new TORLELIX.ModelInterface.Module.TCPIPObject(tcpipOnlineCipObj_);
            EthernetLinkOfflineObj = new TORLELIX.ModelInterface.Module.EthernetLinkObject(workingLinkObj);
            EthernetLinkOnlineObj = new TORLELIX.ModelInterface.Module.EthernetLinkObject(linkOnlineCipObj_);

            // Address Text properties (Workaround to avoid setter updating protocol configuration object)
            IPAddress = TCPIPOfflineObj.IPAddress;
            SubnetMask = TCPIPOfflineObj.SubnetMask;
            GatewayAddress = TCPIPOfflineObj.GatewayAddress;

            // Hooks the monitor task before IsInitialized is set, so its events can arrive from
            // this point on.
            InitializeScannerTask();

            // Set only after the address assignments, so their notifications used false as the
            // second argument.
            IsInitialized = true;
            // Allows the first mismatch check once the page is shown while online.
            CanShowSyncDlg = true;
        }

        /// <summary>
        /// Initializes the scanner task.
        /// </summary>
        private void InitializeScannerTask()
        {
            // The task comes from a shared manager; both handlers attached here are detached in
            // Cleanup.
            EthernetTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorEthernetTask>();
            EthernetTask.TaskActions += OnEthernetObjsChanged;
            EthernetTask.ACDStatusUpdated += OnACDStatusChanged;
        }

        /// <summary>
        /// This function is fired when tab control is selected.
        /// </summary>
        public void UpdatePageShown()
        {
            // Each early return leaves CanShowSyncDlg set, so a later call, for example after the
            // operation finishes, can still run the check.
            if (IsReadOnly)
                return;

            if (IsInProgress)
                return;
            
            if (!IsOnline)
                return;

            if (!CanShowSyncDlg)
                return;

            // Cleared before comparing, so a match or a failed upload also uses up the single
            // check until the device goes offline.
            CanShowSyncDlg = false;

            // Both compare methods upload fresh device data first. Because of short-circuiting,
            // the link object is not uploaded or compared when TCP/IP already differs.
            if (!CompareTCPIPObject() || !CompareEthernetLinkObject())
            {
                // BeginInvoke queues the modal dialog on the UI dispatcher instead of showing it
                // inside the current call.
                UIDispatcher.BeginInvoke(new Action(AlertEthernetMismatch));
            }
        }

        /// <summary>
        /// Alert when offline and online Ethernet configuration mismatch.
        /// </summary>
        private void AlertEthernetMismatch()
        {
            // Any result other than the two handled cases returns without refreshing the UI.
            MismatchType result = TORLELIX.CommonDialog.EthernetMismatchWindow.ShowDialogue(OnlineSession);

            switch (result)
            {
                // SaveToRelay sends the offline settings to the device, and UpdateFromRelay
                // loads the device settings into the offline objects.
                case MismatchType.SaveToRelay:
                    ConfirmDownload();
                    break;
                case MismatchType.UpdateFromRelay:
                    UploadEthernetConfig();
                    break;
                default:
                    return;
            }
            // Both actions change the offline objects, so every bound property is re-read
            // afterwards.
            RefreshUI();
        }

        /// <summary>
        /// Refreshes the UI.
        /// </summary>
        private void RefreshUI()
        {
            // The setters skip equal values; differing ones are written back to the same offline
            // object and raise validation.
            IPAddress = TCPIPOfflineObj.IPAddress;
            SubnetMask = TCPIPOfflineObj.SubnetMask;
            GatewayAddress = TCPIPOfflineObj.GatewayAddress;

            OnPropertyChanged("StartupMode", false);
            OnPropertyChanged("IPAddress", false);
            OnPropertyChanged("SubnetMask", false);
            OnPropertyChanged("GatewayAddress", false);
            OnPropertyChanged("SelectACDConfigured", false);
            OnPropertyChanged("PortStateConfig", false);
            OnPropertyChanged("AutoNegoConfig", false);
            OnPropertyChanged("SelectedPortSpeed", false);
            OnPropertyChanged("SelectedDuplexMode", false);
            OnPropertyChanged("ShowACDErrorIcon", false);
            OnPropertyChanged("IsApplySettingEnabled", false);
            OnPropertyChanged("IsDHCPSettingsEnabled", false);
            OnPropertyChanged("IsStaticSettingsEnabled", false);
            OnPropertyChanged("IsStaticIP", false);
            OnPropertyChanged("IsSelectACDEnabled", false);
            OnPropertyChanged("IsPortStateButtonEnable", false);
            OnPropertyChanged("IsAutoNegoEnabled", false);
            OnPropertyChanged("IsPortSpeedAndModeEnabled", false);
            OnPropertyChanged("IsViewEnable", false);
            OnPropertyChanged("IsDiagnoseEnabled", false);
        }

        /// <summary>
        /// Shows the diagnostic execution.
        /// </summary>
        /// <param name="para">The para.</param>
        private void ShowDiagnosticExecution(object para)
        {
            // The argument is ignored; the command only opens the diagnostic window.
            ShellUtils.OpenDiagnosticWindow();
        }

        /// <summary>
        /// Applies the setting execution.
        /// </summary>
        /// <param name="para">The para.</param>
        private void ApplySettingExecution(object para)
        {
            // ConfirmDownload can be cancelled, so the Apply state is re-evaluated either way.
            ConfirmDownload();
            OnPropertyChanged("IsApplySettingEnabled", false);
        }

        /// <summary>
        /// Downloads the Ethernet configuration.
        /// </summary>
        private void DownloadEthernetConfig(bool isNeedDisconnect)
        {
            // Does nothing when offline.
            if (IsOnline)
            {
                // TCP/IP is sent first, then the link object, both taken from the offline
                // wrappers' CIP objects.
                OnlineSession.DownloadCIPObject(TCPIPOfflineObj.CIPObj);
                OnlineSession.DownloadCIPObject(EthernetLinkOfflineObj.CIPObj);
                if (isNeedDisconnect)
                {
                    // With a disconnect, the online copies are not refreshed here; the session is
                    // ended instead.
                    OnlineSession.GoOffline();
                }
                else
                {
                    // Re-uploads the device state so that the online copies match what was just
                    // sent, which normally makes IsApplySettingEnabled false.
                    UpdateOnlineCipObj();
                    OnPropertyChanged("IsApplySettingEnabled", false);
                }
            }
        }

        /// <summary>
        /// Uploads the Ethernet configuration.
        /// </summary>
        private void UploadEthernetConfig()
        {
            if (IsOnline)
            {
                // Uploads into the offline CIP objects, replacing the user's edits with the
                // device's values.
                OnlineSession.UploadCIPObject(TCPIPOfflineObj.CIPObj);
                OnlineSession.UploadCIPObject(EthernetLinkOfflineObj.CIPObj);
                //update online CIP objects for online mode comparison
                NotifyConfigurationChanged();
            }
        }

        /// <summary>
        /// Comfirms the download.
        /// </summary>
        void ConfirmDownload()
        {
            // Non-Ethernet connections, and Ethernet ones with no changes, download without a
            // prompt and without disconnecting.
            bool isNeedDisconnect = false;
            if (IsEthernetConnection)
            {
                //protocal or port have changed
                var messages = GenerateChangedItemMessage();
                if (!string.IsNullOrWhiteSpace(tcpipChangedMsg_) || !string.IsNullOrWhiteSpace(ethernetlinkChangedMsg_))
                {
                    //Ethernet connection, and the CIP object have changed, need disconnect after application
                    isNeedDisconnect = true;
                    // Only Yes continues; any other answer abandons the download entirely.
                    var result = TORLELIX.CommonDialog.CommonMessageBox.Show(messages, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result != MessageBoxResult.Yes)
                        return;
                }
            }

            DownloadEthernetConfig(isNeedDisconnect);
        }

        /// <summary>
        /// Generates the changed item message.
        /// </summary>
        /// <returns></returns>
        string GenerateChangedItemMessage()
        {
            // Layout: disconnect caption, blank line, protocol section, port section, then the
            // continue prompt. An empty section adds no line.
            var msgBuilder = new StringBuilder();
            msgBuilder.AppendLine(Res.EthernetSaveAndDisconnectMsgCaption);
            msgBuilder.AppendLine();
            // The out arguments write directly into the fields, so ConfirmDownload sees the same
            // summaries that were shown.
            GetProtocolChanged(out tcpipChangedMsg_);
            if (!string.IsNullOrWhiteSpace(tcpipChangedMsg_))
                msgBuilder.AppendLine(tcpipChangedMsg_);

            GetPortSettingChanged(out ethernetlinkChangedMsg_);
            if (!string.IsNullOrWhiteSpace(ethernetlinkChangedMsg_))
                msgBuilder.AppendLine(ethernetlinkChangedMsg_);

            msgBuilder.AppendLine(Res.ContinueMsg);

            return msgBuilder.ToString();
        }

        /// <summary>
        /// Gets the changed status of protocol.
        /// </summary>
        /// <returns></returns>
        bool GetProtocolChanged(out string msg)
        {
            // Builds numbered items in a fixed order: startup mode, then the three addresses
            // (static only), then ACD.
            var changed = false;
            msg = string.Empty;
            // Without an online TCP/IP object, or when offline, the result is false with an empty
            // message.
            if (!IsOnline || TCPIPOnlineObj == null)
            {
                return false; //no online TCPIPObject is available, so check nothing
            }

            var itemIndex = 0;
            var msgBuilder = new StringBuilder();
            if (TCPIPOfflineObj.StartupMode != TCPIPOnlineObj.StartupMode)
            {
                // The caption depends on the offline side's mode: DHCP gives the to-DHCP caption,
                // and any other mode gives the to-static caption.
                if (TCPIPOfflineObj.StartupMode == StartupConfig.DHCP)
                {
                    msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetStartupToDHCPMsgCaption);
                }
                else
                {
                    msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetStartupToStaticMsgCaption);
                }
                changed = true;
            }
            // Address differences count only when the offline mode is static; in DHCP they are
            // ignored. The mode difference itself is still reported above.
            if (TCPIPOfflineObj.StartupMode == StartupConfig.Store)
            {
                if (!StringExtensions.EqualsOrdinal(TCPIPOfflineObj.IPAddress, TCPIPOnlineObj.IPAddress))
                {
                    msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetIPAddressMsgCaption);
                    changed = true;
                }
                if (!StringExtensions.EqualsOrdinal(TCPIPOfflineObj.SubnetMask, TCPIPOnlineObj.SubnetMask))
                {
                    msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetSubnetMaskMsgCaption);
                    changed = true;
                }
                if (!StringExtensions.EqualsOrdinal(TCPIPOfflineObj.GatewayAddress, TCPIPOnlineObj.GatewayAddress))
                {
                    msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetGatewayAddressMsgCaption);
                    changed = true;
                }
            }
            if (TCPIPOfflineObj.SelectACD != TCPIPOnlineObj.SelectACD)
            {
                msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetAcdMsgCaption);
                changed = true;
            }

            // The heading is added only when at least one item was written. For example, offline
            // DHCP, online static and a different ACD setting give the heading, then "  1.
            // <to-DHCP caption>" and "  2. <ACD caption>".
            var messages = msgBuilder.ToString();
            if (!string.IsNullOrWhiteSpace(messages))
            {
                msgBuilder = new StringBuilder();
                msgBuilder.AppendLine(Res.EthernetIPSettingChangedCaption);
                msgBuilder.Append(messages);
            }

            msg = msgBuilder.ToString();

            return changed;
        }

        /// <summary>
        /// Reports the Ethernet port setting have changed.
        /// </summary>
        /// <returns></returns>
        bool GetPortSettingChanged(out string msg)
        {
            var changed = false;
            msg = string.Empty;

            // Offline, or without an online link object, the result is false with an empty
            // message.
            if (!IsOnline || EthernetLinkOnlineObj == null)
            {
                return false;
            }

            var itemIndex = 0;
            var msgBuilder = new StringBuilder();
            // The port state is compared first. The other fields are compared only when the
            // offline port is Enabled.
            if (EthernetLinkOfflineObj.PortStateConfig != EthernetLinkOnlineObj.PortStateConfig)
            {
                msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetPortStatusMsgCaption);
                changed = true;
            }
            if (EthernetLinkOfflineObj.PortStateConfig == TORLELIX.ModelInterface.Common.AdminState.Enabled)
            {
                if (EthernetLinkOfflineObj.AutoNegoConfig != EthernetLinkOnlineObj.AutoNegoConfig)
                {
                    msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetAutoNegotiateMsgCaption);
                    changed = true;
                }
                // Forced speed and duplex are compared only when the offline side is not
                // auto-negotiating, matching the page, which disables those controls under
                // auto-negotiation.
                if (!EthernetLinkOfflineObj.AutoNegoConfig)
                {

                    if (EthernetLinkOfflineObj.ForcedInfSpeed != EthernetLinkOnlineObj.ForcedInfSpeed)
                    {
                        msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetPortSpeedMsgCaption);
                        changed = true;
                    }
                    if (EthernetLinkOfflineObj.ForcedDuplexMode != EthernetLinkOnlineObj.ForcedDuplexMode)
                    {
                        msgBuilder.AppendFormat(ChangedItemDesFormat, ++itemIndex, Res.EthernetPortDuplexityMsgCaption);
                        changed = true;
                    }
                }
            }

            // As in GetProtocolChanged, the heading is added only when items exist; otherwise msg
            // stays empty.
            var messages = msgBuilder.ToString();
            if (!string.IsNullOrWhiteSpace(messages))
            {
                msgBuilder = new StringBuilder();
                msgBuilder.AppendLine(Res.EthernetPortSettingChangedCaption);
                msgBuilder.Append(messages);
            }

            msg = msgBuilder.ToString();

            return changed;
        }

        /// <summary>
        /// Compares the TCPIP object.
        /// </summary>
        /// <returns></returns>
        private bool CompareTCPIPObject()
        {
            // Offline counts as a match, so UpdatePageShown shows no dialog.
            if (!IsOnline)
            {
                return true;
            }

            // Uploads the device's TCP/IP object into the online CIP object first. If the upload
            // fails, the result counts as a match and no dialog appears.
            if (OnlineSession.UploadCIPObject(ref tcpipOnlineCipObj_, TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_TCPIPObj))
            {
                return TCPIPOfflineObj.Equals(TCPIPOnlineObj);
            }

            return true;
        }

        /// <summary>
        /// Compares the base ethernet object.
        /// </summary>
        /// <returns></returns>
        private bool CompareEthernetLinkObject()
        {
            if (!IsOnline)
            {
                return true;
            }

            // Same pattern as CompareTCPIPObject: upload the link object, then compare; a failed
            // upload counts as a match.
            if (OnlineSession.UploadCIPObject(ref linkOnlineCipObj_, TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_EthernetLinkObj))
            {
                return EthernetLinkOfflineObj.Equals(EthernetLinkOnlineObj);
            }

            return true;
        }

        /// <summary>
        /// called inside OnlineCircuitPlugin to determine whether to refresh a page
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            // The base runs first so that IsOnline reflects the new state before the branches
            // below use it.
            base.OnOnlinePropertyChanged();
            if (IsOnline)
            {
                UpdateOnlineCipObj();
            }
            else
            {
                // Going offline closes the diagnostic tool window and re-arms the mismatch dialog
                // for the next connection.
                ShellUtils.CloseToolWindow(Guids.GSRDiagnosticWindowGUID);
                CanShowSyncDlg = true; //enable after Offline operation
            }
            
            RefreshUI();
            // If the page already has focus, no focus change will follow, so the mismatch check
            // runs here.
            if (IsControlFocused)
                UpdatePageShown();
        }

        protected override void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            base.OnDeviceStateChanged(newState);
            // The enable flags read IsRunMode and IsOnline, so every bound property is refreshed
            // on a device state change.
            RefreshUI();
        }

        protected override void OnOnlineOfflineActionTriggered(OnlineOfflineAction action)
        {
            base.OnOnlineOfflineActionTriggered(action);
            // Only IsViewEnable reads OnlineOfflineTriggerAction, so only it is re-raised.
            OnPropertyChanged("IsViewEnable", false);
        }

        private void UpdateAddressValidation()
        {
            // Raised together because the gateway check depends on all three addresses.
            OnPropertyChanged("IsIPAddressValid", false);
            OnPropertyChanged("IsSubnetMaskValid", false);
            OnPropertyChanged("IsGatewayValid", false);
        }
        
        /// <summary>
        /// Resets the configure.
        /// </summary>
        public override void ResetConfig()
        {
            // Resets the base, restores defaults on both offline CIP objects, then unhooks the
            // build and monitor handlers through Cleanup.
            base.ResetConfig();
            if (TCPIPOfflineObj != null && TCPIPOfflineObj.CIPObj != null)
            {
                TCPIPOfflineObj.CIPObj.SetDefaultValue();
            }
            if (EthernetLinkOfflineObj != null && EthernetLinkOfflineObj.CIPObj != null)
            {
                EthernetLinkOfflineObj.CIPObj.SetDefaultValue();
            }
            Cleanup();
        }

        /// <summary>
        /// Handles the BuildEvent event of the BuildManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void BuildManager_BuildEvent(object sender, EventArgs e)
        {
            // Validate returns null in DHCP mode; otherwise it returns a list that may be empty.
            var errors = Validate();
            if (errors != null)
            {
                foreach (var error in errors)
                {
                    // Only PluginErrorTask entries are filled in and added, which is the only type
                    // Validate creates.
                    var t = error as TORLELIX.ModuleExtensionInterface.PluginErrorTask;
                    if (t != null)
                    {
                        t.Document = WorkingConfig.DeviceName;
                        t.Priority = Microsoft.VisualStudio.Shell.TaskPriority.Normal;
                        t.Category = Microsoft.VisualStudio.Shell.TaskCategory.BuildCompile;
                        t.ErrorCategory = Microsoft.VisualStudio.Shell.TaskErrorCategory.Error;
                        t.Text = t.ErrorMsg;
                        // slotIndex_ comes from the base class and ties the error to this module's
                        // slot.
                        t.SlotIndex = slotIndex_;

                        ErrorTaskService.AddErrorTask(t, true);
                    }
                }
            }
        }

        /// <summary>
        /// build
        /// </summary>
        private List<TORLELIX.ModelInterface.IErrorTask> Validate()
        {
            // DHCP mode skips address validation entirely.
            if (StartupMode == StartupConfig.DHCP)
                return null;

            List<TORLELIX.ModelInterface.IErrorTask> errors = new List<TORLELIX.ModelInterface.IErrorTask>();
            
            // The three checks are independent, so one build can report up to three errors.
            if (!EthernetUtil.VerifyIP(IPAddress))
            {
                var t = new TORLELIX.ModuleExtensionInterface.PluginErrorTask()
                {
                    ErrorMsg = TORLELIX.Vsx.Globalization.ConfigValidatorRes.TCPIPInvalidIPMsg
                };
                errors.Add(t);
            }
            if (!EthernetUtil.VerifySubnetMask(SubnetMask))
            {
                var t = new TORLELIX.ModuleExtensionInterface.PluginErrorTask()
                {
                    ErrorMsg = TORLELIX.Vsx.Globalization.ConfigValidatorRes.TCPIPInvalidSubnetMaskMsg
                };
                errors.Add(t);
            }
            if (!EthernetUtil.VerifyGateway(IPAddress, SubnetMask, GatewayAddress))
            {
                var t = new TORLELIX.ModuleExtensionInterface.PluginErrorTask()
                {
                    ErrorMsg = TORLELIX.Vsx.Globalization.ConfigValidatorRes.TCPIPInvalidGatewayAddressMsg
                };
                errors.Add(t);
            }
            return errors;
        }

        /// <summary>
        /// Called when the monitored Ethernet objects changed.
        /// If ethernet object changed, then update Ethernet page
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnEthernetObjsChanged(object sender, EventArgs e)
        {
            // Events are dropped unless the device is online and the page has focus.
            if (!IsAutoUpdating)
                return;

            //if the view is read only, just follow the online configuration
            if (IsReadOnly)
            {
                // A read-only view copies the device values into both the online and offline
                // objects.
                UpdateEthernetConfigAndUI();
                return;
            }

            // Only the online link copy is refreshed from the monitor snapshot; the offline link
            // settings the user edits are left alone.
            if (EthernetTask.LinkObj != null)
                EthernetTask.LinkObj.CopyTo(EthernetLinkOnlineObj.CIPObj);

            //DHCP may cause the IP address(TCPIP) to change, so this workaround is 
            //to update offline configuration automated
            if (!(TCPIPOfflineObj.StartupMode == StartupConfig.DHCP && TCPIPOnlineObj.StartupMode == StartupConfig.DHCP))
                return;

            if (EthernetTask.TCPIPObj != null)
                EthernetTask.TCPIPObj.CopyTo(TCPIPOnlineObj.CIPObj);
            // Copies the online wrapper into the offline one, so the offline TCP/IP now holds the
            // device's values.
            TCPIPOnlineObj.CopyTo(TCPIPOfflineObj);

            // Address Text properties (Workaround to avoid setter updating protocol configuration object)
            if (StartupMode == StartupConfig.DHCP)
            {
                // The fields are set directly so that the setters do not write back into the
                // offline object or raise validation and Apply notifications.
                ipAddress_ = TCPIPOfflineObj.IPAddress;
                subnetMask_ = TCPIPOfflineObj.SubnetMask;
                gatewayAddress_ = TCPIPOfflineObj.GatewayAddress;
                OnPropertyChanged("IPAddress", false);
                OnPropertyChanged("SubnetMask", false);
                OnPropertyChanged("GatewayAddress", false);
            }
        }

        /// <summary>
        /// Updates the online cip obj.
        /// </summary>
        private void UpdateOnlineCipObj()
        {
            if (IsOnline)
            {
                // If the TCP/IP upload fails, the link upload is skipped by short-circuiting. A
                // failure is only logged; the previous online values remain.
                if (!OnlineSession.UploadCIPObject(ref tcpipOnlineCipObj_, TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_TCPIPObj) ||
                    !OnlineSession.UploadCIPObject(ref linkOnlineCipObj_, TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_EthernetLinkObj))
                {
                    Logger.Error("Upload Ethernet objects failure");
                }
            }
        }

        /// <summary>
        /// When event triggered, set the ACD warning icon
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ACD status.</param>
        private void OnACDStatusChanged(object sender, TORLELIX.Utility.BoolEventArgs e)
        {
            // A null argument or an offline device clears the icon; otherwise the event's value is
            // used.
            if (IsOnline && e != null)
            {
                ShowACDErrorIcon = e.Data;
            }
            else
            {
                ShowACDErrorIcon = false;
            }
        }

        /// <summary>
        /// Updates the Ethernet configuration and userinterface.
        /// </summary>
        private void UpdateEthernetConfigAndUI()
        {
            // Each snapshot that is present is copied into both its online and offline objects; a
            // null snapshot leaves its pair unchanged. The UI is refreshed only when the task
            // exists.
            if (EthernetTask != null)
            {
                if (EthernetTask.LinkObj != null)
                {
                    EthernetTask.LinkObj.CopyTo(EthernetLinkOnlineObj.CIPObj);
                    EthernetTask.LinkObj.CopyTo(EthernetLinkOfflineObj.CIPObj);
                }
                if (EthernetTask.TCPIPObj != null)
                {
                    EthernetTask.TCPIPObj.CopyTo(TCPIPOnlineObj.CIPObj);
                    EthernetTask.TCPIPObj.CopyTo(TCPIPOfflineObj.CIPObj);
                }
                RefreshUI();
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        protected override void Cleanup()
        {
            // Runs the base cleanup first, then detaches every handler attached in Initialize and
            // InitializeScannerTask, checking each source for null.
            base.Cleanup();
            if (GSRBuildMgr != null)
            {
                GSRBuildMgr.BuildEvent -= BuildManager_BuildEvent;
            }
            if (EthernetTask != null)
            {
                EthernetTask.TaskActions -= OnEthernetObjsChanged;
                EthernetTask.ACDStatusUpdated -= OnACDStatusChanged;
            }
        }

        #endregion
    }
}
