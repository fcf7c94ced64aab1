using System;
using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;
using System.Globalization;
using System.Windows;
using System.Text.RegularExpressions;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// Business logic for Safety Configuration Page
    /// </summary>
    public class SafetyConfigurationViewModel : NotifyPropertyChanged, ISafetyConfigurationViewModel
    {
        /// <summary>
        /// The pattern also matches an empty string, so an empty signature ID passes the hex check.
        /// </summary>
        private const string s_HexRegex = "^[A-Fa-f0-9]*$";
        private const string s_EmptyFormat = " ";
        private const string s_ZeroString = "0";
        private const string s_TimeFormat = "HH:mm:ss.fff";

        private bool m_signatureChecked;

        private ISafetyConfiguration m_model;

        #region Public Interface

        /// <summary>
        /// Signature date
        /// </summary>
        public DateTime? Date
        {
            get
            {
                // The date is shown only if both date and signature ID are valid; an invalid ID
                // hides the date too.
                if (!m_model.IsSignatureDateValid() || !m_model.IsSignatureIDValid())
                {
                    return null;
                }

                return m_model.Date;
            }

            set
            {
                // A null value is passed through Convert.ToDateTime, which turns null into
                // DateTime.MinValue, so the model never receives null.
                m_model.Date = value ?? Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                RaisePropertyChanged(nameof(Date));
                RaisePropertyChanged(nameof(IsCopyEnabled));
            }
        }



        /// <summary>
        /// Signature time
        /// </summary>
        public DateTime? Time
        {
            get
            {
                if (!m_model.IsSignatureTimeValid() || !m_model.IsSignatureIDValid())
                {
                    return null;
                }

                return m_model.Time;
            }

            set
            {
                // As with Date, null becomes DateTime.MinValue before reaching the model.
                m_model.Time = value ?? Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                RaisePropertyChanged(nameof(Time));
                RaisePropertyChanged(nameof(IsCopyEnabled));
            }
        }

        /// <summary>
        /// Module ownership
        /// </summary>
        public string Owner
        {
            get{return m_model.Owner;}
        }

        /// <summary>
        /// Signature id of current owner
        /// </summary>
        public string SignatureID
        {
            get
            {
                if (!m_model.IsSignatureIDValid())
                {
                    return string.Empty;
                }

                return FormatSignatureId(m_model.SignatureID);
            }

            set
            {
                // Non-hex input is dropped silently but change notifications still fire, so the
                // view reverts to the stored value; a null value throws here.
                if (Regex.IsMatch(value.ToString(CultureInfo.CurrentCulture), s_HexRegex))
                {
                    m_model.SignatureID = value;
                }

                RaisePropertyChanged(nameof(SignatureID));
                RaisePropertyChanged(nameof(IsCopyEnabled));
            }
        }

        /// <summary>
        /// Vaibility of Signature related fields(Signature, SignatureID, Date and Time)
        /// </summary>
        public bool IsSignatureVisible
        {
            get
            {
                // Local modules always show the signature; otherwise the checkbox must be ticked.
                if (m_model.IsLocal)
                {
                    return true;
                }

                if (!m_signatureChecked)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Warning visibility status for the reset command in panel
        /// </summary>
        public bool IsResetOwnershipWarningVisible
        {
            get
            {
                // Offline always hides the warning, even when the module is dirty.
                if (m_model.IsOffline)
                {
                    return false;
                }

                if (m_model.IsModuleDirty)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Reset command enable status
        /// </summary>
        public bool IsResetOwnershipEnabled
        {
            get
            {
                return m_model.IsResetOwnershipEnabled;
            }
        }

        /// <summary>
        /// Visibility of the checkbox to show Signature fields
        /// </summary>
        public bool IsSignatureCheckboxVisible => !m_model.IsLocal;

        /// <summary>
        /// Command to reset module ownership
        /// </summary>
        public ICommand ResetOwnershipCommand
        {
            get;
        }

        /// <summary>
        /// Command to change Safety Configuration in inverter
        /// </summary>
        public ICommand ResetCommand
        {
            get;
        }

        /// <summary>
        /// Command to copy current values from panel
        /// </summary>
        public ICommand CopyCommand
        {
            get;
        }

        /// <summary>
        /// Command to paste copied values to panel
        /// </summary>
        public ICommand PasteCommand
        {
            get;
        }

        /// <summary>
        /// Enabled status of the Signature fields
        /// </summary>
        public bool IsSignatureEnabled => !m_model.IsLocal;

        /// <summary>
        /// Is the checkbox to show Signature fields checked
        /// </summary>
        public bool SignatureChecked
        {
            get
            {
                return m_signatureChecked;
            }

            set
            {
                m_signatureChecked = value;
                RaisePropertyChanged(nameof(SignatureChecked));
                RaisePropertyChanged(nameof(IsSignatureVisible));
            }
        }

        /// <summary>
        /// Copy and Paste button control enabled status
        /// </summary>
        public bool IsCopyEnabled
        {
            get
            {
                return m_model.IsSignatureIDValid() && m_model.IsSignatureDateValid() && m_model.IsSignatureTimeValid();
            }
        }

        /// <summary>
        /// Owner visibility status
        /// </summary>
        public bool IsOwnerVisible
        {
            // Throws if the model returns a null Owner.
            get{return (Owner.Equals(string.Empty) == false);}
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        ///<param name="repository">Model repository</param>
        ///<param name="frameworkModalEventScope">App Scope</param>
        public SafetyConfigurationViewModel(ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_model = repository.Get<ISafetyConfiguration>();
            ResetOwnershipCommand = new RelayCommand(ResetOwnership);
            ResetCommand = new RelayCommand(Reset);
            CopyCommand = new RelayCommand(Copy);
            PasteCommand = new RelayCommand(Paste);
            // Model change names are forwarded as-is, so model and view model property names must
            // match for bindings to update.
            m_model.PropertyChanged += ModelChangedHandler;
        }

        #region Private Methods

        /// <summary>
        /// Formats the singature id to add underscore after 4 character
        /// </summary>
        /// <param name="signatureID"></param>
        /// <returns>Formated signature ID</returns>
        private string FormatSignatureId(string signatureID)
        {
            int padLength = 8;
            // Pads to eight characters and splits in the middle, e.g. "1A2B" becomes "0000_1A2B";
            // IDs longer than eight keep their length and still get "_" after the fourth
            // character.
            signatureID = signatureID.PadLeft(padLength, s_ZeroString[0]);
            return signatureID.Insert(padLength/2, "_");
        }

        /// <summary>
        /// Prompts a warning before calling ResetOwnership in model
        /// </summary>
        /// <param name="obj">Unused</param>
        private void ResetOwnership(object obj)
        {
            bool retVal = false;

            if (m_model.IsModuleIdentityMatch)
            {
                retVal = DisplayWarningMessage(Resources.Configuration_WarningHeader, Resources.Configuration_WarningMatch);
            }
            else
            {
                retVal = DisplayWarningMessage(Resources.Configuration_WarningHeader, Resources.Configuration_WarningTorvodexMatch);
            }
            if (retVal != true)
            {
                return;
            }

            // The second confirmation is asked only after the first was accepted; declining either
            // aborts without touching the model.
            if (m_model.IsTunidMismatched)
            {
                retVal = DisplayWarningMessage(Resources.Configuration_WarningHeader, Resources.Configuration_SNNWarning);
                if (retVal != true)
                {
                    return;
                }
            }

            m_model.ResetOwnership();
        }

        /// <summary>
        /// Prompts a warning before calling Reset in model
        /// </summary>
        /// <param name="obj">Unused</param>
        private void Reset(object obj)
        {
            bool retVal = false;

            if (m_model.IsModuleIdentityMatch)
            {
                retVal = DisplayWarningMessage(Resources.Configuration_WarningHeader, Resources.SafetyConfig_ResetWarningMatch);
            }
            else
            {
                retVal = DisplayWarningMessage(Resources.Configuration_WarningHeader, Resources.SafetyConfig_ResetWarningMismatch);
            }
            if (retVal != true)
            {
                return;
            }
            m_model.Reset();
        }

        /// <summary>
        /// Displays the warning message
        /// </summary>
        /// <param name="header">Message header</param>
        /// <param name="message">Message to be displayed</param>
        /// <returns>True if user selected yes, else False</returns>
        private bool DisplayWarningMessage(string header, string message)
        {
            var configurationWarning = new ImageStringMessage(header, message, MessageInputButtonData.GetYesNo())
            {
                Image = System.Drawing.SystemIcons.Warning.ToBitmap()
            };

            BasicMessageHelper.ShowMessageBox(configurationWarning);

            // Any response other than Yes, including closing the dialog, counts as a refusal.
            if (configurationWarning.Response == MessageInputButtons.Yes)
            {
                return true;
            }
                return false;
        }

        /// <summary>
        /// Validates the clipboard data before pasting
        /// </summary>
        public bool IsClipboardDataValid()
        {
            if (System.Windows.Clipboard.ContainsText())
            {
                string[] substrings = GetSubstrings(System.Windows.Clipboard.GetText());
                DateTime? date, time;
                bool validDate, validTime;
                // Expects exactly signature ID, date and time as produced by Copy and split by
                // GetSubstrings.
                if (substrings.Length != 3)
                {
                    return false;
                }

                date = ConvertToDateTime(substrings[1]);
                if (date.IsNull())
                {
                    return false;
                }

                time = ConvertToDateTime(substrings[2]);
                if (time.IsNull())
                {
                    return false;
                }

                // Parsing alone is not enough; the model must also accept the date and time
                // values.
                validDate = m_model.IsSignatureDateValid(date);
                validTime = m_model.IsSignatureTimeValid(time);

                if ((!System.Windows.Clipboard.GetText().IsNullOrEmpty()) && // Not Empty
                    (Regex.IsMatch(substrings[0], s_HexRegex)) && // Contains only HEX Characters
                    (validDate) &&
                    (validTime))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts string to DateTime
        /// </summary>
        /// <param name="value">Date as a string</param>
        /// <returns>DateTime or Null</returns>
        private DateTime? ConvertToDateTime(string value)
        {
            if (value.IsNullOrEmpty())
            {
               return null;
            }
            DateTime convertedValue;
            if (System.DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out convertedValue))
            {
                return convertedValue;
            }
            return null;
        }

        /// <summary>
        /// Pastes copied values to panel
        /// </summary>
        /// <param name="obj">Unused</param>
        private void Paste(object obj)
        {
            if (IsClipboardDataValid())
            {
                string[] substrings = GetSubstrings(System.Windows.Clipboard.GetText());
                // Paste goes through the property setters so the hex check and model updates
                // apply; the extra notifications repeat ones the setters already raised.
                SignatureID = substrings[0];
                Date = Convert.ToDateTime(substrings[1], CultureInfo.CurrentCulture);
                Time = Convert.ToDateTime(substrings[2], CultureInfo.CurrentCulture);
                RaisePropertyChanged(nameof(SignatureID));
                RaisePropertyChanged(nameof(Date));
                RaisePropertyChanged(nameof(Time));
            }
        }

        /// <summary>
        /// Copies the data to clipboard
        /// </summary>
        /// <param name="obj">Unused</param>
        private void Copy(object obj)
        {
            // Date and time are formatted in the current culture, and pasting parses them in the
            // current culture, so copy and paste must run under the same culture settings.
            string shortDateString = Date?.ToShortDateString();
            string longTimeString = Time?.ToString(s_TimeFormat, CultureInfo.CurrentCulture);

            // SignatureID includes the "_" separator here; GetSubstrings removes it on paste.
            System.Windows.Clipboard.SetText(string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.SafetyConfig_SignatureFullCopyFormat,
                    SignatureID,
                    shortDateString,
                    longTimeString));
        }

        /// <summary>
        /// Splits the data to substrings
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>Result of splitted data</returns>
        private string[] GetSubstrings(string input)
        {
            // Only parentheses at the ends are trimmed; inner "(" and spaces act as separators, so
            // a date or time containing spaces yields more than three parts and is rejected.
            input = input.Trim(')');
            string[] substrings = input.Split(new[] { '(', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (substrings.Length == 3)
            {
                // The underscore is removed only when the split gives three parts, restoring the
                // plain hex ID.
                substrings[0] = substrings[0].Replace("_", string.Empty);
            }
            return substrings;
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Handler that will notify appropreate entities about model property changed
        /// </summary> 
        private void ModelChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Owner also drives IsOwnerVisible, so both are raised.
                case nameof(Owner):
                    RaisePropertyChanged(nameof(IsOwnerVisible));
                    RaisePropertyChanged(e.PropertyName);
                    break;

                // The warning visibility is re-raised with the enabled flag, though it reads
                // IsOffline and IsModuleDirty.
                case nameof(IsResetOwnershipEnabled):
                    RaisePropertyChanged(nameof(IsResetOwnershipWarningVisible));
                    RaisePropertyChanged(e.PropertyName);
                    break;

                default:
                    RaisePropertyChanged(e.PropertyName);
                    break;
            }
        }
        #endregion
    }
}
