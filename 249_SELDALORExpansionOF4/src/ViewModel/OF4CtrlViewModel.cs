using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using SELDALOR.IOFramework;
using SELDALOR.Logger;
using SELDALOR.UIHelper;
using SELDALOR.UI.Framework;


namespace SELDALOR.Expansion.OF4.ViewModel
{
    /// <summary>
    /// OF4CtrlViewModel class.
    /// This class is the context for OF4CtrlControl.
    /// </summary>
    public class OF4CtrlViewModel : ExpansionIOViewModelBase
    {
        #region Member variable and Constructor

        /// <summary>
        /// OF4 Model object instance.
        /// </summary>
        private OF4Model _of4Obj;

        /// <summary>
        ///  RetainSelected Unit selection item.
        /// </summary>
        private CustomComboBoxViewModel _minMaxUnitRetainSelectedString;

        /// <summary>
        /// Unit Unit selection item.
        /// </summary>
        private CustomComboBoxViewModel minMaxUnitSelectedString;

        /// <summary>
        /// Output range selection item.
        /// </summary>
        private CustomComboBoxViewModel outputRangeSelectedString;

        /// <summary>
        /// Unit test execution for this class.
        /// Added to allow unit testing on message box behavior preventing GUI blocking.
        /// </summary>
        private bool isUnitTestExecution;

        /// <summary>
        /// Calculated HClamp result.
        /// </summary>
        private double _calcHCResult;

        /// <summary>
        /// Calculated LCResult.
        /// </summary>
        private double _calcLCResult;


        /// <summary>
        /// True if user wants to use stored HC Value.
        /// </summary>
        private bool _useHCStoredValue = false;


        /// <summary>
        /// True if user wants to use stored LC Val;
        /// </summary>
        private bool _useLCStoredValue = false;

        /// <summary>
        /// Flag for the case of to suspend clamp value changed processing.
        /// This is for the case of a value that shall be displayed
        /// without triggering the model setting.
        /// </summary>
        private bool _suspendValueChanged = false;
        #region Data value constant definitions

        /// <summary>
        /// Out Unit Raw Value definition.
        /// </summary>
        private const byte _outputUnitRawProportionalData = 0x00;

        /// <summary>
        /// Out Unit Engineering value definition.
        /// </summary>
        private const byte _outputUnitEngineeringUnits = 0x01;

        /// <summary>
        /// Output Percent Range value definition.
        /// </summary>
        private const byte _outputPercentRangeRange = 0x03;

        /// <summary>
        /// Min Max Output can selection 0-20 mA.
        /// </summary>
        private const byte _minMaxOutput0To20MA = 0x01;

        /// <summary>
        /// Min Max Output can selection 4-20 mA.
        /// </summary>
        private const byte _minMaxOutput4To20MA = 0x02;

        /// <summary>
        /// Min Max output can selection -10V~10V.
        /// </summary>
        private const byte _minMaxOutput10To10V = 0x03;

        /// <summary>
        /// Min Max output can selection 0~10 V.
        /// </summary>
        private const byte _minMaxOutput0To10V = 0x04;

        #endregion
        #region data convert constant definition

        /// <summary>
        /// For engineer increase convert unit.
        /// </summary>
        private const ushort _engineerIncreaseConvertUnit = 1000;

        /// <summary>
        /// For engineer decrease convert unit.
        /// </summary>
        private const double _engineerDecreaseConvertUnit = 0.001;

        /// <summary>
        /// For percent Increase convert unit.
        /// </summary>
        private const ushort _percentIncreaseConvertUnit = 100;

        /// <summary>
        /// For percnet decrease convert unit.
        /// </summary>
        private const double _percentDecreaseConvertUnit = 0.01;

        /// <summary>
        /// Unix Control for engineering data format decimal pos.
        /// </summary>
        private const int _engineerDecimalPos = 3;

        /// <summary>
        /// Unix Control for engineering data format increment.
        /// </summary>
        private const double _engineerIncrement = 0.001;

        /// <summary>
        /// Unix Control for percent Decimal pos value.
        /// </summary>
        private const int _percentDecimalPos = 2;

        /// <summary>
        /// Unix Control for percent increment value.
        /// </summary>
        private const double _percentIncrement = 0.01;

        /// <summary>
        /// Unix Control for raw data Decimal pos value.
        /// </summary>
        private const int _rawDecimalPos = 0;

        /// <summary>
        /// Unix Control for raw data increment value.
        /// </summary>
        private const int _rawIncrement = 1;
        #endregion

        /// <summary>
        /// First selected data format index value.
        /// </summary>
        private int _rawDataFormatIndex = 0;

        /// <summary>
        /// Second selected data format index value.
        /// </summary>
        private int _engineerDataFormatIndex = 1;

        /// <summary>
        /// Third selected data format index value.
        /// </summary>
        private int _percentDataFormatIndex = 2;

        /// <summary>
        /// Current selected output index.
        /// </summary>
        private int _curOutputSelectedIndex;

        /// <summary>
        /// Org selected output index.
        /// </summary>
        private int _orgOutputSelectedIndex;

        /// <summary>
        /// Current selected min max index.
        /// </summary>
        private int _curMinMaxselectedIndex;

        /// <summary>
        /// Original selected min max index.
        /// </summary>
        private int _orgMinMaxSelectedIndex;

        /// <summary>
        /// Min clamp value range.
        /// </summary>
        private short[,] _minLAValueRange = {
            {-32768, -32768, -32768, -32768},
            {0, 3200, -10500, 0},
            {0, -500, 0, 0}
        };

