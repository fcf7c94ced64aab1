/*
 * Serializable data holders for alarm report rows. AlarmReportData carries one alarm's trigger,
 * deadband, message, display colours and notification settings, and AlarmGlobalData carries a
 * caption and value pair. Neither class has logic beyond get and set. String fields start as empty
 * strings rather than null, so a reader sees blank text until a value is assigned.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    #region "AlarmReportData Class"
    [Serializable]
    public class AlarmReportData
    {
        /// <summary>
        /// Each string field starts as string.Empty, so a row whose setter is never called still
        /// reads as empty text and never as null.
        /// </summary>
        private string m_TriggerAddress = string.Empty;
        private string m_TriggDataType = string.Empty;
        private string m_EdgeDetect = string.Empty;       
        /// <summary>
        /// TriggerValue and DeadBandLevel keep the default 0 until set. The type and mode fields
        /// beside them are free text that nothing here checks.
        /// </summary>
        private double m_TriggerValue;
        private string m_DeadBandType = string.Empty;
        private double m_DeadBandLevel;
        private string m_AlarmMessage = string.Empty;
        /// <summary>
        /// AckRequired, DispReq, Log, Print and SendEmail all default to true, so a new instance
        /// reports every action as enabled until a caller clears it.
        /// </summary>
        private bool m_AckRequired = true;
        private bool m_DispReq = true;
        private bool m_Log = true;
        private string m_BackColor = string.Empty;
        private string m_ForeColor = string.Empty;
        private bool m_Print = true;
        private string m_Subject = string.Empty;
        private bool m_SendEmail = true;

        #region "Data Properties"

        public string TriggerAddress
        {
            get { return m_TriggerAddress; }
            set { m_TriggerAddress = value; }
        }
        public string TriggDataType
        {
            get { return m_TriggDataType; }
            set { m_TriggDataType = value; }
        }
        public string EdgeDetect
        {
            get { return m_EdgeDetect; }
            set { m_EdgeDetect = value; }
        }       
        public double TriggerValue
        {
            get { return m_TriggerValue; }
            set { m_TriggerValue = value; }
        }
        public string DeadBandType
        {
            get { return m_DeadBandType; }
            set { m_DeadBandType = value; }
        }
        public double DeadBandLevel
        {
            get { return m_DeadBandLevel; }
            set { m_DeadBandLevel = value; }
        }
        public string AlarmMessage
        {
            get { return m_AlarmMessage; }
            set { m_AlarmMessage = value; }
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
        public string BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }
        public string ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }
        public bool Print
        {
            get { return m_Print; }
            set { m_Print = value; }
        }
        /// <summary>
        /// Callers and bindings see this value as EmailSubject, although its backing field is
        /// m_Subject.
        /// </summary>
        public string EmailSubject
        {
            get { return m_Subject; }
            set { m_Subject = value; }
        }
        public bool SendEmail
        {
            get { return m_SendEmail; }
            set { m_SendEmail = value; }
        }
        #endregion
    }
    #endregion

    #region "AlarmGlobalData Class"
    /// <summary>
    /// Holds one alarm-wide setting as a caption and a value. Both start empty, and Value is plain
    /// text whatever the setting's real type.
    /// </summary>
    [Serializable]
    public class AlarmGlobalData
    {
        private string m_Caption = string.Empty;
        private string m_Value = string.Empty;

        #region "Data Properties"
        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        #endregion
    }
    #endregion
}
