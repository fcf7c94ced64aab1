/*
 * Defines four serializable caption and value classes: FTPData, EmailReportData,
 * SettingsReportData and SecurityReportData. Each holds one labelled text setting for its report
 * section. All four have the same shape and no logic. Both fields start as empty strings, so an
 * unset entry shows blank text rather than null.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    #region "FTPData Class"
    /// <summary>
    /// Holds one FTP setting as a caption and its value.
    /// </summary>
    [Serializable]
    public class FTPData
    {
        private string m_Caption = string.Empty;
        private string m_Value = string.Empty;

        #region "Data Properties"
        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }
        /// <summary>
        /// The value is stored as text whatever the setting's real type, so numbers or flags must
        /// be formatted before they are assigned.
        /// </summary>
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        #endregion
    }
    #endregion
    #region "EmailReportData Class"
    /// <summary>
    /// Holds one e-mail setting as a caption and its value, both plain text.
    /// </summary>
    [Serializable]
    public class EmailReportData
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

    #region "SettingsReportData Class"
    /// <summary>
    /// Holds one general setting as a caption and its value, both plain text.
    /// </summary>
    [Serializable]
    public class SettingsReportData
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

    #region "SecurityReportData Class"
    /// <summary>
    /// Holds one security setting as a caption and its value, both plain text.
    /// </summary>
    [Serializable]
    public class SecurityReportData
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
