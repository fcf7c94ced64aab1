/*
 * Presents one channel of the IRT4 expansion module as bindable properties. Each getter reads the
 * current setting from the IRT4Object in _irt4ch and turns its raw byte into a combo-box item, and
 * each setter writes the raw byte back and raises change notifications for the properties that
 * depend on it. Two constant tables tie the settings together: the sensor map lists the filter
 * bytes each sensor accepts, and the filter map turns a filter byte into an update-time index, a
 * frequency index and a noise-rejection value. SensorTypes, FilterUpdateTimes and NoiseRejections
 * are rebuilt from those tables on each read, so a new sensor narrows the update times and a new
 * filter narrows the sensors and noise rejections. The reset command restores the channel data,
 * then renotifies the dependent lists, selections and flags.
 */
using SELDALOR.IOFramework;
using SELDALOR.UI.Framework;
using SELDALOR.UIHelper;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SELDALOR.Expansion.IRT4.ViewModel
{
    /// <summary>
    /// Overrides GetValidationError from ExpansionIOViewModelBase and calls the notification
    /// helpers it inherits.
    /// </summary>
    public class IRT4ViewModel : ExpansionIOViewModelBase
    {
        /// <summary>
        /// Scale between the raw cable-resistance count and the displayed value: raw 12345 is shown
        /// as 123.45.
        /// </summary>
        private const ushort IncreaseConvertUnit = 100;
        /// <summary>
        /// Hundredth factor used in ConvertRawValueToUnit to turn the remainder digits into the
        /// fractional part.
        /// </summary>
        private const double DecreaseConvertUnit = 0.01;

        /// <summary>
        /// Keyed by filter byte, 0x10 to 0xF0 in steps of 0x10. Each value holds, in order, the
        /// position in _filterUpdateTimeData, the position in _filterFrequenceyFloatValueList and
        /// the Value of the matching _noiseRejectionData item.
        /// </summary>
        private IDictionary<byte, int[]> _filterToNoiseRejectionMap;
        /// <summary>
        /// Keyed by sensor byte, with each array listing the filter bytes that sensor accepts.
        /// SensorTypes reads it from filter to sensor, and FilterUpdateTimes reads it from sensor
        /// to filter.
        /// </summary>
        private IDictionary<byte, byte[]> _sensorToFilterUpdateMap;
        /// <summary>
        /// Fourteen frequencies indexed by the second column of _filterToNoiseRejectionMap. For
        /// example, filter 0x50 gives index 4, which is 12.
        /// </summary>
        private List<float> _filterFrequenceyFloatValueList = new List<float>() { 114, 60, 30, 14, 12, 9.4F, 8, 4.7F, 4, 3, 2.4F, 2, 1.5F, 1 };

        /// <summary>
        /// Holds the channel configuration. Bound getters read from it and setters write to it; the
        /// cached _selected fields only hold what a getter last returned.
        /// </summary>
        private IRT4Object _irt4ch;

        /// <summary>
        /// Overwritten on each read of RTDResistance and read nowhere else in this class.
        /// </summary>
        private decimal _rtdResistance;

        /// <summary>
        /// Initialize all attribute in IRT4 module
        /// </summary>
        /// <param name="mgr"></param>
        /// <param name="channelID"></param>
        public IRT4ViewModel(IModuleConfigPageMgr mgr, byte channelID)
        {
            _irt4ch = new IRT4Object(mgr, channelID);

            // The two lookup tables and the item lists must all exist before any binding reads a
            // property, because the getters index into them without null checks.
            _filterToNoiseRejectionMap = InitFilterToNoiseRejectionMap();
            _sensorToFilterUpdateMap = InitSensorToFilterUpdateMap();

            // Each initializer fills only its own item list, so their order among themselves does
            // not matter.
            InitializeSensorTypeData();
            InitializeFilterUpdateTimeData();
            InitializeNoiseRejectionData();
            InitializeUnitCaptionData();
            InitializeRTDWiringTypeData();
            InitializeDataFormats();
            InitializeOpenCircuitResponseData();

            this.SetEnableDirtyMonitor(true);
        }

        #region Properties data binding

        public bool ChannelEnable
        {
            get
            {
                return _irt4ch.ChannelEnable;
            }
            set
            {
                // Writes and notifies only on a real change. The four enable flags are renotified
                // because _irt4ch computes them and they may follow the channel state.
                if (_irt4ch.ChannelEnable != value)
                {
                    _irt4ch.ChannelEnable = value;
                    OnPropertyChanged("ChannelEnable");
                    NotifyPropertyChanged("IsRTDWiringEnabled");
                    NotifyPropertyChanged("IsRTDResistanceEnabled");
                    NotifyPropertyChanged("IsUnitEnabled");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Read-only text derived from the current filter byte. Nothing writes it directly;
        /// SelectedFilterUpdateTime and the reset path renotify it.
        /// </summary>
        public string FilterFrequencyValue
        {
            get
            {
                return GetFilterFrequencyValue();
            }
        }

        public decimal RTDResistance
        {
            get
            {
                // Converts on every read, so the shown value follows whatever _irt4ch holds,
                // including after a reset.
                _rtdResistance = ConvertRawValueToUnit(_irt4ch.RTD2WCableOhm);
                return _rtdResistance;
            }
            set
            {
                ushort newRtdValue = 0;

                // Scales to raw hundredths, rounds to a whole number with F0, then parses as
                // ushort: 12.34 becomes 1234. A negative value, or anything above 655.35 such as
                // 700 (70000), fails to parse and is dropped without notification. An unchanged
                // raw value also skips the notifications.
                if (ushort.TryParse(ConvertUnitValueToRaw(value).ToString("F0"), out newRtdValue) && _irt4ch.RTD2WCableOhm != newRtdValue)
                {
                    _irt4ch.RTD2WCableOhm = newRtdValue;
                    OnPropertyChanged("RTDResistance");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Step, maximum and decimal count describe the raw ushort scaled by 100. One step is one
        /// raw count, and 655.35 is 65535 divided by 100, so any value from 0 to the maximum in
        /// these steps fits the setter's parse.
        /// </summary>
        public decimal RTDResistanceStepValue
        {
            get
            {
                return 0.01M;
            }
        }

        public decimal RTDResistanceMaxValue
        {
            get
            {
                return 655.35M;
            }
        }

        public int RTDResistanceDecimal
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// These flags are computed by _irt4ch and only forwarded here. The setters that change
        /// their inputs raise notifications for them.
        /// </summary>
        public bool IsRTDWiringEnabled
        {
            get
            {
                return _irt4ch.IsRTDWiringEnabled;
            }
        }

        public bool IsRTDResistanceEnabled
        {
            get
            {
                return _irt4ch.IsRTDResistanceEnabled;
            }
        }

        public bool IsUnitEnabled
        {
            get
            {
                return _irt4ch.IsUnitEnabled;
            }
        }

        public bool IsResetButtonEnabled
        {
            get
            {
                return _irt4ch.IsResetButtonEnabled;
            }
        }

        #endregion

        #region mapping functions

        /// <summary>
        /// Initialize rejection map
        /// </summary>
        /// <returns></returns>
        private IDictionary<byte, int[]> InitFilterToNoiseRejectionMap()
        {
            // Example: 0x90 gives update time index 8 (120), frequency index 8 (4) and noise
            // rejection 2. 0xA0 shares both indexes but has noise rejection 0, so 120 is the only
            // update time backed by two filter bytes and the only one with a choice of noise
            // rejection.
            IDictionary<byte, int[]> noiseRejectionMap = new Dictionary<byte, int[]>();
            noiseRejectionMap.Add(0x10, new[] { 0, 0, 1 });
            noiseRejectionMap.Add(0x20, new[] { 1, 1, 1 });
            noiseRejectionMap.Add(0x30, new[] { 2, 2, 1 });
            noiseRejectionMap.Add(0x40, new[] { 3, 3, 1 });
            noiseRejectionMap.Add(0x50, new[] { 4, 4, 1 });
            noiseRejectionMap.Add(0x60, new[] { 5, 5, 1 });
            noiseRejectionMap.Add(0x70, new[] { 6, 6, 1 });
            noiseRejectionMap.Add(0x80, new[] { 7, 7, 3 });
            noiseRejectionMap.Add(0x90, new[] { 8, 8, 2 });
            noiseRejectionMap.Add(0xA0, new[] { 8, 8, 0 });
            noiseRejectionMap.Add(0xB0, new[] { 9, 9, 0 });
            noiseRejectionMap.Add(0xC0, new[] { 10, 10, 0 });
            noiseRejectionMap.Add(0xD0, new[] { 11, 11, 0 });
            noiseRejectionMap.Add(0xE0, new[] { 12, 12, 0 });
            noiseRejectionMap.Add(0xF0, new[] { 13, 13, 0 });

            return noiseRejectionMap;
        }

        /// <summary>
        /// Init sensor map to filter update time
        /// </summary>
        /// <returns></returns>
        private IDictionary<byte, byte[]> InitSensorToFilterUpdateMap()
        {
            // Its twenty keys match the Values of _sensorTypeData one to one. Filter 0x10 is
            // accepted only by the nine entries 0x00 to 0x50, and 0x20 is missing for 0x80, 0xB8
            // and 0xC0. Every sensor accepts 0x30 and above.
            IDictionary<byte, byte[]> sensorMap = new Dictionary<byte, byte[]>();
            sensorMap.Add(0x00, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 100 PT (0.385)
            sensorMap.Add(0x08, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 200 PT (0.385)
            sensorMap.Add(0x10, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 100 PT (0.3916)
            sensorMap.Add(0x18, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 200 PT (0.3916)
            sensorMap.Add(0x20, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 100 NI (0.618)
            sensorMap.Add(0x28, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 200 NI (0.618)
            sensorMap.Add(0x30, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 120 NI (0.672)
            sensorMap.Add(0x38, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 10 CU (0.427)
            sensorMap.Add(0x50, new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 }); // 0-500 Ohm
            sensorMap.Add(0x70, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // 0 - 100mv
            sensorMap.Add(0x80, new byte[] { 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });            // Thermocouple B
            sensorMap.Add(0x88, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple C
            sensorMap.Add(0x90, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple E
            sensorMap.Add(0x98, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple J
            sensorMap.Add(0xA0, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple K
            sensorMap.Add(0xA8, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple L
            sensorMap.Add(0xB0, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple N
            sensorMap.Add(0xB8, new byte[] { 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });            // Thermocouple R
            sensorMap.Add(0xC0, new byte[] { 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });            // Thermocouple S
            sensorMap.Add(0xC8, new byte[] { 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 });     // Thermocouple T
            
            return sensorMap;
        }

        /// <summary>
        /// Get frequency value
        /// </summary>
        /// <returns></returns>
        private string GetFilterFrequencyValue()
        {
            // The second column of the filter entry picks the frequency: filter 0x80 gives
            // [7,7,3], so index 7 and the text 4.7. FilterValue must be one of the fifteen map
            // keys, or the indexer throws KeyNotFoundException.
            int frequenceIndex = _filterToNoiseRejectionMap[_irt4ch.FilterValue][1];

            // float.ToString uses the current culture, so the decimal separator in the text
            // follows the user's settings.
            return _filterFrequenceyFloatValueList[frequenceIndex].ToString();
        }

        /// <summary>
        /// Update UI related fields while resetting Channel
        /// </summary>
        private void UpdateUIOnReset()
        {
            // ResetData changed the values under every bound property, so the filtered lists, the
            // selections, the enable flags, the resistance and the frequency text are all
            // renotified.
            NotifyPropertyChanged("SensorTypes");
            NotifyPropertyChanged("FilterUpdateTimes");
            NotifyPropertyChanged("NoiseRejections");
            NotifyPropertyChanged("SelectedSensorType");
            NotifyPropertyChanged("SelectedUnitValue");
            NotifyPropertyChanged("SelectedRTDWiringTypeValue");
            NotifyPropertyChanged("SelectedDataFormatValue");
            NotifyPropertyChanged("SelectedOpenCircuitResValue");
            NotifyPropertyChanged("SelectedFilterUpdateTime");
            NotifyPropertyChanged("SelectedNoiseRejection");
            NotifyPropertyChanged("IsRTDWiringEnabled");
            NotifyPropertyChanged("RTDResistance");
            NotifyPropertyChanged("IsRTDResistanceEnabled");
            NotifyPropertyChanged("IsUnitEnabled");
            NotifyPropertyChanged("IsResetButtonEnabled");
            NotifyPropertyChanged("FilterFrequencyValue");
            // Raised once, after all the property notifications for the reset.
            NotifyConfigurationChanged();
        }

        /// <summary>
        /// Convert raw value to unit
        /// </summary>
        /// <param name="inputValue"></param>
        /// <returns>return value with 2 decimal</returns>
        private decimal ConvertRawValueToUnit(int inputValue)
        {
            // Splits raw into whole and hundredths parts: 12345 gives intPart 123 and floatPart
            // 45. The sum 123 + 45 * 0.01 is computed in double and then cast to decimal.
            int intPart = inputValue / IncreaseConvertUnit;
            int floatPart = (inputValue - (intPart * IncreaseConvertUnit));

            return (decimal)(intPart + (floatPart * DecreaseConvertUnit));
        }

        /// <summary>
        /// Convert unit value to raw
        /// </summary>
        /// <param name="inputValue"></param>
        /// <returns>return raw value</returns>
        private decimal ConvertUnitValueToRaw(decimal inputValue)
        {
            // Inverse scaling without rounding, so 1.234 becomes 123.4. The RTDResistance setter
            // rounds the result with F0 before parsing.
            return inputValue * IncreaseConvertUnit;
        }

        #endregion mapping functions

        #region Button Actions

        /// <summary>
        /// Reset channel configuration
        /// </summary>
        private RelayCommand _resetButtonAction;
        public RelayCommand ResetButtonAction
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance. The command parameter is ignored.
                if (_resetButtonAction == null)
                {
                    _resetButtonAction = new RelayCommand(param => this.ResetIRT4Config());
                }

                return _resetButtonAction;
            }
        }

        /// <summary>
        /// Reset channel configuration
        /// </summary>
        public void ResetIRT4Config()
        {
            // The channel data is reset first, so the notifications raised next read the restored
            // values.
            _irt4ch.ResetData();
            UpdateUIOnReset();
        }

        #endregion Button Actions

        #region ComboBox Data

        /// <summary>
        /// Initial sensor type data
        /// </summary>
        private void InitializeSensorTypeData()
        {
            // Each item pairs a resource caption with the sensor byte written to SensorValue.
            // These Values must match the keys of _sensorToFilterUpdateMap, because SensorTypes
            // and SelectedSensorType look items up by them.
            _sensorTypeData = new List<CustomComboBoxViewModel>();
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor100Platinum385, 0x0));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor200Platinum385, 0x8));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor100Platinum3916, 0x10));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor200Platinum3916, 0x18));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor100Nickel618, 0x20));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor200Nickel618, 0x28));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor120Nickel672, 0x30));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor10Copper427, 0x38));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor0To500Ohm, 0x50));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.Sensor0to100mV, 0x70));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleB, 0x80));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleC, 0x88));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleE, 0x90));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleJ, 0x98));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleK, 0xA0));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleL, 0xA8));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleN, 0xB0));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleR, 0xB8));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleS, 0xC0));
            _sensorTypeData.Add(new CustomComboBoxViewModel(IRT4Resources.SensorThermocoupleT, 0xC8));
        }

        /// <summary>
        /// Initialize filter update time data
        /// </summary>
        private void InitializeFilterUpdateTimeData()
        {
            // Values are update-time numbers, not bytes. The position in this list, 0 to 13, is
            // what the first column of _filterToNoiseRejectionMap refers to, so reordering or
            // inserting items changes that mapping.
            _filterUpdateTimeData = new List<CustomComboBoxViewModel>();
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("4", 4f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("8", 8f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("16", 16f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("32", 32f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("40", 40f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("48", 48f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("60", 60f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("101", 101f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("120", 120f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("160", 160f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("200", 200f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("240", 240f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("320", 320f));
            _filterUpdateTimeData.Add(new CustomComboBoxViewModel("480", 480f));
        }

        /// <summary>
        /// Initialize noise rejection data
        /// </summary>
        private void InitializeNoiseRejectionData()
        {
            // Values 0 to 3 are given by position. They match the third column of
            // _filterToNoiseRejectionMap, which is how NoiseRejections and SelectedNoiseRejection
            // find items.
            _noiseRejectionData = new List<CustomComboBoxViewModel>();

            int index = 0;

            _noiseRejectionData.Add(new CustomComboBoxViewModel(IRT4Resources.Reject5060HzYesRangeValue, index));
            index++;
            _noiseRejectionData.Add(new CustomComboBoxViewModel(IRT4Resources.Reject5060HzNoRangeValue, index));
            index++;
            _noiseRejectionData.Add(new CustomComboBoxViewModel(IRT4Resources.Reject5060Hz50OnlyRangeValue, index));
            index++;
            _noiseRejectionData.Add(new CustomComboBoxViewModel(IRT4Resources.Reject5060Hz60OnlyRangeValue, index));
        }

        /// <summary>
        /// Initialize unit data
        /// </summary>
        private void InitializeUnitCaptionData()
        {
            // Unit bytes 0x0 and 0x10 are compared with UnitValue in SelectedUnitValue.
            _unitCaptions = new ObservableCollection<CustomComboBoxViewModel>();
            _unitCaptions.Add(new CustomComboBoxViewModel(IRT4Resources.UnitCRangeValue, 0x0));
            _unitCaptions.Add(new CustomComboBoxViewModel(IRT4Resources.UnitFRangeValue, 0x10));
        }

        /// <summary>
        /// Initialize data for DataFormates
        /// </summary>
        private void InitializeDataFormats()
        {
            // Listed in display order, not numeric order. Selection matches by Value, so a stored
            // byte 0x02 has no item.
            _dataFormats = new ObservableCollection<CustomComboBoxViewModel>();
            _dataFormats.Add(new CustomComboBoxViewModel(IRT4Resources.DataFormatRawProportionalRangeValue, 0x0));
            _dataFormats.Add(new CustomComboBoxViewModel(IRT4Resources.DataFormatEngineeringUnits1RangeValue, 0x01));
            _dataFormats.Add(new CustomComboBoxViewModel(IRT4Resources.DataFormatEngineeringUnits10RangeValue, 0x04));
            _dataFormats.Add(new CustomComboBoxViewModel(IRT4Resources.DataFormatPercentRangeRangeValue, 0x03));
        }

        /// <summary>
        /// Initialize datas for RTDWiringTypes.
        /// </summary>
        private void InitializeRTDWiringTypeData()
        {
            // Wiring bytes 0 to 2. SelectedRTDWiringTypeValue renotifies IsRTDResistanceEnabled
            // after any change.
            _rtdWiringTypes = new ObservableCollection<CustomComboBoxViewModel>();
            _rtdWiringTypes.Add(new CustomComboBoxViewModel(IRT4Resources.RTDWiringType2WireRangeValue, 0x0));
            _rtdWiringTypes.Add(new CustomComboBoxViewModel(IRT4Resources.RTDWiringType3WireRangeValue, 0x1));
            _rtdWiringTypes.Add(new CustomComboBoxViewModel(IRT4Resources.RTDWiringType4WireRangeValue, 0x2));
        }

        /// <summary>
        /// Initialize data for OpenCircuitResponses
        /// </summary>
        private void InitializeOpenCircuitResponseData()
        {
            // Bytes 0 to 3 in display order, matched by Value in SelectedOpenCircuitResValue.
            _openCircuitResponses = new ObservableCollection<CustomComboBoxViewModel>();
            _openCircuitResponses.Add(new CustomComboBoxViewModel(IRT4Resources.OpenCriuitResponseUpscaleRangeValue, 0x0));
            _openCircuitResponses.Add(new CustomComboBoxViewModel(IRT4Resources.OpenCriuitResponseDownscaleRangeValue, 0x1));
            _openCircuitResponses.Add(new CustomComboBoxViewModel(IRT4Resources.OpenCriuitResponseHoldLastStateRangeValue, 0x2));
            _openCircuitResponses.Add(new CustomComboBoxViewModel(IRT4Resources.OpenCriuitResponseZeroRangeValue, 0x3));
        }

        #endregion ComboBox Data

        #region Properties

        /// <summary>
        /// Full item lists that do not change after construction; the filtered collections below
        /// are built from their items.
        /// </summary>
        private List<CustomComboBoxViewModel> _sensorTypeData;
        private List<CustomComboBoxViewModel> _filterUpdateTimeData;
        private List<CustomComboBoxViewModel> _noiseRejectionData;

        /// <summary>
        /// _sensorTypes, _filterUpdateTimes and _noiseRejections are replaced on every read of
        /// their property. The other four are created once in the constructor and returned as they
        /// are.
        /// </summary>
        private ObservableCollection<CustomComboBoxViewModel> _sensorTypes;
        private ObservableCollection<CustomComboBoxViewModel> _filterUpdateTimes;
        private ObservableCollection<CustomComboBoxViewModel> _noiseRejections;
        private ObservableCollection<CustomComboBoxViewModel> _unitCaptions;
        private ObservableCollection<CustomComboBoxViewModel> _rtdWiringTypes;
        private ObservableCollection<CustomComboBoxViewModel> _dataFormats;
        private ObservableCollection<CustomComboBoxViewModel> _openCircuitResponses;

        /// <summary>
        /// Each holds what its getter last returned. The setters compare the incoming item with
        /// this cache to skip redundant writes.
        /// </summary>
        private CustomComboBoxViewModel _selectedSensorType;
        private CustomComboBoxViewModel _selectedFilterUpdateTime;
        private CustomComboBoxViewModel _selectedNoiseRejection;
        private CustomComboBoxViewModel _selectedUnitValue;
        private CustomComboBoxViewModel _selectedRTDWiringTypeValue;
        private CustomComboBoxViewModel _selectedDataFormatValue;
        private CustomComboBoxViewModel _selectedOpenCircuitResValue;



        #region Source for binding

        /// <summary>
        /// Get all sensortype value
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> SensorTypes
        {
            get
            {
                // A new collection is built on every read, so a notification for SensorTypes is
                // enough to refresh the list.
                _sensorTypes = new ObservableCollection<CustomComboBoxViewModel>();

                byte filterValue = _irt4ch.FilterValue;

                // Keeps sensors whose allowed filters include the current one. With filter 0x20,
                // every sensor except 0x80, 0xB8 and 0xC0 remains; with 0x10, only the first nine
                // remain.
                byte[] sensorValues = _sensorToFilterUpdateMap.Where(m => m.Value.Contains(filterValue)).Select(s => s.Key).ToArray();

                for (int i = 0; i < sensorValues.Length; i++)
                {
                    byte sensorValue = sensorValues[i];

                    // The items added are the _sensorTypeData instances themselves, so
                    // SelectedSensorType, which looks up the same list, returns an object found in
                    // this collection.
                    if (!_sensorTypes.Contains(_sensorTypeData.Where(s => Convert.ToByte(s.Value) == sensorValue).FirstOrDefault()))
                    {
                        _sensorTypes.Add(_sensorTypeData.Where(s => Convert.ToByte(s.Value) == sensorValue).FirstOrDefault());
                    }
                }

                return _sensorTypes;
            }
        }

        /// <summary>
        /// Get all filter update times 
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> FilterUpdateTimes
        {
            get
            {
                _filterUpdateTimes = new ObservableCollection<CustomComboBoxViewModel>();

                byte sensorValue = _irt4ch.SensorValue;
                // Gathers the filter bytes the current sensor accepts. A sensor byte with no map
                // entry gives an empty array and so an empty list.
                byte[] filterValues = _sensorToFilterUpdateMap.Where(m => m.Key == sensorValue).SelectMany(s => s.Value).ToArray();

                // Turns those bytes into update-time positions. 0x90 and 0xA0 both give 8, which
                // the Contains check below keeps from appearing twice. For sensor 0x80, filters
                // 0x30 to 0xF0 give positions 2 to 13: twelve items from 16 to 480.
                int[] filterUpdateIndexes = _filterToNoiseRejectionMap.Where(s => filterValues.Contains(s.Key)).Select(m => m.Value[0]).ToArray();

                foreach (int i in filterUpdateIndexes)
                {
                    if (!_filterUpdateTimes.Contains(_filterUpdateTimeData.ElementAt(i)))
                    {
                        _filterUpdateTimes.Add(_filterUpdateTimeData.ElementAt(i));
                    }
                }

                return _filterUpdateTimes;
            }
        }

        /// <summary>
        /// Get all noise rejections
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> NoiseRejections
        {
            get
            {
                _noiseRejections = new ObservableCollection<CustomComboBoxViewModel>();

                // Takes the update-time position of the current filter and collects, sorted, the
                // noise-rejection values of every filter byte that shares it. Position 8 is shared
                // by 0x90 and 0xA0, which give values 2 and 0, so the list is items 0 then 2.
                // Every other position yields a single item.
                int selectedFilterIndex = _filterToNoiseRejectionMap[_irt4ch.FilterValue][0];

                int[] noiseRejectionValues = _filterToNoiseRejectionMap.Where(m => m.Value[0] == selectedFilterIndex).Select(s => s.Value[2]).OrderBy(s => s).ToArray();

                for (int i = 0; i < noiseRejectionValues.Length; i++)
                {
                    int noiseRejectionIndexValue = noiseRejectionValues[i];

                    _noiseRejections.Add(_noiseRejectionData.Where(s => Convert.ToInt32(s.Value) == noiseRejectionIndexValue).FirstOrDefault());
                }

                return _noiseRejections;
            }
        }

        /// <summary>
        /// Get all units (C and F)
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> UnitCaptions
        {
            get
            {
                return _unitCaptions;
            }
        }

        /// <summary>
        /// Get all RTD wiring types
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> RTDWiringTypes
        {
            get
            {
                return _rtdWiringTypes;
            }
        }

        /// <summary>
        /// Get all data formats
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> DataFormats
        {
            get
            {
                return _dataFormats;
            }
        }

        /// <summary>
        /// Get all open circuit responses
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> OpenCircuitResponses
        {
            get
            {
                return _openCircuitResponses;
            }
        }

        #endregion Source for binding



        #region Selected Data for binding

        /// <summary>
        /// Get/set selected sensortype value
        /// </summary>
        public CustomComboBoxViewModel SelectedSensorType
        {
            get
            {
                byte sensorValue = _irt4ch.SensorValue;
                // Resolved from the stored sensor byte on each read; null if SensorValue matches
                // no item.
                _selectedSensorType = _sensorTypeData.Where(s => Convert.ToByte(s.Value) == sensorValue).FirstOrDefault();

                return _selectedSensorType;
            }
            set
            {
                if (this._selectedSensorType != value)
                {
                    this._selectedSensorType = value;

                    // SensorTypes offers only sensors whose list contains the current filter, so a
                    // choice taken from it keeps FilterValue valid for the new sensor. FilterValue
                    // itself is left unchanged here.
                    _irt4ch.SensorValue = Convert.ToByte(_selectedSensorType.Value);

                    // If the new sensor disables the resistance field, the stored resistance is
                    // cleared through the RTDResistance setter. That setter notifies on its own
                    // only when the raw value actually changes.
                    if (!IsRTDResistanceEnabled)
                    {
                        this.RTDResistance = 0.0M;
                    }

                    OnPropertyChanged("SelectedSensorType");
                    // The allowed update times depend on the sensor, so that list is renotified
                    // along with the dependent flags.
                    NotifyPropertyChanged("FilterUpdateTimes");
                    NotifyPropertyChanged("IsRTDWiringEnabled");
                    NotifyPropertyChanged("IsRTDResistanceEnabled");
                    NotifyPropertyChanged("RTDResistance");
                    NotifyPropertyChanged("IsUnitEnabled");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Get/set selected filter update time value
        /// </summary>
        public CustomComboBoxViewModel SelectedFilterUpdateTime
        {
            get
            {
                // The first column of the current filter's entry is the item's position in
                // _filterUpdateTimeData. Both 0x90 and 0xA0 resolve to the 120 item.
                int selectedUpdateTimeIndex = _filterToNoiseRejectionMap[_irt4ch.FilterValue][0];

                _selectedFilterUpdateTime = _filterUpdateTimeData.ElementAt(selectedUpdateTimeIndex);

                return _selectedFilterUpdateTime;
            }
            set
            {
                if (this._selectedFilterUpdateTime != value)
                {
                    this._selectedFilterUpdateTime = value;

                    // Finds the chosen item by caption and value rather than by reference, giving
                    // its position 0 to 13. FindIndex returns -1 when nothing matches.
                    int selectedFilterIndex = _filterUpdateTimeData.FindIndex(f => f.DisplayName == _selectedFilterUpdateTime.DisplayName && object.Equals(f.Value, _selectedFilterUpdateTime.Value));
                    // Takes the first filter byte with that update-time position in the map's
                    // enumeration; for position 8 that is one of 0x90 and 0xA0. If no entry
                    // matches, FirstOrDefault yields 0, which is not a map key, so later lookups
                    // by FilterValue throw KeyNotFoundException.
                    byte _selectedFilterValue = _filterToNoiseRejectionMap.Where(s => s.Value[0] == selectedFilterIndex).Select(m => m.Key).FirstOrDefault();


                    _irt4ch.FilterValue = _selectedFilterValue;

                    OnPropertyChanged("SelectedFilterUpdateTime");
                    // A new filter changes which sensors, noise rejections and frequency apply, so
                    // each of them is renotified.
                    NotifyPropertyChanged("SensorTypes");
                    NotifyPropertyChanged("NoiseRejections");
                    NotifyPropertyChanged("SelectedNoiseRejection");
                    NotifyPropertyChanged("FilterFrequencyValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Get/set selected noise rejection value
        /// </summary>
        public CustomComboBoxViewModel SelectedNoiseRejection
        {
            get
            {
                // The third column of the current filter's entry is the Value of the selected
                // noise-rejection item.
                int noiseRejectionValue = _filterToNoiseRejectionMap[_irt4ch.FilterValue][2];

                _selectedNoiseRejection = _noiseRejectionData.Where(s => Convert.ToInt32(s.Value) == noiseRejectionValue).FirstOrDefault();

                return _selectedNoiseRejection;
            }
            set
            {
                if (this._selectedNoiseRejection != value)
                {
                    this._selectedNoiseRejection = value;

                    int selectedNoiseRejectionValue = (int)_selectedNoiseRejection.Value;
                    // The filter byte is chosen by noise-rejection value alone, taking the first
                    // match across the whole map. For example, value 2 can only give 0x90 and
                    // value 3 only 0x80.
                    byte _selectedFilterValue = _filterToNoiseRejectionMap.Where(s => s.Value[2] == selectedNoiseRejectionValue).Select(m => m.Key).FirstOrDefault();

                    _irt4ch.FilterValue = _selectedFilterValue;

                    OnPropertyChanged("SelectedNoiseRejection");
                    // The new filter byte can carry a different update-time position, so the
                    // update-time list and its selection are renotified.
                    NotifyPropertyChanged("FilterUpdateTimes");
                    NotifyPropertyChanged("SelectedFilterUpdateTime");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Get/set selected unit value
        /// </summary>
        public CustomComboBoxViewModel SelectedUnitValue
        {
            get
            {
                byte unitValue = _irt4ch.UnitValue;
                // DefaultIfEmpty().First() returns null when no item matches, the same result as
                // FirstOrDefault.
                _selectedUnitValue = _unitCaptions.Where(s => Convert.ToByte(s.Value) == unitValue).DefaultIfEmpty().First();


                return _selectedUnitValue;
            }
            set
            {
                if (this._selectedUnitValue != value)
                {
                    this._selectedUnitValue = value;

                    // Only the raw byte is stored; besides its own notification, only the reset
                    // flag is renotified.
                    _irt4ch.UnitValue = Convert.ToByte(_selectedUnitValue.Value);

                    OnPropertyChanged("SelectedUnitValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Get/set selected RTD wiring type value
        /// </summary>
        public CustomComboBoxViewModel SelectedRTDWiringTypeValue
        {
            get
            {
                byte rtdWiringTypeValue = _irt4ch.RTDWiringTypeValue;
                _selectedRTDWiringTypeValue = _rtdWiringTypes.Where(s => Convert.ToByte(s.Value) == rtdWiringTypeValue).FirstOrDefault();

                return _selectedRTDWiringTypeValue;
            }
            set
            {
                if (this._selectedRTDWiringTypeValue != value)
                {
                    this._selectedRTDWiringTypeValue = value;

                    // Stored before IsRTDResistanceEnabled is read below, so the check sees the
                    // new wiring type.
                    _irt4ch.RTDWiringTypeValue = Convert.ToByte(_selectedRTDWiringTypeValue.Value);

                    // If the new wiring disables the resistance field, the resistance is zeroed
                    // through its setter before the notifications go out.
                    if (!IsRTDResistanceEnabled)
                    {
                        this.RTDResistance = 0.0M;
                    }

                    OnPropertyChanged("SelectedRTDWiringTypeValue");
                    NotifyPropertyChanged("IsRTDResistanceEnabled");
                    NotifyPropertyChanged("RTDResistance");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Get/set selected data format value
        /// </summary>
        public CustomComboBoxViewModel SelectedDataFormatValue
        {
            get
            {
                byte dataFormatValue = _irt4ch.DataFormatValue;
                // Matched by Value, so a stored byte without an item, such as 0x02, yields null.
                _selectedDataFormatValue = _dataFormats.Where(s => Convert.ToByte(s.Value) == dataFormatValue).FirstOrDefault();

                return _selectedDataFormatValue;
            }
            set
            {
                if (this._selectedDataFormatValue != value)
                {
                    this._selectedDataFormatValue = value;

                    _irt4ch.DataFormatValue = Convert.ToByte(_selectedDataFormatValue.Value);

                    OnPropertyChanged("SelectedDataFormatValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        /// <summary>
        /// Get/set selected Open circuit response value
        /// </summary>
        public CustomComboBoxViewModel SelectedOpenCircuitResValue
        {
            get
            {
                byte openCiscuitResponseValue = _irt4ch.OpenCircuitResponseValue;
                // Matched by Value; a stored byte outside 0 to 3 yields null.
                _selectedOpenCircuitResValue = _openCircuitResponses.Where(s => Convert.ToByte(s.Value) == openCiscuitResponseValue).FirstOrDefault();

                return _selectedOpenCircuitResValue;
            }
            set
            {
                if (this._selectedOpenCircuitResValue != value)
                {
                    this._selectedOpenCircuitResValue = value;

                    _irt4ch.OpenCircuitResponseValue = Convert.ToByte(_selectedOpenCircuitResValue.Value);

                    OnPropertyChanged("SelectedOpenCircuitResValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        #endregion Selected Data for binding

        #endregion properties

        /// <summary>
        /// Returns null for every property name, so this view model reports no validation errors of
        /// its own.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            return null;
        }
    }
}
