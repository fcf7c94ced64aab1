using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace JALROTIX.PVcReportViewerLibrary
{
    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another application domain work through a
    /// proxy while the dialog runs in this object's domain.
    /// </summary>
    public class PVcReportViewerLib : MarshalByRefObject
    {
        /// <summary>
        /// Display report dialog to user. Uses multiple lists of report data.
        /// </summary>
        /// <param name="scrData">List of screen data items</param>
        /// <param name="extTagData">List of external tag data items</param>
        /// <param name="memTagData">List of memory tag data items</param>
        /// <param name="glbConnData">List of tag connection data items</param>
        /// <param name="appInfo">Application data items</param>
        /// <param name="commData">Comms data items</param>
        /// <param name="langHeaderData">Language data items</param>
        /// <param name="langData">Language list</param>
        /// <param name="alGlobData">Alarm Global data items</param>
        /// <param name="alData">Alarm data items</param>
        /// <param name="settData">Settings data items</param>
        /// <param name="recData">Recipe data items</param>
        /// <param name="recDSData">Datasets used in recipe</param>
        /// <param name="secData">Security Group data items</param>
        /// <param name="secRightsData">Security Rights used in security groups</param>
        /// <param name="ftpSettings">FTP settings items</param>
        /// <param name="emailSettings">Email settings items</param>
        /// <param name="pvcRepSettings">PVc subreport settings</param>
        /// <param name="contRepSettings">Connected controller report settings</param>
        /// <param name="secRepSettings">Security subreport settings</param>
        /// <param name="recRepSettings">Recipe subreport settings</param>

        public void ShowReport(List<ScreenReportData> scrData, List<ExternalTagReportData> extTagData, List<MemoryTagReportData> memTagData, List<GlobalConnReportData> glbConnData,
        ApplicationReportData appInfo, CommsReportData commData, LanguageReportHeader langHeaderData, List<LanguageReportData> langData, List<AlarmGlobalData> alGlobData,
        List<AlarmReportData> alData, List<SettingsReportData> settData, List<RecipeReportData> recData, DataTable recDSData, List<SecurityReportData> secData, DataTable secRightsData,
        List<FTPData> ftpSettings, List<EmailReportData> emailSettings, ReportSettings pvcRepSettings, ReportSettings contRepSettings, ReportSettings secRepSettings, ReportSettings recRepSettings)
        {
            // Copies each argument into the form's public fields before ShowDialog. The form's
            // Load handler reads them, so the order of these assignments does not matter, but all
            // must come before the dialog is shown.
            PVcReportViewer reportForm = new PVcReportViewer();
            reportForm.m_ScreenReportData = scrData;
            reportForm.m_ExternalTags = extTagData;
            reportForm.m_MemoryTags = memTagData;
            reportForm.m_GlobalTags = glbConnData;
            reportForm.m_ApplicationInfo = appInfo;
            reportForm.m_CommReportData = commData;
            reportForm.m_LanguageHeaderData = langHeaderData;
            reportForm.m_LanguageReportData = langData;
            reportForm.m_AlarmGlobalData = alGlobData;
            reportForm.m_AlarmReportData = alData;
            reportForm.m_SettingsData = settData;
            reportForm.m_RecipeGlobalData = recData;
            reportForm.m_RecipeDataSets = recDSData;
            reportForm.m_SecurityGlobalData = secData;
            reportForm.m_SecurityRights = secRightsData;
            reportForm.m_PVcCommSubReportSettings = pvcRepSettings;
            reportForm.m_ControllerCommSubReportSettings = contRepSettings;
            reportForm.m_SecuritySubReportSettings = secRepSettings;
            reportForm.m_RecipeSubReportSettings = recRepSettings;
            reportForm.m_FTPSettings = ftpSettings;
            reportForm.m_EmailSettings = emailSettings;
            // Blocks until the user closes the modal dialog.
            reportForm.ShowDialog();
        }

        // This lifetime service gets around problem of calling process and remote app being restarted and the calling app calling 
        // a loaded remote domain that is no longer in scope and disposed
        [System.Security.SecurityCritical]
        public override object InitializeLifetimeService()
        {
            // Returning null gives the remote object an infinite lease, so the proxy stays usable
            // however long the caller waits between calls. The object then lives until its
            // application domain is unloaded.
            return null;
        }
    }
}
