/*
 * Exposes one expansion channel's settings to a bound view: channel enable, input range, input
 * filter, data format and four alarm limits (HH, H, L, LL). All state lives in an IFxObject built
 * in the constructor, and most getters read through to it on every call. Each setter writes to
 * that object and then raises change notifications for every property that depends on it, because
 * range, format and the alarm limits interlock. The range and format lists are rebuilt on each
 * read so that the percent-range format and the -10..10V range are never offered together.
 * Alarm-value errors are reported by GetValidationError, and only while the channel is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.IOFramework;
using System.Collections.ObjectModel;
using SELDALOR.UIHelper;
using SELDALOR.Logger;
using System.Linq;
using SELDALOR.DataAccessor;
using System.Windows;
using System.Windows.Controls;
using SELDALOR.UI.Framework;
using System.Windows.Forms;

namespace SELDALOR.Expansion.IFx.ViewModel
{
    /// <summary>
    /// OnPropertyChanged, NotifyPropertyChanged, NotifyConfigurationChanged and
    /// SetEnableDirtyMonitor are inherited, and GetValidationError overrides a hook from the base
    /// chain.
    /// </summary>
    public class IFxViewModel : ExpansionIOViewModelBase
    {
        #region Private Member Variables
        /// <summary>
        /// Holds every channel setting; the fields below only cache the last value read from or
        /// written to it.
        /// </summary>
        private IFxObject _ifxObject;
        /// <summary>
        /// Unlike the two indices below, this holds a key of InputFilterContents rather than a
        /// position in a list.
        /// </summary>
        private int _selectedInputFilter;
        /// <summary>
        /// Position within the filtered InputRange list, not the range code itself.
        /// </summary>
        private int _selectedInputRange;
        /// <summary>
        /// Position within the filtered DataFormats list; it is passed to the model as
        /// SelectedInputFormat.
        /// </summary>
        private int _selectedDataFormat;
        /// <summary>
        /// The alarm getters refresh these caches from the model, and the value setters compare
        /// against them to skip unchanged writes.
        /// </summary>
        private bool _hhAlarmChecked;
        private decimal _hhalarmValue;
        private bool _hAlarmChecked;
        private decimal _halarmValue;
        private bool _llAlarmChecked;
        private decimal _llalarmValue;
        private bool _lAlarmChecked;
        private decimal _lalarmValue;
        /// <summary>
        /// The three collections are created once and cleared and refilled on each read, so the
        /// view keeps binding to the same instances.
        /// </summary>
        private ObservableCollection<CustomComboBoxViewModel> _inputRange = new ObservableCollection<CustomComboBoxViewModel>();
        private ObservableCollection<CustomComboBoxViewModel> _inputFilters = new ObservableCollection<CustomComboBoxViewModel>();
        private ObservableCollection<CustomComboBoxViewModel> _dataFormats = new ObservableCollection<CustomComboBoxViewModel>();
        private RelayCommand _resetButtonAction;
        #endregion 

        #region Constructor
        public IFxViewModel(IModuleConfigPageMgr mgr, byte channelID, byte offsetOfAlarm, Guid pageId) : base()
        {
            _ifxObject = new IFxObject(mgr, channelID, offsetOfAlarm, pageId);
            // Dirty monitoring is switched on only after the model has been created.
            SetEnableDirtyMonitor(true);
        }
        #endregion

        #region Public Properties

        public bool IsResetButtonEnabled
        {
            get
            {
                // Not cached, so every setter that changes configuration re-raises this property
                // to make the view re-query the model.
                return _ifxObject.CanReset;
            }
        }
        public bool ChannelEnable
        {
            get
            {
                return _ifxObject.ChannelEnable;
            }
            set
            {
                // Nothing is written or raised when the value is unchanged.
                if (_ifxObject.ChannelEnable != value)
                {
                    _ifxObject.ChannelEnable = value;
                    OnPropertyChanged("ChannelEnable");

                    // Update UI for HHAlarmEnable, HAlarmEnable, LAlarmEnable and LLAlarmEnable when channel is enabled/disabled
                    NotifyPropertyChanged("HHAlarmEnable");
                    NotifyPropertyChanged("HAlarmEnable");
                    NotifyPropertyChanged("LAlarmEnable");
                    NotifyPropertyChanged("LLAlarmEnable");
                    // Each xxAlarmEnable property combines ChannelEnable with its checked state,
                    // so toggling the channel changes all four; the alarm values are re-raised as
                    // well.
                    NotifyPropertyChanged("IsResetButtonEnabled");
                    NotifyPropertyChanged("HHAlarmValue");
                    NotifyPropertyChanged("HAlarmValue");
                    NotifyPropertyChanged("LAlarmValue");
                    NotifyPropertyChanged("LLAlarmValue");
                }
            }
        }
        public ObservableCollection<CustomComboBoxViewModel> InputRange
        {
            get
            {
                _inputRange.Clear();
                foreach (KeyValuePair<int, CustomComboBoxViewModel> s in _ifxObject.InputRangeContents)
                {
                    // Skips the -10..10V entry while the format is percent-range. For example,
                    // with InputFormat equal to InputFormatPercentRange, the entry whose Value
                    // converts to InputRange10To10V is left out, so later entries move up one
                    // index.
                    if (!(_ifxObject.InputFormat == _ifxObject.InputFormatPercentRange && Convert.ToByte(s.Value.Value) == _ifxObject.InputRange10To10V))
                        _inputRange.Add(new CustomComboBoxViewModel(s.Value.DisplayName, s.Value.Value));
                }
                return _inputRange;
            }
        }

        public ObservableCollection<CustomComboBoxViewModel> InputFilters
        {
            get
            {
                _inputFilters.Clear();
                foreach (KeyValuePair<int, CustomComboBoxViewModel> s in _ifxObject.InputFilterContents)
                {
                    _inputFilters.Add(new CustomComboBoxViewModel(s.Value.DisplayName, s.Value.Value));
                }
                return _inputFilters;
            }
        }

        public ObservableCollection<CustomComboBoxViewModel> DataFormats
        {
            get
            {
                _dataFormats.Clear();
                foreach (KeyValuePair<int, CustomComboBoxViewModel> s in _ifxObject.InputFormatContents)
                {
                    // Mirror of the InputRange rule: while the range is -10..10V, the
                    // percent-range format is left out, shifting later format indices.
                    if (!(_ifxObject.InputRange == _ifxObject.InputRange10To10V && Convert.ToByte(s.Value.Value) == _ifxObject.InputFormatPercentRange))
                        _dataFormats.Add(new CustomComboBoxViewModel(s.Value.DisplayName, s.Value.Value));
                }
                return _dataFormats;
            }
        }

        public int SelectedInputFilter
        {
            get
            {
                // Maps the model's filter code back to its dictionary key; when no entry matches,
                // FirstOrDefault yields 0.
                _selectedInputFilter = _ifxObject.InputFilterContents.Where(s => Convert.ToByte(s.Value.Value) == _ifxObject.InputFilter).Select(m => m.Key).FirstOrDefault();
                return _selectedInputFilter;
            }
            set
            {
                // A value of -1 is ignored, so a cleared selection never overwrites the model.
                if (_selectedInputFilter != value && value != -1)
                {
                    _selectedInputFilter = value;
                    // Looks up the code by key and narrows it to a byte before storing it in the
                    // model.
                    _ifxObject.InputFilter = Convert.ToByte(_ifxObject.InputFilterContents.Where(s => s.Key == _selectedInputFilter).Select(m => m.Value.Value).FirstOrDefault());
                    OnPropertyChanged("SelectedInputFilter");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        public int SelectedInputRange
        {
            get
            {
                // Reading InputRange rebuilds the list, so the index matches the filtered order;
                // First requires the model's current range to be in that list and throws
                // InvalidOperationException otherwise.
                _selectedInputRange = InputRange.Select((item, index) => new { Item = item, Index = index }).First(s => Convert.ToByte(s.Item.Value) == _ifxObject.InputRange).Index;
                return _selectedInputRange;
            }
            set
            {
                if (_selectedInputRange != value && value != -1)
                {
                    // When the model's IsDefaultAlarmConfig returns true, the user must confirm.
                    // Answering No returns before anything changes, so the cached index and the
                    // model keep the old range.
                    if (_ifxObject.IsDefaultAlarmConfig())
                    {
                        if (CCWMessageBox.Show(IFxResources.IFxInputRangeChangeMessage, IFxResources.IFxMessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return;
                    }
                    _selectedInputRange = value;
                    // Indexes the list as it is currently filtered. The range must be stored
                    // before UpdateAlarmValuesOnInputRangeChange runs so that the alarms are
                    // recomputed for the new range.
                    _ifxObject.InputRange = Convert.ToByte(InputRange[_selectedInputRange].Value);
                    _ifxObject.UpdateAlarmValuesOnInputRangeChange();

                    NotifyConfigurationChanged();
                    // The range decides whether the percent-range format is listed, so DataFormats
                    // and its selected index are re-raised along with the recomputed alarm limits
                    // and their bounds.
                    NotifyPropertyChanged("DataFormats");
                    NotifyPropertyChanged("SelectedDataFormat");
                    NotifyPropertyChanged("AlarmDecimalPosition");
                    NotifyPropertyChanged("AlarmLimitUnitCaption");
                    NotifyPropertyChanged("HHAlarmValue");
                    NotifyPropertyChanged("HAlarmValue");
                    NotifyPropertyChanged("LAlarmValue");
                    NotifyPropertyChanged("LLAlarmValue");
                    NotifyPropertyChanged("HHAlarmChecked");
                    NotifyPropertyChanged("HAlarmChecked");
                    NotifyPropertyChanged("LAlarmChecked");
                    NotifyPropertyChanged("LLAlarmChecked");
                    NotifyPropertyChanged("MaximumAlarmValue");
                    NotifyPropertyChanged("MinimumAlarmValue");
                    NotifyPropertyChanged("HHAlarmEnable");
                    NotifyPropertyChanged("HAlarmEnable");
                    NotifyPropertyChanged("LAlarmEnable");
                    NotifyPropertyChanged("LLAlarmEnable");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }

        public int SelectedDataFormat
        {
            get
            {
                // Same lookup as SelectedInputRange, but over the filtered DataFormats list; the
                // model's current format must be present in it.
                _selectedDataFormat = DataFormats.Select((item, index) => new { Item = item, Index = index }).First(s => Convert.ToByte(s.Item.Value) == _ifxObject.InputFormat).Index;
                return _selectedDataFormat;
            }
            set
            {
                if (_selectedDataFormat != value && value != -1)
                {
                    _selectedDataFormat = value;
                    // Order matters here: SelectedInputFormat takes the new list index,
                    // UpdateAlarmControlOnDataFormatChanged then runs while InputFormat still
                    // holds the previous code, and only afterwards is InputFormat updated.
                    _ifxObject.SelectedInputFormat = _selectedDataFormat;

                    NotifyConfigurationChanged();
                    _ifxObject.UpdateAlarmControlOnDataFormatChanged();
                    // The format code is read from the filtered list at the chosen position.
                    _ifxObject.InputFormat = Convert.ToByte(DataFormats[_selectedDataFormat].Value);

                    NotifyPropertyChanged("AlarmIncrement");
                    NotifyPropertyChanged("AlarmDecimalPosition");
                    NotifyPropertyChanged("AlarmLimitUnitCaption");
                    NotifyPropertyChanged("HHAlarmValue");
                    NotifyPropertyChanged("HAlarmValue");
                    NotifyPropertyChanged("LAlarmValue");
                    NotifyPropertyChanged("LLAlarmValue");
                    NotifyPropertyChanged("HHAlarmEnable");
                    NotifyPropertyChanged("HAlarmEnable");
                    NotifyPropertyChanged("LAlarmEnable");
                    NotifyPropertyChanged("LLAlarmEnable");
                    NotifyPropertyChanged("HHAlarmChecked");
                    NotifyPropertyChanged("HAlarmChecked");
                    NotifyPropertyChanged("LAlarmChecked");
                    NotifyPropertyChanged("LLAlarmChecked");
                    NotifyPropertyChanged("MaximumAlarmValue");
                    NotifyPropertyChanged("MinimumAlarmValue");
                    // Only a format change or a reset re-raises the numeric bounds; a range change
                    // does not.
                    NotifyPropertyChanged("MaximumNumericValue");
                    NotifyPropertyChanged("MinimumNumericValue");
                    // A new format can add or remove the -10..10V entry, so the range list and its
                    // index are re-raised.
                    NotifyPropertyChanged("InputRange");
                    NotifyPropertyChanged("SelectedInputRange");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }
        /// <summary>
        /// Used to display the alarm limit unit.
        /// </summary>
        public string AlarmLimitUnitCaption
        {
            get { return _ifxObject.AlarmLimitUnitCaption; }
        }
        #region HHAlarmValues

        public bool HHAlarmChecked
        {
            get
            {
                _hhAlarmChecked = _ifxObject.IsHHAlarmEnabled;
                return _hhAlarmChecked;
            }
            set
            {
                // The stored-value flag is cleared on every user change to the HH checkbox or
                // value, before the model is updated.
                _ifxObject.UseHHStoredValue = false;
                // There is no equality check, so each assignment calls UpdateHHAlarm and raises
                // notifications even when the value is unchanged.
                _hhAlarmChecked = value;
                _ifxObject.UpdateHHAlarm(_hhAlarmChecked);
                NotifyConfigurationChanged();
                NotifyPropertyChanged("HHAlarmEnable");
                NotifyPropertyChanged("HHAlarmValue");
                // Re-raises the neighbouring H value so its binding re-reads it and re-runs its
                // validation. The chain runs HH↔H↔L↔LL.
                NotifyPropertyChanged("HAlarmValue");
                NotifyPropertyChanged("IsResetButtonEnabled");
            }
        }

        public bool HHAlarmEnable
        {
            get
            {
                // Reads the HHAlarmChecked getter, which refreshes its cache from the model.
                return ChannelEnable && HHAlarmChecked;
            }
        }

        public decimal HHAlarmValue
        {
            get
            {
                _hhalarmValue = _ifxObject.HHAlarm;
                return _hhalarmValue;
            }
            set
            {
                // Compares against the value most recently read from or written to the model.
                if (value != _hhalarmValue)
                {
                    _ifxObject.UseHHStoredValue = false;
                    _hhalarmValue = value;
                    _ifxObject.HHAlarm = _hhalarmValue;
                    OnPropertyChanged("HHAlarmValue");
                    OnPropertyChanged("HHAlarmEnable");
                    OnPropertyChanged("HHAlarmChecked");
                    // H is re-raised because its validity depends on HH.
                    OnPropertyChanged("HAlarmValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }
        #endregion

        #region HAlarmValues

        public bool HAlarmChecked
        {
            get
            {
                _hAlarmChecked = _ifxObject.IsHAlarmEnabled;
                return _hAlarmChecked;
            }
            set
            {
                // H-alarm counterpart of the HH logic; its neighbours on both sides (HH and L) are
                // re-raised.
                _ifxObject.UseHStoredValue = false;
                _hAlarmChecked = value;
                _ifxObject.UpdateHAlarm(_hAlarmChecked);
                NotifyConfigurationChanged();
                NotifyPropertyChanged("HAlarmEnable");
                NotifyPropertyChanged("HAlarmValue");
                NotifyPropertyChanged("HHAlarmValue");
                NotifyPropertyChanged("LAlarmValue");
                NotifyPropertyChanged("IsResetButtonEnabled");
            }
        }

        public bool HAlarmEnable
        {
            get
            {
                return ChannelEnable && HAlarmChecked;
            }
        }

        public decimal HAlarmValue
        {
            get
            {
                _halarmValue = _ifxObject.HAlarm;
                return _halarmValue;
            }
            set
            {
                if (value != _halarmValue)
                {
                    // Clears the stored-value flag before writing, as the other alarm value
                    // setters do.
                    _ifxObject.UseHStoredValue = false;
                    _halarmValue = value;
                    _ifxObject.HAlarm = _halarmValue;
                    OnPropertyChanged("HAlarmValue");
                    OnPropertyChanged("HAlarmEnable");
                    OnPropertyChanged("HAlarmChecked");
                    // H sits between HH and L, so both neighbours are re-raised for re-validation.
                    OnPropertyChanged("HHAlarmValue");
                    OnPropertyChanged("LAlarmValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }
        #endregion

        #region LLAlarmValues

        public bool LLAlarmChecked
        {
            get
            {
                _llAlarmChecked = _ifxObject.IsLLAlarmEnabled;
                return _llAlarmChecked;
            }
            set
            {
                // LL mirrors HH on the low side; its only neighbour is L.
                _ifxObject.UseLLStoredValue = false;
                _llAlarmChecked = value;
                _ifxObject.UpdateLLAlarm(_llAlarmChecked);
                NotifyConfigurationChanged();
                NotifyPropertyChanged("LLAlarmEnable");
                NotifyPropertyChanged("LLAlarmValue");
                NotifyPropertyChanged("LAlarmValue");
                NotifyPropertyChanged("IsResetButtonEnabled");
            }
        }

        public bool LLAlarmEnable
        {
            get
            {
                return ChannelEnable && LLAlarmChecked;
            }
        }

        public decimal LLAlarmValue
        {
            get
            {
                _llalarmValue = _ifxObject.LLAlarm;
                return _llalarmValue;
            }
            set
            {
                if (value != _llalarmValue)
                {
                    // Same write and notify sequence as HHAlarmValue, with L as the dependent
                    // neighbour.
                    _ifxObject.UseLLStoredValue = false;
                    _llalarmValue = value;
                    _ifxObject.LLAlarm = _llalarmValue;
                    OnPropertyChanged("LLAlarmValue");
                    OnPropertyChanged("LLAlarmEnable");
                    OnPropertyChanged("LLAlarmChecked");
                    OnPropertyChanged("LAlarmValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }
        #endregion

        #region LAlarmValues

        public bool LAlarmChecked
        {
            get
            {
                _lAlarmChecked = _ifxObject.IsLAlarmEnabled;
                return _lAlarmChecked;
            }
            set
            {
                // The model's flag is spelled UseLStroedValue; it is cleared just as for the other
                // three alarms.
                _ifxObject.UseLStroedValue = false;
                _lAlarmChecked = value;
                _ifxObject.UpdateLAlarm(_lAlarmChecked);
                NotifyConfigurationChanged();
                NotifyPropertyChanged("LAlarmEnable");
                NotifyPropertyChanged("LAlarmValue");
                NotifyPropertyChanged("LLAlarmValue");
                NotifyPropertyChanged("HAlarmValue");
                NotifyPropertyChanged("IsResetButtonEnabled");
            }
        }

        public bool LAlarmEnable
        {
            get
            {
                return ChannelEnable && LAlarmChecked;
            }
        }

        public decimal LAlarmValue
        {
            get
            {
                _lalarmValue = _ifxObject.LAlarm;
                return _lalarmValue;
            }
            set
            {
                if (value != _lalarmValue)
                {
                    // L sits between LL and H, so both are re-raised after the write.
                    _ifxObject.UseLStroedValue = false;
                    _lalarmValue = value;
                    _ifxObject.LAlarm = _lalarmValue;
                    OnPropertyChanged("LAlarmValue");
                    OnPropertyChanged("LAlarmEnable");
                    OnPropertyChanged("LAlarmChecked");
                    OnPropertyChanged("LLAlarmValue");
                    OnPropertyChanged("HAlarmValue");
                    NotifyPropertyChanged("IsResetButtonEnabled");
                }
            }
        }
        #endregion

        /// <summary>
        /// Re-raised after range changes, format changes and resets.
        /// </summary>
        public int AlarmDecimalPosition
        {
            get
            {
                return _ifxObject.AlarmDecimalPosition;
            }
        }

        /// <summary>
        /// Re-raised only on format changes; UpdateUIOnReset does not include it.
        /// </summary>
        public decimal AlarmIncrement
        {
            get
            {
                return _ifxObject.AlarmIncrement;
            }
        }

        /// <summary>
        /// MaximumAlarmValue and MinimumAlarmValue are re-raised after range changes, format
        /// changes and resets.
        /// </summary>
        public decimal MaximumAlarmValue
        {
            get
            {
                return _ifxObject.MaximumAlarmValue;
            }
        }

        public decimal MinimumAlarmValue
        {
            get
            {
                return _ifxObject.MinimumAlarmValue;
            }
        }

        public decimal MaximumNumericValue
        {
            get
            {
                return _ifxObject.MaximumNumericValue;
            }
        }
        public decimal MinimumNumericValue
        {
            get
            {
                return _ifxObject.MinimumNumericValue;
            }
        }
        public RelayCommand ResetButtonAction
        {
            get
            {
                // The command is created lazily on first read and reused; its parameter is
                // ignored.
                return _resetButtonAction ?? (_resetButtonAction = new RelayCommand(param =>
                {
                    ResetIFxConfig();
                }));
            }
        }

        #endregion

        #region Public Method
        public void ResetIFxConfig()
        {
            // The model is reset first, so every property re-raised below reads the restored
            // values.
            _ifxObject.ResetData();
            UpdateUIOnReset();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Re-raises the lists, the selections, the alarm states and values, and the bounds.
        /// ChannelEnable and AlarmIncrement are not included.
        /// </summary>
        private void UpdateUIOnReset()
        {
            NotifyPropertyChanged("InputRange");
            NotifyPropertyChanged("InputFilters");
            NotifyPropertyChanged("DataFormats");
            NotifyPropertyChanged("SelectedInputFilter");
            NotifyPropertyChanged("SelectedInputRange");
            NotifyPropertyChanged("SelectedDataFormat");
            NotifyPropertyChanged("AlarmLimitUnitCaption");
            NotifyPropertyChanged("AlarmDecimalPosition");
            NotifyPropertyChanged("HHAlarmChecked");
            NotifyPropertyChanged("HHAlarmEnable");
            NotifyPropertyChanged("HHAlarmValue");
            NotifyPropertyChanged("HAlarmChecked");
            NotifyPropertyChanged("HAlarmEnable");
            NotifyPropertyChanged("HAlarmValue");
            NotifyPropertyChanged("LAlarmChecked");
            NotifyPropertyChanged("LAlarmEnable");
            NotifyPropertyChanged("LAlarmValue");
            NotifyPropertyChanged("LLAlarmChecked");
            NotifyPropertyChanged("LLAlarmEnable");
            NotifyPropertyChanged("LLAlarmValue");
            NotifyPropertyChanged("MaximumAlarmValue");
            NotifyPropertyChanged("MinimumAlarmValue");
            NotifyPropertyChanged("IsResetButtonEnabled");
            NotifyPropertyChanged("MaximumNumericValue");
            NotifyPropertyChanged("MinimumNumericValue");
        }
        #endregion Private Method

        /// <summary>
        /// Returns null when the property is valid, when it is not one of the four alarm values, or
        /// when the channel is disabled.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            string errorMessage = null;

            if (ChannelEnable)
            {
                #region Errors
                switch (propertyName)
                {
                    case "HHAlarmValue":
                        // A null validator produces no error for this property.
                        IFxValidator validatorHH = _ifxObject.GetValidator();
                        if (validatorHH != null)
                        {
                            string hAlarmEnableError = null;
                            // The H enable check runs first, and any error from it replaces the HH
                            // range check rather than being combined with it.
                            validatorHH.ValidateHAlarmEnableSetting(ref hAlarmEnableError);
                            if (string.IsNullOrEmpty(hAlarmEnableError))
                            {
                                validatorHH.ValidateHHAlarmRange(ref errorMessage);
                            }
                            else
                            {
                                errorMessage = hAlarmEnableError;
                            }
                        }
                        break;

                    case "HAlarmValue":
                        IFxValidator validatorH = _ifxObject.GetValidator();
                        if (validatorH != null)
                        {
                            // Only the range check applies to H; no enable-setting check is made
                            // for this property.
                            validatorH.ValidateHAlarmRange(ref errorMessage);
                        }
                        break;

                    case "LAlarmValue":
                        IFxValidator validatorL = _ifxObject.GetValidator();
                        if (validatorL != null)
                        {
                            validatorL.ValidateLAlarmRange(ref errorMessage);
                        }
                        break;

                    case "LLAlarmValue":
                        IFxValidator validatorLL = _ifxObject.GetValidator();
                        if (validatorLL != null)
                        {
                            string lAlarmEnableError = null;
                            // Mirror of the HH case: an error from the L enable check takes
                            // precedence over the LL range check.
                            validatorLL.ValidateLAlarmEnableSetting(ref lAlarmEnableError);
                            if (string.IsNullOrEmpty(lAlarmEnableError))
                            {
                                validatorLL.ValidateLLAlarmRange(ref errorMessage);
                            }
                            else
                            {
                                errorMessage = lAlarmEnableError;
                            }
                        }
                        break;
                }
                #endregion
            }

            return errorMessage;
        }
    }
}
