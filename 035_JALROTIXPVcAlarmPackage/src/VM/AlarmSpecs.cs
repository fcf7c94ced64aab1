/*
 * Holds one alarm's configuration as a serializable object. It covers the trigger address, data
 * type and value, edge detection, dead band type and level, message text, e-mail title, the print,
 * e-mail, acknowledgement, display and log flags, and foreground and background colors. Each
 * property reads and writes its backing field directly, with no validation or change notification.
 * The field initializers supply every default, so a new instance is usable without further setup.
 */
using System;
using System.Windows;


using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;


namespace JALROTIX.PVcAlarmPackage.VM
{
    /// <summary>
    /// Runtime serialization stores the private fields by name, so renaming a field changes the
    /// serialized shape.
    /// </summary>
    [Serializable]
    public class AlarmSpecs
    {
        #region data
        /// <summary>
        /// Exposed read-only, and nothing in this class assigns it, so a newly constructed instance
        /// reports 0. A deserialized instance gets whatever value was stored.
        /// </summary>
        private int m_Id;
        private string m_TriggerAddress = string.Empty;
        /// <summary>
        /// Defaults for a new alarm are a bit trigger, level detection, a percent dead band, zero
        /// trigger and dead band values, and empty strings.
        /// </summary>
        private EnumTriggerDataType m_TriggDataType = EnumTriggerDataType.ALARM_BIT;

        private EnumEdgeDetect m_EdgeDetect = EnumEdgeDetect.ALARM_LEVEL;

        private double m_TriggerValue = 0;

        private EnumDeadBandType m_DeadBandType = EnumDeadBandType.ALARM_PERCENT;
        private double m_DeadBandLevel = 0;

        private string m_AlarmMessage = string.Empty;

        /// <summary>
        /// All five behaviour flags below start as true, so a new alarm prints, e-mails, needs
        /// acknowledgement, displays and logs until it is changed.
        /// </summary>
        private bool m_PrintEnabled = true;

        private bool m_EmailReq = true;
        private string m_EmailTitle = string.Empty;

        private bool m_AckRequired = true;
        private bool m_DispReq = true;
        private bool m_Log = true;
        /// <summary>
        /// Colors are kept as unsigned integers, and both default to 0.
        /// </summary>
        private uint m_BackColor = 0;
        private uint m_ForeColor = 0;
        #endregion

        #region Properties

        public int Id
        {
            get { return m_Id; }
        }

        public string TriggerAddress
        {
            get { return m_TriggerAddress; }
            set
            {
                string val = value;
                m_TriggerAddress = val;
            }
        }

        public EnumTriggerDataType TriggDataType
        {
            get { return m_TriggDataType; }
            set { m_TriggDataType = value; }
        }

        public EnumEdgeDetect EdgeDetect
        {
            get { return m_EdgeDetect; }
            set { m_EdgeDetect = value; }
        }

        public double TriggerValue
        {
            get { return m_TriggerValue; }
            set
            {
                double val = value;
                m_TriggerValue = val;
            }
        }

        public EnumDeadBandType DeadBandType
        {
            get { return m_DeadBandType; }
            set { m_DeadBandType = value; }
        }

        public double DeadBandLevel
        {
            get { return m_DeadBandLevel; }
            set
            {
                double val = value;
                m_DeadBandLevel = val;
            }
        }

        public string AlarmMessage
        {
            get { return m_AlarmMessage; }
            set { m_AlarmMessage = value; }
        }

        /// <summary>
        /// The public name PrintReq maps to the field m_PrintEnabled. Serialized data uses the
        /// field name.
        /// </summary>
        public bool PrintReq
        {
            get { return m_PrintEnabled; }
            set { m_PrintEnabled = value; }
        }

        public bool EmailReq
        {
            get { return m_EmailReq; }
            set { m_EmailReq = value; }
        }
        public string EmailTitle
        {
            get { return m_EmailTitle; }
            set { m_EmailTitle = value; }
        }

        public bool AckRequired
        {
            get { return m_AckRequired; }
            set { m_AckRequired = value; }
        }

        public bool DispReq
        {
            get { return m_DispReq; }
            set { m_DispReq = value; }
        }

        public bool Log
        {
            get { return m_Log; }
            set { m_Log = value; }
        }

        public uint BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        public uint ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Left empty because the field initializers already set every default.
        /// </summary>
        public AlarmSpecs()
        {

        }

        #endregion

    }
}