        /// <summary>
        /// Max clamp value range.
        /// </summary>
        private short[,] _maxHAValueRange = {
            {32767, 32767, 32767, 32767},
            {21000, 21000, 10500, 10500},
            {10500, 10625, 0, 10500}
        };

        /// <summary>
        /// Default min clamp value range.
        /// </summary>
        private short[,] _defLAValueRange = {
            {-32768, -29822, -31207, -32768},
            {0, 4000, -10000, 0},
            {0, 0, 0, 0}
        };

        /// <summary>
        /// Default max clamp value range.
        /// </summary>
        private short[,] _defHAValueRange = {
            {29647, 29086, 31207, 29647},
            {20000, 20000, 10000, 10000},
            {10000, 10000, 0, 10000}
        };

        /// <summary>
        /// The DropDownList data source for output range selection.
        /// </summary>
        private List<CustomComboBoxViewModel> _masterOutputUnitRangeValue;

        /// <summary>
        /// The DropDownList data source for minmax range selection.
        /// </summary>
        private List<CustomComboBoxViewModel> _masterMinMaxOutRangeValue;

        /// <summary>
        /// The logger instance for logging purpose.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        ///    To indicate the type selection (Output or DataValue).
        /// </summary>
        private enum eTypeSelection : byte
        {
            /// <summary>
            /// To indicate MinMaxoutput type selection.
            /// </summary>
            MinMaxoutput,
            /// <summary>
            /// To indicate Datavalue type selection.
            /// </summary>
            Datavalue
        };

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="mgr">Module Config Page Manager.</param>
        /// <param name="channelID">The ID of the Expansion module channel.</param>
        /// <param name="pageID">The page ID of the page that this control belongs to.</param>
        /// <param name="isUnitTestExecuting">Flag to indicate that this class is executing under Unit testing.</param>
        public OF4CtrlViewModel(IModuleConfigPageMgr mgr, byte channelID, string pageID, bool isUnitTestExecuting = false)
        {
            // The master lists must exist before InitOutputRangeControls looks up selections in
            // them.
            _of4Obj = new OF4Model(mgr, channelID, pageID);
            isUnitTestExecution = isUnitTestExecuting;
            InitDropDownListRangeValues();

            InitOutputRangeControls();
            // Dirty tracking is turned on only after the initial load, so loading is not counted
            // as a user edit.
            SetEnableDirtyMonitor(true);
        }

        #endregion

        #region Output Range Selection

        /// <summary>
        /// Get current selected output selected index.
        /// </summary>
        /// <returns>Return current output unit selected index.</returns>
        private int GetCurrentOutputSelectedIndex()
        {
            // Matches by byte code. Returns -1 when nothing matches, and the range table lookups
            // would then throw.
            return _masterOutputUnitRangeValue.FindIndex(c => Convert.ToByte(c.Value) == Convert.ToByte(outputRangeSelectedString.Value));
        }

        /// <summary>
        /// Get currrent min max selected index.
        /// </summary>
        /// <returns>Return current min max selected index.</returns>
        private int GetCurrentMinMaxSelectedIndex()
        {
            return _masterMinMaxOutRangeValue.FindIndex(c => Convert.ToByte(c.Value) == Convert.ToByte(minMaxUnitSelectedString.Value));
        }

        /// <summary>
        /// Get current output selected index.
        /// </summary>
        /// <returns>Return original output unit selected index.</returns>
        private int GetOriginalOutputSelectedIndex()
        {
            return _masterOutputUnitRangeValue.FindIndex(c => Convert.ToByte(c.Value) == _of4Obj.OutputUnitValue);
        }

        /// <summary>
        /// Get original min max selected index.
        /// </summary>
        /// <returns>Return original min max selected index.</returns>
        private int GetOriginalMinMaxSelectedIndex()
        {
            return _masterMinMaxOutRangeValue.FindIndex(c => Convert.ToByte(c.Value) == _of4Obj.MinMaxOutputValue);
        }

        #endregion

        #region Public properties

        #region HighClanp properties

        /// <summary>
        /// Get HC maximum value.
        /// </summary>
        public decimal HighClampMaximumValue
        {
            get
            {
                return CalcRawValueToUnit(_maxHAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);
            }
        }

        /// <summary>
        /// Get HC minimum value.
        /// </summary>
        public decimal HighClampMinimumValue
        {
            get
            {
                return CalcRawValueToUnit(_minLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);
            }
        }

        /// <summary>
        /// Get HC step value.
        /// </summary>
        public decimal HighClampStepValue
        {
            get
            {
                return GetClampIncrement();
            }
        }

        /// <summary>
        /// HighClampChangedValue
        /// </summary>
        private decimal highClampChangeValue;
        /// <summary>
        /// Get/Set HC change event.
        /// </summary>
        public decimal HighClampChangeValue
        {
            get
            {
                return highClampChangeValue;
            }
            set
            {
                if (highClampChangeValue != value)
                {
                    highClampChangeValue = value;
                    //if not disable clamp need to reset the HC value.
                    if (EnableHighClamp && !_suspendValueChanged)
                    {
                        _useHCStoredValue = false;
                        _of4Obj.HighClampValue = GetClampRawValue(CalcUnitToRawValue(value));
                    }
                    OnPropertyChanged("HighClampChangeValue");
                    // The other clamp is re-notified so its validation runs again against the new
                    // value.
                    NotifyPropertyChanged("LowClampChangeValue");
                }
            }
        }

        /// <summary>
        /// Get HC decimal value.
        /// </summary>
        public int HighClampDecimalValue
        {
            get
            {
                return GetClampDecimalPos();
            }
        }

        #endregion

        #region LowClamp properties
        /// <summary>
        /// Get LC maximum value.
        /// </summary>
        public decimal LowClampMaximumValue
        {
            get
            {
                return CalcRawValueToUnit(_maxHAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);
            }
        }

