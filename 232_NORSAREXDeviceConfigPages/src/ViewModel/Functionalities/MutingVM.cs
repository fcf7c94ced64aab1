/*
 * Holds the editable state of a muting configuration page and keeps its dependent fields
 * consistent with one another. The hardware-setup view model passed to the constructor supplies
 * the lens count and raises hardware-type, plugin-type and lens-count events, which either reset
 * the page or update the beam maximum. Choosing a muting type runs RefreshMutingSettings to put
 * every setting back to its common default, then applies the enable flags and activation times for
 * that type. Each millisecond time property writes a fixed-unit Text string and an auto-scaled
 * Label string through the conversion helpers at the end, and the two ...Enabled flags clear or
 * restore their linked time.
 */
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Services;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.ViewModelCommon;
using System;
using NORSAREX.DeviceConfigPages.ViewModel.StartUp;
using System.Collections.ObjectModel;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.DeviceConfigPages.ViewModel.Functionalities
{
    /// <summary>
    /// Every settable property raises a change notification only when its value actually changes,
    /// so assigning the same value again has no side effects; several methods below depend on this
    /// and assign values explicitly to cover that case.
    /// </summary>
    public class MutingVM : ConfigViewModelBase
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MutingVM"/> class.
        /// </summary>
        /// <param name="windowId">Id of the window.</param>
        public MutingVM(int windowId)
            : base( windowId )
        {
        }


        /// <summary>
        /// Keeps hwSetupVm only when it is a HwSetupVM; any other IHwSetupVM implementation leaves
        /// hwSetupVM null and no events are hooked, while ResetMutingPage below still reads the
        /// lens count from it.
        /// </summary>
        public MutingVM(int windowId, IHwSetupVM hwSetupVm)
            : this( windowId )
        {
            // LC00000-1178 Start
            hwSetupVM = hwSetupVm as HwSetupVM;
            if (hwSetupVM != null)
            {
                // Removing each handler before adding it guarantees at most one subscription of
                // this handler per event.
                hwSetupVM.HwTypeChanged -= this.OnHwTypeChanged;
                hwSetupVM.HwTypeChanged += this.OnHwTypeChanged;

                //LC00000-1184
                hwSetupVM.PluginTypeChanged -= this.OnPluginTypeChanged;
                hwSetupVM.PluginTypeChanged += this.OnPluginTypeChanged;

                // Lens count changes only adjust the beam maximum through OnTotaLensesChanged and
                // do not reset the page.
                hwSetupVM.TotoaLensesChanged -= this.OnTotaLensesChanged;
                hwSetupVM.TotoaLensesChanged += this.OnTotaLensesChanged;
            }
            // LC00000-1178 End

            MutingTypeCollection = new ObservableCollection<EnumItem<MutingType>>( EnumUtil<MutingType>.GetEnumItems() );

            // Fills every setting with its default; ResetMutingPage calls the refresh explicitly
            // because the type is already None here and the SelectedMutingType setter would
            // otherwise skip it.
            ResetMutingPage();

        }
        /// <summary>
        /// LC00000-1067:
        /// Handler of Device type changed, 
        /// when select Scanner device type, as later design,
        /// will need to reset the Muting page.
        /// </summary>
        void OnHwTypeChanged(object sender, HwChangedEventArgs e)
        {
            // HwType is nullable and comparing a null value with Scanner gives false, so only a
            // switch to Scanner resets the page; other hardware types keep the current settings.
            if (e != null && (e.HwType == HwType.Scanner) && e.HwType.HasValue)
            {
                //LC00000-1122
                ResetMutingPage();
            }
        }

        /// <summary>
        /// LC00000-1184:
        /// Handler of Plugin type changed, 
        /// when Get new Fi Board, 
        /// UI will display Plugin. 
        /// So will need to reset the Muting page.
        /// </summary>
        void OnPluginTypeChanged(object sender, EventArgs e)
        {
            // The sender is used rather than the hwSetupVM field, so events whose sender is not a
            // HwSetupVM are ignored.
            var hwSetupVM = sender as HwSetupVM;
            if (hwSetupVM != null)
            {
                // Resets unless the light curtain is a Scanner with a non-PDA plugin; for example
                // Scanner with PDA resets, while Scanner with any other plugin keeps the current
                // settings.
                if (hwSetupVM.LightCurtainHwType != HwType.Scanner
                    || hwSetupVM.ConnectionPluginRx == ConnectionPluginRxType.PDA)
                {
                    ResetMutingPage();
                }
            }
        }

        /// <summary>
        /// Handler of total lenses changed,
        /// updates the Beam Max number while the muting settings are enabled.
        /// </summary>
        void OnTotaLensesChanged(object sender, EventArgs e)
        {
            var hwSetupVM = sender as HwSetupVM;
            // The beam maximum follows the lens count only while a type other than None is
            // selected; with None, RefreshMutingSettings reads the current count the next time a
            // type is chosen.
            if (hwSetupVM == null || !IsMutingSettingsGridEnabled)
            {
                return;
            }

            // The BeamMaxNumber setter also copies this value into BeamMaxNumberValue.
            BeamMaxNumber = hwSetupVM.TotaLenses;
        }

        #region Properties

        /// <summary>
        /// Filled once in the constructor with the items for all MutingType values; the private
        /// setter keeps the view from replacing the list.
        /// </summary>
        public ObservableCollection<EnumItem<MutingType>> MutingTypeCollection { get; private set; }

        #region MutingType

        //-----------------------
        // The type of muting
        //-----------------------
        private MutingType selectedMutingType_ = MutingType.None;

        /// <summary>
        /// Get/Set the type of muting.
        /// </summary>
        public MutingType SelectedMutingType
        {
            get { return selectedMutingType_; }
            set
            {
                if ( selectedMutingType_ != value )
                {
                    // Stored before anything else because LightCurtainActivationTimeEnabled,
                    // reached through the refresh, reads selectedMutingType_ to choose its default
                    // time.
                    selectedMutingType_ = value;
                    // Runs first because it resets every flag and time, including
                    // IsLcInterruptionMonitorChecked and IsMutingSignalsEnabled, to the common
                    // defaults; the lines after it override those for the new type, so moving it
                    // later would wipe the type-specific values.
                    RefreshMutingSettings();
                    // None disables the whole settings grid; any real type enables it, which also
                    // lets OnTotaLensesChanged update the beam maximum.
                    IsMutingSettingsGridEnabled = ( selectedMutingType_ != MutingType.None );
                    // LC00000-1341: Muting Pair: Muting Disable Signals, Muting Signal, Muting Signal 1 and 2: Grey out
                    //-----------
                    // This is only True for the Muting Types: 
                    // Individual (Bidirectional) , Individual (with 90 deg Signal Interruptions)
                    //-----------
                    IsMutingSignalsEnabled = ( selectedMutingType_ != MutingType.BiSlot && selectedMutingType_ != MutingType.BiSlot90deg );

                    // For BiSlot and BiSlot90deg the signal controls are disabled, and the
                    // disable-signals option is forced off so it cannot stay checked while its
                    // control is disabled.
                    if ( !IsMutingSignalsEnabled )
                    {
                        IsMutingDisableSignalsChecked = false;
                    }

                    // Individual90deg checks the interruption monitor and, further down, locks it,
                    // with 2000 ms for both activation times; every other type gets 4000 ms sensor
                    // and 5000 ms light curtain activation time.
                    if ( selectedMutingType_ == MutingType.Individual90deg )
                    {
                        IsLcInterruptionMonitorChecked = true;
                        SensorActivationTime = sensorActivationTimeDefault1_;
                        LightCurtainActivationTime = lightCurtainActivationTimeDefault1_;
                    }
                    else
                    {
                        // These explicit assignments also cover the case where the monitor flag
                        // did not change during the refresh, so its setter did not reset the light
                        // curtain time.
                        SensorActivationTime = sensorActivationTimeDefault2_;
                        LightCurtainActivationTime = lightCurtainActivationTimeDefault2_;
                    }

                    // Only Individual90deg locks the interruption monitor, so the check set above
                    // cannot then be cleared from the view.
                    IsLcInterruptionMonitorEnabled = ( selectedMutingType_ != MutingType.Individual90deg );

                    // MutingTypeImage is computed from the selected type, so it needs its own
                    // notification whenever the type changes.
                    OnPropertyChanged( nameof( SelectedMutingType ) );
                    OnPropertyChanged( nameof( MutingTypeImage ) );
                }
            }
        }

        public String MutingTypeImage
        {
            // Computed on every read from SelectedMutingType and has no backing field.
            get { return DeviceConfigPageHelper.GetMutingTypeImage( SelectedMutingType ); }
        }
        #endregion


        #region IsMutingSettingsGridEnabled
        private Boolean isMutingSettingsGridEnabled_;
        /// <summary>
        /// Mirrors whether a type other than None is selected; within this class it is set only by
        /// the SelectedMutingType setter.
        /// </summary>
        public Boolean IsMutingSettingsGridEnabled
        {
            get { return isMutingSettingsGridEnabled_; }
            set
            {
                if ( isMutingSettingsGridEnabled_ != value )
                {
                    isMutingSettingsGridEnabled_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion


        #region IsMutingLampChecked
        private Boolean isMutingLampChecked_;
        /// <summary>
        /// Set back to true by every RefreshMutingSettings call.
        /// </summary>
        public Boolean IsMutingLampChecked
        {
            get { return isMutingLampChecked_; }
            set
            {
                if ( isMutingLampChecked_ != value )
                {
                    isMutingLampChecked_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion


        #region IsMuteDependentChecked
        private Boolean isMuteDependentChecked_;
        public Boolean IsMuteDependentChecked
        {
            get { return isMuteDependentChecked_; }
            set
            {
                if ( isMuteDependentChecked_ != value )
                {
                    isMuteDependentChecked_ = value;
                    // Drives MuteDependentOverrideTimeEnabled, which sets the override time to
                    // minValue_ when unchecked and restores its 5000 ms default when checked
                    // again.
                    MuteDependentOverrideTimeEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion


        #region IsMutingDisableSignalsChecked
        private Boolean isMutingDisableSignalsChecked_;
        /// <summary>
        /// Forced to false whenever the selected type disables the muting signals, and cleared on
        /// every refresh.
        /// </summary>
        public Boolean IsMutingDisableSignalsChecked
        {
            get { return isMutingDisableSignalsChecked_; }
            set
            {
                if ( isMutingDisableSignalsChecked_ != value )
                {
                    isMutingDisableSignalsChecked_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion


        #region IsMutingSignalsEnabled
        private Boolean isMutingSignalsEnabled_;
        /// <summary>
        /// True for all types except BiSlot and BiSlot90deg; the refresh sets it to true before the
        /// SelectedMutingType setter checks the type.
        /// </summary>
        public Boolean IsMutingSignalsEnabled
        {
            get { return isMutingSignalsEnabled_; }
            set
            {
                if ( isMutingSignalsEnabled_ != value )
                {
                    isMutingSignalsEnabled_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region IsMutingPartialZoneChecked
        private Boolean isMutingPartialZoneChecked_;
        /// <summary>
        /// Cleared to false on every refresh.
        /// </summary>
        public Boolean IsMutingPartialZoneChecked
        {
            get { return isMutingPartialZoneChecked_; }
            set
            {
                if ( isMutingPartialZoneChecked_ != value )
                {
                    isMutingPartialZoneChecked_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion



        #region IsLcInterruptionMonitorChecked
        private Boolean isLcInterruptionMonitorChecked_;
        public Boolean IsLcInterruptionMonitorChecked
        {
            get { return isLcInterruptionMonitorChecked_; }
            set
            {
                if ( isLcInterruptionMonitorChecked_ != value )
                {
                    isLcInterruptionMonitorChecked_ = value;
                    // Checking or unchecking the monitor also enables or disables the light
                    // curtain activation time, which sets that time to minValue_ or restores its
                    // type-dependent default.
                    LightCurtainActivationTimeEnabled = value;
                    OnPropertyChanged( nameof( IsLcInterruptionMonitorChecked ) );
                }
            }
        }
        #endregion

        #region IsLcInterruptionMonitorEnabled
        private Boolean isLcInterruptionMonitorEnabled_;
        /// <summary>
        /// False only for Individual90deg; each refresh enables it again.
        /// </summary>
        public Boolean IsLcInterruptionMonitorEnabled
        {
            get { return isLcInterruptionMonitorEnabled_; }
            set
            {
                if ( isLcInterruptionMonitorEnabled_ != value )
                {
                    isLcInterruptionMonitorEnabled_ = value;
                    OnPropertyChanged( nameof( IsLcInterruptionMonitorEnabled ) );
                }
            }
        }
        #endregion



        #region BeamMinNumber
        private UInt32 beamMinNumber_;
        /// <summary>
        /// BeamMinNumber and BeamMinNumberValue both return to this value, 1, on every refresh.
        /// </summary>
        private readonly UInt32 beamMinDefaultValue = 1;
        // LC00000-660
        // LC00000-1176
        /// <summary>
        /// Get/Set the Beam Min number.
        /// </summary>
        public UInt32 BeamMinNumber
        {
            get { return beamMinNumber_; }
            set
            {
                if ( beamMinNumber_ != value )
                {
                    beamMinNumber_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region BeamMaxNumber
        private UInt32 beamMaxNumber_;
        /// <summary>
        /// Get/Set the Beam Max number.
        /// </summary>
        public UInt32 BeamMaxNumber
        {
            get { return beamMaxNumber_; }
            set
            {
                if ( beamMaxNumber_ != value )
                {
                    beamMaxNumber_ = value;
                    // Every BeamMaxNumber change is copied into BeamMaxNumberValue, but not the
                    // reverse: setting BeamMaxNumberValue directly leaves BeamMaxNumber unchanged.
                    BeamMaxNumberValue = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region BeamMinNumberValue
        private UInt32 beamMinNumberValue_;
        /// <summary>
        /// Set together with BeamMinNumber by RefreshMutingSettings; unlike the maximum pair, the
        /// minimum pair is not linked in a setter.
        /// </summary>
        public UInt32 BeamMinNumberValue
        {
            get { return beamMinNumberValue_; }
            set
            {
                if ( beamMinNumberValue_ != value )
                {
                    beamMinNumberValue_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region BeamMaxNumberValue
        private UInt32 beamMaxNumberValue_;
        public UInt32 BeamMaxNumberValue
        {
            get { return beamMaxNumberValue_; }
            set
            {
                if ( beamMaxNumberValue_ != value )
                {
                    beamMaxNumberValue_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion



        #region SensorActivationTime
        private UInt32 sensorActivationTime_;
        /// <summary>
        /// The first default applies to Individual90deg and the second to every other type.
        /// </summary>
        private readonly UInt32 sensorActivationTimeDefault1_ = 2000;
        private readonly UInt32 sensorActivationTimeDefault2_ = 4000;

        // LC00000-660
        /// <summary>
        /// Get/Set the sensor activation time, by ms.
        /// </summary>
        public UInt32 SensorActivationTime
        {
            get { return sensorActivationTime_; }
            set
            {
                if ( sensorActivationTime_ != value )
                {
                    sensorActivationTime_ = value;
                    // Each change rebuilds both display strings, e.g. 4000 gives Text "4.000" and
                    // Label "4.00" followed by the localized seconds unit.
                    SensorActivationTimeText = MsTurnSecond( value );
                    SensorActivationTimeLabel = ConvertTimeUnit( value );
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region LightCurtainActivationTime
        private UInt32 lightCurtainActivationTime_;
        /// <summary>
        /// 2000 ms for Individual90deg, 5000 ms otherwise; LightCurtainActivationTimeEnabled
        /// chooses between them in the same way.
        /// </summary>
        private readonly UInt32 lightCurtainActivationTimeDefault1_ = 2000;
        private readonly UInt32 lightCurtainActivationTimeDefault2_ = 5000;
        // LC00000-660
        /// <summary>
        /// Get/Set the light curtain activation time, by ms.
        /// </summary>
        public UInt32 LightCurtainActivationTime
        {
            get { return lightCurtainActivationTime_; }
            set
            {
                if ( lightCurtainActivationTime_ != value )
                {
                    lightCurtainActivationTime_ = value;
                    // When the activation time is disabled the value becomes minValue_, so the
                    // Text shows "0.000" and the Label "0.00" with the millisecond unit.
                    LightCurtainActivationTimeText = MsTurnSecond( value );
                    LightCurtainActivationTimeLabel = ConvertTimeUnit( value );
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region Muting Time
        private UInt32 mutingTime_;
        /// <summary>
        /// 300000 ms is five minutes: MutingTimeText shows "5.000" and MutingTimeLabel "5.00" with
        /// the minute unit.
        /// </summary>
        private readonly UInt32 mutingTimeDefault_ = 300000;
        /// <summary>
        /// Get/Set the muting time, by ms.
        /// </summary>
        public UInt32 MutingTime
        {
            get { return mutingTime_; }
            set
            {
                if ( mutingTime_ != value )
                {
                    mutingTime_ = value;
                    // Unlike the other times, this Text is expressed in minutes rather than
                    // seconds.
                    MutingTimeText = MsTurnMin( value );
                    MutingTimeLabel = ConvertTimeUnit( value );
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MuteDependentOverrideTime
        private UInt32 muteDependentOverrideTime_;
        /// <summary>
        /// Applied both by the refresh and whenever the mute-dependent option is checked again.
        /// </summary>
        private readonly UInt32 muteDependentOverrideTimeDefault_ = 5000;
        // LC00000-660
        /// <summary>
        /// Get/Set the mute dependent override time, by ms.
        /// </summary>
        public UInt32 MuteDependentOverrideTime
        {
            get { return muteDependentOverrideTime_; }
            set
            {
                if ( muteDependentOverrideTime_ != value )
                {
                    muteDependentOverrideTime_ = value;
                    MuteDependentOverrideTimeText = MsTurnSecond( value );
                    MuteDependentOverrideTimeLabel = ConvertTimeUnit( value );
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MuteSensorDelayTime
        private UInt32 muteSensorDelayTime_;
        /// <summary>
        /// 80 ms stays below one second, so its Label is "80.00" with the millisecond unit while
        /// its Text reads "0.080".
        /// </summary>
        private readonly UInt32 muteSensorDelayTimeDefault_ = 80;
        /// <summary>
        /// Get/Set the mute sensor delay time, by ms.
        /// </summary>
        public UInt32 MuteSensorDelayTime
        {
            get { return muteSensorDelayTime_; }
            set
            {
                if ( muteSensorDelayTime_ != value )
                {
                    muteSensorDelayTime_ = value;
                    MuteSensorDelayTimeText = MsTurnSecond( value );
                    MuteSensorDelayTimeLabel = ConvertTimeUnit( value );
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region SENSDEACTDELAY
        private UInt32 sensdeactdelayTime_;
        /// <summary>
        /// 50 ms gives Text "0.050" and Label "50.00" with the millisecond unit.
        /// </summary>
        private readonly UInt32 sensdeactdelayTimeDefault_ = 50;
        /// <summary>
        /// Get/Set the sensor deactivation delay time, by ms.
        /// </summary>
        public UInt32 SensdeactdelayTime
        {
            get { return sensdeactdelayTime_; }
            set
            {
                if ( sensdeactdelayTime_ != value )
                {
                    sensdeactdelayTime_ = value;
                    SensdeactdelayTimeText = MsTurnSecond( value );
                    SensdeactdelayTimeLabel = ConvertTimeUnit( value );
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region SensorActivationTimeText
        /// <summary>
        /// Like the other ...Text properties, this is written by its time setter; assigning it
        /// directly does not change the underlying milliseconds.
        /// </summary>
        private String sensorActivationTimeText_;
        /// <summary>
        /// Get/Set the diplay setting of "seconds"
        /// for SensorActivationTime.
        /// </summary>
        public String SensorActivationTimeText
        {
            get { return sensorActivationTimeText_; }
            set
            {
                if ( sensorActivationTimeText_ != value )
                {
                    sensorActivationTimeText_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region LightCurtainActivationTimeText
        private String lightCurtainActivationTimeText_;
        /// <summary>
        /// Get/Set the diplay setting of "seconds"
        /// for LightCurtainActivationTime.
        /// </summary>
        public String LightCurtainActivationTimeText
        {
            get { return lightCurtainActivationTimeText_; }
            set
            {
                if ( lightCurtainActivationTimeText_ != value )
                {
                    lightCurtainActivationTimeText_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MutingTimeText
        /// <summary>
        /// Minutes with three decimals from MsTurnMin, e.g. 90000 ms gives "1.500".
        /// </summary>
        private String mutingTimeText_;
        /// <summary>
        /// Get/Set the diplay setting of "minutes"
        /// for MutingTime.
        /// </summary>
        public String MutingTimeText
        {
            get { return mutingTimeText_; }
            set
            {
                if ( mutingTimeText_ != value )
                {
                    mutingTimeText_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MuteDependentOverrideTimeText
        private String muteDependentOverrideTimeText_;
        /// <summary>
        /// Get/Set the diplay setting of "seconds"
        /// for MuteDependentOverrideTime.
        /// </summary>
        public String MuteDependentOverrideTimeText
        {
            get { return muteDependentOverrideTimeText_; }
            set
            {
                if ( muteDependentOverrideTimeText_ != value )
                {
                    muteDependentOverrideTimeText_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion
        //LC00000-1343
        #region MuteSensorDelayTimeText
        private String muteSensorDelayTimeText_;
        /// <summary>
        /// Get/Set the diplay setting of "seconds"
        /// for MuteSensorDelayTime.
        /// </summary>
        public String MuteSensorDelayTimeText
        {
            get { return muteSensorDelayTimeText_; }
            set
            {
                if ( muteSensorDelayTimeText_ != value )
                {
                    muteSensorDelayTimeText_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region SENSDEACTDELAYText
        private String sensdeactdelayTimeText_;
        /// <summary>
        /// Get/Set the diplay setting of "seconds"
        /// for SensdeactdelayTime.
        /// </summary>
        public String SensdeactdelayTimeText
        {
            get { return sensdeactdelayTimeText_; }
            set
            {
                if ( sensdeactdelayTimeText_ != value )
                {
                    sensdeactdelayTimeText_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion


        #region SensorActivationTimeLabel
        /// <summary>
        /// The ...Label properties choose their unit by magnitude through ConvertTimeUnit, while
        /// the ...Text properties always use a fixed unit.
        /// </summary>
        private String sensorActivationTimeLabel_;
        /// <summary>
        /// Get/Set the diplay label setting of
        /// SensorActivationTime.
        /// </summary>
        public String SensorActivationTimeLabel
        {
            get { return sensorActivationTimeLabel_; }
            set
            {
                if ( sensorActivationTimeLabel_ != value )
                {
                    sensorActivationTimeLabel_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region LightCurtainActivationTimeLabel
        private String lightCurtainActivationTimeLabel_;
        /// <summary>
        /// Get/Set the diplay label setting of
        /// LightCurtainActivationTime.
        /// </summary>
        public String LightCurtainActivationTimeLabel
        {
            get { return lightCurtainActivationTimeLabel_; }
            set
            {
                if ( lightCurtainActivationTimeLabel_ != value )
                {
                    lightCurtainActivationTimeLabel_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MutingTimeLabel
        /// <summary>
        /// For the 300000 ms default this is "5.00" with the minute unit; values of 3,600,000 ms or
        /// more switch to hours.
        /// </summary>
        private String mutingTimeLabel_;
        /// <summary>
        /// Get/Set the diplay label setting of
        /// MutingTime.
        /// </summary>
        public String MutingTimeLabel
        {
            get { return mutingTimeLabel_; }
            set
            {
                if ( mutingTimeLabel_ != value )
                {
                    mutingTimeLabel_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MuteDependentOverrideTimeLabel
        private String muteDependentOverrideTimeLabel_;
        /// <summary>
        /// Get/Set the diplay label setting of
        /// MuteDependentOverrideTime.
        /// </summary>
        public String MuteDependentOverrideTimeLabel
        {
            get { return muteDependentOverrideTimeLabel_; }
            set
            {
                if ( muteDependentOverrideTimeLabel_ != value )
                {
                    muteDependentOverrideTimeLabel_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MuteSensorDelayTimeLabel
        private String muteSensorDelayTimeLabel_;
        /// <summary>
        /// Get/Set the diplay label setting of
        /// MuteSensorDelayTime.
        /// </summary>
        public String MuteSensorDelayTimeLabel
        {
            get { return muteSensorDelayTimeLabel_; }
            set
            {
                if ( muteSensorDelayTimeLabel_ != value )
                {
                    muteSensorDelayTimeLabel_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region SensdeactdelayTimeLabel
        private String sensdeactdelayTimeLabel_;
        /// <summary>
        /// Get/Set the diplay label setting of
        /// SensdeactdelayTime.
        /// </summary>
        public String SensdeactdelayTimeLabel
        {
            get { return sensdeactdelayTimeLabel_; }
            set
            {
                if ( sensdeactdelayTimeLabel_ != value )
                {
                    sensdeactdelayTimeLabel_ = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion



        #region LightCurtainActivationTimeEnabled
        private Boolean lightCurtainActivationTimeEnabled_;
        /// <summary>
        /// Get/Set whether the light curtain activation time is enabled.
        /// </summary>
        public Boolean LightCurtainActivationTimeEnabled
        {
            get { return lightCurtainActivationTimeEnabled_; }
            set
            {
                if ( lightCurtainActivationTimeEnabled_ != value )
                {
                    lightCurtainActivationTimeEnabled_ = value;
                    // Disabling sets the time to minValue_; enabling restores the default that
                    // matches the current type.
                    if ( !value )
                    {
                        LightCurtainActivationTime = minValue_;
                    }
                    else
                    {
                        // Reads selectedMutingType_, so the type must be stored before this flag
                        // is changed during a type switch.
                        if ( selectedMutingType_ == MutingType.Individual90deg )
                        {
                            LightCurtainActivationTime = lightCurtainActivationTimeDefault1_;
                        }
                        else
                        {
                            LightCurtainActivationTime = lightCurtainActivationTimeDefault2_;
                        }
                    }
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region MuteDependentOverrideTimeEnabled
        private Boolean muteDependentOverrideTimeEnabled_;
        /// <summary>
        /// Get/Set whether the mute dependent override time is enabled.
        /// </summary>
        public Boolean MuteDependentOverrideTimeEnabled
        {
            get { return muteDependentOverrideTimeEnabled_; }
            set
            {
                if ( muteDependentOverrideTimeEnabled_ != value )
                {
                    muteDependentOverrideTimeEnabled_ = value;
                    // Same pattern as the light curtain flag, but with a single 5000 ms default
                    // for every type.
                    if ( !value )
                    {
                        MuteDependentOverrideTime = minValue_;
                    }
                    else
                    {
                        MuteDependentOverrideTime = muteDependentOverrideTimeDefault_;
                    }
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #endregion

        #region Function


        /// <summary>
        /// Never assigned in this class, so it keeps the UInt32 default of 0; a time takes this
        /// value when its Enabled flag is cleared.
        /// </summary>
        readonly UInt32 minValue_;

        private void ResetMutingPage()
        {
            //Initialize every time;
            SelectedMutingType = MutingType.None;
            // Setting the type to None runs the refresh only if another type was selected; this
            // explicit call applies the defaults even when None was already selected, such as on
            // construction, and when the type did change the refresh simply runs twice with the
            // same result.
            RefreshMutingSettings();
        }

        private void RefreshMutingSettings()
        {
            // Reads the lens count from hwSetupVM, so that field must be set before any refresh.
            BeamMaxNumber = hwSetupVM.TotaLenses;
            // BeamMaxNumber's setter already copies the value, but it skips the copy when
            // BeamMaxNumber is unchanged, so this line still resets a BeamMaxNumberValue that was
            // edited separately.
            BeamMaxNumberValue = BeamMaxNumber;
            BeamMinNumberValue = beamMinDefaultValue;
            BeamMinNumber = beamMinDefaultValue;

            // Checking the monitor here also enables the light curtain time and sets it to the
            // default for the type already stored, but only if the flag actually changed.
            IsLcInterruptionMonitorEnabled = true;
            IsLcInterruptionMonitorChecked = true;
            IsMutingPartialZoneChecked = false;
            IsMutingSignalsEnabled = true;
            IsMutingDisableSignalsChecked = false;
            // Checking mute-dependent enables its override time; the time defaults are then
            // assigned directly, which covers flags that were already true and whose setters did
            // nothing.
            IsMuteDependentChecked = true;
            IsMutingLampChecked = true;
            MutingTime = mutingTimeDefault_;
            MuteDependentOverrideTime = muteDependentOverrideTimeDefault_;
            MuteSensorDelayTime = muteSensorDelayTimeDefault_;
            // The sensor and light curtain activation times are not set here; the
            // SelectedMutingType setter assigns them after this method returns.
            SensdeactdelayTime = sensdeactdelayTimeDefault_;
        }

        public override void CallRefreshConfigPage()
        {
            // A page refresh discards all edits and returns to the None type with default
            // settings.
            ResetMutingPage();
        }
        #endregion

        #region ConverseTime

        /// <summary>
        /// Millisecond thresholds for ConvertTimeUnit: one second (1000), one minute (60000), one
        /// hour (3,600,000) and one day (86,400,000).
        /// </summary>
        private const double turnSecondUnit = 1000.0;
        private const double numberSixty = 60.0;
        private const double numberTwentyFour = 24.0;
        private const int secondDefaultVale = 1000;
        private const int minDefaultValue = 60000;
        private const int hoursDefaultValue = 60000 * 60;
        private const int dayDefaultValue = 1000 * 60 * 60 * 24;

        private String MsTurnSecond( UInt32 figure )
        {
            // Divides as a double so fractions survive; "#0.000" keeps at least one integer digit
            // and three decimals in the current culture, e.g. 1500 gives "1.500".
            return ( figure / turnSecondUnit ).ToString( "#0.000" );
        }
        private String MsTurnMin( UInt32 figure )
        {
            // Milliseconds to minutes, e.g. 300000 / 1000 / 60 gives "5.000".
            return ( figure / turnSecondUnit / numberSixty ).ToString( "#0.000" );
        }
        private String ConvertTimeUnit( UInt32 figure )
        {
            // Picks the largest unit whose threshold the value reaches and shows two decimals with
            // the localized unit from MutingRes, e.g. 999 gives "999.00" ms, 1000 gives "1.00" s
            // and 5400000 gives "1.50" h.
            if ( figure < secondDefaultVale )
            {
                return figure.ToString( "#0.00" ) + MutingRes.MilliSecondUnit;
            }
            else if ( figure >= secondDefaultVale && figure < minDefaultValue )
            {
                return ( figure / turnSecondUnit ).ToString( "#0.00" ) + MutingRes.SecondUnit;
            }
            else if ( figure >= minDefaultValue && figure < hoursDefaultValue )
            {
                return ( figure / turnSecondUnit / numberSixty ).ToString( "#0.00" ) + MutingRes.MinuteUnit;
            }
            else if ( figure >= hoursDefaultValue && figure < dayDefaultValue )
            {
                return ( figure / turnSecondUnit / numberSixty / numberSixty ).ToString( "#0.00" ) + MutingRes.HoursUnit;
            }
            else if ( figure >= dayDefaultValue )
            {
                // A UInt32 of milliseconds can reach about 49.7 days, so this range can occur,
                // e.g. 172800000 gives "2.00" days.
                return ( figure / turnSecondUnit / numberSixty / numberSixty / numberTwentyFour ).ToString( "#0.00" ) + MutingRes.DayUnit;
            }
            return String.Empty;
        }

        #endregion

        #region data member
        /// <summary>
        /// Set only by the two-argument constructor and only when its argument is a HwSetupVM;
        /// RefreshMutingSettings reads the lens count from it.
        /// </summary>
        readonly HwSetupVM hwSetupVM;
        #endregion

    }

}
