/*
 * Core of the hardware setup view model for one device window. It loads the catalog number from
 * the system info file, derives the light curtain hardware type from it, and keeps the Tx and Rx
 * connection plug-ins in the BottomPluginType entry as one packed value, Tx times 16 plus Rx.
 * Online, the plug-in getters read the entry as a single code for the stick's own role and rewrite
 * it in packed form; offline, they split the packed value. It also caches the configuration file,
 * subscribes to configuration file changes for Enhanced hardware only, builds the selection lists
 * and releases its subscriptions in Cleanup.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows;
    using NORSAREX.Base;
    using NORSAREX.ConfigViewInterface;
    using NORSAREX.Device.Configurations;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Services;
    using NORSAREX.Device.Interfaces;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Dialogs;
    using NORSAREX.Enums;
    using NORSAREX.Plugin;

    public partial class HwSetupVM : HWBase, IHwSetupVM
    {
        #region Events

        /// <summary>
        /// The setters in this class raise these events with null event args, except HwTypeChanged,
        /// which carries the new hardware type.
        /// </summary>
        public event EventHandler<EventArgs> PluginTypeChanged;
        public event EventHandler<EventArgs> ResolutionChanged;
        public event EventHandler<HwChangedEventArgs> HwTypeChanged;
        public event EventHandler<EventArgs> TopPluginTypeChanged;
        public event EventHandler<EventArgs> TxTopPluginTypeChanged;

        public event EventHandler<EventArgs> TotoaLensesChanged;
        public event EventHandler<EventArgs> OperationModesNumberChanged;
        public event EventHandler<EventArgs> DipSwitchSettingChanged;

        #endregion Events

        public HwSetupVM(int windowId)
            : base(windowId)
        {
            // The catalog number is loaded first, because Initialize and the length, resolution,
            // laser and hardware type properties all parse it.
            this.catalogNum_ = Helper.GetCatalogNumber(this.SystemInfoFile);

            // This stick is pair 1; the cascaded pairs follow it in numbering and visibility.
            this.PairNumber = 1;
            this.Initialize();

            // enable dirty setting trigger
            this.IsDirtyTriggerEnabled = true;
        }

        /// <summary>
        /// Builds the same state as the single-argument constructor.
        /// </summary>
        public HwSetupVM(int windowId, IHwSetupVM hwSetupVm)
          :this(windowId)
        {
        }

        public override void Cleanup()
        {
            // Removes every handler this instance added, including those on each cascaded pair,
            // before the base cleanup runs.
            this.DipSwitchSettingChanged -= this.HwSetupVM_DipSwitchSettingChanged;

            if (this.SystemInfoFile != null)
            {
                this.SystemInfoFile.PropertyChanged -= this.SystemInfoFile_PropertyChanged;
            }

            if (DeviceServices.DevicesDataMgr != null)
            {
                // The online session may be absent, in which case there is no configuration file
                // subscription to remove.
                IOnlineSession onlineManger = DeviceServices.DevicesDataMgr.GetOnlineSession(this.WindowId);
              if (onlineManger != null)
              {
                onlineManger.ConfigurationFileChanged -= this.OnConfigurationFileChanged;
              }
            }

            this.UnsubscribeObjectChangedEvent();

            foreach (var cascadingElement in this.CascadingList)
            {
                cascadingElement.CascadingChanged -= this.ChangeCascadingPlugin;
                cascadingElement.UnsubscribeObjectChangedEvent();
            }

            base.Cleanup();
        }

        /// <summary>
        /// Gets system info file
        /// </summary>
        public ICIPFile SystemInfo
        {
            get
            {
                return this.SystemInfoFile;
            }
        }

        protected ICIPFile ConfigurationFile
        {
            get
            {
              // Once found, the configuration file is reused for the life of this instance.
              if (this.configurationFile_ != null)
              {
                    return this.configurationFile_;
              }

              // Throws LcException when either the device configuration or its configuration file
              // object is missing or is not an ICIPFile.
              IDeviceConfiguration deviceConfig = DeviceServices.DevicesDataMgr.GetDeviceConfiguration(this.WindowId);

              if (deviceConfig == null)
              {
                throw new LcException(this.ToString(), string.Format("Failed to get the device configuration for device Id {0}", this.WindowId));
              }

              this.configurationFile_ = deviceConfig.GetConfigObject(ConfigObjectKeys.ConfigurationFile) as ICIPFile;

              if (this.configurationFile_ == null)
              {
                throw new LcException(this.ToString(), string.Format("Failed to get the configuration file for device Id {0}", this.WindowId));
              }

              return this.configurationFile_;
            }
        }

        /// <summary>
        /// Gets a value indicating whether HwType enabled
        /// </summary>
        public bool HwTypeEnabled
        {
            get
            {
                // Whether the hardware type can be chosen depends on the firmware revision
                // reported by the device data.
                IDeviceData data = DeviceServices.DevicesDataMgr.GetDeviceDataById(this.WindowId);
                return data.CurrentFWRevMultiHwTypeSupported();
            }
        }

        public HwType? LightCurtainHwType
        {
            get
            {
                // The type is parsed from the catalog number on every read, with HwType.Standard
                // passed to the lookup as its fallback.
                string type = LcUtilities.GetStickType(this.catalogNum_);

                HwType? stickType = EnumUtil<HwType>.GetEnumFromString(type, HwType.Standard);

                // A read that finds a different type than last time records it and runs
                // OnHwTypeChanged, so merely reading this property can raise HwTypeChanged and
                // change the configuration file subscription.
                if (stickType != this.lightCurtainHwType_)
                {
                    this.lightCurtainHwType_ = stickType;
                    this.OnHwTypeChanged(stickType);
                }

                return stickType;
            }

            set
            {
                if (this.LightCurtainHwType != value)
                {
                    // Cascading is set to Normal while the old type is still in the catalog
                    // number, before the type field is changed.
                    this.CascadingPlugin = CascadingPluginType.Normal;
                    this.catalogNum_ = LcUtilities.SetStickType(this.catalogNum_, value.ToString());
                    Helper.SetCatalogNumber(this.SystemInfoFile, this.catalogNum_);
                    // ResetSetting runs after the new type is stored, so its defaults follow the
                    // new type; the first read of this property after the catalog update, at the
                    // latest the type check in ResetSetting, raises HwTypeChanged, and it is
                    // raised again below.
                    this.ResetSetting();
                    this.OnPropertyChanged("LightCurtainHwType");
                    this.OnPropertyChanged("ResultingResolutionVisibility");
                    this.OnPropertyChanged("ResultingResolution");

                    this.OnHwTypeChanged(this.LightCurtainHwType);

                    // The device's product code is set to the numeric value of the new hardware
                    // type.
                    this.SetProductCodeByHwType(value);
                }
            }
        }

        private void SetProductCodeByHwType(HwType? value)
        {
            if (value == null)
            {
                return;
            }

            IDeviceData deviceData = DeviceServices.DevicesDataMgr.GetDeviceDataById(this.WindowId);
            // Writes only when the product code differs.
            if (deviceData.ProductCode == (int)value)
            {
                return;
            }

            deviceData.SetProductCode((ushort)value);
        }

        private void OnHwTypeChanged(HwType? type)
        {
          // Subscribers get the new type first; the UI refresh and the subscription update follow.
          HwChangedEventArgs e = new HwChangedEventArgs(type);
          if (this.HwTypeChanged != null)
          {
              this.HwTypeChanged(this, e);
          }

          this.RefreshShowHideUIElements();

          IOnlineSession onlineSessionManager = DeviceServices.DevicesDataMgr.GetOnlineSession(this.WindowId);

          if (onlineSessionManager == null)
          {
              return;
          }

          // Only Enhanced hardware follows configuration file changes, because only it has
          // blanking zones. The handler is removed before it is added, so a repeated Enhanced
          // notification keeps a single subscription.
          if (type != null && type.Value.Equals(HwType.Enhanced))
          {
              onlineSessionManager.ConfigurationFileChanged -= this.OnConfigurationFileChanged;
              onlineSessionManager.ConfigurationFileChanged += this.OnConfigurationFileChanged;
          }
          else
          {
              onlineSessionManager.ConfigurationFileChanged -= this.OnConfigurationFileChanged;
          }
        }

        private void RefreshShowHideUIElements()
        {
            // Saves and restores the dirty trigger, so these display notifications are raised with
            // it off whatever state the caller had.
            bool previousIsDirtyTriggerEnabled = this.IsDirtyTriggerEnabled;
            this.IsDirtyTriggerEnabled = false;

            this.OnPropertyChanged("ShowPairIndexInfo");
            this.OnPropertyChanged("ResultingResolutionVisibility");
            this.OnPropertyChanged("ResultingResolution");

            this.IsDirtyTriggerEnabled = previousIsDirtyTriggerEnabled;
        }



        private bool IsDeviceOnline
        {
            get
            {
                IOnlineSession online = DeviceServices.DevicesDataMgr.GetOnlineSession(this.WindowId);
                // Offline when there is no online session for this window or the session is not
                // online.
                return online != null && online.IsOnline;
            }
        }

        private StickRole? HWStickRole
        {
            get
            {
                return this.SystemInfoFile.ConvertValueToEnum<StickRole>(CIPFullName.SystemInfoFullNames.StickRole);
            }
        }

        public ConnectionPluginTxType? ConnectionPluginTx
        {
            get
            {
                // Online, only a Tx stick has a Tx plug-in; any other or unknown role clears the
                // cached code and returns null.
                if (this.IsDeviceOnline)
                {
                    if (this.HWStickRole != StickRole.Tx || this.HWStickRole == null)
                    {
                        // Rx only
                        this.connectionPluginTx_ = 0;
                        return null;
                    }

                    // The Rx marker means this getter has already read the device value, so the
                    // cached code is returned.
                    if (this.connectionPluginRx_ == UnKnowRxPlugin)
                    {
                        return (ConnectionPluginTxType)(byte)this.connectionPluginTx_;
                    }

                    string fromDeviceTopPluginType = this.SystemInfoFile.GetValue(CIPFullName.SystemInfoFullNames.BottomPluginType);
                    int topPluginTypeNumber;
                    ConvertUtil.StringToNumber(fromDeviceTopPluginType, out topPluginTypeNumber);

                    // Values of 16 and above are taken as combined Tx*16+Rx codes and split the
                    // same way as offline.
                    if (topPluginTypeNumber >= 16)
                    {
                        ConnectionPluginRxType? invalidTop;
                        ConnectionPluginTxType? txTopPluginType;
                        this.ParseBottomPluginType(out txTopPluginType, out invalidTop);
                        return txTopPluginType;
                    }

                    // A value below 16 is taken as the Tx plug-in code itself.
                    ConnectionPluginTxType? topPluginType = this.SystemInfoFile.ConvertValueToEnum<ConnectionPluginTxType>(CIPFullName.SystemInfoFullNames.BottomPluginType);

                    // Marking the Rx side as unknown caches the result and makes
                    // SetBottomPluginType write the Rx part as 0, e.g. a raw value of 3 is
                    // rewritten as 48, which later parses as Tx 3.
                    this.connectionPluginRx_ = UnKnowRxPlugin;

                    this.connectionPluginTx_ = topPluginType == null ? 0 : (int)topPluginType;
                    this.SetBottomPluginType();
                    return topPluginType;
                }
                else
                {
                    ConnectionPluginRxType? invalidTop;
                    ConnectionPluginTxType? txTopPluginType;
                    // Offline, the entry is always treated as the packed form.
                    this.ParseBottomPluginType(out txTopPluginType, out invalidTop);
                    return txTopPluginType;
                }
            }

            set
            {
                // The comparison calls the getter, which online may itself rewrite the stored
                // value.
                if (this.ConnectionPluginTx != value)
                {
                    if (value == null)
                    {
                        // Null is stored as code 0, which leaves the Tx part of the packed value
                        // empty.
                        this.connectionPluginTx_ = 0;
                    }
                    else
                    {
                        this.connectionPluginTx_ = (int)value;
                    }

                    // The cached Rx code is packed together with the new Tx code; an Rx marker is
                    // written as 0.
                    this.SetBottomPluginType();

                    this.OnPropertyChanged("ConnectionPluginTx");
                }
            }
        }

        public ConnectionPluginRxType? ConnectionPluginRx
        {
            get
            {
                if (this.IsDeviceOnline)
                {
                    // Online, only an Rx stick has an Rx plug-in; any other role, including none,
                    // clears the cached code and returns null.
                    if (this.HWStickRole != StickRole.Rx)
                    {
                        this.connectionPluginRx_ = 0;
                        return null;
                    }

                    // The Tx marker means the device value was already read, so the cached Rx code
                    // is returned.
                    if (this.connectionPluginTx_ == UnKnowTxPlugin)
                    {
                      return (ConnectionPluginRxType)(byte)this.connectionPluginRx_;
                    }

                    // Online, the entry is read directly as the Rx code without splitting, then
                    // the Tx side is marked unknown and the value rewritten as Tx 0 plus this Rx
                    // code.
                    ConnectionPluginRxType? rxPlugin = this.SystemInfoFile.ConvertValueToEnum<ConnectionPluginRxType>(CIPFullName.SystemInfoFullNames.BottomPluginType);
                    this.connectionPluginTx_ = UnKnowTxPlugin;

                    this.connectionPluginRx_ = rxPlugin == null ? 0 : (int)rxPlugin;
                    this.SetBottomPluginType();
                    return rxPlugin;
                }
                else
                {
                    ConnectionPluginTxType? invalidBottom;
                    ConnectionPluginRxType? rxPlugin;
                    this.ParseBottomPluginType(out invalidBottom, out rxPlugin);
                    return rxPlugin;
                }
            }

            set
            {
                // A change rewrites the packed value, resets the DIP switch setting, refreshes
                // ResultingResolution, which depends on the plug-in through blanking, and raises
                // PluginTypeChanged.
                if (this.ConnectionPluginRx != value)
                {
                    if (value == null)
                    {
                        this.connectionPluginRx_ = 0;
                    }
                    else
                    {
                        this.connectionPluginRx_ = (int)value;
                    }

                    this.SetBottomPluginType();
                    this.OnPropertyChanged("ConnectionPluginRx");
                    this.ResetDipSwitchSetting();
                    this.OnPropertyChanged("ResultingResolution");
                    if (this.PluginTypeChanged != null)
                    {
                        this.PluginTypeChanged(this, null);
                    }
                }
            }
        }

        private void ParseBottomPluginType(
            out ConnectionPluginTxType? txPluginType, 
            out ConnectionPluginRxType? rxPluginType)
        {
            string getBottomPluginTypeBeforeParse = this.SystemInfoFile.GetValue(CIPFullName.SystemInfoFullNames.BottomPluginType);

            int bottomPluginTypeValue;
            // Text that does not parse leaves 0 and is handled like an empty entry.
            int.TryParse(getBottomPluginTypeBeforeParse, out bottomPluginTypeValue);

            // Zero clears both cached codes and reports no plug-ins.
            if (bottomPluginTypeValue == 0)
            {
                this.connectionPluginTx_ = 0;
                this.connectionPluginRx_ = 0;
                txPluginType = null;
                rxPluginType = null;
                return;
            }

            // The high part is the Tx code and the low part the Rx code, e.g. 53 splits into Tx 3
            // and Rx 5; a zero part gives null for that side.
            this.connectionPluginTx_ = bottomPluginTypeValue / 16;
            if (this.connectionPluginTx_ == 0)
            {
                txPluginType = null;
            }
            else
            {
                // Codes are mapped to enum values through EnumUtil, using the code's invariant
                // decimal text.
                ConnectionPluginTxType? txPlugin = EnumUtil<ConnectionPluginTxType>.
                    GetEnumFromString(this.connectionPluginTx_.ToString(CultureInfo.InvariantCulture));

                txPluginType = txPlugin == null ? (ConnectionPluginTxType?)null : (ConnectionPluginTxType)txPlugin;
            }

            this.connectionPluginRx_ = bottomPluginTypeValue % 16;
            if (this.connectionPluginRx_ == 0)
            {
                rxPluginType = null;
                return;
            }

            ConnectionPluginRxType? rxPlugin = EnumUtil<ConnectionPluginRxType>.
                    GetEnumFromString(this.connectionPluginRx_.ToString(CultureInfo.InvariantCulture));

            rxPluginType = rxPlugin == null ? (ConnectionPluginRxType?)null : (ConnectionPluginRxType)rxPlugin;
        }

        private void SetBottomPluginType()
        {
            // Markers are written as 0, so they never reach the device value; e.g. Tx 3 with Rx 5
            // gives 53, and a Tx marker with Rx 5 gives 5.
            int txPart = this.connectionPluginTx_ == UnKnowTxPlugin ? 0 : this.connectionPluginTx_;
            int rxPart = this.connectionPluginRx_ == UnKnowRxPlugin ? 0 : this.connectionPluginRx_;
            int bottomPluginTypeValue = (txPart * 16) + rxPart;

            this.SystemInfoFile.SetValue(
                CIPFullName.SystemInfoFullNames.BottomPluginType,
                bottomPluginTypeValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Filled by InitializeItemSources; the private setters raise no change notification.
        /// </summary>
        public ObservableCollection<EnumItem<HwType>> HwTypeCollection { get; private set; }

        /// <summary>
        /// Gets ConnectionPluginTx Collection
        /// </summary>
        public ObservableCollection<EnumItem<ConnectionPluginTxType>> ConnectionPluginTxCollection
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets ConnectionPluginRx Collection
        /// </summary>
        public ObservableCollection<EnumItem<ConnectionPluginRxType>> ConnectionPluginRxCollection
        {
            get;
            private set;
        }      

        /// <summary>
        /// Setup collections
        /// </summary>
        public override void InitializeItemSources()
        {
            // Each selection list holds every item EnumUtil returns for its enum; the Rx list goes
            // through GetRxPluginType so that ResetSetting can rebuild it the same way.
            this.HwTypeCollection = new ObservableCollection<EnumItem<HwType>>(EnumUtil<HwType>.GetEnumItems());

            this.HwSeriesCollection = new ObservableCollection<EnumItem<HwSeries>>(EnumUtil<HwSeries>.GetEnumItems());
            this.HwLengthCollection = new ObservableCollection<EnumItem<HwLength>>(EnumUtil<HwLength>.GetEnumItems());
            this.HwResolutionCollection = new ObservableCollection<EnumItem<HwResolution>>(EnumUtil<HwResolution>.GetEnumItems());
            this.HwLaserCollection = new ObservableCollection<EnumItem<HwLaser>>(EnumUtil<HwLaser>.GetEnumItems());

            // Tx plugin
            this.ConnectionPluginTxCollection = new ObservableCollection<EnumItem<ConnectionPluginTxType>>(EnumUtil<ConnectionPluginTxType>.GetEnumItems());

            // Rx plugin
            this.GetRxPluginType();
            this.CascadingPluginCollection = new ObservableCollection<EnumItem<CascadingPluginType>>(EnumUtil<CascadingPluginType>.GetEnumItems());
        }

        public ObservableCollection<CascadingVM> CascadingList
        {
            get 
            {
                // Returns the list without the hardware type check that CascadingVMs applies.
                return this.cascadingList_; 
            }
        }

        public int DeviceId
        {
            // The window id doubles as the device id for every DevicesDataMgr lookup here.
            get { return this.WindowId; }
        }

        public IEnumerable<ICascadingVM> CascadingVMs
        {
            get
            {
                // Reading this on non-Enhanced or unknown hardware empties the shared cascaded
                // pair list as a side effect, so CascadingList sees it empty too.
                if (this.LightCurtainHwType == null ||
                    !this.LightCurtainHwType.Value.Equals(HwType.Enhanced))
                {
                    this.cascadingList_.Clear();
                }

                return this.cascadingList_;
            }
        }

        protected int ActivedConfigurationIndex
        {
            get
            {
              IDeviceData deviceData = DeviceServices.DevicesDataMgr.GetDeviceDataById(this.WindowId);
              if (deviceData != null)
              {
                // The device's active configuration index minus one is used as the index in
                // configuration file entry names; without device data, index 0 is used.
                return deviceData.ActivedConfigurationIndex - 1;
              }

              return 0;
            }
        }
    }
}