        /// <summary>
        /// Get LC minimum value.
        /// </summary>
        public decimal LowClampMinimumValue
        {
            get
            {
                return CalcRawValueToUnit(_minLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);
            }
        }

        /// <summary>
        /// Get LC step value.
        /// </summary>
        public decimal LowClampStepValue
        {
            get
            {
                return GetClampIncrement();
            }
        }


        /// <summary>
        /// Low Clamp changed value.
        /// </summary>
        private decimal lowClampChangeValue;
        /// <summary>
        /// Get/Set LC change value.
        /// </summary>
        public decimal LowClampChangeValue
        {
            get
            {
                return lowClampChangeValue;
            }

            set
            {
                if (lowClampChangeValue != value)
                {
                    lowClampChangeValue = value;
                    //if not disable clamp need to reset the LC value.
                    if (EnableLowClamp && !_suspendValueChanged)
                    {
                        _useLCStoredValue = false;
                        _of4Obj.LowClampValue = GetClampRawValue(CalcUnitToRawValue(value));
                    }
                    OnPropertyChanged("LowClampChangeValue");
                    NotifyPropertyChanged("HighClampChangeValue");
                }
            }
        }

        /// <summary>
        /// Get LC decimal value.
        /// </summary>
        public int LowClampDecimalValue
        {
            get
            {
                return GetClampDecimalPos();
            }
        }

        #endregion

        /// <summary>
        /// Get Min Max output range value.
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> MinMaxOutputRangeValue
        {
            get
            {
                ObservableCollection<CustomComboBoxViewModel> tmpList = new ObservableCollection<CustomComboBoxViewModel>();
                byte currentOutputValue = _of4Obj.OutputUnitValue;

                for (int i = 0; i < _masterMinMaxOutRangeValue.Count; i++)
                {
                    // The -10 V to 10 V range is left out while percent format is selected,
                    // because the percent table has no span for it (min and max are both 0).
                    if ((currentOutputValue != _outputPercentRangeRange) || (Convert.ToByte(_masterMinMaxOutRangeValue[i].Value) != _minMaxOutput10To10V))
                    {
                        tmpList.Add(_masterMinMaxOutRangeValue[i]);
                    }
                }

                return tmpList;
            }
        }

        /// <summary>
        /// Get out unit output range value.
        /// </summary>
        public ObservableCollection<CustomComboBoxViewModel> OutputUnitRangeValue
        {
            get
            {
                ObservableCollection<CustomComboBoxViewModel> tmpList = new ObservableCollection<CustomComboBoxViewModel>();
                byte currentMinMaxValue = _of4Obj.MinMaxOutputValue;

                for (int i = 0; i < _masterOutputUnitRangeValue.Count; i++)
                {
                    // The mirror rule: percent format is hidden while -10 V to 10 V is selected.
                    if ((currentMinMaxValue != _minMaxOutput10To10V) || (Convert.ToByte(_masterOutputUnitRangeValue[i].Value) != _outputPercentRangeRange))
                    {
                        tmpList.Add(_masterOutputUnitRangeValue[i]);
                    }
                }

                return tmpList;
            }
        }

        /// <summary>
        /// Get/Set unit selection minmax output unit selected string.
        /// </summary>
        public CustomComboBoxViewModel MinMaxUnitSelectedString
        {
            get
            {
                if (_minMaxUnitRetainSelectedString == null)
                {
                    byte minmaxSelection = _of4Obj.MinMaxOutputValue;
                    minMaxUnitSelectedString = _masterMinMaxOutRangeValue
                                              .Where(s => Convert.ToByte(s.Value) == minmaxSelection)
                                              .FirstOrDefault();
                }

                return minMaxUnitSelectedString;
            }

            set
            {
                // Keeps the previous selection so it can be restored if the user declines. When it
                // is not null, the getter returns the field without re-reading the model.
                _minMaxUnitRetainSelectedString = minMaxUnitSelectedString;
                // A selection with the same display text, or one made while suspended, changes
                // nothing.
                if ((minMaxUnitSelectedString.DisplayName == value.DisplayName) || _suspendValueChanged)
                {
                    return;
                }
                else
                {
                    minMaxUnitSelectedString = value;
                    _curMinMaxselectedIndex = GetCurrentMinMaxSelectedIndex();
                    _orgMinMaxSelectedIndex = GetOriginalMinMaxSelectedIndex();
                }

                //confirm dialout.
                //if user confirm default clamp value.
                if (!IsDefaultClampValue() && !isUnitTestExecution)
                {
                    // The prompt is skipped in unit tests so the tests do not block on a modal
                    // dialog.
                    if (MessageBox.Show(OF4Resources.OF4OuputRangeChangeMessage, OF4Resources.OF4MessageCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                    {
                        // The rollback is posted at ContextIdle so it runs after the combo box has
                        // finished its own selection update. Setting it right away would be
                        // overridden by the binding.
                        Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            minMaxUnitSelectedString = _minMaxUnitRetainSelectedString;
                            _curMinMaxselectedIndex = GetCurrentMinMaxSelectedIndex();
                            _orgMinMaxSelectedIndex = GetOriginalMinMaxSelectedIndex();

                            NotifyPropertyChanged("MinMaxUnitSelectedString");
                            // Clearing the kept value lets the getter follow the model again.
                            _minMaxUnitRetainSelectedString = null;
                        }), DispatcherPriority.ContextIdle, null);
                        return;
                    }
                    else
                    {
                        _minMaxUnitRetainSelectedString = null;
                    }
                }

                // Runs only after the user confirms, or when the clamps were at their defaults.
                SetClampValues(eTypeSelection.MinMaxoutput);
                OnPropertyChanged("MinMaxUnitSelectedString");
                NotifyPropertyChanged("HighClampChangeValue");
                NotifyPropertyChanged("LowClampChangeValue");
                NotifyPropertyChanged("OutputUnitRangeValue");
                NotifyPropertyChanged("UnitValue");
            }
        }

