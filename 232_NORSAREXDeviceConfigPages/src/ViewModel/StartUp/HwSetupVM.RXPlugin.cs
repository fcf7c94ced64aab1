/*
 * Builds the blanking and reduced-resolution zone list for an Enhanced light curtain whose Rx
 * plug-in has blanking active, and holds the field state shared by the other parts of the class.
 * Zones are read from the configuration file for the active configuration, from eight slots keyed
 * 1 to 8, and an extra reduced-resolution zone from a Multi object 2 plug-in may be appended. The
 * list is cached in blankingZoneInfo_: the BlankingZoneInfo getter builds it lazily, a
 * configuration file change rebuilds it, and a DIP switch change clears it so the next read
 * rebuilds it. Each zone carries a maximum object width text in millimetres and inches derived
 * from the nominal resolution.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using NORSAREX.Base;
    using NORSAREX.ConfigViewInterface;
    using NORSAREX.Device.Configurations;
    using NORSAREX.Device.Interfaces;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Services;
    using NORSAREX.Enums;
    using NORSAREX.Plugin;
    using NORSAREX.Utilities;

    public partial class HwSetupVM : HWBase, IHwSetupVM
    {
        #region const

        /// <summary>
        /// Markers held in the plug-in code fields: while one side holds its marker, the getter of
        /// the other side returns its cached code instead of reading the device value again, and
        /// SetBottomPluginType writes the marker as zero.
        /// </summary>
        private const int UnKnowRxPlugin = 15;
        private const int UnKnowTxPlugin = 240;
        private const int CascadingPairMaxNumber = 5;
        /// <summary>
        /// Added to the stored top plug-in value when the Tx cascading plug-in is Manual.
        /// </summary>
        private const int TopPluginHighPositionValue = 128;
        /// <summary>
        /// Catalog-number markers for the laser field: "N" for no laser and "L" for laser.
        /// </summary>
        private const string noLaserCatalog = "N";
        private const string laserCatalog = "L";
        /// <summary>
        /// One view model per cascaded pair; the read-only reference means bindings to
        /// CascadingList keep the same instance.
        /// </summary>
        private readonly ObservableCollection<CascadingVM> cascadingList_ = new ObservableCollection<CascadingVM>();
        private const uint FirstLensDefaultNumber = 1;
        /// <summary>
        /// First lens of this stick; the cascaded pairs are numbered on from LastLensNo.
        /// </summary>
        private uint firstLensNo_ = FirstLensDefaultNumber;
        private OperationModesNumber changedOperationModesNumber_ = OperationModesNumber.One;
        /// <summary>
        /// Cached zones keyed by zone number; null means the next read of BlankingZoneInfo rebuilds
        /// them.
        /// </summary>
        private Dictionary<int, BlankingZoneInfo> blankingZoneInfo_;
        /// <summary>
        /// Cached by the ConfigurationFile getter after the first successful lookup.
        /// </summary>
        private ICIPFile configurationFile_;
        /// <summary>
        /// Last hardware type seen by the LightCurtainHwType getter, used to detect a type change
        /// when the catalog number changes.
        /// </summary>
        private HwType? lightCurtainHwType_;
        /// <summary>
        /// Tx and Rx plug-in codes, or one of the markers above, that SetBottomPluginType packs
        /// into the BottomPluginType entry.
        /// </summary>
        private int connectionPluginTx_;
        private int connectionPluginRx_;
        /// <summary>
        /// Highest lens number across this stick and all visible cascaded pairs, as computed by
        /// SetCascadingLensNumber.
        /// </summary>
        private uint totaLenses_;

        #endregion

        #region properties

        /// <summary>
        /// Gets blanking zone info
        /// </summary>
        public Dictionary<int, BlankingZoneInfo> BlankingZoneInfo
        {
            get
            {
                // The cached list is returned as is, so zones are not recalculated until the
                // setter, a configuration change or a DIP switch change replaces it.
                if (blankingZoneInfo_ != null)
                {
                    return this.blankingZoneInfo_;
                }

                // The empty dictionary is cached before any zones are read; Standard or unknown
                // hardware keeps it empty, and a reduced-resolution zone built during this read
                // sees a count of 0 and gets zone number 1.
                this.blankingZoneInfo_ = new Dictionary<int, BlankingZoneInfo>();

                if (this.LightCurtainHwType == null || this.LightCurtainHwType.Value == HwType.Standard)
                {
                    return this.blankingZoneInfo_;
                }

                // ConfigurationFile throws LcException when the device configuration or file
                // cannot be obtained, so a failed lookup surfaces as that exception from this
                // getter.
                ICIPFile configurationFile = this.ConfigurationFile;
                if (configurationFile != null)
                {
                    this.blankingZoneInfo_ = this.GetBlankingZones(this.ConfigurationFile);
                }

                return this.blankingZoneInfo_;
            }

            set
            {
                this.blankingZoneInfo_ = value;
            }
        }

        /// <summary>
        /// triggered when the configuration file changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="configObjectChangedEventArgs">ConfigObjectChangedEventArgs</param>
        protected void OnConfigurationFileChanged(object sender, ConfigObjectChangedEventArgs configObjectChangedEventArgs)
        {
            // Zones are rebuilt from the configuration object carried by the event; an event
            // without one leaves the cached zones unchanged.
            IConfigObject newConfigObject = configObjectChangedEventArgs.ConfigObject;

            if (newConfigObject == null)
            {
                return;
            }

            this.BlankingZoneInfo = this.GetBlankingZones(newConfigObject);

            // The trigger is set back to true afterwards regardless of its previous value, unlike
            // RefreshShowHideUIElements, which restores what it found.
            this.IsDirtyTriggerEnabled = false;
            this.OnPropertyChanged("BlankingZoneInfo");
            this.OnPropertyChanged("ResultingResolution");
            this.IsDirtyTriggerEnabled = true;
        }
        /// <summary>
        /// Get blanking zone from configurationFile
        /// </summary>
        /// <param name="configurationFile">configurationFile object</param>
        /// <returns>Blanking zone info</returns>
        protected override Dictionary<int, BlankingZoneInfo> GetBlankingZones(IConfigObject configurationFile)
        {
            Dictionary<int, BlankingZoneInfo> blankingZoneInfoList = new Dictionary<int, BlankingZoneInfo>();

            // Each guard returns an empty list: Standard or unknown hardware, no Rx plug-in, or an
            // Rx plug-in for which Plugins reports blanking inactive.
            if (this.LightCurtainHwType == null || this.LightCurtainHwType.Equals(HwType.Standard))
            {
                return blankingZoneInfoList;
            }

            if (this.ConnectionPluginRx == null)
            {
              return blankingZoneInfoList;
            }

            ConnectionPluginRxType rxPlugin = (ConnectionPluginRxType)this.ConnectionPluginRx;

            if (!Plugins.IsBlankingActive(rxPlugin, this.SystemInfoFile))
            {
                return blankingZoneInfoList;
            }

            // Configured slots come first under keys 1 to 8, then the Multi object 2 zone is
            // appended under the key one above the current count.
            blankingZoneInfoList = this.BlankingReducedResolutionZones(configurationFile, this.SystemInfoFile);

            BlankingZoneInfo reducedResolutionMultiObject2Zone = this.ReducedResolutionMultiObject2Zone(rxPlugin, this.SystemInfoFile);
            if (reducedResolutionMultiObject2Zone.BlankingType == BlankingEnum.ReduceResolution)
            {
                blankingZoneInfoList.Add(blankingZoneInfoList.Count + 1, reducedResolutionMultiObject2Zone);
            }

            return blankingZoneInfoList;
        }

        /// <summary>
        /// convert the blanking and the reduced Resolution zone to the class of BlankingZoneInfo
        /// </summary>
        /// <param name="configurationFile">configuration file object</param>
        /// <param name="systemInfoFile">system info file object</param>
        /// <returns>blanking zone info</returns>
        private Dictionary<int, BlankingZoneInfo> BlankingReducedResolutionZones(IConfigObject configurationFile, ICIPFile systemInfoFile)
        {
            // Slots 0 to 7 are read; a slot for which GenerateBlankingInfo returns null is
            // skipped, so keys can have gaps, e.g. only slots 0 and 2 configured gives keys 1 and
            // 3.
            Dictionary<int, BlankingZoneInfo> blankingReducedResolutionZone = new Dictionary<int, BlankingZoneInfo>();

            for (int i = 0; i < 8; i++)
            {
                BlankingZoneInfo? blankingzone = this.GenerateBlankingInfo(configurationFile, i, systemInfoFile);
                if (blankingzone == null)
                {
                    continue;
                }

                blankingReducedResolutionZone.Add(i + 1, (BlankingZoneInfo)blankingzone);
            }

            return blankingReducedResolutionZone;
        }

        /// <summary>
        /// Gets a Multi object 2 zone blanking from a plugin
        /// </summary>
        /// <param name="rxPlugin">RX plugin type</param>
        /// <param name="systemInfoFile">system info file object</param>
        /// <returns>blanking zone info</returns>
        private BlankingZoneInfo ReducedResolutionMultiObject2Zone(ConnectionPluginRxType rxPlugin, ICIPFile systemInfoFile)
        {
            BlankingZoneInfo blankingZone = new BlankingZoneInfo();

            if (!Plugins.IsBlankingActive(rxPlugin, systemInfoFile))
            {
                return blankingZone;
            }

            // The Multi object 2 zone is reported only while the device is online.
            if (!this.IsDeviceOnline)
            {
                return blankingZone;
            }

            int ignoredBeam;

            // determine whether is a Multi object 2 plug-in
            if (!Plugins.IsReducedResolutionActivate(rxPlugin, systemInfoFile, out ignoredBeam))
            {
                return blankingZone;
            }

            // The zone covers this stick from FirstLensNo to LastLensNo with zero tolerance, and
            // its number is one more than the count in the cached BlankingZoneInfo, not in the
            // list the caller is building.
            BlankingZoneInfo zoneInfo = new BlankingZoneInfo(
                this.BlankingZoneInfo.Count + 1,
                BlankingEnum.ReduceResolution,
                (int)this.FirstLensNo,
                (int)this.LastLensNo,
                0,
                ignoredBeam,
                this.GetMaxObjectWidth(ignoredBeam, BlankingEnum.ReduceResolution));
            return zoneInfo;
        }

        private string GetMaxObjectWidth(int ignoreBeams, BlankingEnum blankingType)
        {
            // Without a nominal resolution, and for any blanking type other than Blanking,
            // ReduceResolution or FixedBlanking, the width text is empty, so teach types show no
            // width.
            if (!this.Resolution.HasValue)
            {
                return string.Empty;
            }

            if (blankingType != BlankingEnum.Blanking &&
                blankingType != BlankingEnum.ReduceResolution &&
                blankingType != BlankingEnum.FixedBlanking)
            {
                return string.Empty;
            }

            // The maximum object size in millimetres comes from the nominal resolution and the
            // number of ignored beams, and is then formatted together with its inch equivalent.
            var maxObjectMillmeter = BlankingReducedResolutionUtilities.CalculationObjectMaxSize(this.Resolution.Value, ignoreBeams);
            return ConvertMillMeterToInchDisplayText(maxObjectMillmeter);
        }

        private BlankingZoneInfo? GenerateBlankingInfo(IConfigObject configurationFile, int i, ICIPFile systemInfoFile)
        {
            // Entry names are templates formatted with the zero-based active configuration index
            // and the zero-based slot index.
            string typeOfBlanking = configurationFile.GetValue(string.Format(CIPFullName.ConfigurationFileFullNames.TypeOfBlankingInZone, this.ActivedConfigurationIndex, i));

            BlankingEnum? typeOfBlankingEnum = EnumUtil<BlankingEnum>.GetEnumFromString(typeOfBlanking, BlankingEnum.None);

            // if disable
            if (typeOfBlankingEnum == null)
            {
                return null;
            }

            BlankingEnum typeOfBlankingValue = (BlankingEnum)typeOfBlankingEnum;

            // Teach zones are kept only if an Rx plug-in exists and supports teach blanking;
            // otherwise a default BlankingZoneInfo is returned, which is not null, so the caller
            // still stores it under that slot's key.
            if (  typeOfBlankingValue == BlankingEnum.TeachBlanking || typeOfBlankingValue == BlankingEnum.TeachFixedBlanking)
            {
                if (this.ConnectionPluginRx == null)
                {
                    return new BlankingZoneInfo();
                }

                ConnectionPluginRxType rxPlugin = (ConnectionPluginRxType)this.ConnectionPluginRx;

                if (!Plugins.IsTeachBlankingActive(rxPlugin, systemInfoFile))
                {
                    return new BlankingZoneInfo();
                }
            }

            // First and last beam, tolerance and blanking width of the slot, each converted to an
            // int by GetValueByFullNameAndIndex.
            int firstBeamBlankingZone = GetValueByFullNameAndIndex(configurationFile, CIPFullName.ConfigurationFileFullNames.FirstBeamBlankingZone, this.ActivedConfigurationIndex, i);
            int lastBeamBlankingZone = GetValueByFullNameAndIndex(configurationFile, CIPFullName.ConfigurationFileFullNames.LastBeamBlankingZone, this.ActivedConfigurationIndex, i);
            int blankedBeamToleranceZone = GetValueByFullNameAndIndex(configurationFile, CIPFullName.ConfigurationFileFullNames.BlankedBeamToleranceZone, this.ActivedConfigurationIndex, i);
            int blankingWidthZone = GetValueByFullNameAndIndex(configurationFile, CIPFullName.ConfigurationFileFullNames.BlankingWidthZone, this.ActivedConfigurationIndex, i);

            // The zone number stored in the info is the zero-based slot index, while the caller's
            // dictionary key is the slot index plus one; the blanking width doubles as the
            // ignored-beam count for the width text.
            BlankingZoneInfo value = new BlankingZoneInfo(i, typeOfBlankingValue, firstBeamBlankingZone, lastBeamBlankingZone, blankedBeamToleranceZone, blankingWidthZone, this.GetMaxObjectWidth(blankingWidthZone, typeOfBlankingValue));

            return value;
        }

        private static int GetValueByFullNameAndIndex(IConfigObject configurationFile, string fullName, params object[] index)
        {
          // The full name is a format template whose placeholders are filled by the index values
          // in order; the result of StringToNumber is not checked.
          string getValueString = configurationFile.GetValue(string.Format(fullName, index));
          int valueInt;

          ConvertUtil.StringToNumber(getValueString, out valueInt);
          return valueInt;
        }

        private static string ConvertMillMeterToInchDisplayText(decimal millmeter)
        {
            double inch = DeviceConfigPageHelper.MillmeterToInch((double)millmeter);
            // Rounds the inch value up to two decimals, e.g. 1.1811 becomes 1.19, so the displayed
            // inch figure is never below the exact one.
            inch = Math.Ceiling(inch * 100) / 100;

            // The resource template receives the millimetre value and the inch value as text with
            // exactly two decimals.
            return string.Format(
                Globalization.ConfigHWSetupRes.ResultingResolutionDisplayText,
                millmeter,
                inch.ToString("0.00"));
        }

        #endregion
    }
}
