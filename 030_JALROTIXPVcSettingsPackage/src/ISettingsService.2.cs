using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using JALROTIX.PVcValidationLibrary;
using JALROTIX.PVcReportViewerLibrary;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Spreadsheet access used for language data import and export.
    /// </summary>
    public interface IExcelData
    {
        IEnumerable<string> GetFirstColumn();
        bool WriteExcelData(DataTable dataTable,string filePath);
        bool OpenExcelFile(string filePath);
        void Destory();
        IEnumerable<IEnumerable<string>> GetColumnsData();
        bool OpenLanguageListSheet();
        bool GetAllExcelData();        
        
    }

    /// <summary>
    /// Service contract that other components use for communication settings, controller queries
    /// and report data.
    /// </summary>
    [Guid("D90101AB-F1CF-467d-8738-6120AAFB9B0A")]
    public interface ISettingsService
    {
        void OpenSettings();
        void OpenScreenSettings();

        void CloseScreenSettings();

        void CloseSettings();

        bool Authenticate(int appId);

        void InitializeDefaultComms(string driverKey);

        bool IsCommsModified();

        bool SaveCommsToRuntime();

        void GetCurrentControllerList(out List<string> currentControllers);

        void GetCurrentProtocol(out string currentProtocol);

        void GetControllerTypeFromName(string controllerName, out string controllerType);

        void GetDefaultControllerName(out string controllerName);

        /// <summary>
        /// The zero-based flags say whether register and bit addresses are counted from 0 for the
        /// named controller.
        /// </summary>
        void GetModbusSerialAddressingRules(string controllerName, out bool bAddressZeroBased, out bool bBitZeroBased);

        void GetModbusUnsolicitedAddressingRules(string controllerName, out int maxAddress, out bool bAddressZeroBased);

        void GetModbusEthernetAddressingRules(string controllerName, out bool bAddressZeroBased, 
                                        out bool bBitZeroBased, out string controllerAddress);

        void GetControllerAddress(string controllerName, out string controllerAddress);

        void GetSLCSlotConfigData(string controllerName, out List<SLCSlotConfigData> listSlotConfigData);

        /// <summary>
        /// Get settings information that used to create report
        /// </summary>
        /// <param name="commsReportData">communication data which is used for reports.</param>
        /// <param name="pvcReportSettings">report settings of the application</param>
        /// <param name="contReportSettings">report settings of the controllers</param>
        void GetCommsReportData(out CommsReportData commsReportData, ref ReportSettings pvcReportSettings, ref ReportSettings contReportSettings);

        /// <summary>
        /// Get Language information that used to create report
        /// </summary>
        /// <param name="appLang">application language</param>
        /// <param name="startupLang">application startup language</param>
        /// <param name="langReportdata">language data which is used for reports.</param>
        void GetLanguageReportData(out string appLang,out string startupLang,out List<LanguageReportData> langReportdata);

        /// <summary>
        /// Get Runtime Options Info that used to create report
        /// </summary>     
        /// <param name="settingData">settings data which is used for all reports.</param>
        void GetSettingsReportData(out List<SettingsReportData> settingData);

        /// <summary>
        /// Get Security Info that used to create report
        /// </summary>        
        void GetSecurityReportData(out List<SecurityReportData> securityData, out DataTable rightsTable,ref ReportSettings reportSettings);

        /// <summary>
        /// Get ALL Communication setting from UI when the tab was opened.If tab wasn't opened, load communication file from disk
        /// </summary>
        /// <param name="currComsControllerColl">collection of controller info(type,name,address)</param>     
        bool GetCurrCommsControlInformation(out List<CommsConfigControllerInfo> currComsControllerColl);

        /// <summary>
        /// Called when the communication path is changed
        /// </summary>
        /// <param name="path">communication folder path</param>
        bool UpdateCommunicationPath(string path);

        /// <summary>
        /// Returns the folder set by UpdateCommunicationPath.
        /// </summary>
        void GetCommunicationPath(out string path);

        /// <summary>
        /// Get current selected CHMI driver name, if no driver name is selected, return empty
        /// </summary>
        string GetCurrentCHMIDriverName();

        /// <summary>
        /// Subscribe the event for Communication Settings
        /// </summary>
        /// <param name="eventType">the event to subscribe to</param>
        /// <param name="handler">the handler of the event</param>
        void SubscribePVcCommSettingEvent<T>(PVcCommSettingEventType eventType, EventHandler<T> handler) where T : EventArgs;

        /// <summary>
        /// Must be called with the same event type, T and handler that were used to subscribe.
        /// </summary>
        void UnSubscribePVcCommSettingEvent<T>(PVcCommSettingEventType eventType, EventHandler<T> handler) where T : EventArgs;

        /// <summary>
        /// Get FTP setting information that used to create report
        /// </summary>
        /// <param name="ftpData">Holds the configuration of the FTP Server IP connection settings.</param>
        void GetFTPSettingsReportData(out List<FTPData> ftpData);

        /// <summary>
        /// Set the password in email settings page
        /// </summary>
        /// <param name="password">the value of password</param>
        void SetEmailPassword2UI(string password);

        /// <summary>
        /// Get Email Settings information that use to create report
        /// </summary>
        /// <param name="emailReportData"> Holds the configuration of the email server IP connection settings.</param>
        void GetEmailSettingsReportData(out List<EmailReportData> emailReportData);

        /// <summary>
        /// Get the select tag list file path.
        /// </summary>
        /// <param name="filepath">the select tag list file path.</param>
        void GetSelectTagFilePath(out string filepath); 
    }

    /// <summary>
    /// Only protocol changes can be subscribed to.
    /// </summary>
    public enum PVcCommSettingEventType
    {
        ProtocolChanged    
    }

    internal static class NativeMethods
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }

    internal static class PkgCmdIDList
    {
        public const uint cmdidPVcSettings = 0x101;
    }
}
