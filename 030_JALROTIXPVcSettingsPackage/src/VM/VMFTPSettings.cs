/*
 * Binds three FTP visibility flags (alarm history, data log and recipes) to the UI and writes each
 * change through to the bridge settings manager by property name. The constructor loads a local
 * FTPSettings copy, subscribes to the protocol-changed event, and sets IsEnabled from the current
 * application and driver. Disabling clears all three flags through their setters, so the cleared
 * values are saved as well.
 */
using System;
using JALROTIX.CommonLibrary.Utility;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcSettingsPackage.VM
{
    public class VMFTPSettings : ViewModelBase
    {
        private readonly FTPSettings m_FTPSettings;
        private readonly global::PVcBridgePackage.Interfaces.IPVcSettingsManager m_Service;
        private readonly ISettingsService m_settingSvc;
        private readonly IVisualStudioShell m_curVSShellInstance;

        private bool m_IsEnabled;

        /// <summary>
        /// Setup stops early when a service is missing. Without the settings manager, nothing is
        /// loaded. Without the settings service, there is no subscription, and IsEnabled keeps its
        /// default false without clearing the flags.
        /// </summary>
        public VMFTPSettings(IVisualStudioShell vsShellInstance)
        {
            m_curVSShellInstance = vsShellInstance;
            m_Service = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as global::PVcBridgePackage.Interfaces.IPVcSettingsManager;
            if (m_Service == null) return;
            m_FTPSettings = new FTPSettings();
            m_Service.GetFTPProperties(ref m_FTPSettings);

            // listen to the protocol changed event
            m_settingSvc = m_curVSShellInstance.GetGlobalService(typeof (SSettingsService)) as ISettingsService;
            if (m_settingSvc == null)return;
            m_settingSvc.SubscribePVcCommSettingEvent<EventArgs>(PVcCommSettingEventType.CommProtocolChangedEvent,
                OnProtocolChanged);
            UpdateFTPVisibleCheckBox();
        }

        private void OnProtocolChanged(object sender, EventArgs args)
        {
            UpdateFTPVisibleCheckBox();
        }

        /// <summary>
        /// Applies the same rule as the e-mail settings: a missing project service, or a platform
        /// whose Series is 0, disables the form. Otherwise it is enabled unless the driver name
        /// exactly equals one fixed name.
        /// </summary>
        private void UpdateFTPVisibleCheckBox()
        {
            var prjOrgService = m_curVSShellInstance.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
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

        /// <summary>
        /// An unchanged value returns early with no write and no event. A change updates the copy,
        /// saves it under the property name, then notifies; the other two flags follow the same
        /// steps.
        /// </summary>
        public bool AlarmHistoryVisibleInFTP
        {
            get { return m_FTPSettings.AlarmHistoryVisibleInFTP; }
            set
            {
                if (m_FTPSettings.AlarmHistoryVisibleInFTP == value) return;
                m_FTPSettings.AlarmHistoryVisibleInFTP = value;
                m_Service.SetFTPProperty("AlarmHistoryVisibleInFTP", value);
                OnPropertyChange("AlarmHistoryVisibleInFTP");
            }
        }

        public bool DatalogVisibleInFTP
        {
            get { return m_FTPSettings.DatalogVisibleInFTP; }
            set
            {
                if (m_FTPSettings.DatalogVisibleInFTP == value) return;
                m_FTPSettings.DatalogVisibleInFTP = value;
                m_Service.SetFTPProperty("DatalogVisibleInFTP", value);
                OnPropertyChange("DatalogVisibleInFTP");
            }
        }

        public bool RecipeVisibleInFTP
        {
            get { return m_FTPSettings.RecipeVisibleInFTP; }
            set
            {
                if (m_FTPSettings.RecipeVisibleInFTP == value) return;
                m_FTPSettings.RecipeVisibleInFTP = value;
                m_Service.SetFTPProperty("RecipeVisibleInFTP", value);
                OnPropertyChange("RecipeVisibleInFTP");
            }
        }

        /// <summary>
        /// Disabling first clears the three flags, each saved and notified separately, then stores
        /// the flag; enabling leaves the flags as they are. IsEnabled is raised on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return m_IsEnabled;
            }
            private set
            {
                if(value == false)
                {
                    RecipeVisibleInFTP = false;
                    DatalogVisibleInFTP = false;
                    AlarmHistoryVisibleInFTP = false;
                }
                m_IsEnabled = value;
                OnPropertyChange("IsEnabled");
            }
        }
    }
}
