/*
 * Sets the view model up and resets it. Initialize fills the selection lists, numbers the lenses
 * of the cascaded pairs, subscribes to changes and refreshes the UI. ResetSetting writes default
 * series, length, resolution and DIP switch setting and, depending on the hardware type, plug-ins
 * and laser. The cascading visibility and lens-number properties live here too, along with the DIP
 * switch event that drops the cached blanking zones so they are rebuilt on the next read.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    using System.Collections.ObjectModel;
    using System.Windows;

    using NORSAREX.Base;
    using NORSAREX.Device.Configurations;
    using NORSAREX.Device.Interfaces;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Enums;
    using NORSAREX.Dialogs;

    /// <summary>
    /// Hardware setup view model
    /// </summary>
    public partial class HwSetupVM : HWBase, IHwSetupVM
    {
        /// <summary>
        /// Called from the constructor after catalogNum_ and PairNumber are set, because lens
        /// numbering and the cascading refresh read both.
        /// </summary>
        public void Initialize()
        {
            this.InitializeItemSources();
            this.SetCascadingLensNumber();
            this.SubscribeObjectChangedEvent();
            this.RefreshUIState();
            // Cleanup removes this subscription; the handler drops the cached blanking zones.
            this.DipSwitchSettingChanged += this.HwSetupVM_DipSwitchSettingChanged;
        }

        /// <summary>
        /// Resets the setting of Hardware.
        /// </summary>
        public override void ResetSetting()
        {
            // Each assignment goes through its property setter, so the catalog number and system
            // info file are updated and notifications raised; setters skip values that are already
            // current.
            this.Series = HwSeries.HL65;
            this.Length = HwLength.L0060;
            this.Resolution = HwResolution.Res30mm;
            // The Rx option list is rebuilt and then announced here, because its property setter
            // raises no notification.
            this.GetRxPluginType();
            this.OnPropertyChanged("ConnectionPluginRxCollection");
            // Resetting may show a message box before the DIP switch entry is forced to "0".
            this.ResetDipSwitchSetting();
            // The branch reads the hardware type from the catalog number, which the
            // LightCurtainHwType setter has already updated before calling this method; any other
            // type leaves cascading, plug-ins and laser unchanged.
            if (this.LightCurtainHwType == HwType.Standard)
            {
                this.CascadingPlugin = CascadingPluginType.Normal;
                this.ConnectionPluginTx = ConnectionPluginTxType.Tdx;
                this.ConnectionPluginRx = ConnectionPluginRxType.Rdx;
                this.Laser = HwLaser.None;
            }
            else if (this.LightCurtainHwType == HwType.Enhanced)
            {
               this.CascadingPlugin = CascadingPluginType.Normal;
               this.ConnectionPluginTx = ConnectionPluginTxType.TxSsi;
               this.ConnectionPluginRx = ConnectionPluginRxType.RxSsi;
               this.Laser = HwLaser.Laser;
            }

            // RefreshUIState recomputes pair visibility and lens numbers after all defaults are in
            // place.
            this.RefreshUIState();
        }

        private void ResetDipSwitchSetting()
        {
            // The message is shown only when the setting was not already "0", but the value is
            // written as "0" in both cases.
            if (!this.IsDipSwitchSettingsDefault)
            {
                LcMessageBox.Show(Globalization.ConfigHWSetupRes.SetAllDIPSwitchConfigDefault, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            this.SystemInfoFile.SetValue(CIPFullName.SystemInfoFullNames.DipswitchSettings, "0");
        }

        private void GetRxPluginType()
        {
            // The old collection is emptied before being replaced, so any view still holding the
            // old instance sees it empty.
            if (this.ConnectionPluginRxCollection != null && this.ConnectionPluginRxCollection.Count > 0)
            {
                this.ConnectionPluginRxCollection.Clear();
            }

            this.ConnectionPluginRxCollection = new ObservableCollection<EnumItem<ConnectionPluginRxType>>(EnumUtil<ConnectionPluginRxType>.GetEnumItems());
        }

        /// <summary>
        /// Refreshes UI States
        /// </summary>
        public override void RefreshUIState()
        {
            // The event args carry this stick's own pair number, so ChangeCascadingPlugin uses
            // this stick's cascading type and updates the visibility of every later pair.
            var eventArgs = new CascadingChangedEventArgs(this.PairNumber);
            this.ChangeCascadingPlugin(null, eventArgs);
            foreach (var cascadingElement in this.CascadingList)
            {
                cascadingElement.RefreshUIState();
            }

            this.OnPropertyChanged("CatalogNum");
            this.OnPropertyChanged("CascadingPluginEnable");
            this.OnPropertyChanged("LaserEnable");
            // Shows the next pair only for cascading types other than Normal and Manual.
            this.ShowNextCascadingPair = GetNextCascadingVisiblility(this.CascadingPlugin); 
        }

        /// <summary>
        /// Gets or sets a value indicating whether CascadingPluginEnable
        /// </summary>
        public override bool CascadingPluginEnable
        {
            get
            {
                // A null or unsupported hardware type throws LcException; since CascadingPlugin
                // and TxCascadingPlugin read this property, they throw in that case too.
                switch (this.LightCurtainHwType)
                {
                    case HwType.Standard:
                        return false;
                    case HwType.Enhanced:
                        // Enhanced hardware of length L1500 cannot cascade.
                        if (this.Length != null && this.Length.Equals(HwLength.L1500))
                        {
                            return false;
                        }

                        return true;
                    default:
                        throw new LcException(this.ToString(), string.Format("Unsupported hardware type. Type: {0}", this.LightCurtainHwType));
                }
            }

            // The setter only satisfies the base property; assignments are ignored.
            set
            {
                // unsupport
            }
        }

        private bool showNextCascadingPair_;
        /// <summary>
        /// Gets or sets a value indicating whether show next cascading pair
        /// </summary>
        public override bool ShowNextCascadingPair
        {
            get
            {
                return this.showNextCascadingPair_;
            }

            set
            {
                if (this.showNextCascadingPair_ != value)
                {
                    this.showNextCascadingPair_ = value;
                    this.OnPropertyChanged("ShowNextCascadingPair");
                }
            }
        }

        public static bool GetNextCascadingVisiblility(CascadingPluginType? pluginType)
        {
          bool nextCascadingPairVisible;
          // Null, Normal and Manual hide the next pair; every other cascading type shows it.
          if (pluginType == null || pluginType == CascadingPluginType.Normal || pluginType == CascadingPluginType.Manual)
          {
            nextCascadingPairVisible = false;
          }
          else
          {
            nextCascadingPairVisible = true;
          }

          return nextCascadingPairVisible;
        }

        /// <summary>
        /// Gets or sets the first lens no
        /// </summary>
        public override uint FirstLensNo
        {
            get
            {
                return this.firstLensNo_;
            }

            set
            {
                if (this.firstLensNo_ != value)
                {
                    this.firstLensNo_ = value;
                    this.OnPropertyChanged("FirstLensNo");
                }
            }
        }

        /// <summary>
        /// Gets the last lens no
        /// </summary>
        public override uint LastLensNo
        {
            get
            {
                // The lens count is derived from the length and resolution fields, so it changes
                // whenever either setter updates the catalog number; assigning it throws
                // LcException.
                string fromDeviceLength = LcUtilities.GetStickLength(this.catalogNum_);
                int lenseCount = LcUtilities.GetStickLenses(fromDeviceLength, this.Resolution.ToString());
                return (uint)lenseCount;
            }

            set
            {
                throw new LcException(this.ToString(), "LastLensNo cannot be set in HWSetup");
            }
        }

        /// <summary>
        /// Gets or sets the changed operation modes number.
        /// </summary>
        public OperationModesNumber ChangedOperationModersNumber
        {
            get
            {
                return this.changedOperationModesNumber_;
            }

            set
            {
                // OperationModesNumberChanged is raised with null event args, and only when the
                // value changes.
                if (this.changedOperationModesNumber_ != value)
                {
                    this.changedOperationModesNumber_ = value;
                    if (this.OperationModesNumberChanged != null)
                    {
                        this.OperationModesNumberChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the DipSwitchSettingChanged event
        /// </summary>
        public void OnDipSwitchSettingChanged()
        {
            // Raised with a null sender and args; this instance's handler, added in Initialize,
            // clears the zone cache.
            if (this.DipSwitchSettingChanged != null)
            {
                this.DipSwitchSettingChanged(null, null);
            }
        }

        /// <summary>
        /// Handles DipSwitchSettingChanged event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void HwSetupVM_DipSwitchSettingChanged(object sender, System.EventArgs e)
        {
            // Setting null makes the next BlankingZoneInfo read rebuild the zones from the
            // configuration file under the new DIP switch setting.
            this.BlankingZoneInfo = null;
            this.OnPropertyChanged("BlankingZoneInfo");
            this.OnPropertyChanged("ResultingResolution");
        }
    }
}
