/*
 * Serializable holder for the communication settings shown in a report. It has five text settings
 * and two DataTables, one of PVc settings and one of controller settings. There is no logic:
 * callers fill the strings and tables, and the report reads them back unchanged.
 */
using System;
using System.Data;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class CommsReportData
    {
        #region "Data Members"
        private string m_Protocol = string.Empty;
        private string m_ConnectionType = string.Empty;
        private string m_EthernetEncap = string.Empty;
        private string m_OptimizationMethod = string.Empty;
        private string m_WritesPerRead = string.Empty;
        /// <summary>
        /// The two DataTable fields have no initializer and stay null until assigned, while the
        /// string fields start empty. Code that reads ControllerSettingsDS or PVcSettingsDS must
        /// handle null.
        /// </summary>
        private DataTable m_PVcSettingsDS;
        private DataTable m_ControllerSettingsDS;
        #endregion

        #region "Data Properties"

        /// <summary>
        /// The getter returns the stored table itself rather than a copy, so rows changed through
        /// it are seen by everything holding this object.
        /// </summary>
        public DataTable ControllerSettingsDS
        {
            get { return m_ControllerSettingsDS; }
            set { m_ControllerSettingsDS = value; }
        }

        public DataTable PVcSettingsDS
        {
            get { return m_PVcSettingsDS; }
            set { m_PVcSettingsDS = value; }
        }

        public string EthernetEncap
        {
            get { return m_EthernetEncap; }
            set { m_EthernetEncap = value; }
        }

        public string WritesPerRead
        {
            get { return m_WritesPerRead; }
            set { m_WritesPerRead = value; }
        }

        public string OptimizationMethod
        {
            get { return m_OptimizationMethod; }
            set { m_OptimizationMethod = value; }
        }

        public string ConnectionType
        {
            get { return m_ConnectionType; }
            set { m_ConnectionType = value; }
        }

        public string Protocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }
        #endregion
    }
}
