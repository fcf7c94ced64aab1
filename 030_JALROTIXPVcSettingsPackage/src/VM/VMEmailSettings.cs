/*
 * Binds the project's e-mail settings to the UI and writes each change through to the bridge
 * settings manager by property name. The constructor loads a local EmailSettings copy, then
 * subscribes to the protocol-changed event, so the whole form is enabled or disabled as the
 * current application and driver change. Disabling resets every field through its own setter, so
 * the resets are saved too. The TLS 1.2 and StartTLS flags drive derived properties that gate the
 * StartTLS checkbox and the account and password fields; turning both off clears the account and
 * the password. The password is never read back: it arrives as a SecureString, is stored
 * encrypted, and the UI shows only a fixed mask.
 */
using System;
using System.Security;
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcSettingsPackage.VM
{
    public class VMEmailSettings : ViewModelBase
    {
        private readonly EmailSettings m_EmailSettings;
        private readonly global::PVcBridgePackage.Interfaces.IPVcSettingsManager m_Service;
        /// <summary>
        /// Settings service used for the protocol event, the current driver name and clearing the
        /// password shown in the UI.
        /// </summary>
        private readonly ISettingsService m_settingSvc;
        private readonly IVisualStudioShell m_curVSShellInstance;

        private bool m_isEnabled;

        /// <summary>
        /// Setup stops early if either service is missing. Without the settings manager, nothing is
        /// loaded or subscribed. Without the settings service, no subscription is made, IsEnabled
        /// stays false without the reset, and the password mask stays null.
        /// </summary>
        public VMEmailSettings(IVisualStudioShell vsShellInstance)
        {
            m_curVSShellInstance = vsShellInstance;
            m_Service =
                m_curVSShellInstance.GetGlobalService(typeof (SPVcBridgeServices)) as global::PVcBridgePackage.Interfaces.IPVcSettingsManager;
            if (m_Service == null) return;
            m_EmailSettings = new EmailSettings();
            m_Service.GetEmailProperties(ref m_EmailSettings);

            // listen to the protocol changed event
            m_settingSvc = m_curVSShellInstance.GetGlobalService(typeof (SSettingsService)) as ISettingsService;
            if (m_settingSvc == null)return;
            m_settingSvc.SubscribePVcCommSettingEvent<EventArgs>(PVcCommSettingEventType.CommProtocolChangedEvent,
                OnProtocolChanged);
            // Sets the initial enabled state once; later changes come only from the
            // protocol-changed event.
            UpdateEmailVisible();
            EmailSenderPasswordMask = "******";
        }

        private void OnProtocolChanged(object sender, EventArgs args)
        {
            UpdateEmailVisible();
        }

        /// <summary>
        /// Checks in order: a missing project service, or a platform whose Series is 0, disables
        /// the form. Otherwise the form is enabled unless the current driver name exactly equals
        /// one fixed name, using an ordinal, case-sensitive comparison. Every call assigns
        /// IsEnabled, so disabling again repeats the field reset.
        /// </summary>
        private void UpdateEmailVisible()
        {
            var prjOrgService = m_curVSShellInstance.GetGlobalService(typeof (SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null)
            {
                IsEnabled = false;
                return;
            }

            var appInfo = prjOrgService.GetCurrentApplicationInfo();
            if (appInfo.Platform.Series == 0)
            {
                IsEnabled = false;
                return;
            }

            var driverName = m_settingSvc.GetCurrentCHMIDriverName();
            IsEnabled = !driverName.Equals("Allen-Bradley CompactLogix");
            
        }


        public string EmailServerAddress
        {
            get { return m_EmailSettings.EmailServerAddress; }
            set
            {
                if (m_EmailSettings.EmailServerAddress == value) return;
                m_EmailSettings.EmailServerAddress = value;
                m_Service.SetEmailProperty("EmailServerAddress", value);
                OnPropertyChange("EmailServerAddress");
            }
        }

        /// <summary>
        /// Exposed as text for binding. Text that does not parse as an int is ignored: "abc" leaves
        /// the port unchanged and raises nothing, while "587" stores 587 if it differs from the
        /// current port.
        /// </summary>
        public string EmailSMTPPort
        {
            get { return m_EmailSettings.EmailSMTPPort.ToString(); }
            set
            {
                int intValue;
                if (!int.TryParse(value, out intValue)) return;
                if (m_EmailSettings.EmailSMTPPort == intValue) return;
                m_EmailSettings.EmailSMTPPort = intValue;
                m_Service.SetEmailProperty("EmailSMTPPort", intValue);
                OnPropertyChange("EmailSMTPPort");
            }
        }

        /// <summary>
        /// Turning TLS 1.2 on also turns StartTLS off through its setter, so the two are not both
        /// on after this runs. IsStartTLSEnabled is raised either way because it depends on this
        /// flag. The account and password check runs last, once both flags have settled.
        /// </summary>
        public bool EmailIsTLS12Enabled
        {
            get { return m_EmailSettings.EmailIsTLS12Enabled; }
            set
            {
                if (m_EmailSettings.EmailIsTLS12Enabled == value) return;
                m_EmailSettings.EmailIsTLS12Enabled = value;
                m_Service.SetEmailProperty("EmailIsTLS12Enabled", value);
                OnPropertyChange("EmailIsTLS12Enabled");
                if (m_EmailSettings.EmailIsTLS12Enabled)
                {
                    // if setting "Security-TLS1.2", should rest "Security-StartTLS"
                    EmailIsStartTLSEnabled = false;
                }
                OnPropertyChange("IsStartTLSEnabled");
                RemoveandDisableAccountandPassword();

            }
        }

        public string EmailSenderAccount
        {
            get { return m_EmailSettings.EmailSenderAccount; }
            set
            {
                if (m_EmailSettings.EmailSenderAccount == value) return;
                m_EmailSettings.EmailSenderAccount = value;
                m_Service.SetEmailProperty("EmailSenderAccount", value);
                OnPropertyChange("EmailSenderAccount");
            }
        }

        //all the UI bind of password will use Mask, user cannot get password from UI, but can get and set from commands.
        public string EmailSenderPasswordMask { get; private set; }

        /// <summary>
        /// Checks the stored encrypted value, so it reports whether any password has been saved.
        /// </summary>
        public bool IsPasswordEmpty()
        {
            return string.IsNullOrEmpty(m_EmailSettings.EmailSenderPassword) || m_EmailSettings.EmailSenderPassword.Length == 0;
        }

        /// <summary>
        /// Write-only. It makes the incoming string read-only, encrypts it with the factory's
        /// encryptor, then disposes it, so the caller must not use that SecureString afterwards. An
        /// encrypted result equal to the stored one skips the write. No change event is raised,
        /// since the UI binds only the mask.
        /// </summary>
        public SecureString EmailSenderPassword
        {
            set
            {
                value.MakeReadOnly();

                var paswordEncryption = PaswordEncryptionFactory.GetPaswordEncryption();
                var tmpstring = paswordEncryption.Encrypt(value);
                value.Dispose();
                if (m_EmailSettings.EmailSenderPassword == tmpstring) return;
                m_EmailSettings.EmailSenderPassword = tmpstring;
                m_Service.SetEmailProperty("EmailSenderPassword", tmpstring);
            }
        }

        public string EmailAlarmTo
        {
            get { return m_EmailSettings.EmailAlarmTo; }
            set
            {
                if (m_EmailSettings.EmailAlarmTo == value) return;
                m_EmailSettings.EmailAlarmTo = value;
                m_Service.SetEmailProperty("EmailAlarmTo", value);
                OnPropertyChange("EmailAlarmTo");
            }
        }

        public string EmailAlarmCc
        {
            get { return m_EmailSettings.EmailAlarmCc; }
            set
            {
                if (m_EmailSettings.EmailAlarmCc == value) return;
                m_EmailSettings.EmailAlarmCc = value;
                m_Service.SetEmailProperty("EmailAlarmCc", value);
                OnPropertyChange("EmailAlarmCc");
            }
        }

        public string EmailAlarmBcc
        {
            get { return m_EmailSettings.EmailAlarmBcc; }
            set
            {
                if (m_EmailSettings.EmailAlarmBcc == value) return;
                m_EmailSettings.EmailAlarmBcc = value;
                m_Service.SetEmailProperty("EmailAlarmBcc", value);
                OnPropertyChange("EmailAlarmBcc");
            }
        }

        public string EmailSenderName
        {
            get { return m_EmailSettings.EmailSenderName; }
            set
            {
                if (m_EmailSettings.EmailSenderName == value) return;
                m_EmailSettings.EmailSenderName = value;
                m_Service.SetEmailProperty("EmailSenderName", value);
                OnPropertyChange("EmailSenderName");
            }
        }

        public bool EmailIsStartTLSEnabled
        {
            get { return m_EmailSettings.EmailIsStartTLSEnabled; }
            set
            {
                if (m_EmailSettings.EmailIsStartTLSEnabled == value) return;
                m_EmailSettings.EmailIsStartTLSEnabled = value;
                m_Service.SetEmailProperty("EmailIsStartTLSEnabled", value);
                OnPropertyChange("EmailIsStartTLSEnabled");
                RemoveandDisableAccountandPassword();
            }
        }

        /// <summary>
        /// Disabling runs the reset before the flag changes. It empties the text fields, sets the
        /// port to "465", turns TLS 1.2 on and StartTLS off, and clears the UI password through the
        /// settings service; each reset goes through its setter and is saved. Enabling changes only
        /// the flag. Both raise IsEnabled and IsAccountandPasswordEnabled, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return m_isEnabled;
            }
            private set
            {
                if (value == false)
                {
                    // reset the fields on the UI
                    EmailServerAddress = "";
                    EmailSMTPPort = "465";
                    EmailIsTLS12Enabled = true;
                    EmailIsStartTLSEnabled = false;
                    EmailSenderAccount = "";
                    EmailAlarmTo = "";
                    EmailAlarmCc = "";
                    EmailAlarmBcc = "";
                    EmailSenderName = "";
                    m_settingSvc.SetEmailPassword2UI(""); // send it to pvc email helper to clean
                }
                m_isEnabled = value;
                OnPropertyChange("IsEnabled");
                OnPropertyChange("IsAccountandPasswordEnabled");
            }
        }

        // Security-Startls checkbox should be enabled when Security-TLS 1.2 checkbox is off and IsEnabled is true
        public bool IsStartTLSEnabled
        {
            // Example: with the form enabled and TLS 1.2 off this is true; with TLS 1.2 on, or the
            // form disabled, it is false.
            get { return IsEnabled && (EmailIsTLS12Enabled == false); }
        }

        //When TLS1.2 and StartTLS is disabled, account and password should be removed and disable
        public bool IsAccountandPasswordEnabled
        {
            // Example: enabled, TLS 1.2 off and StartTLS on gives true; both flags off gives
            // false, matching the clearing in RemoveandDisableAccountandPassword.
            get { return IsEnabled && (EmailIsTLS12Enabled || EmailIsStartTLSEnabled); }
        }

        

        /// <summary>
        /// Reads the stored flags directly. When both are off, it clears the saved account and asks
        /// the settings service to empty the UI password. It then raises
        /// IsAccountandPasswordEnabled in every case.
        /// </summary>
        private void RemoveandDisableAccountandPassword()
        {
            if (!(m_EmailSettings.EmailIsStartTLSEnabled || m_EmailSettings.EmailIsTLS12Enabled))
            {
                EmailSenderAccount = string.Empty;
                m_settingSvc.SetEmailPassword2UI(string.Empty);
            }
            // enable or disable the account and password instatnly
            
            OnPropertyChange("IsAccountandPasswordEnabled");
        }
    }
}
