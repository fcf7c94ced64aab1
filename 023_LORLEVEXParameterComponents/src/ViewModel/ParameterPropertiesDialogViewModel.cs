using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Model;
using LORLEVEX.ParameterComponents.View;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Input;
using System.Windows;
using System.Drawing;
using System.Text.RegularExpressions;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    /// <summary>
    /// ViewModel for the Parameter Properties Dialog
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "EventAggregator")]
    public class ParameterPropertiesDialogViewModel : NotifyDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Guid passed on every event aggregator publish so that closing the dialog targets the
        /// same modal scope that opened it.
        /// </summary>
        private Guid m_frameworkModalScope;

        /// <summary>
        /// Is internal value being edited
        /// </summary>
        private bool m_isInternalValueEditing;

        /// <summary>
        /// Is value being edited
        /// </summary>
        private bool m_isValueEditing;

        /// <summary>
        /// Properties model
        /// </summary>
        private IParameterProperties m_propertiesModel;

        /// <summary>
        /// Text the user is typing in the internal value box, in the selected base; returned while
        /// editing so the box is not rewritten from the model on every keystroke.
        /// </summary>
        private string m_cachedInternalVal;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the negative sign 
        /// (and +/- button) should be allowed for this parameter
        /// </summary>
        public bool AllowNegativeSign
        {
            get
            {
                return m_allowNegativeSign;
            }

            private set
            {
                m_allowNegativeSign = value;
                RaisePropertyChanged("AllowNegativeSign");
            }
        }

        /// <summary>
        /// Gets a collection of Bit items
        /// </summary>
        public ObservableCollection<BitItem> BitList
        {
            get
            {
                return m_propertiesModel.BitList;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this parameter can be written towards the unit.
        /// </summary>
        /// <value><c>true</c> if this parameter can be written; otherwise, <c>false</c>.</value>
        public bool CanWrite
        {
            get
            {
                return m_propertiesModel.CanWrite;
            }
        }

        /// <summary>
        /// Gets a collection of Combo box items
        /// </summary>
        public string[] ComboItems
        {
            get
            {
                return m_propertiesModel.ComboItems;
            }
        }

        /// <summary>
        /// Gets the Control type
        /// </summary>
        public ParameterCellType ControlType
        {
            get
            {
                return m_propertiesModel.ControlType;
            }
        }

        /// <summary>
        /// Gets the convert to binary command
        /// </summary>
        public ICommand ConvertToBin
        {
            get
            {
                // A new command object is created on every read; it holds no state, so this only
                // costs an allocation per binding.
                return new RelayCommand(SetValueBin);
            }
        }

        /// <summary>
        /// Gets the convert to decimal command
        /// </summary>
        public ICommand ConvertToDec
        {
            get
            {
                return new RelayCommand(SetValueDec);
            }
        }

        /// <summary>
        /// Gets the convert to hexadecimal command
        /// </summary>
        public ICommand ConvertToHex
        {
            get
            {
                return new RelayCommand(SetValueHex);
            }
        }

        /// <summary>
        /// Gets the resultlink clicking command
        /// </summary>
        /// <value>The resultlink clicking command.</value>
        public ICommand ResultLinkClickedCommand
        {
            get
            {
                return new RelayCommand(CloseAndRunResultLink);
            }
        }

        /// <summary>
        /// Gets the Parameter DIB content
        /// </summary>
        public IParameterDIB DibContent
        {
            get
            {
                return m_propertiesModel.DibContent;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has range.
        /// </summary>
        public bool HasRange
        {
            get
            {
                // A range is shown only when both Min and Max are non-empty; a BitEnum never shows
                // one even when both are set.
                if (string.IsNullOrEmpty(Min))
                {
                    return false;
                }
                else if (string.IsNullOrEmpty(Max))
                {
                    return false;
                }
                else if (ControlType == ParameterCellType.BitEnum)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the Help
        /// </summary>
        public HelpImageViewModel Help { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [internal value control contents are enabled]
        /// </summary>
        public bool InternalValueControlEnabled
        {
            get
            {
                // Stays disabled for read-only parameters even if the model itself enables the
                // internal value control.
                return m_propertiesModel.InternalValueControlEnabled && CanWrite;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [internal value is editing].
        /// </summary>
        /// <value><c>true</c> if [internal value is editing]; otherwise, <c>false</c>.</value>
        public bool InternalValueIsEditing
        {
            get
            {
                return m_isInternalValueEditing;
            }

            set
            {
                // Only a real change resyncs the cache; a repeated true would otherwise overwrite
                // the user's partial text with the model value.
                if (m_isInternalValueEditing != value)
                {
                    m_isInternalValueEditing = value;
                    m_propertiesModel.InternalValueIsEditing = value;

                    // Whenever editing starts or stops, the cache is refilled from the model in
                    // the current base, so editing begins from the displayed value.
                    m_cachedInternalVal = ConvertToType(m_propertiesModel.InternalValueText);
                    RaisePropertyChanged("InternalValueText");
                }
            }
        }

        private InternalValueType m_internalValueType = InternalValueType.Dec;

        /// <summary>
        /// Gets or sets the maximum internal value length.
        /// </summary>
        /// <value>
        /// The maximum internal value length.
        /// </value>
        public int InternalValueMaxLength
        {
            get
            {
                return m_internalValueMaxLength;
            }

            set
            {
                m_internalValueMaxLength = value;
                RaisePropertyChanged("InternalValueMaxLength");
            }
        }

        /// <summary>
        /// 100 is the decimal limit; ConvertToType lowers it to the bit or digit count when binary
        /// or hex is selected.
        /// </summary>
        private int m_internalValueMaxLength = 100;

        /// <summary>
        /// Gets or sets the internal value text.
        /// </summary>
        public string InternalValueText
        {
            get
            {
                // Validation runs on every read so that the error state follows changes that came
                // from the model as well as from the user.
                GetValidationError("InternalValueText");

                if (!InternalValueIsEditing)
                {
                    return ConvertToType(m_propertiesModel.InternalValueText);
                }
                else
                {
                    return m_cachedInternalVal;
                }
            }

            set
            {
                // The raw typed text is kept before conversion, so a value that will not convert
                // (for example "12" in binary mode) still shows as typed.
                m_cachedInternalVal = value;
                // The model always stores decimal text; for example "FF" in unsigned hex mode
                // becomes "255".
                var displayText = ConvertBackToDecimal(value);
                if (m_propertiesModel.InternalValueText != displayText)
                {
                    m_propertiesModel.InternalValueText = displayText;
                    GetValidationError("InternalValueText");
                }
            }
        }

        /// <summary>
        /// Gets the parameter maximum value
        /// </summary>
        public string Max
        {
            get
            {
                return m_propertiesModel.Max;
            }
        }

        /// <summary>
        /// Gets the parameter minimum value
        /// </summary>
        public string Min
        {
            get
            {
                return m_propertiesModel.Min;
            }
        }

        private bool m_radiosEnabled = true;

        /// <summary>
        /// Gets or sets a value indicating whether [radios enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [radios enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool RadiosEnabled
        {
            get
            {
                return m_radiosEnabled;
            }

            private set
            {
                m_radiosEnabled = value;
                RaisePropertyChanged("RadiosEnabled");
            }
        }

        /// <summary>
        /// Gets the read-only description.
        /// </summary>
        public string ReadOnlyDescription
        {
            get
            {
                return m_propertiesModel.ReadOnlyDescription;
            }
        }

        /// <summary>
        /// Gets the resultlink for the read-only description hyperlink.
        /// </summary>
        /// <value>The read-only description help resultlink.</value>
        public ResultLink ReadOnlyDescriptionHelpResultlink
        {
            get
            {
                return m_propertiesModel.ReadOnlyDescriptionHelpResultlink;
            }
        }

        private bool m_allowNegativeSign = true;

        private string m_regex = "[0-9]";

        /// <summary>
        /// Gets the regex.
        /// </summary>
        public string Regex
        {
            get
            {
                return m_regex;
            }

            private set
            {
                m_regex = value;
                RaisePropertyChanged("Regex");
            }
        }

        /// <summary>
        /// Gets the submit command
        /// </summary>
        public ICommand SubmitCommand { get; private set; }

        /// <summary>
        /// Gets the title
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the parameter units
        /// </summary>
        public string Units
        {
            get
            {
                return m_propertiesModel.Units;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [value control contents are enabled]
        /// </summary>
        public bool ValueControlEnabled
        {
            get
            {
                return m_propertiesModel.ValueControlEnabled;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [value is editing].
        /// </summary>
        /// <value><c>true</c> if [value is editing]; otherwise, <c>false</c>.</value>
        public bool ValueIsEditing
        {
            get
            {
                return m_isValueEditing;
            }

            set
            {
                if (m_isValueEditing != value)
                {
                    m_isValueEditing = value;
                    m_propertiesModel.ValueIsEditing = value;
                    RaisePropertyChanged("ValueText");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is diagnostic items.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is diagnostic items; otherwise, <c>false</c>.
        /// </value>
        public bool IsDiagnosticItems { get; internal set; }

        /// <summary>
        /// Gets or sets the value text.
        /// </summary>
        /// <value>The value text.</value>
        public string ValueText
        {
            get
            {
                GetValidationError("ValueText");
                // Unlike the internal value, this text is not converted; it passes straight
                // through to the model.
                return m_propertiesModel.ValueText;
            }

            set
            {
                if (m_propertiesModel.ValueText != value)
                {
                    m_propertiesModel.ValueText = value;
                    GetValidationError("ValueText");
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterPropertiesDialogViewModel"/> class.
        /// </summary>
        /// <param name="propertiesModel">The properties model.</param>
        /// <param name="help">The help</param>
        /// <param name="frameworkModalScope">framework's modal scope to use for calls to the event aggregator</param>
        public ParameterPropertiesDialogViewModel(IParameterProperties propertiesModel, HelpImageViewModel help, Guid frameworkModalScope)
        {
            //set properties model and help
            m_propertiesModel = propertiesModel;
            Help = help;

            //set name
            Title = propertiesModel.Name;

            //assign modal scope
            m_frameworkModalScope = frameworkModalScope;

            //if writable
            SetSubmitCommand();

            //listen on model property changed
            propertiesModel.PropertyChanged += new PropertyChangedEventHandler(PropertiesModel_PropertyChanged);
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Will notify the model to disable updates from externally triggered events
        /// </summary>
        /// <remarks>
        /// This is to allow the original form to not update while the dialog is up
        /// </remarks>
        public void DisableUpdates()
        {
            m_propertiesModel.DisableUpdates();
        }

        /// <summary>
        /// Will notify the model to enable updates from externally triggered events
        /// </summary>
        /// <remarks>
        /// This is to allow the original form to not update while the dialog is up
        /// </remarks>
        public void EnableUpdates()
        {
            m_propertiesModel.EnableUpdates();
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Closes the dialog
        /// </summary>
        private void CloseModal()
        {
            //close dialog
            UdcFullBlockingEventArgs fullEvent = new UdcFullBlockingEventArgs(m_frameworkModalScope);
            fullEvent.CloseModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(fullEvent);
            EventAggregatorSingleton.Instance.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Commits the data.
        /// </summary>
        /// <param name="obj">Command parameter</param>
        private void CommitData(object obj)
        {
            //if validation fails
            if (base.HasErrors && (this.ValueControlEnabled || this.InternalValueControlEnabled))
            {
                ImageStringMessage outOfRangeMsg =
                    new ImageStringMessage(
                        Properties.Resources.Validation_ParamProp_Header,
                        Properties.Resources.Validation_ParamProp_Message);
                outOfRangeMsg.Image = SystemIcons.Error.ToBitmap();
                BasicMessageHelper.ShowMessageBox(outOfRangeMsg);
            }
            else
            {
                //write value to parameter list
                m_propertiesModel.WriteToParameterList();

                CloseModal();
            }
        }

        private string ConvertBackToDecimal(string internalValue)
        {
            // Empty input is kept empty rather than parsed, so clearing the box clears the model
            // text.
            if (internalValue == string.Empty)
            {
                return internalValue;
            }
            else
            {
                //we need to determine the signed-ness of the parameter based on the DataType
                if (m_internalValueType == InternalValueType.Bin && m_propertiesModel.CanParameterTypeBeSigned == true)
                {
                    long tmpd = 0;

                    // This check only accepts text made of 0s and 1s (as "0101" is) that fits in 64
                    // bits; the actual value is read as base 2 on the next line.
                    if (internalValue.Length <= 64 && internalValue.Trim('0', '1').Length == 0)
                    {
                        // Signed 16- and 32-bit types read their full width with a leading 1 as
                        // negative, matching the two's complement shown by ConvertToType.
                        tmpd = Convert.ToInt64(internalValue, 2);
                        return ToSignedText(tmpd);
                    }
                }
                else if (m_internalValueType == InternalValueType.Bin && m_propertiesModel.CanParameterTypeBeSigned == false)
                {
                    ulong tmpul = 0;

                    if (internalValue.Length <= 64 && internalValue.Trim('0', '1').Length == 0)
                    {
                        tmpul = Convert.ToUInt64(internalValue, 2);
                        return tmpul.ToString(CultureInfo.CurrentCulture);
                    }
                }
                else if (m_internalValueType == InternalValueType.Hex && m_propertiesModel.CanParameterTypeBeSigned == true)
                {
                    long tmpd = 0;

                    // HexNumber takes no sign or 0x prefix, so "-1" or "0x1F" fails here and is
                    // passed on unchanged.
                    if (long.TryParse(internalValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tmpd))
                    {
                        return ToSignedText(tmpd);
                    }
                }
                else if (m_internalValueType == InternalValueType.Hex && m_propertiesModel.CanParameterTypeBeSigned == false)
                {
                    ulong tmpul = 0;

                    if (ulong.TryParse(internalValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tmpul))
                    {
                        return Convert.ToUInt64(internalValue, 16).ToString(CultureInfo.CurrentCulture);
                    }
                }

                // Decimal mode, or text that does not parse in the selected base, falls through
                // unchanged.
                return internalValue;
            }
        }

        /// <summary>
        /// Reads a value within the width of a signed 16- or 32-bit type as two's complement.
        /// </summary>
        /// <param name="value">The value read from the text.</param>
        private string ToSignedText(long value)
        {
            if (m_propertiesModel.DataTypeSize == DataSize.SignedInt16 && value >= 0 && value <= ushort.MaxValue)
            {
                return unchecked((short)value).ToString(CultureInfo.CurrentCulture);
            }

            if (m_propertiesModel.DataTypeSize == DataSize.SignedInt32 && value >= 0 && value <= uint.MaxValue)
            {
                return unchecked((int)value).ToString(CultureInfo.CurrentCulture);
            }

            return value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Convers the internal value to the selected type.
        /// Dec = decimal, hex = hexadecimal, bin = binary
        /// </summary>
        /// <param name="internalValue">The internal value.</param>
        private string ConvertToType(string internalValue)
        {
            if (internalValue == string.Empty)
            {
                return internalValue;
            }
            else
            {
                // The base radio buttons are enabled only while the value parses for its data
                // type; every unparsed path reaches the reset to false at the end.
                RadiosEnabled = true;

                if (m_propertiesModel.DataTypeSize == DataSize.Bool_16 || m_propertiesModel.DataTypeSize == DataSize.UnsignedInt16)
                {
                    ushort tmpd = 0;

                    if (m_internalValueType == InternalValueType.Bin)
                    {
                        InternalValueMaxLength = 16;
                        if (ushort.TryParse(internalValue, out tmpd))
                        {
                            // The 16-bit forms are padded to their full width, for example 5
                            // becomes "0000000000000101".
                            return Convert.ToString(tmpd, 2).PadLeft(16, '0');
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Hex)
                    {
                        InternalValueMaxLength = 4;
                        if (ushort.TryParse(internalValue, out tmpd))
                        {
                            // Hex output is not padded; 10 shows as "A", not "000A".
                            return Convert.ToString(tmpd, 16).ToUpper(CultureInfo.CurrentCulture);
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Dec)
                    {
                        if (ushort.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, CultureInfo.CurrentCulture);
                        }
                    }
                }
                else if (m_propertiesModel.DataTypeSize == DataSize.Bool_32 || m_propertiesModel.DataTypeSize == DataSize.UnsignedInt32)
                {
                    uint tmpd = 0;

                    if (m_internalValueType == InternalValueType.Bin)
                    {
                        InternalValueMaxLength = 32;
                        if (uint.TryParse(internalValue, out tmpd))
                        {
                            //we need to pad it to a minimum of 32 because Convert.ToString trims the leading 0s
                            return Convert.ToString(tmpd, 2).PadLeft(32, '0');
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Hex)
                    {
                        InternalValueMaxLength = 8;
                        if (uint.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, 16).ToUpper(CultureInfo.CurrentCulture);
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Dec)
                    {
                        if (uint.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, CultureInfo.CurrentCulture);
                        }
                    }
                }
                else if (m_propertiesModel.DataTypeSize == DataSize.Byte)
                {
                    // The Byte size is parsed as a short, so text up to 32767 still converts; 8 is
                    // only a display and input length.
                    short tmpd = 0;

                    if (m_internalValueType == InternalValueType.Bin)
                    {
                        InternalValueMaxLength = 8;

                        if (short.TryParse(internalValue, out tmpd))
                        {
                            // A negative short turns into 16 binary digits, longer than the
                            // 8-character limit set above.
                            return Convert.ToString(tmpd, 2).PadLeft(8, '0');
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Hex)
                    {
                        InternalValueMaxLength = 2;
                        if (short.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, 16).ToUpper(CultureInfo.CurrentCulture);
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Dec)
                    {
                        if (short.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, CultureInfo.CurrentCulture);
                        }
                    }
                }
                else if (m_propertiesModel.DataTypeSize == DataSize.SignedInt16)
                {
                    short tmpd = 0;

                    if (m_internalValueType == InternalValueType.Bin)
                    {
                        InternalValueMaxLength = 16;
                        if (short.TryParse(internalValue, out tmpd))
                        {
                            // Negative values show as two's complement, for example -1 gives
                            // sixteen 1s or "FFFF".
                            return Convert.ToString(tmpd, 2).PadLeft(16, '0');
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Hex)
                    {
                        InternalValueMaxLength = 4;
                        if (short.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, 16).ToUpper(CultureInfo.CurrentCulture);
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Dec)
                    {
                        if (short.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, CultureInfo.CurrentCulture);
                        }
                    }
                }
                else if (m_propertiesModel.DataTypeSize == DataSize.SignedInt32)
                {
                    int tmpd = 0;

                    if (m_internalValueType == InternalValueType.Bin)
                    {
                        InternalValueMaxLength = 32;

                        if (int.TryParse(internalValue, out tmpd))
                        {
                            //we need to pad it to a minimum of 32 because Convert.ToString trims the leading 0s
                            return Convert.ToString(tmpd, 2).PadLeft(32, '0');
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Hex)
                    {
                        InternalValueMaxLength = 8;
                        if (int.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, 16).ToUpper(CultureInfo.CurrentCulture);
                        }
                    }
                    else if (m_internalValueType == InternalValueType.Dec)
                    {
                        if (int.TryParse(internalValue, out tmpd))
                        {
                            return Convert.ToString(tmpd, CultureInfo.CurrentCulture);
                        }
                    }
                }

                // Unknown data sizes and text that does not parse (such as "1.5") fall through
                // here; they show as is and the base choice is locked.
                RadiosEnabled = false;
                return internalValue;
            }
        }

        /// <summary>
        /// Gets the validation error.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void GetValidationError(string propertyName)
        {
            Result validationResult;

            switch (propertyName)
            {
                case "InternalValueText":
                    validationResult = m_propertiesModel.ValidateInternalValue();
                    break;
                case "ValueText":

                    // Only numeric cells are range-checked; combo and bit cells always validate as
                    // successful.
                    if (ControlType != ParameterCellType.TextBlock)
                    {
                        validationResult = Result.GetSuccessResult();
                    }
                    else
                    {
                        validationResult = m_propertiesModel.ValidateValue();
                    }

                    break;
                default:
                    validationResult = Result.GetSuccessResult();
                    break;
            }

            // Every call replaces the stored error for the property, so a later success clears an
            // earlier failure.
            base.UpdateError(propertyName, validationResult);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the PropertiesModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void PropertiesModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //send property name on
            RaisePropertyChanged(e.PropertyName);

            //if read-only changes
            if (e.PropertyName == "CanWrite")
            {
                //reset submit command
                SetSubmitCommand();
            }
        }

        /// <summary>
        /// Sets the submit command if writable is true, otherwise null
        /// </summary>
        private void SetSubmitCommand()
        {
            //if not writable
            if (!m_propertiesModel.CanWrite)
            {
                // A null command disables the submit button in the binding; it is rebuilt whenever
                // CanWrite changes.
                SubmitCommand = null;
                RaisePropertyChanged("SubmitCommand");
            }
            else
            {
                SubmitCommand = new RelayCommand(CommitData);
                RaisePropertyChanged("SubmitCommand");
            }
        }

        private void SetValueBin(object obj)
        {
            // Binary keeps the current max length until ConvertToType sets it from the data size;
            // for a value that will not convert, the 100 from decimal or hex stays in force.
            this.Regex = "(0|1)";
            this.AllowNegativeSign = false;
            m_internalValueType = InternalValueType.Bin;
            // Raising this causes a re-read, which converts the model's decimal value into the new
            // base.
            this.RaisePropertyChanged("InternalValueText");
        }

        private void SetValueDec(object obj)
        {
            this.InternalValueMaxLength = 100;
            this.Regex = "[0-9]";
            this.AllowNegativeSign = true;
            m_internalValueType = InternalValueType.Dec;
            this.RaisePropertyChanged("InternalValueText");
        }

        private void SetValueHex(object obj)
        {
            this.InternalValueMaxLength = 100;
            this.Regex = "[0-9a-fA-F]";
            this.AllowNegativeSign = false;
            m_internalValueType = InternalValueType.Hex;
            this.RaisePropertyChanged("InternalValueText");
        }

        /// <summary>
        /// Closes the dialog and runs the resultlink for the read-only description.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void CloseAndRunResultLink(object obj)
        {
            // The dialog is closed before the link action runs, so the action never starts under
            // the open modal.
            CloseModal();
            m_propertiesModel.ReadOnlyDescriptionHelpResultlink.ResultAction.Invoke();
        }
        #endregion
        private enum InternalValueType
        {
            Dec,

            Hex,

            Bin,
        }
    }
}
