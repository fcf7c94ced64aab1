/*
 * Holds the global alarm history settings for data binding and sends each edit to an alarm
 * manager. Each setter asks the manager to apply the named property and stores the value only when
 * it succeeds, then always raises PropertyChanged. One constructor copies an existing setting; the
 * other keeps the defaults.
 */
using PVcBridgePackage.Interfaces;
using System.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;


namespace JALROTIX.PVcAlarmPackage.VM
{
    public class VMGlobalAlarmSetting : INotifyPropertyChanged
    {
        readonly IPVcAlarmManager m_AlarmSvc;

        #region CtrlProperty
        bool m_HistoryPowerCycle;
        public bool HistoryPowerCycle
        {
            get { return m_HistoryPowerCycle; }
            set
            {
                if (m_AlarmSvc != null)
                {
                    // Without a manager, or when it rejects the value, the field keeps its old
                    // value.
                    if(m_AlarmSvc.SetGlobalAlarmSettingProperty("HistoryPowerCycle", value))
                    {
                        m_HistoryPowerCycle = value;
                    }
                }

                // Raised even on rejection, so bindings reread the getter and show the value that
                // was kept.
                NotifyPropertyChanged("HistoryPowerCycle");
            }
        }

        uint m_HistorySize = 50;
        public uint HistorySize
        {
            get { return m_HistorySize; }
            set
            {
                if (m_AlarmSvc != null)
                {
                    if(m_AlarmSvc.SetGlobalAlarmSettingProperty("HistorySize", value))
                    {
                        m_HistorySize = value;
                    }
                }

                NotifyPropertyChanged("HistorySize");
            }
        }
        #endregion

        public VMGlobalAlarmSetting(IPVcAlarmManager svc)
        {
            m_AlarmSvc = svc;
        }
        /// <summary>
        /// Fields are assigned directly rather than through the setters, so the manager is not
        /// called here; globalAlarmSetting must be non-null.
        /// </summary>
        public VMGlobalAlarmSetting(GlobalAlarmSetting globalAlarmSetting, IPVcAlarmManager svc)
        {
            m_HistoryPowerCycle = globalAlarmSetting.HistoryPowerCycle;
            m_HistorySize = globalAlarmSetting.HistorySize;
            m_AlarmSvc = svc;
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