        /// <summary>
        /// Get/Set output range output unit selected string.
        /// </summary>
        public CustomComboBoxViewModel OutputRangeSelectedString
        {
            get
            {
                // The getter always re-reads the model and overwrites the backing field. The
                // setter compares against that value.
                byte outputRangeSelection = _of4Obj.OutputUnitValue;
                outputRangeSelectedString = _masterOutputUnitRangeValue
                                            .Where(s => Convert.ToByte(s.Value) == outputRangeSelection)
                                            .FirstOrDefault();
                return outputRangeSelectedString;
            }
            set
            {
                if (outputRangeSelectedString != value)
                {
                    outputRangeSelectedString = value;
                    // Only the current index changes here. The original index stays on the old
                    // format so SetClampValues can rescale from it.
                    _curOutputSelectedIndex = GetCurrentOutputSelectedIndex();
                    SetClampValues(eTypeSelection.Datavalue);
                    OnPropertyChanged("OutputRangeSelectedString");
                    NotifyPropertyChanged("HighClampChangeValue");
                    NotifyPropertyChanged("LowClampChangeValue");
                    NotifyPropertyChanged("MinMaxOutputRangeValue");
                    NotifyPropertyChanged("UnitValue");
                    NotifyPropertyChanged("MaximumNumericValue");
                    NotifyPropertyChanged("MinimumNumericValue");
                }
            }
        }

        /// <summary>
        /// Get/Set channel enable state.
        /// </summary>
        public bool IsChannelEnable
        {
            get
            {
                return _of4Obj.ChannelEnable;
            }

            set
            {
                if (value != _of4Obj.ChannelEnable)
                {
                    _of4Obj.ChannelEnable = value;
                    OnPropertyChanged("IsChannelEnable");
                    NotifyPropertyChanged("IsEnableHighClamp");
                    NotifyPropertyChanged("IsEnableLowClamp");
                    NotifyPropertyChanged("IsLatchOverHitTestVisible");
                    NotifyPropertyChanged("HighClampChangeValue");
                    NotifyPropertyChanged("LowClampChangeValue");
                }
            }
        }

        public bool EnableHighClamp
        {
            get
            {
                return _of4Obj.EnableHighClampValue;
            }
            set
            {
                if (_of4Obj.EnableHighClampValue != value)
                {
                    _of4Obj.EnableHighClampValue = value;
                    // Turning the clamp off also clears its alarm. Turning it on clears the
                    // maximum output alarm. Both flags write the same SIO model bit.
                    if (!value)
                    {
                        IsHighClampAlarmEnabled = value;
                    }
                    else
                    {
                        IsMaximumOutputAlarmEnabled = !value;
                    }

                    _useHCStoredValue = false;
                    OnPropertyChanged("EnableHighClamp");
                    NotifyPropertyChanged("IsEnableHighClamp");
                    NotifyPropertyChanged("LowClampChangeValue");//to allow revalidation
                    NotifyPropertyChanged("HighClampChangeValue");
                }
            }
        }

        public bool IsEnableHighClamp
        {
            get
            {
                return IsChannelEnable && EnableHighClamp;
            }
        }

        public bool EnableLowClamp
        {
            get
            {
                return _of4Obj.EnableLowClampValue;
            }
            set
            {
                if (_of4Obj.EnableLowClampValue != value)
                {
                    _of4Obj.EnableLowClampValue = value;
                    if (!value)
                    {
                        IsLowClampAlarmEnabled = value;
                    }
                    else
                    {
                        IsMinimumOutputAlarmEnabled = !value;
                    }

                    _useLCStoredValue = false;
                    OnPropertyChanged("EnableLowClamp");
                    NotifyPropertyChanged("IsEnableLowClamp");
                    NotifyPropertyChanged("HighClampChangeValue");
                    NotifyPropertyChanged("LowClampChangeValue");//to allow revalidation
                }
            }
        }

        public bool IsEnableLowClamp
        {
            get
            {
                return IsChannelEnable && EnableLowClamp;
            }
        }

        /// <summary>
        /// Shares the SIO bit with IsMaximumOutputAlarmEnabled. The clamp enable state decides
        /// which of the two reports the bit as set.
        /// </summary>
        public bool IsHighClampAlarmEnabled
        {
            get
            {
                if (!EnableHighClamp && IsMaximumOutputAlarmEnabled)
                {
                    return false;
                }
                else
                {
                    return _of4Obj.SIOValue;
                }
            }
            set
            {
                if (_of4Obj.SIOValue != value)
                {
                    _of4Obj.SIOValue = value;
                    //update LAValue as well if Latch Alarms is enabled.
                    if (LatchOverUnderAlarmValue)
                    {
                        LatchOverUnderAlarmValue = UpdateLatchOverUnderAlarm();
                    }
                    OnPropertyChanged("IsHighClampAlarmEnabled");
                }
            }
        }

