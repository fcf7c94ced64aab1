namespace JALROTIX.PVcSettingsPackage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using JALROTIX.CommonLibrary.Designtime.Events;
    using JALROTIX.PVcReportViewerLibrary;
    using JALROTIX.PVcValidationLibrary;

    /// <summary>
    /// Settings Service interface.
    /// </summary>
    public partial interface ISettingsService
    {
        /// <summary>
        /// Open SettingsWindow.
        /// </summary>
        void OpenSettings();
        
        /// <summary>
        /// Open ScreenSettingsWindow.
        /// </summary>
        void OpenScreenSettings();
        
        /// <summary>
        /// Close ScreenSettingsWindow.
        /// </summary>
        void CloseScreenSettings();

        /// <summary>
        /// Close SettingsWindow.
        /// </summary>
        void CloseSettings();
        
        /// <summary>
        /// Authenticate User access.
        /// </summary>
        /// <param name="appId">Application Type</param>
        /// <returns>True if Authentication is successful else False.</returns>
        bool Authenticate(int appId);
        
        /// <summary>
        /// Initialize default comms.
        /// </summary>
        /// <param name="driverKey">driver key.</param>
        void InitializeDefaultComms(string driverKey);
        
        /// <summary>
        /// Checks for Comm modification.
        /// </summary>
        /// <returns>True if the configuration is dirty else false.</returns>
        bool IsCommsModified();
        
        /// <summary>
        /// Save the communications to the runtime.
        /// </summary>
        /// <returns>True if the event is handled successfully else false.</returns>
        bool SaveCommsToRuntime();
        
        /// <summary>
        /// Gets the list of the current controllers from the comms configuration.
        /// </summary>
        /// <param name="currentControllers">output parameter to carry the list of current controller name</param>
        void GetCurrentControllerList(out List<string> currentControllers);

        /// <summary>
        /// Gets the CHMI driver name.
        /// </summary>
        /// <returns>Returns string containing CHMI driver name.</returns>
        string GetCurrentCHMIDriverName();

        /// <summary>
        /// Gets the currently selected protocol from the comms configuration.
        /// </summary>
        /// <param name="currentProtocol">output parameter to carry the protocol information</param>
        void GetCurrentProtocol(out string currentProtocol);

        /// <summary>
        /// Gets the controller type based on the given controller name.
        /// </summary>
        /// <param name="controllerName">Controller Name</param>
        /// <param name="controllerType">Output parameter to get the Controller Type</param>
        void GetControllerTypeFromName(string controllerName, out string controllerType);

        /// <summary>
        /// Gets the default controller name from the comms configuration.
        /// </summary>
        /// <param name="controllerName">Output parameter to get the Controller Name</param>
        void GetDefaultControllerName(out string controllerName);

        /// <summary>
        /// Gets zero base addresseing from comms configuration for the controller specified based on Serial connection.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="bAddressZeroBased">Output parameter to get the Address Rule</param>
        /// <param name="bBitZeroBased">Output parameter to get the Bit Rule</param>
        void GetModbusSerialAddressingRules(string controllerName, out bool bAddressZeroBased, out bool bBitZeroBased);

        /// <summary>
        /// Gets zero base addresseing from comms configuration for the controller specified based on Ethernet connection.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="bAddressZeroBased">Output parameter to get the Address Rule</param>
        /// <param name="bBitZeroBased">Output parameter to get the Bit Rule</param>
        /// <param name="controllerAddress">Output parameter to get the Controller Address</param>
        void GetModbusEthernetAddressingRules(string controllerName, out bool bAddressZeroBased, out bool bBitZeroBased, out string controllerAddress);

        /// <summary>
        /// Gets zero base addresseing from comms configuration for the controller specified.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="maxAddress">Output parameter to get the value of Max. Address</param>
        /// <param name="bAddressZeroBased">Output parameter to get the Address Rule</param>
        void GetModbusUnsolicitedAddressingRules(string controllerName, out int maxAddress, out bool bAddressZeroBased);

        /// <summary>
        /// Gets the Controller Address.
        /// </summary>
        /// <param name="controllerName">Controller Name</param>
        /// <param name="controllerAddress">Controller Address</param>
        void GetControllerAddress(string controllerName, out string controllerAddress);

        /// <summary>
        /// Gets the SLC Module Slot configuration of the specified controller from comms configuration.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="listSlotConfigData">Output parameter to get a List of SLCSlotConfigData</param>
        void GetSLCSlotConfigData(string controllerName, out List<SLCSlotConfigData> listSlotConfigData);

        /// <summary>
        /// Gets the value of all the fields present on the Comms GUI to frame the Comms ReportData object
        /// </summary>
        /// <param name="commsReportData">Out parameter would return a Comms Report Data object, holding all the values present on comms GUI, 
        /// and which needs to be appended in the report file.
        /// class</param> 
        /// <param name="pvcReportSettings">Comms Report setting for the PVc grid</param>
        /// <param name="contReportSettings">Comms Report setting for the controller grid</param>
        void GetCommsReportData(out CommsReportData commsReportData, ref ReportSettings pvcReportSettings, ref ReportSettings contReportSettings);

        /// <summary>
        /// Gets the value of all the fields present on the Language GUI to frame the Language ReportData object
        /// </summary>
        /// <param name="strAppLang">Out parameter  to get the Application Language</param>
        /// <param name="strStartupLang">Out parameter to get the Startup Language</param>
        /// <param name="langReportdata">Out parameter to hold all the values present on Language GUI, and which needs to be appended in the report file.</param>
        void GetLanguageReportData(out string strAppLang, out string strStartupLang, out List<LanguageReportData> langReportdata);
 
        /// <summary>
        /// Gets the value of all the fields present on the Settings GUI to frame the Settings ReportData object
        /// </summary>
        /// <param name="settingData">Out Parameter to hold all the values present on Settings GUI, and which needs to be appended in the report file.</param>
        void GetSettingsReportData(out List<SettingsReportData> settingData);

        /// <summary>
        /// Gets the value of all the fields present on the Security GUI to frame the Security ReportData object
        /// </summary>
        /// <param name="securityData">Out Parameter to hold all the values present on Security GUI except User Rights, and which needs to be appended in the report file.</param>
        /// <param name="rightsTable">Out Parameter to hold all the values of User Rights, on Secruity GUI and which needs to be appended in the report file.</param>
        /// <param name="reportSettings">Out parameter to get Report Settings</param>
        void GetSecurityReportData(out List<SecurityReportData> securityData, out System.Data.DataTable rightsTable, ref ReportSettings reportSettings);
      
        /// <summary>
        /// Gets the communication controller CommsConfigControllerInfo collection
        /// </summary>
        /// <param name="currComsControllerColl">Current communication controller data from comms configuration json file.
        /// class</param>
        /// <returns>Returns true, if the GetCurntContrlsCommsConfig function executes successfully, else returns false.</returns>
        bool GetCurrCommsControlInformation(out List<CommsConfigControllerInfo> currComsControllerColl);

        /// <summary>
        /// Updates the communication path with "driverkey/pvckey" path.
        /// </summary>
        /// <param name="path">New Communication Path.</param>
        /// <returns>True if the Communication Path is updated else false.
        /// class</returns>
        bool UpdateCommunicationPath(string path);

        /// <summary>
        /// Gets the Communication Path info.
        /// </summary>
        /// <param name="connectionPath">Output parameter to get the Connection Path.</param>
        void GetCommunicationPath(out string connectionPath);
        
        /// <summary>
        /// Subscribes for PVcCommSettingEvents
        /// </summary>
        /// <typeparam name="T">Type of Event Argument</typeparam>
        /// <param name="eventType">Type of Event</param>
        /// <param name="handler">Callback method to be executed.</param>
        void SubscribePVcCommSettingEvent<T>(PVcCommSettingEventType eventType, EventHandler<T> handler) where T : EventArgs;
        
        /// <summary>
        /// Unsubscribes for PVcCommSettingEvents.
        /// </summary>
        /// <typeparam name="T">Type of Event Argument</typeparam>
        /// <param name="eventType">Type of Event</param>
        /// <param name="handler">Callback method to be executed.</param>
        void UnSubscribePVcCommSettingEvent<T>(PVcCommSettingEventType eventType, EventHandler<T> handler) where T : EventArgs;

        /// <summary>
        /// Gets the value of all the fields present on the FTP Settings GUI to frame the ReportData collection object
        /// </summary>
        /// <param name="ftpData">Out Parameter to hold all the values present on Settings GUI, and which needs to be appended in the report file.</param>
        void GetFTPSettingsReportData(out List<FTPData> ftpData);

        /// <summary>
        /// Sets email password to UI.
        /// </summary>
        /// <param name="password">password to set.</param>
        void SetEmailPassword2UI(string password);

        /// <summary>
        /// Gets the value of all the fields present on the Email Settings GUI to frame the ReportData collection object
        /// </summary>
        /// <param name="emailReportData">Out Parameter to hold all the values present on Email Settings GUI, and which needs to be appended in the report file.</param>
        void GetEmailSettingsReportData(out List<EmailReportData> emailReportData);

        /// <summary>
        /// Gets the path of the file containing Select tags
        /// </summary>
        /// <param name="filepath">file path containing Select tags</param>
        void GetSelectTagFilePath(out string filepath);
    }
}
