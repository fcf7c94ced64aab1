/*
 * Simulates a safety configuration for design-time or test views. A few fields hold the signature,
 * date, time and flags, and most read-only properties derive their values from the offline flag
 * combined with those fields. The constructor seeds fixed values and then calls SetOfflineMode, so
 * a new instance starts offline. SetOfflineMode, SetLocalMode and SetRemoteMode switch between
 * three states by rewriting the mode fields together and then calling Refresh, which raises change
 * notifications for the derived properties. ResetOwnership and Reset only show a message box, and
 * ToggleDirty flips the dirty flag so views can react to it.
 */
using System;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    public class MockConfigurationModel : NotifyPropertyChanged, ISafetyConfiguration
    {
        #region Members
        DateTime? m_date;
        string m_signatureId;

        /// <summary>
        /// Only read through ControllerOwnsConfiguration, which ignores it while offline.
        /// </summary>
        bool m_controllerOwnsConfiguration;

        DateTime? m_time;

        /// <summary>
        /// Defines the TUNID minor mismatched have been found.
        /// </summary>
        private bool m_tunidMismatched;

        /// <summary>
        /// True if the module identity is the same as the data set identity
        /// </summary>
        bool m_isModuleIdentityMatch;

        /// <summary>
        /// The three mode setters keep this in step with m_isOffline: offline means not running,
        /// and local or remote means running.
        /// </summary>
        bool m_isModuleRunning;
        bool m_isOffline;
        bool m_isModuleDirty;

        bool m_isNewModule;

        bool m_isLocal;
        #endregion

        #region Properties
        public DateTime? Date
        {
            get { return m_date; }

            set
            {
                m_date = value;
            }
        }

        /// <summary>
        /// Resolved in order: offline gives an empty string, then a running module gives Local when
        /// the controller owns the configuration and a fixed remote description otherwise. Right
        /// after construction, for example, the mock is offline and this returns an empty string.
        /// </summary>
        public string Owner
        {
            get
            {
                if (IsOffline)
                {
                    return string.Empty;
                }

                if (m_isModuleRunning)
                {
                    if (ControllerOwnsConfiguration)
                    {
                        return "Local";
                    }
                    else
                    {
                        return "Remote (SNN: 1234_1234_1234, Address: 24)";
                    }
                }

                return "??";
            }
        }

        public string SignatureID
        {
            get { return m_signatureId; }

            set
            {
                m_signatureId = value;
            }
        }

        public DateTime? Time
        {
            get { return m_time; }

            set
            {
                m_time = value;
            }
        }

        public bool ControllerOwnsConfiguration
        {
            // Offline forces true, so in offline mode the stored ownership flag has no effect.
            get { return IsOffline || m_controllerOwnsConfiguration; }
        }

        /// <summary>
        /// <see cref="IConfigurationViewModel.IsResetOwnershipEnabled"/>
        /// </summary>
        public bool IsResetOwnershipEnabled
        {
            get
            {
                // With the constructor defaults this is false until SetLocalMode or SetRemoteMode
                // clears the offline flag, and toggling dirty on makes it false again.
                return !IsOffline && !m_isNewModule && !IsModuleDirty;
            }
        }

        /// <summary>
        /// Get whether TUNID mismatched was detected.
        /// </summary>
        public bool IsTunidMismatched
        {
            // The offline flag masks the stored value, so a stored true only shows once online.
            get { return (!IsOffline && m_tunidMismatched); }
        }

        public bool IsModuleIdentityMatch
        {
            get
            {
                return (!IsOffline && m_isModuleIdentityMatch);
            }
        }

        public bool IsOffline
        {
            get { return m_isOffline; }
        }

        public bool IsModuleDirty
        {
            get { return m_isModuleDirty; }
        }

        public bool IsLocal
        {
            get { return m_isLocal; }
        }

        #region constructor
        public MockConfigurationModel()
        {
            m_signatureId = "1234_5678";
            m_isModuleDirty = false;
            m_isNewModule = false;
            m_tunidMismatched = false;
            m_isModuleIdentityMatch = true;
            m_time = DateTime.Now;
            m_date = DateTime.Now;
            m_controllerOwnsConfiguration = true;

            // Runs last so that the offline flags and the first Refresh see the seeded values.
            SetOfflineMode();
        }
        #endregion
        #endregion

        #region Functions
        public void ResetOwnership()
        {
            System.Windows.MessageBox.Show("ResetOwnership called in MockConfigurationModel");
        }

        /// <summary>    
        ///  <see cref="IDataComponentModel.Reset"/>    
        /// </summary>    
        public void Reset()
        {
            System.Windows.MessageBox.Show("Reset called in MockConfigurationModel");
        }

        public bool IsSignatureIDValid()
        {
            // A null or empty ID or the literal "0" counts as unset; any other string passes.
            if (SignatureID.IsNullOrEmpty() || SignatureID.Equals("0"))
            {
                return false;
            }

            return true;
        }

        public bool IsSignatureDateValid(DateTime? date = null)
        {
            // When IsNull reports no argument, the stored Date is checked instead.
            if (date.IsNull())
            {
                date = Date;
            }

            // With a null date the lifted comparison is false, so the method returns true; a year
            // of 1971 returns false and 1972 returns true.
            if (date?.Year < 1972)
            {
                return false;
            }

            return true;
        }

        public bool IsSignatureTimeValid(DateTime? time = null)
        {
            if (time.IsNull())
            {
                // Falls back to the stored Time the same way IsSignatureDateValid falls back to
                // Date.
                time = Time;
            }

            // Every comparison is false for a null time, so a null value is reported as valid.
            if (time?.Hour < 0 || time?.Hour > 23 ||
                time?.Minute < 0 || time?.Minute > 59 ||
                time?.Second < 0 || time?.Second > 59 ||
                time?.Millisecond < 0 || time?.Millisecond > 999)
            {
                return false;
            }

            return true;
        }

        public void SetOfflineMode()
        {
            m_isOffline = true;
            m_isModuleRunning = false;
            m_isLocal = true;
            // Refresh comes after all field writes so listeners read the finished state.
            Refresh();
        }

        public void SetLocalMode()
        {
            m_isOffline = false;
            m_isModuleRunning = true;
            m_controllerOwnsConfiguration = true;
            m_isLocal = true;
            Refresh();
        }

        public void SetRemoteMode()
        {
            m_isOffline = false;
            m_isModuleRunning = true;
            m_controllerOwnsConfiguration = false;
            m_isLocal = false;
            Refresh();
        }

        /// <summary>
        /// Raises notifications for the properties the mode setters affect, including the derived
        /// Owner and IsResetOwnershipEnabled, which have no setters of their own to raise them.
        /// </summary>
        private void Refresh()
        {
            RaisePropertyChanged(nameof(Owner));
            RaisePropertyChanged(nameof(ControllerOwnsConfiguration));
            RaisePropertyChanged(nameof(IsOffline));
            RaisePropertyChanged(nameof(IsResetOwnershipEnabled));
            RaisePropertyChanged(nameof(IsLocal));
        }

        public bool ToggleDirty()
        {
            // The new value is returned so a caller can update its own display without re-reading
            // IsModuleDirty.
            m_isModuleDirty = !m_isModuleDirty;
            RaisePropertyChanged(nameof(IsModuleDirty));

            return m_isModuleDirty;
        }

        #endregion Functions
    }
}
