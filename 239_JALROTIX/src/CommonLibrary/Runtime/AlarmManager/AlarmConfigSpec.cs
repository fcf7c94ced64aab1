using System;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.Utility;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.AlarmManager
{
    // Per alarm settings.

    public class AlarmConfigSpec
    {
       #region Configuration Settings
       private int m_Id;

        /// <summary>
        /// Id is a plain field property with no RuntimeProperty attribute.
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_TriggerAddress = string.Empty;
        /// <summary>
        /// Gets or sets the Trigger service name.  The trigger is the bit
        /// that will trigger the alarm.
        /// </summary>
        [RuntimeProperty(Name = "TriggerAddress")]
        [DisplayNameEx("Trigger")]
        public string TriggerAddress
        {
            get { return m_TriggerAddress; }
            set { m_TriggerAddress = value; }
        }

        /// <summary>
        /// A new alarm is a level-detected bit alarm with trigger value 0 and deadband 0, where the
        /// deadband is taken as a percentage.
        /// </summary>
        private EnumTriggerDataType m_TriggDataType = EnumTriggerDataType.ALARM_BIT;

        [RuntimeProperty(Name = "TriggDataType")]
        [DisplayNameEx("Alarm Type")]
        public EnumTriggerDataType TriggDataType
        {
            get { return m_TriggDataType; }
            set { m_TriggDataType = value; }
        }


        private EnumEdgeDetect m_EdgeDetect = EnumEdgeDetect.ALARM_LEVEL;
        [RuntimeProperty(Name = "EdgeDetect")]
        [DisplayNameEx("Edge Detection")]
        public EnumEdgeDetect EdgeDetect
        {
            get { return m_EdgeDetect; }
            set { m_EdgeDetect = value; }
        }

        private double m_TriggerValue = 0;
        /// <summary>
        /// Gets or sets the Trigger Value field.  This is the "target value" for the alarm.
        /// </summary>
        [RuntimeProperty(Name = "TriggerValue")]
        [DisplayNameEx("Value")]
        public double TriggerValue
        {
            get { return m_TriggerValue; }
            set { m_TriggerValue = value; }
        }

        private EnumDeadBandType m_DeadBandType = EnumDeadBandType.ALARM_PERCENT;


        [RuntimeProperty(Name = "DeadBandType")]
        [DisplayNameEx("Deadband Mode")]
        public EnumDeadBandType DeadBandType
        {
            get { return m_DeadBandType; }
            set { m_DeadBandType = value; }
        }



        /// <summary>
        /// Whether this level is read as a percentage or an absolute amount depends on
        /// DeadBandType. Nothing here checks its range.
        /// </summary>
        private double m_DeadBandLevel = 0;
        [RuntimeProperty(Name = "DeadBandLevel")]
        [DisplayNameEx("Deadband Level")]
        public double DeadBandLevel
        {
            get { return m_DeadBandLevel; }
            set { m_DeadBandLevel = value; }
        }

        private string m_AlarmMessage = string.Empty;

        //Alarm message is a string to be displayed
        [RuntimeProperty(Name = "AlarmMessage")]
        [DisplayNameEx("Message")]
        public string AlarmMessage
        {
            get { return m_AlarmMessage; }
            set { m_AlarmMessage = value; }
        }

        /// <summary>
        /// The runtime name is "PrintReq", while the field is called m_PrintEnabled.
        /// </summary>
        private bool m_PrintEnabled = true;

        /// <summary>
        /// Gets or sets the Whether alarm printing is enabled.
        /// </summary>
        [RuntimeProperty(Name = "PrintReq")]
        [DisplayNameEx("Print")]
        public bool PrintReq
        {
            get { return m_PrintEnabled; }
            set { m_PrintEnabled = value; }
        }



        /// <summary>
        /// Email is enabled by default but the subject starts empty. Nothing here ensures a subject
        /// is set when EmailReq is true.
        /// </summary>
        private bool m_EmailReq = true;

        /// <summary>
        /// Gets or sets the Email request flag.
        /// </summary>
        [RuntimeProperty(Name = "EmailReq")]
        [DisplayNameEx("Send Email")]
        public bool EmailReq
        {
            get { return m_EmailReq; }
            set { m_EmailReq = value; }
        }


        private string m_EmailTitle = string.Empty;
        /// <summary>
        /// Gets or sets the Email title field.
        /// </summary>
        [RuntimeProperty(Name = "EmailTitle")]
        [DisplayNameEx("Subject")]
        public string EmailTitle
        {
            get { return m_EmailTitle; }
            set { m_EmailTitle = value; }

        }

        /// <summary>
        /// Acknowledge, display, log and print all default to true.
        /// </summary>
        private bool m_AckRequired = true;
        /// <summary>
        /// Gets or sets the alarm ack requirement.
        /// </summary>
        [RuntimeProperty(Name = "AckRequired")]
        [DisplayNameEx("Ack")]
        public bool AckRequired
        {
            get { return m_AckRequired; }
            set { m_AckRequired = value; }
        }

        private bool m_DispReq = true;
        /// <summary>
        /// Gets or sets the alarm display requirement.
        /// </summary>
        [RuntimeProperty(Name = "DispReq")]
        [DisplayNameEx("Display")]
        public bool DispReq
        {
            get { return m_DispReq; }
            set { m_DispReq = value; }
        }

        private bool m_Log = true;
        /// <summary>
        /// Gets or sets whether the alarm is logged.
        /// </summary>
        [RuntimeProperty(Name = "Log")]
        [DisplayNameEx("Log")]
        public bool Log
        {
            get { return m_Log; }
            set { m_Log = value; }
        }

      

        /// <summary>
        /// Both colors are raw 32-bit values that default to 0. Their channel order is set by
        /// whatever consumes them.
        /// </summary>
        private uint m_BackColor = 0;
        /// <summary>
        /// Gets or sets the alarm back color.
        /// </summary>
        [RuntimeProperty(Name = "BackColor")]
        [DisplayNameEx("Back Color")]
        public UInt32 BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        private uint m_ForeColor = 0;

        /// <summary>
        /// Gets or sets the alarm fore color.
        /// </summary>
        [RuntimeProperty(Name = "ForeColor")]
        [DisplayNameEx("Fore Color")]
        public UInt32 ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }

        #endregion
    }
}
