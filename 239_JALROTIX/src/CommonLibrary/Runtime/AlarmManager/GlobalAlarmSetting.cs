/*
 * Holds the global alarm-history settings, each published under a RuntimeProperty name. The
 * history size starts at 50 entries, and the constructor sets the power-cycle flag to false.
 */
using System;
using JALROTIX.CommonLibrary.Designtime.Utility;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.AlarmManager
{
        public class GlobalAlarmSetting
        {
         #region "Alarm History Global Setting"
             private UInt32 m_HistorySize = 50;
             [RuntimeProperty(Name = "HistorySize")]
             public UInt32 HistorySize
             {
                 get { return m_HistorySize; }
                 set { m_HistorySize = value; }
             }

             [RuntimeProperty(Name = "HistoryPowerCycle")]
             public bool HistoryPowerCycle { get; set; }

         #endregion
             public GlobalAlarmSetting()
             {
                 HistoryPowerCycle = false;
             }
        }
     
  }