        /// <summary>
        /// Latch stays on only while at least one of the four alarm views is set. Callers use this
        /// only to turn an active latch off.
        /// </summary>
        private bool UpdateLatchOverUnderAlarm()
        {
            if (!IsHighClampAlarmEnabled && !IsMaximumOutputAlarmEnabled && !IsLowClampAlarmEnabled && !IsMinimumOutputAlarmEnabled)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shares the SIU bit with IsMinimumOutputAlarmEnabled, in the same way as the high side.
        /// </summary>
        public bool IsLowClampAlarmEnabled
        {
            get
            {
                if (!EnableLowClamp && IsMinimumOutputAlarmEnabled)
                {
                    return false;
                }
                else
                {
                    return _of4Obj.SIUValue;
                }
            }
            set
            {
                if (_of4Obj.SIUValue != value)
                {
                    _of4Obj.SIUValue = value;
                    if (LatchOverUnderAlarmValue)
                    {
                        LatchOverUnderAlarmValue = UpdateLatchOverUnderAlarm();
                    }
                    OnPropertyChanged("IsLowClampAlarmEnabled");
                }
            }
        }

        /// <summary>
        /// Reports the SIO bit only while the high clamp is disabled.
        /// </summary>
        public bool IsMaximumOutputAlarmEnabled
        {
            get
            {
                if (EnableHighClamp && _of4Obj.SIOValue)
                {
                    return false;
                }
                else
                {
                    return _of4Obj.SIOValue;
                }
            }
            set
            {
                if (_of4Obj.SIOValue != value)
                {
                    _of4Obj.SIOValue = value;

                    //update LAValue as well if Latch Alarms is enabled.
                    if (LatchOverUnderAlarmValue)
                    {
                        LatchOverUnderAlarmValue = UpdateLatchOverUnderAlarm();
                    }
                    OnPropertyChanged("IsMaximumOutputAlarmEnabled");
                    NotifyPropertyChanged("IsLatchOverHitTestVisible");
                }
            }
        }

        /// <summary>
        /// Reports the SIU bit only while the low clamp is disabled.
        /// </summary>
        public bool IsMinimumOutputAlarmEnabled
        {
            get
            {
                if (EnableLowClamp && _of4Obj.SIUValue)
                {
                    return false;
                }
                else
                {
                    return _of4Obj.SIUValue;
                }
            }
            set
            {
                if (_of4Obj.SIUValue != value)
                {
                    _of4Obj.SIUValue = value;
                    //update LAValue as well if Latch Alarms is enabled.
                    if (LatchOverUnderAlarmValue)
                    {
                        LatchOverUnderAlarmValue = UpdateLatchOverUnderAlarm();
                    }
                    OnPropertyChanged("IsMinimumOutputAlarmEnabled");
                    NotifyPropertyChanged("IsLatchOverHitTestVisible");
                }
            }
        }

        public bool LatchOverUnderAlarmValue
        {
            get
            {
                return _of4Obj.LAValue;
            }

            set
            {
                if (_of4Obj.LAValue != value)
                {
                    _of4Obj.LAValue = value;
                    OnPropertyChanged("LatchOverUnderAlarmValue");
                }
            }
        }

        /// <summary>
        /// The latch control is hit-test visible only when the channel is enabled and a min or max
        /// output alarm is active.
        /// </summary>
        public bool IsLatchOverHitTestVisible
        {
            get
            {
                return IsChannelEnable && (IsMinimumOutputAlarmEnabled || IsMaximumOutputAlarmEnabled);
            }
        }

        public string UnitValue
        {
            get
            {
                if (outputRangeSelectedString.DisplayName.Equals(OF4Resources.OutputPercentRangeRangeValue))
                {
                    return OF4Resources.OF4PercentRangeUnitCaption.ToString();
                }
                else if (outputRangeSelectedString.DisplayName.Equals(OF4Resources.OutputUnitEngineeringUnitsRangeValue))
                {
                    // Min/max values above the 4-20 mA code are the voltage ranges.
                    if (Convert.ToByte(minMaxUnitSelectedString.Value) > _minMaxOutput4To20MA)
                    {
                        return OF4Resources.OF4MinMaxOutputValueUnitV;
                    }
                    else
                    {
                        return OF4Resources.OF4MinMacOutputValueUnitA;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The full short range, shown in the current format's units.
        /// </summary>
        public decimal MaximumNumericValue
        {
            get
            {
                return CalcRawValueToUnit(32767);
            }
        }

        public decimal MinimumNumericValue
        {
            get
            {
                return CalcRawValueToUnit(-32768);
            }
        }

        #endregion

        #region HighClamp and LowClamp helper
        /// <summary>
        /// Check whether the HighClamp and LowClamp values are the defaults of the original range.
        /// </summary>
        private bool IsDefaultClampValue()
        {
            // Compares the stored clamps with the defaults of the original range. Only non-default
            // clamps lead to the confirmation prompt when the range changes.
            if ((_of4Obj.HighClampValue != _defHAValueRange[_orgOutputSelectedIndex, _orgMinMaxSelectedIndex]) ||
                (_of4Obj.LowClampValue != _defLAValueRange[_orgOutputSelectedIndex, _orgMinMaxSelectedIndex]))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set High Clamp Value.
        /// </summary>
        /// <param name="highClampValue">High Clamp Value.</param>
        private void SetHighClampValue(Int16 highClampValue)
        {
            // Suspending stops the change-property setter from writing back a rounded conversion.
            // The exact raw value is then stored directly.
            _suspendValueChanged = true;
            HighClampChangeValue = CalcRawValueToUnit(highClampValue);
            _of4Obj.HighClampValue = highClampValue;
            _suspendValueChanged = false;
        }

        /// <summary>
        /// Set Low Clamp Value.
        /// </summary>
        /// <param name="lowClampValue">Low Clamp Value.</param>
        private void SetLowClampValue(Int16 lowClampValue)
        {
            _suspendValueChanged = true;
            LowClampChangeValue = CalcRawValueToUnit(lowClampValue);
            _of4Obj.LowClampValue = lowClampValue;
            _suspendValueChanged = false;
        }

        /// <summary>
        /// Set Clamp values.
        /// </summary>
        /// <param name="itemType">Output type selection.</param>
        private void SetClampValues(eTypeSelection itemType)
        {
            //in case of minmax type selection case output unit value for HC LC are default setting.
            if (itemType == eTypeSelection.MinMaxoutput)
            {
                // Limit, decimal and step notifications go out before the values are assigned, so
                // the bound controls accept values in the new range.
                NotifyPropertyChanged("HighClampMaximumValue");
                NotifyPropertyChanged("HighClampMinimumValue");
                NotifyPropertyChanged("HighClampDecimalValue");
                NotifyPropertyChanged("HighClampStepValue");
                NotifyPropertyChanged("LowClampMaximumValue");
                NotifyPropertyChanged("LowClampMinimumValue");
                NotifyPropertyChanged("LowClampDecimalValue");
                NotifyPropertyChanged("LowClampStepValue");
                _useHCStoredValue = false;
                _useLCStoredValue = false;
                _of4Obj.MinMaxOutputValue = Convert.ToByte(minMaxUnitSelectedString.Value);
                // Assigning the change properties here also writes through to the model when the
                // clamp is enabled. The direct model writes that follow make sure the defaults are
                // stored even when the clamp is disabled.
                HighClampChangeValue = CalcRawValueToUnit(_defHAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);
                LowClampChangeValue = CalcRawValueToUnit(_defLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);
                _of4Obj.HighClampValue = (Int16) _defHAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex];
                _of4Obj.LowClampValue = (Int16) _defLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex];

                // The model now holds the new selection, so the original index is brought in line
                // with the current one.
                _orgMinMaxSelectedIndex = GetOriginalMinMaxSelectedIndex();
                _curMinMaxselectedIndex = GetCurrentMinMaxSelectedIndex();
            }
            else
            {
                double dbHCTempValue = 0;
                double dbLCTempValue = 0;
                // The first rescale takes the value on screen. Later format switches without user
                // edits reuse the unrounded double from the previous rescale, so repeated round
                // trips do not pile up rounding error.
                if (!_useHCStoredValue)
                {
                    dbHCTempValue = (double)CalcUnitToRawValue(HighClampChangeValue);
                    _useHCStoredValue = true;
                }
                else
                {
                    dbHCTempValue = _calcHCResult;
                }

                if (!_useLCStoredValue)
                {
                    dbLCTempValue = (double)CalcUnitToRawValue(LowClampChangeValue);
                    _useLCStoredValue = true;
                }
                else
                {
                    dbLCTempValue = _calcLCResult;
                }

                NotifyPropertyChanged("HighClampMaximumValue");
                NotifyPropertyChanged("HighClampMinimumValue");
                NotifyPropertyChanged("HighClampDecimalValue");
                NotifyPropertyChanged("HighClampStepValue");
                NotifyPropertyChanged("LowClampMaximumValue");
                NotifyPropertyChanged("LowClampMinimumValue");
                NotifyPropertyChanged("LowClampDecimalValue");
                NotifyPropertyChanged("LowClampStepValue");

                // The model's output unit is written before the rescale. After this point, reading
                // OutputRangeSelectedString returns the new entry.
                _of4Obj.OutputUnitValue = Convert.ToByte(outputRangeSelectedString.Value);

                // When the clamp is disabled, or the calculation fails, the clamp falls back to
                // the new range's default.
                if (EnableHighClamp && CalClampValue(dbHCTempValue, ref _calcHCResult))
                {
                    SetHighClampValue(FormatClampValue(_calcHCResult));
                }
                else
                {
                    _calcHCResult = _defHAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex];
                    SetHighClampValue((Int16)_calcHCResult);
                }

                if (EnableLowClamp && CalClampValue(dbLCTempValue, ref _calcLCResult))
                {
                    SetLowClampValue(FormatClampValue(_calcLCResult));
                }
                else
                {
                    _calcLCResult = _defLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex];
                    SetLowClampValue((Int16)_calcLCResult);
                }

                // Original and current indices now match, so later unit conversions use the new
                // format.
                _orgOutputSelectedIndex = GetOriginalOutputSelectedIndex();
                _curOutputSelectedIndex = GetCurrentOutputSelectedIndex();
            }
        }

        /// <summary>
        /// Init OutputRange Controls.
        /// </summary>
        public void InitOutputRangeControls()
        {
            // Suspended so that loading the stored clamps does not write rounded values back to
            // the model.
            _suspendValueChanged = true;
            byte minmaxSelection = _of4Obj.MinMaxOutputValue;
            minMaxUnitSelectedString = _masterMinMaxOutRangeValue
                                        .Where(s => Convert.ToByte(s.Value) == minmaxSelection)
                                        .FirstOrDefault();

            byte outputRangeSelection = _of4Obj.OutputUnitValue;
            outputRangeSelectedString = _masterOutputUnitRangeValue
                                        .Where(s => Convert.ToByte(s.Value) == outputRangeSelection)
                                        .FirstOrDefault();

            // The indices must be set before the conversions below, which read them. Original
            // equals current after load.
            _curMinMaxselectedIndex = GetCurrentMinMaxSelectedIndex();
            _curOutputSelectedIndex = GetCurrentOutputSelectedIndex();
            _orgOutputSelectedIndex = GetOriginalOutputSelectedIndex();
            _orgMinMaxSelectedIndex = GetOriginalMinMaxSelectedIndex();
            NotifyPropertyChanged("HighClampMaximumValue");
            NotifyPropertyChanged("HighClampMinimumValue");
            NotifyPropertyChanged("HighClampDecimalValue");
            NotifyPropertyChanged("HighClampStepValue");
            NotifyPropertyChanged("LowClampMaximumValue");
            NotifyPropertyChanged("LowClampMinimumValue");
            NotifyPropertyChanged("LowClampDecimalValue");
            NotifyPropertyChanged("LowClampStepValue");

            HighClampChangeValue = CalcRawValueToUnit(_of4Obj.HighClampValue);
            LowClampChangeValue = CalcRawValueToUnit(_of4Obj.LowClampValue);
            _suspendValueChanged = false;
            NotifyPropertyChanged("UnitValue");
        }

        /// <summary>
        /// Initialize drop down list.
        /// </summary>
        private void InitDropDownListRangeValues()
        {
            _masterMinMaxOutRangeValue = new List<CustomComboBoxViewModel>();
            // Min Max output drop down list
            _masterMinMaxOutRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.MinMaxOutputValue0,
                                                                          _minMaxOutput0To20MA));
            _masterMinMaxOutRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.MinMaxOutputValue1,
                                                                          _minMaxOutput4To20MA));
            _masterMinMaxOutRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.MinMaxOutputValue2,
                                                                          _minMaxOutput10To10V));
            _masterMinMaxOutRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.MinMaxOutputValue3,
                                                                          _minMaxOutput0To10V));

            _masterOutputUnitRangeValue = new List<CustomComboBoxViewModel>();
            // Output Unit drop down list
            _masterOutputUnitRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.OutputUnitRawProportionalDataRangeValue,
                                                                           _outputUnitRawProportionalData));
            _masterOutputUnitRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.OutputUnitEngineeringUnitsRangeValue,
                                                                           _outputUnitEngineeringUnits));
            _masterOutputUnitRangeValue.Add(new CustomComboBoxViewModel(OF4Resources.OutputPercentRangeRangeValue,
                                                                           _outputPercentRangeRange));
        }
        #endregion

        #region Reset button command
        /// <summary>
        /// Reset Configure button action.
        /// </summary>
        private RelayCommand resetButtonAction;

        /// <summary>
        /// Initialize the ResetButtonAction.
        /// </summary>
        public RelayCommand ResetButtonAction
        {
            get
            {
                if (resetButtonAction == null)
                {
                    resetButtonAction = new RelayCommand(param =>
                    {
                        ResetOF4Config();
                    });
                }

                return resetButtonAction;
            }
        }

        /// <summary>
        /// Reset OF4 Configuration.
        /// Clear all the latch, output range, minmax etc.
        /// </summary>
        private void ResetOF4Config()
        {
            // Reset does nothing while the channel is disabled.
            if (!IsChannelEnable)
            {
                return;
            }

            // The channel is disabled before the model reset, which marks it as changed and
            // refreshes the dependent enable flags.
            IsChannelEnable = false;
            _of4Obj.ResetOF4Config();
            _useHCStoredValue = false;
            _useLCStoredValue = false;
            // The drop-down lists are rebuilt, so earlier entry instances no longer match by
            // reference.
            InitDropDownListRangeValues();
            InitOutputRangeControls();
            NotifyPropertyChanged("EnableHighClamp");
            NotifyPropertyChanged("EnableLowClamp");
            NotifyPropertyChanged("IsHighClampAlarmEnabled");
            NotifyPropertyChanged("IsMaximumOutputAlarmEnabled");
            NotifyPropertyChanged("IsLowClampAlarmEnabled");
            NotifyPropertyChanged("IsMinimumOutputAlarmEnabled");
            NotifyPropertyChanged("LatchOverUnderAlarmValue");
            NotifyPropertyChanged("IsLatchOverHitTestVisible");
            NotifyPropertyChanged("MinMaxUnitSelectedString");
            NotifyPropertyChanged("OutputRangeSelectedString");
            NotifyPropertyChanged("MinMaxOutputRangeValue");
            NotifyPropertyChanged("OutputUnitRangeValue");
            NotifyPropertyChanged("MaximumNumericValue");
            NotifyPropertyChanged("MinimumNumericValue");
        }
        #endregion

        #region HC and LC helper

        /// <summary>
        /// Clamp value raw value helper.
        /// Rounds the input value half away from zero.
        /// </summary>
        /// <param name="inputValue">Clamp input value.</param>
        private short GetClampRawValue(decimal inputValue)
        {
            // This is 0.5 (mantissa 5, scale 1). Adding it away from zero before the truncating
            // cast rounds half away from zero. Examples: 12.5 becomes 13, and -12.5 becomes -13.
            decimal increasedValue = new decimal(5, 0, 0, false, 1);
            decimal result;
            result = new decimal();
            if (inputValue >= 0)
            {
                result = inputValue + increasedValue;
            }
            else
            {
                result = inputValue - increasedValue;
            }

            // The decimal-to-short cast truncates toward zero and throws OverflowException when
            // the value is outside -32768..32767.
            return (short)result;
        }

        /// <summary>
        /// Calculate raw value to Unit value.
        /// </summary>
        /// <param name="inputValue">Raw input value should convert to Unit.</param>
        /// <return> Unit.</return>
        private decimal CalcRawValueToUnit(Int16 inputValue)
        {
            decimal unitValue = inputValue;

            if (_curOutputSelectedIndex == _engineerDataFormatIndex)
            {
                // Integer division and remainder keep the sign of the input, so negatives split
                // correctly. Example: -10500 gives -10 and -500, so -10 + (-500 * 0.001) = -10.5.
                int intPart = inputValue / _engineerIncreaseConvertUnit;
                int decimalPart = inputValue % _engineerIncreaseConvertUnit;
                // The value passes through double before becoming decimal, so the result can carry
                // tiny binary rounding error (for example 0.001 * 500).
                unitValue = (decimal)(intPart + (decimalPart * _engineerDecreaseConvertUnit));
            }
            else if (_curOutputSelectedIndex == _percentDataFormatIndex)
            {
                // Example: 10625 gives 106 and 25, so the shown value is 106.25 %.
                int intPart = inputValue / _percentIncreaseConvertUnit;
                int decimalPart = inputValue % _percentIncreaseConvertUnit;
                unitValue = (decimal)(intPart + (decimalPart * _percentDecreaseConvertUnit));
            }

            return unitValue;
        }

        /// <summary>
        /// Calculate uint value to raw value.
        /// </summary>
        /// <param name="inputValue">Unit value should convert to UInt value.</param>
        /// <return>Raw value.</return>
       private decimal CalcUnitToRawValue(decimal inputValue)
        {
            decimal rawValue = inputValue;

            // The factor comes from the original output index, not the current one. Shown values
            // are still in the previous format until SetClampValues rescales them.
            if (_orgOutputSelectedIndex == _engineerDataFormatIndex)
            {
                rawValue = inputValue * _engineerIncreaseConvertUnit;
            }
            else if (_orgOutputSelectedIndex == _percentDataFormatIndex)
            {
                rawValue = inputValue * _percentIncreaseConvertUnit;
            }

            return rawValue;
        }

        /// <summary>
        /// Calculate clamp value by OutputUnit/MinMax value.
        /// </summary>
        /// <param name="value">value should converted.</param>
        /// <param name="convertValue">Convert value</param>
        private bool CalClampValue(double value, ref double convertValue)
        {
            // The result is reset first, so a false return leaves zero behind. The callers then
            // load the default instead.
            convertValue = 0;

            try
            {
                // v = L + m(u − L) 
                // m = (Hs − Ls) / (Hu − Lu) 
                // u = LO value (current)
                // v = HO value (new value)
                // Hs, Ls = HO for new Range, Hu, Lu = HO for old range 

                double operand = value - _minLAValueRange[_orgOutputSelectedIndex, _orgMinMaxSelectedIndex];

                // Rescales linearly from the old range [Lo, Ho] to the new range [Ln, Hn]: v = (u
                // - Lo) * (Hn - Ln) / (Ho - Lo) + Ln. Example: raw 29647 in the raw 0-20 mA range
                // (-32768..32767) moved to engineering 0-20 mA (0..21000) gives (29647 + 32768) *
                // 21000 / 65535 + 0 ≈ 20000.
                convertValue = (operand * (_maxHAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex] -
                                  _minLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]) /
                                  (_maxHAValueRange[_orgOutputSelectedIndex, _orgMinMaxSelectedIndex] -
                                  _minLAValueRange[_orgOutputSelectedIndex, _orgMinMaxSelectedIndex]) +
                                  _minLAValueRange[_curOutputSelectedIndex, _curMinMaxselectedIndex]);

                return true;
            }
            catch (OverflowException ex)
            {
                logger_.ErrorFormat("CalClampValue throws exception: {0}", ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Format clamp value.
        /// </summary>
        /// <param name="clampValue">Clamp value.</param>
        /// <return>Formated clamp value.</return>
        private Int16 FormatClampValue(double clampValue)
        {
            Int16 fomatedValue = 0;

            if (clampValue <= 0)
            {
                // Values at or below zero are truncated toward zero. Example: -29822.7 becomes
                // -29822.
                fomatedValue = (Int16) clampValue;
            }
            else if ((clampValue > 0) && (_curOutputSelectedIndex == _rawDataFormatIndex))
            {
                // In raw format, positive values are rounded up by adding 1 and truncating.
                // Example: 29646.2 becomes 29647. A value whose whole part is already 32767 would
                // exceed short range.
                fomatedValue = (Int16) (clampValue + 1);
            }
            else if (clampValue > 0)
            {
                fomatedValue = (Int16) clampValue;
            }

            return fomatedValue;
        }

        /// <summary>
        /// Get Clamp decimal pos.
        /// </summary>
        /// <return>Clamp decmal pos</return>
        private int GetClampDecimalPos()
        {
            if (_curOutputSelectedIndex == _engineerDataFormatIndex)
            {
                return _engineerDecimalPos;
            }
            else if (_curOutputSelectedIndex == _percentDataFormatIndex)
            {
                return _percentDecimalPos;
            }

            return _rawDecimalPos;
        }

        /// <summary>
        /// Get clamp increment
        /// </summary>
        /// <return> clamp increment.</return>
        private decimal GetClampIncrement()
        {
            if (_curOutputSelectedIndex== _engineerDataFormatIndex)
            {
                return new decimal(_engineerIncrement);
            }
            else if (_curOutputSelectedIndex == _percentDataFormatIndex)
            {
                return new decimal(_percentIncrement);
            }

            return _rawIncrement;
        }
        #endregion

        #region IDataErrorInfo Support

        /// <summary>
        /// get Validation error.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>Error string.</returns>
        protected override string GetValidationError(string propertyName)
        {
            string error = null;

            // Disabled channels report no clamp errors.
            if (!IsChannelEnable)
            {
                return error;
            }

            switch (propertyName)
            {
                case "HighClampChangeValue":
                    if (_of4Obj.GetValidator() != null)
                    {
                        _of4Obj.GetValidator().ValidateHClampRange(ref error);    
                    }

                    break;
                case "LowClampChangeValue":
                    if (_of4Obj.GetValidator() != null)
                    {
                        _of4Obj.GetValidator().ValidateLClampRange(ref error);
                    }

                    break;

            }

            return error;

        }

        #endregion
    }
}
