/*
 * Serves other packages as the settings service: it opens and closes the settings tool windows,
 * reads and saves the communications configuration, and builds report rows for communications,
 * languages, settings, security, FTP and email. Most communications queries take the JSON held by
 * CommsConfigWriter, fall back to the runtime copy loaded by CommsConfigReader when that is empty,
 * then walk the device array and match a device by its exact name. Most report methods first find
 * or create the settings tool window, throwing NotSupportedException if that fails, then read
 * values from bridge managers resolved through SPVcBridgeServices. GetSecurityReportData must set
 * the security row count before either security row builder runs.
 */
namespace JALROTIX.PVcSettingsPackage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Newtonsoft.Json.Linq;
    using global::PVcBridgePackage.Interfaces;
    using PVcGlobalDataService.Interfaces;
    using PVcPrjOrgPackage.Interfaces;
    using JALROTIX.CommonLibrary.Designtime.Events;
    using JALROTIX.CommonLibrary.Runtime.LocaleManager;
    using JALROTIX.CommonLibrary.Runtime.SecurityManager;
    using JALROTIX.CommonLibrary.Runtime.SettingsManager;
    using JALROTIX.PVcBridgePackage.Interfaces;
    using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
    using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
    using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
    using JALROTIX.PVcReportViewerLibrary;
    using JALROTIX.PVcSettingsPackage.Communication;
    using JALROTIX.PVcSettingsPackage.Security;
    using JALROTIX.PVcSettingsPackage.Security.VM;
    using JALROTIX.PVcSettingsPackage.VM;
    using JALROTIX.PVcValidationLibrary;

    /// <summary>   
    /// Implementatiom of Device SettingsService interface.
    /// </summary>
    public class SettingsService : ISettingsService, ISettingsServicePrivate, SSettingsService
    {
        #region Private Data Members

        /// <summary>
        /// Package object.
        /// </summary>
        private readonly PVcSettingsPackagePackage m_Package;

        /// <summary>
        /// Settings event publisher.
        /// </summary>
        private readonly PvcCommSettingEventPublisher m_CommSettingEventPublisher;

        /// <summary>
        /// Number of Settings to be displayed in the Report.
        /// </summary>
        private int m_SecuritySettingCount;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SettingsService class.
        /// </summary>
        /// <param name="package">Package object.</param>
        public SettingsService(PVcSettingsPackagePackage package)
        {
            // The package is kept so that every open, close and report method can look up its tool
            // windows through FindToolWindow.
            this.m_Package = package;
            // This service creates one publisher and keeps it for its lifetime. Subscribe,
            // UnSubscribe and the private FireCommProtocolChangedEvent all work on this same
            // instance, so a handler attached here is the one that a later protocol change
            // invokes.
            this.m_CommSettingEventPublisher = new PvcCommSettingEventPublisher();
            //// For PV800, Number of settings to be displayed = 6 Settings (Includes 'Idle Timeout', 'Mask Password', 'Allow Null Password', 'Userentry as Numeric Pop Up', 'Design Security')
            //// For others, Number of settings to be displayed = 5 Settings (Includes 'Idle Timeout', 'Mask Password', 'Userentry as Numeric Pop Up', 'Design Security')
            this.m_SecuritySettingCount = 6;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a Boolean value indicating whether the current Application is PV800 or not.
        /// For e.g. PVC, PV800, PVBeyond.
        /// </summary>
        /// <returns>Returns true if the Current Application is PV800 else false.</returns>
        private bool IsPV800App()
        {
            // Starts at 0 so that a missing global data service, or any exception, still leaves a
            // defined value; the comparison at the end then runs against that 0.
            int appType = (int)0;
            try
            {
                // GetGlobalService yields null when the service is not registered, and the as-cast
                // yields null when the object is not an IPVcGlobalDataService; in both cases
                // appType keeps its starting value.
                IPVcGlobalDataService pvcGlobalDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
                if (null != pvcGlobalDataService)
                {
                    // The series is passed by ref, so the service overwrites appType in place.
                    pvcGlobalDataService.GetCurrentApplicationSeries(ref appType);
                }
            }
            catch (Exception)
            {
                // A failure while reading the series is swallowed here, so the security report is
                // still built from the fallback value rather than aborting.
                appType = (int)0;
            }

            // The ternary gives the same result as the comparison alone. GetSecurityReportData
            // uses the result to pick the row builder and to decide whether six or five security
            // rows are produced.
            return JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.PV800 == appType ? true : false;
        }

        /// <summary>
        /// Returns Security Report data object for the PV800 app
        /// </summary>
        /// <param name="session">Security Session object</param>
        private SecurityReportData[] PV800SecurityReportDatas(SecuritySession session)
        {
            // The array length comes from m_SecuritySettingCount, which GetSecurityReportData sets
            // to 6 just before calling. This builder writes indices 0 through 5, so it relies on
            // that order: with a count of 5, the write to index 5 would throw
            // IndexOutOfRangeException.
            SecurityReportData[] secReportData = new SecurityReportData[m_SecuritySettingCount];
            // Every slot gets an object up front, because the captions and values below are
            // assigned through the array indices.
            for (int i = 0; i < m_SecuritySettingCount; i++)
            {
                secReportData[i] = new SecurityReportData();
            }

            // Row 0 is a section heading with an empty value. The rows under it get a two-space
            // prefix on their captions, so they read as indented beneath it in the report.
            secReportData[0].Caption = PVcSettingsPkgStrRes.ScreenInputSettings;
            secReportData[0].Value = string.Empty;
            secReportData[1].Caption = "  " + PVcSettingsPkgStrRes.IdleTimeout;

            string userIdleTimeOut = PVcSettingsPkgStrRes.Disabled;
            // A timeout of 0 shows the Disabled text. Any other value is treated as milliseconds
            // and divided by 60000 with integer division: 900000 gives 15 followed by the Minutes
            // text, and 90000 gives 1, dropping the remainder.
            if (session.SessionTimeout != 0)
            {
                userIdleTimeOut = (session.SessionTimeout / 60000).ToString() + " " + PVcSettingsPkgStrRes.Minutes;
            }

            secReportData[1].Value = userIdleTimeOut;
            secReportData[2].Caption = "  " + PVcSettingsPkgStrRes.MaskedPassword;
            secReportData[2].Value = session.MaskPasswordEntry ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;

            secReportData[3].Caption = "  " + PVcSettingsPkgStrRes.UserPwdRejectEmptyString;
            // The value is inverted because the caption speaks of rejecting an empty password:
            // AllowEmptyPwd true is reported as False, and false as True.
            secReportData[3].Value = session.AllowEmptyPwd ? PVcSettingsPkgStrRes.False : PVcSettingsPkgStrRes.True;
            secReportData[4].Caption = "  " + PVcSettingsPkgStrRes.PwdUserNameType;
            // PreferNumeric chooses between the numeric and alphanumeric keypad texts rather than
            // True or False.
            secReportData[4].Value = session.PreferNumeric ? PVcSettingsPkgStrRes.NumericKeypad : PVcSettingsPkgStrRes.AlphaNumericKeypad;

            // The design security row at index 5 exists only in this layout. Together with the
            // empty-password row, it is why this path needs a count of 6.
            secReportData[5].Caption = "  " + PVcSettingsPkgStrRes.DesignSecured;
            secReportData[5].Value = session.DesignEnvironmentSecure ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;

            return secReportData;
        }

        /// <summary>
        /// Returns Security Report data object for the PVc/ other App
        /// </summary>
        /// <param name="session">Security Session object</param>
        private SecurityReportData[] PVcSecurityReportDatas(SecuritySession session)
        {
            // The sizing rule is the same as in the PV800 builder, but GetSecurityReportData sets
            // the count to 5 first. This builder fills indices 0 to 4 and has no empty-password
            // row, so the rows after the masked password row shift up by one compared with the
            // PV800 layout.
            SecurityReportData[] secReportData = new SecurityReportData[m_SecuritySettingCount];
            for (int i = 0; i < m_SecuritySettingCount; i++)
            {
                secReportData[i] = new SecurityReportData();
            }

            secReportData[0].Caption = PVcSettingsPkgStrRes.ScreenInputSettings;
            secReportData[0].Value = string.Empty;
            secReportData[1].Caption = "  " + PVcSettingsPkgStrRes.IdleTimeout;

            string userIdleTimeOut = PVcSettingsPkgStrRes.Disabled;
            if (session.SessionTimeout != 0)
            {
                // The conversion matches the other builder: nonzero timeouts are divided by 60000
                // with integer division. So 120000 reads as 2 minutes, and any value from 1 to
                // 59999 reads as 0 minutes.
                userIdleTimeOut = (session.SessionTimeout / 60000).ToString() + " " + PVcSettingsPkgStrRes.Minutes;
            }

            secReportData[1].Value = userIdleTimeOut;
            secReportData[2].Caption = "  " + PVcSettingsPkgStrRes.MaskedPassword;
            secReportData[2].Value = session.MaskPasswordEntry ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;

            // Index 3 here holds the keypad row, which sits at index 4 in the PV800 layout.
            // Consumers of the report must not assume that a setting keeps the same position
            // across application series.
            secReportData[3].Caption = "  " + PVcSettingsPkgStrRes.PwdUserNameType;
            secReportData[3].Value = session.PreferNumeric ? PVcSettingsPkgStrRes.NumericKeypad : PVcSettingsPkgStrRes.AlphaNumericKeypad;

            secReportData[4].Caption = "  " + PVcSettingsPkgStrRes.DesignSecured;
            secReportData[4].Value = session.DesignEnvironmentSecure ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;

            return secReportData;
        }

        #endregion

        #region ISettingsServicePrivate Implementation

        /// <summary>
        /// Fire Communication protocol changed event.
        /// </summary>
        void ISettingsServicePrivate.FireCommProtocolChangedEvent()
        {
            // Raises the publisher's event synchronously. Each subscribed handler runs on the
            // caller's thread, with the publisher as sender and a new EventArgs. Nothing happens
            // when no handler is attached.
            this.m_CommSettingEventPublisher.FireCommProtocolChangedEvent();
        }

        #endregion

        #region ISettingsService Implementation.

        /// <summary>
        /// Open SettingsWindow.
        /// </summary>
        void ISettingsService.OpenSettings()
        {
            // Passing true makes the package create the tool window, with instance id 0, if it
            // does not exist yet, so repeated calls reuse the same single window.
            SettingsToolWindow window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true) as SettingsToolWindow;
            // A null pane, or a pane without a frame, means the window could not be created.
            // Throwing here keeps the frame cast and Show below from running on null.
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            // Show returns an HRESULT; ThrowOnFailure turns a failing code into an exception, so
            // the window is never left hidden without notice.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());

            // When the IPVcPrjOrgService lookup yields null, the window still opens but is not
            // bound to a hierarchy node.
            IPVcPrjOrgService prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != prjOrgService)
            {
                IVsHierarchy ppHierarchy;
                uint pItemId;

                // The node is fixed by PVcSettingsNodeHierarchy, so the window is bound to the
                // settings node whatever is currently selected. The hierarchy and item id come
                // back as out values and are passed straight to TrackNodeSelection.
                prjOrgService.GetNodeHierarchy(PVcNodeHierarchy.PVcSettingsNodeHierarchy, out ppHierarchy, out pItemId);
                window.TrackNodeSelection(ppHierarchy, pItemId);
            }
        }

        /// <summary>
        /// Open ScreenSettingsWindow.
        /// </summary>
        void ISettingsService.OpenScreenSettings()
        {
            // The screen settings window uses the same create-if-missing lookup and the same
            // failure rule as OpenSettings.
            ScreenSettingsToolWindow window = this.m_Package.FindToolWindow(typeof(ScreenSettingsToolWindow), 0, true) as ScreenSettingsToolWindow;
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            // Unlike OpenSettings, this window starts tracking selection before it is shown, and
            // it is then also bound to the screen settings node below.
            window.TrackSelection();
            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            ErrorHandler.ThrowOnFailure(windowFrame.Show());

            IPVcPrjOrgService prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != prjOrgService)
            {
                IVsHierarchy ppHierarchy;
                uint pItemId;

                prjOrgService.GetNodeHierarchy(PVcNodeHierarchy.PVcScreenSettingsNodeHierarchy, out ppHierarchy, out pItemId);
                window.TrackNodeSelection(ppHierarchy, pItemId);
            }
        }

        /// <summary>
        /// Close ScreenSettingsWindow.
        /// </summary>
        void ISettingsService.CloseScreenSettings()
        {
            // Passing false means a window is never created just to be hidden. If it was never
            // opened, there is nothing to do.
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(ScreenSettingsToolWindow), 0, false);
            if (null != window)
            {
                IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
                // Hide leaves the pane in place, so a later open finds the same instance through
                // FindToolWindow.
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());
            }
        }

        /// <summary>
        /// Close SettingsWindow.
        /// </summary>
        void ISettingsService.CloseSettings()
        {
            // Same no-create lookup as CloseScreenSettings.
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, false);
            if (null != window)
            {
                IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());

                // After hiding, the home page drops its reference to each editor, but only when
                // the pane content is a SettingsContainerWPF. From then on, SetEmailPassword2UI
                // and GetSelectTagFilePath find those editors null and do nothing until they are
                // set again.
                SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
                if (null != commSettingsContainerWPF)
                {
                    SettingsHomePageWPF settingsHomePageWPF = commSettingsContainerWPF.SettingsHomePageWPF;
                    settingsHomePageWPF.CommunicationEditorWPF = null;
                    settingsHomePageWPF.LanguagesEditorWPF = null;
                    settingsHomePageWPF.AdvancedSettingsEditorWPF = null;
                    settingsHomePageWPF.SecurityEditorWPF = null;
                    settingsHomePageWPF.FTPSettingsEditorWPF = null;
                    settingsHomePageWPF.EmailSettingsEditorWPF = null;
                }
            }

            // Runs whether or not a window was found, so every close call resets the package view
            // model that UpdateCommunicationPath and GetCommunicationPath obtain through
            // GetViewModel.
            PVcSettingsPackagePackage.ResetViewModel();
        }

        /// <summary>
        /// Authenticate User access.
        /// </summary>
        /// <param name="appId">Application Type</param>
        /// <returns>True if Authentication is successful else False.</returns>
        bool ISettingsService.Authenticate(int appId)
        {
            // Starts false, so a bridge service that cannot be cast to IPVcSecurityManager counts
            // as a failed authentication and no dialog is shown.
            bool bSuccess = false;
            // The bridge service registered as SPVcBridgeServices is cast to whichever manager
            // interface a method needs. The same lookup supplies the communication, locale and
            // settings managers elsewhere in this class.
            IPVcSecurityManager security = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager;
            if (null != security)
            {
                AuthenticateUserDialog authenticateUserDlg = new AuthenticateUserDialog(security, appId);
                // ShowDialog blocks until the dialog closes. Only an OK result counts as success,
                // so cancelling or closing the dialog returns false.
                if (DialogResult.OK == authenticateUserDlg.ShowDialog())
                {
                    bSuccess = true;
                }

                // The dialog is disposed once its result has been read.
                authenticateUserDlg.Dispose();
            }

            return bSuccess;
        }

        /// <summary>
        /// Initialize default comms.
        /// </summary>
        /// <param name="driverKey">driver key.</param>
        void ISettingsService.InitializeDefaultComms(string driverKey)
        {
            // Writes a default configuration for the given driver key into the writer's shared
            // state, then pushes it to the runtime immediately.
            CommsConfigWriter.InitializeCommsConfig(driverKey);

            // Explicit interface members can be reached only through the interface, hence the
            // assignment of this to an ISettingsService variable. The save's result is ignored, so
            // if the push fails, the dirty flag is not cleared by it.
            ISettingsService settingsService = this;
            settingsService.SaveCommsToRuntime();
        }

        /// <summary>
        /// Checks for Comm modification.
        /// </summary>
        /// <returns>True if the configuration is dirty else false.</returns>
        bool ISettingsService.IsCommsModified()
        {
            // Reports the shared flag on CommsConfigWriter. SaveCommsToRuntime clears it only
            // after the runtime accepts a configuration.
            return CommsConfigWriter.IsConfigDirtyChanged;
        }

        /// <summary>
        /// Save the communications to the runtime.
        /// </summary>
        /// <returns>True if the event is handled successfully else false.</returns>
        bool ISettingsService.SaveCommsToRuntime()
        {
            // Stays false when the communication manager cannot be resolved; in that case nothing
            // is written and the dirty flag is left as it was.
            bool bSuccess = false;
            IPVcCommunicationManager communication = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcCommunicationManager;

            if (null != communication)
            {
                //// When KEPware driver key is "Modbus_Unsolicited", update the CommsConfig file with Special properties
                CommsConfigWriter.UpdateSpecialPropertiesBeforeSave();

                //// Update Comms Config with SLC Slot Configuration
                bSuccess = communication.SetCommunicationSetting(CommsConfigWriter.CurCommsconfig);
                // The dirty flag is cleared only when the runtime accepted the configuration.
                // After a rejected save it keeps its previous value, so IsCommsModified keeps
                // reporting the pending change.
                if (bSuccess)
                {
                    CommsConfigWriter.IsConfigDirtyChanged = false;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Gets the list of the current controllers from the comms configuration.
        /// </summary>
        /// <param name="currentControllers">output parameter to carry the list of current controller name</param>
        void ISettingsService.GetCurrentControllerList(out List<string> currentControllers)
        {
            // The list is created first, so callers always get a non-null list, empty when no
            // configuration is available.
            currentControllers = new List<string>();
            // The writer's in-editor copy is preferred. Only when it is null or empty is the
            // runtime copy loaded, and the reader's copy is used only if that load reports
            // success.
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                // JObject.Parse throws JsonReaderException on malformed text. Nothing here catches
                // it, so the exception reaches the caller.
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                // Null entries are skipped, and each remaining entry is read at Device.Name. The
                // name passes through RemoveDoubleQuotationFromJsonValue and is added in array
                // order, so duplicate names appear as often as they occur.
                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string controllerName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref controllerName);

                        currentControllers.Add(controllerName);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the CHMI driver name.
        /// </summary>
        /// <returns>Returns string containing CHMI driver name.</returns>
        string ISettingsService.GetCurrentCHMIDriverName()
        {
            // Reads the top-level CHMIDriverName property through the shared helper, so it returns
            // an empty string when there is no configuration or no such property.
            string driverName;
            this.GetPropertyFromCurCommsConfig("CHMIDriverName", out driverName);
            return driverName;
        }

        /// <summary>
        /// Gets the property from current comms configuration file.
        /// </summary>
        /// <param name="propertyName">Property name to be read from comms configuration.</param>
        /// <param name="propertyValue">Output string to get the property value.</param>
        private void GetPropertyFromCurCommsConfig(string propertyName, out string propertyValue)
        {
            // Starts empty so that each early return below yields an empty string rather than
            // null.
            propertyValue = string.Empty;

            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (string.IsNullOrEmpty(commsConfig))
            {
                return;
            }

            JObject jObj = JObject.Parse(commsConfig);
            if (null == jObj)
            {
                return;
            }

            // Only top-level properties are searched. JObject.Property matches the exact name and
            // returns null when it is absent.
            JProperty property = jObj.Property(propertyName);
            if (null == property)
            {
                return;
            }

            // The token's text is returned as is when it contains no double quote.
            propertyValue = property.Value.ToString();
            if (!propertyValue.Contains("\""))
            {
                return;
            }

            // If a double quote appears anywhere in the text, the first and last characters are
            // both removed. For example, the five characters "ABC" including their quotes become
            // the three characters ABC after the two Remove calls.
            propertyValue = propertyValue.Remove(0, 1);                     //// Remove first double quote.
            propertyValue = propertyValue.Remove(propertyValue.Length - 1, 1);    //// Remove last double quote.
        }

        /// <summary>
        /// Gets the currently selected protocol from the comms configuration.
        /// </summary>
        /// <param name="currentProtocol">output parameter to carry the protocol information</param>
        void ISettingsService.GetCurrentProtocol(out string currentProtocol)
        {
            // Reads the top-level KepwareDriverKey property through the same helper, so the same
            // empty-string and quote rules apply.
            this.GetPropertyFromCurCommsConfig("KepwareDriverKey", out currentProtocol);
        }

        /// <summary>
        /// Gets the controller type based on the given controller name.
        /// </summary>
        /// <param name="controllerName">Controller Name</param>
        /// <param name="controllerType">Output parameter to get the Controller Type</param>
        void ISettingsService.GetControllerTypeFromName(string controllerName, out string controllerType)
        {
            // Empty is returned when there is no configuration or no device has the given name.
            controllerType = string.Empty;
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string deviceName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);

                        // String.Equals compares ordinally and case-sensitively, so PLC1 does not
                        // match plc1. The first device with the name wins, and the method returns
                        // at once.
                        if (deviceName.Equals(controllerName))
                        {
                            // The type is the matched device's Device.ModelInfo.Model value,
                            // unquoted the same way as the name.
                            JToken modelToken = t["Device"]["ModelInfo"]["Model"];
                            controllerType = modelToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref controllerType);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default controller name from the comms configuration.
        /// </summary>
        /// <param name="controllerName">Output parameter to get the Controller Name</param>
        void ISettingsService.GetDefaultControllerName(out string controllerName)
        {
            // Empty when no configuration is available from either the writer or the runtime.
            controllerName = string.Empty;
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);
                // The first entry of the device array is treated as the default controller.
                // Indexing position 0 requires the array to hold at least one device.
                JToken tok1 = devicesJArray[0];
                if (null != tok1)
                {
                    JToken deviceNameToken = tok1["Device"]["Name"];
                    string deviceName = deviceNameToken.ToString();
                    CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);
                    controllerName = deviceName;
                }
            }
        }

        /// <summary>
        /// Gets zero base addresseing from comms configuration for the controller specified based on Serial connection.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="bAddressZeroBased">Output parameter to get the Address Rule</param>
        /// <param name="bBitZeroBased">Output parameter to get the Bit Rule</param>
        void ISettingsService.GetModbusSerialAddressingRules(string controllerName, out bool bAddressZeroBased, out bool bBitZeroBased)
        {
            // Both rules default to true. Callers get these values when no configuration exists or
            // no device matches the name.
            bAddressZeroBased = true;
            bBitZeroBased = true;
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string deviceName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);

                        // The first device whose unquoted name equals controllerName is used, and
                        // the method returns after reading its two settings.
                        if (deviceName.Equals(controllerName))
                        {
                            JToken zeroBasedAddressingToken = t["Device"]["CustomDeviceProperties"]["Settings"]["ZeroBasedAddressing"];
                            string zeroBasedAddressingStr = zeroBasedAddressingToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref zeroBasedAddressingStr);
                            // The unquoted text is parsed with Convert.ToBoolean, which accepts
                            // true or false in any letter case and throws FormatException for
                            // anything else, such as 1.
                            bAddressZeroBased = Convert.ToBoolean(zeroBasedAddressingStr);

                            // The bit rule comes from ZeroBasedBitAddressingRegisters in the same
                            // Settings block, parsed the same way.
                            zeroBasedAddressingToken = t["Device"]["CustomDeviceProperties"]["Settings"]["ZeroBasedBitAddressingRegisters"];
                            zeroBasedAddressingStr = zeroBasedAddressingToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref zeroBasedAddressingStr);
                            bBitZeroBased = Convert.ToBoolean(zeroBasedAddressingStr);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets zero base addresseing from comms configuration for the controller specified based on Ethernet connection.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="bAddressZeroBased">Output parameter to get the Address Rule</param>
        /// <param name="bBitZeroBased">Output parameter to get the Bit Rule</param>
        /// <param name="controllerAddress">Output parameter to get the Controller Address</param>
        void ISettingsService.GetModbusEthernetAddressingRules(string controllerName, out bool bAddressZeroBased, out bool bBitZeroBased, out string controllerAddress)
        {
            // The defaults match the serial variant, with the address starting empty.
            bAddressZeroBased = true;
            bBitZeroBased = true;
            controllerAddress = string.Empty;
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string deviceName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);

                        if (deviceName.Equals(controllerName))
                        {
                            // The address is fetched through GetControllerAddress, which parses
                            // the configuration again and takes the ID of the first device with
                            // the same name. So even when names repeat, the address and the rules
                            // come from the same device.
                            ISettingsService settingsService = this;
                            settingsService.GetControllerAddress(controllerName, out controllerAddress);

                            JToken zeroBasedAddressingToken = t["Device"]["CustomDeviceProperties"]["Settings"]["ZeroBasedAddressing"];
                            string zeroBasedAddressingStr = zeroBasedAddressingToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref zeroBasedAddressingStr);
                            bAddressZeroBased = Convert.ToBoolean(zeroBasedAddressingStr);

                            zeroBasedAddressingToken = t["Device"]["CustomDeviceProperties"]["Settings"]["ZeroBasedBitAddressingRegisters"];
                            zeroBasedAddressingStr = zeroBasedAddressingToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref zeroBasedAddressingStr);
                            bBitZeroBased = Convert.ToBoolean(zeroBasedAddressingStr);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets zero base addresseing from comms configuration for the controller specified.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="maxAddress">Output parameter to get the value of Max. Address</param>
        /// <param name="bAddressZeroBased">Output parameter to get the Address Rule</param>
        void ISettingsService.GetModbusUnsolicitedAddressingRules(string controllerName, out int maxAddress, out bool bAddressZeroBased)
        {
            // Defaults: a maximum of 65536 and zero-based addressing, returned unchanged when
            // nothing matches.
            maxAddress = 65536;
            bAddressZeroBased = true;
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string deviceName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);

                        if (deviceName.Equals(controllerName))
                        {
                            // Unlike the serial and Ethernet variants, these values come from the
                            // Memory block under CustomDeviceProperties rather than from Settings.
                            JToken zeroBasedAddressingToken = t["Device"]["CustomDeviceProperties"]["Memory"]["ZeroBasedAddressing"];
                            string zeroBasedAddressingStr = zeroBasedAddressingToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref zeroBasedAddressingStr);
                            bAddressZeroBased = Convert.ToBoolean(zeroBasedAddressingStr);

                            zeroBasedAddressingToken = t["Device"]["CustomDeviceProperties"]["Memory"]["AllowAddresses"];
                            zeroBasedAddressingStr = zeroBasedAddressingToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref zeroBasedAddressingStr);
                            // AllowAddresses is parsed with Convert.ToInt32. Non-numeric text
                            // throws FormatException, and a value outside the Int32 range throws
                            // OverflowException.
                            maxAddress = Convert.ToInt32(zeroBasedAddressingStr);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Controller Address.
        /// </summary>
        /// <param name="controllerName">Controller Name</param>
        /// <param name="controllerAddress">Controller Address</param>
        void ISettingsService.GetControllerAddress(string controllerName, out string controllerAddress)
        {
            // Empty unless a device with the given name is found.
            controllerAddress = string.Empty;
            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string deviceName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);

                        if (deviceName.Equals(controllerName))
                        {
                            // The address is the device's own ID field, not a value under
                            // CustomDeviceProperties. It is returned as unquoted text and never
                            // parsed.
                            deviceNameToken = t["Device"]["ID"];
                            controllerAddress = deviceNameToken.ToString();
                            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref controllerAddress);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the SLC Module Slot configuration of the specified controller from comms configuration.
        /// </summary>
        /// <param name="controllerName">Controller name</param>
        /// <param name="listSlotConfigData">Output parameter to get a List of SLCSlotConfigData</param>
        void ISettingsService.GetSLCSlotConfigData(string controllerName, out List<SLCSlotConfigData> listSlotConfigData)
        {
            // The list is returned empty when no configuration exists, no device matches, or the
            // matched device has no module list.
            listSlotConfigData = new List<SLCSlotConfigData>();

            string commsConfig = CommsConfigWriter.CurCommsconfig;
            if (string.IsNullOrEmpty(commsConfig))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfig = CommsConfigReader.CurCommsConfig;
                }
            }

            if (!string.IsNullOrEmpty(commsConfig))
            {
                JObject commsConfigJSONObject = JObject.Parse(commsConfig);
                JArray devicesJArray = CommsConfigReader.GetJArrayOfDevices(commsConfigJSONObject);

                foreach (JToken t in devicesJArray)
                {
                    if (null != t)
                    {
                        JToken deviceNameToken = t["Device"]["Name"];
                        string deviceName = deviceNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);

                        if (deviceName.Equals(controllerName))
                        {
                            // The module list is looked for first directly under
                            // CustomDeviceProperties and, when that is absent, under its Gateway
                            // object. Indexing a JObject with a missing key yields null, which
                            // drives this fallback.
                            deviceNameToken = t["Device"]["CustomDeviceProperties"]["SLCModuleList"];
                            if (null == deviceNameToken)
                            {
                                if (null != t["Device"]["CustomDeviceProperties"]["Gateway"])
                                {
                                    deviceNameToken = t["Device"]["CustomDeviceProperties"]["Gateway"]["SLCModuleList"];
                                }
                            }

                            // A missing or empty list leaves the device loop through break. That
                            // ends the method with the empty list, just as the return below does
                            // after a successful read.
                            if (null == deviceNameToken || !deviceNameToken.HasValues)
                            {
                                break;
                            }

                            // The cast requires the token to be a JSON array, and each element
                            // must hold an SLCModule object.
                            JArray slcModuleArray = (JArray)deviceNameToken;
                            foreach (JToken tok in slcModuleArray)
                            {
                                SLCSlotConfigData slcSlotConfigData = new SLCSlotConfigData();

                                // Slot, InputWords and OutputWords are each unquoted and parsed as
                                // Int32. For example, a module with Slot 1, InputWords 8 and
                                // OutputWords 4 becomes one record with those three numbers,
                                // appended in array order.
                                deviceNameToken = tok["SLCModule"]["Slot"];
                                string slotNum = deviceNameToken.ToString();
                                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref slotNum);
                                slcSlotConfigData.m_SlotNumber = Convert.ToInt32(slotNum);

                                deviceNameToken = tok["SLCModule"]["InputWords"];
                                slotNum = deviceNameToken.ToString();
                                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref slotNum);
                                slcSlotConfigData.m_InputWords = Convert.ToInt32(slotNum);

                                deviceNameToken = tok["SLCModule"]["OutputWords"];
                                slotNum = deviceNameToken.ToString();
                                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref slotNum);
                                slcSlotConfigData.m_OutputWords = Convert.ToInt32(slotNum);

                                listSlotConfigData.Add(slcSlotConfigData);
                            }

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of all the fields present on the Comms GUI to frame the Comms ReportData object
        /// </summary>
        /// <param name="commsReportData">Out parameter would return a Comms Report Data object, holding all the values present on comms GUI, 
        /// and which needs to be appended in the report file.
        /// class</param>
        /// <param name="pvcReportSettings">Comms Report setting for the PVc grid</param>
        /// <param name="contReportSettings">Comms Report setting for the controller grid</param>
        void ISettingsService.GetCommsReportData(out CommsReportData commsReportData, ref ReportSettings pvcReportSettings, ref ReportSettings contReportSettings)
        {
            // The report object is always created, so callers get a non-null object that keeps its
            // defaults when the pane content is not a SettingsContainerWPF.
            commsReportData = new CommsReportData();

            //// To get the comms GUI view model get loaded, we call the Comm Config reader GetCommsConfigFromRuntime method.
            if (string.IsNullOrEmpty(CommsConfigWriter.CurCommsconfig))
            {
                // The load's return value is ignored, so the window is still looked up even if no
                // runtime configuration could be read.
                CommsConfigReader.GetCommsConfigFromRuntime();
            }

            // The data comes from the window's own controls, so the window is created if needed;
            // FindToolWindow does not show it.
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true);
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
            if (null != commSettingsContainerWPF)
            {
                DataTable pvcSettingsDS;
                DataTable controllerSettingsDS;
                string protocol;
                string connectionType;

                // The container fills both tables and the protocol and connection type, and
                // appends to the two ref report settings. The caller's ReportSettings objects are
                // therefore changed in place.
                commSettingsContainerWPF.GetCommDataSets(out pvcSettingsDS, out controllerSettingsDS, out protocol, out connectionType, ref pvcReportSettings, ref contReportSettings);
                commsReportData.PVcSettingsDS = pvcSettingsDS;
                commsReportData.ControllerSettingsDS = controllerSettingsDS;
                commsReportData.ConnectionType = connectionType;
                commsReportData.Protocol = protocol;
            }
        }

        /// <summary>
        /// Gets the value of all the fields present on the Language GUI to frame the Language ReportData object
        /// </summary>
        /// <param name="strAppLang">Out parameter to get the Application Language</param>
        /// <param name="strStartupLang">Out parameter to get the Startup Language</param>
        /// <param name="langReportdata">Out parameter to hold all the values present on Language GUI, and which needs to be appended in the report file.</param>
        void ISettingsService.GetLanguageReportData(out string strAppLang, out string strStartupLang, out List<LanguageReportData> langReportdata)
        {
            // All outputs start empty, so callers get defined values when the locale manager
            // cannot be resolved.
            strAppLang = string.Empty;
            strStartupLang = string.Empty;
            langReportdata = new List<LanguageReportData>();

            IPVcLocaleManager localMgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcLocaleManager;
            // This value only receives the out calls below and is overwritten before it is read.
            EnumLanguage stEnumLanguage = new EnumLanguage();
            if (null != localMgr)
            {
                // One converter per enum kind turns each stored enum value into its display text
                // through ConvertTo with typeof(string).
                LanguageEnumConverter langEnumconverter = new LanguageEnumConverter();
                DateSeparatorEnumConverter dateSepEnumconverter = new DateSeparatorEnumConverter();
                DecimalSeparatorEnumConverter decSepEnumconverter = new DecimalSeparatorEnumConverter();
                TimeSeparatorEnumConverter timeSepEnumconverter = new TimeSeparatorEnumConverter();
                ShortDateFormatEnumConverter shortDateEnumconverter = new ShortDateFormatEnumConverter();
                LongDateFormatEnumConverter longDateEnumconverter = new LongDateFormatEnumConverter();
                TimeFormatEnumConverter timeFormatEnumconverter = new TimeFormatEnumConverter();
                ThousandsGroupingEnumConverter thousandGroupingEnumconverter = new ThousandsGroupingEnumConverter();
                ThousandsSeparatorEnumConverter tousandSepEnumconverter = new ThousandsSeparatorEnumConverter();
                NegOrderEnumConverter negOrderEnumconverter = new NegOrderEnumConverter();

                localMgr.GetApplicationLanguage(out stEnumLanguage);
                strAppLang = (string)langEnumconverter.ConvertTo(stEnumLanguage, typeof(string));

                localMgr.GetStartupLanguage(out stEnumLanguage);
                strStartupLang = (string)langEnumconverter.ConvertTo(stEnumLanguage, typeof(string));

                List<EnumLanguage> localePrefernces;
                // One report row is built for each language in the preferences list, in that
                // list's order.
                localMgr.GetLocalePreferences(out localePrefernces);

                foreach (EnumLanguage type in localePrefernces)
                {
                    LocalePreference localePref = new LocalePreference();
                    // A fresh LocalePreference is created for each language and filled by ref by
                    // the manager.
                    localMgr.GetLocalePreference(type, ref localePref);

                    LanguageReportData data = new LanguageReportData();

                    data.Language = (string)langEnumconverter.ConvertTo(type, typeof(string));
                    data.DateSeparator = (string)dateSepEnumconverter.ConvertTo(localePref.DateSeparator, typeof(string));
                    data.LongDateFormat = (string)longDateEnumconverter.ConvertTo(localePref.LongDateFormat, typeof(string));
                    data.NumDecimalSeparator = (string)decSepEnumconverter.ConvertTo(localePref.NumDecimalSeparator, typeof(string));

                    data.NumGrouping = (string)thousandGroupingEnumconverter.ConvertTo(localePref.NumGrouping, typeof(string));
                    data.NumNegativeOrder = (string)negOrderEnumconverter.ConvertTo(localePref.NumNegativeOrder, typeof(string));
                    // NumSample is copied as is; every other field goes through its converter.
                    data.NumSample = localePref.NumSample;
                    data.NumThousandSeparator = (string)tousandSepEnumconverter.ConvertTo(localePref.NumThousandSeparator, typeof(string));
                    data.ShortDateFormat = (string)shortDateEnumconverter.ConvertTo(localePref.ShortDateFormat, typeof(string));
                    data.TimeFormat = (string)timeFormatEnumconverter.ConvertTo(localePref.TimeFormat, typeof(string));
                    data.TimeSeparator = (string)timeSepEnumconverter.ConvertTo(localePref.TimeSeparator, typeof(string));
                    langReportdata.Add(data);
                }
            }
        }

        /// <summary>
        /// Gets the value of all the fields present on the Settings GUI to frame the Settings ReportData object
        /// </summary>
        /// <param name="settingData">Out Parameter to hold all the values present on Settings GUI, and which needs to be appended in the report file.</param>
        void ISettingsService.GetSettingsReportData(out List<SettingsReportData> settingData)
        {
            settingData = new List<SettingsReportData>();
            // The window is created if needed, and NotSupportedException is thrown if that fails,
            // even though the values below come from the settings manager. Rows are produced only
            // when the pane content is a SettingsContainerWPF and the manager resolves.
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true);
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
            if (null != commSettingsContainerWPF)
            {
                IPVcSettingsManager settings = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
                if (null != settings)
                {
                    DesigntimeSettings desSettings = new DesigntimeSettings();
                    ApplicationConfigService runtimeSettings = new ApplicationConfigService();
                    ColorConverter colorconverter = new ColorConverter();
                    AlignmentEnumConverter alignEnumconverter = new AlignmentEnumConverter();
                    ScreenSaverModeEnumConverter sceenSaverConverter = new ScreenSaverModeEnumConverter();
                    // Both property sets are filled by ref from the settings manager: design-time
                    // values feed rows 2 to 9, and runtime values feed rows 12 to 20.
                    settings.GetDesigntimeProperties(ref desSettings);
                    settings.GetRuntimeProperties(ref runtimeSettings);

                    // The row count 21 appears here and in the loop below. Adding a row means
                    // raising both and keeping indices 0 to 20 contiguous, since the whole array
                    // is appended at the end.
                    SettingsReportData[] settingsReportData = new SettingsReportData[21];
                    for (int i = 0; i < 21; i++)
                    {
                        settingsReportData[i] = new SettingsReportData();
                    }

                    // Rows 0, 1, 10, 11, 13 and 18 are headings with an empty value; the other
                    // rows are the settings grouped under them.
                    settingsReportData[0].Caption = PVcSettingsPkgStrRes.DesignTime;
                    settingsReportData[0].Value = string.Empty;
                    settingsReportData[1].Caption = PVcSettingsPkgStrRes.ScreensPage;
                    settingsReportData[1].Value = string.Empty;
                    settingsReportData[2].Caption = PVcSettingsPkgStrRes.DefaultFontSize;
                    settingsReportData[2].Value = desSettings.DefaultFontSize.ToString();
                    settingsReportData[3].Caption = PVcSettingsPkgStrRes.DefaultScreenBackground;
                    settingsReportData[3].Value = (string)colorconverter.ConvertTo(desSettings.DefaultScreenBackgroundColor, typeof(string));
                    settingsReportData[4].Caption = PVcSettingsPkgStrRes.DefaultFontName;
                    settingsReportData[4].Value = desSettings.DefaultFontName;
                    settingsReportData[5].Caption = PVcSettingsPkgStrRes.DefaultAlignment;
                    settingsReportData[5].Value = (string)alignEnumconverter.ConvertTo(desSettings.DefaultAlignment, typeof(string));
                    settingsReportData[6].Caption = PVcSettingsPkgStrRes.DefaultFontBold;
                    settingsReportData[6].Value = desSettings.DefaultFontBold ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
                    settingsReportData[7].Caption = PVcSettingsPkgStrRes.DefaultFontItalic;
                    settingsReportData[7].Value = desSettings.DefaultFontItalic ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
                    settingsReportData[8].Caption = PVcSettingsPkgStrRes.DefaultFontUnderline;
                    settingsReportData[8].Value = desSettings.DefaultFontUnderline ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
                    settingsReportData[9].Caption = PVcSettingsPkgStrRes.DefaultFontColor;
                    settingsReportData[9].Value = (string)colorconverter.ConvertTo(desSettings.DefaultFontColor, typeof(string));
                    settingsReportData[10].Caption = PVcSettingsPkgStrRes.RunTime;
                    settingsReportData[10].Value = string.Empty;
                    settingsReportData[11].Caption = PVcSettingsPkgStrRes.Common;
                    settingsReportData[11].Value = string.Empty;
                    settingsReportData[12].Caption = PVcSettingsPkgStrRes.SetTerminalOnFirstLoad;
                    settingsReportData[12].Value = runtimeSettings.IsSetTerminalOnFirstLoad ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
                    settingsReportData[13].Caption = PVcSettingsPkgStrRes.Display;
                    settingsReportData[13].Value = string.Empty;
                    settingsReportData[14].Caption = PVcSettingsPkgStrRes.Brightness;
                    // A value whose text form is empty is shown as a dash, so blank entries stay
                    // visible in the report; any other text is used as is.
                    settingsReportData[14].Value = runtimeSettings.Brightness.ToString() == string.Empty ? "-" : runtimeSettings.Brightness.ToString();
                    settingsReportData[15].Caption = PVcSettingsPkgStrRes.Contrast;
                    settingsReportData[15].Value = runtimeSettings.Contrast.ToString() == string.Empty ? "-" : runtimeSettings.Contrast.ToString();
                    settingsReportData[16].Caption = PVcSettingsPkgStrRes.ScreenSaverMode;

                    // When ScreenSaverMode is null, row 16 gets only its caption, and its Value
                    // keeps whatever a new SettingsReportData starts with.
                    if (runtimeSettings.ScreenSaverMode != null)
                    {
                        string scrSvrMode = (string)sceenSaverConverter.ConvertTo(runtimeSettings.ScreenSaverMode, typeof(string));
                        // An empty converted text is also shown as a dash.
                        settingsReportData[16].Value = scrSvrMode == string.Empty ? "-" : scrSvrMode;
                    }

                    settingsReportData[17].Caption = PVcSettingsPkgStrRes.ScreenSaverTimeout;
                    settingsReportData[17].Value = runtimeSettings.ScreenSaverTimeout.ToString() == string.Empty ? "-" : runtimeSettings.ScreenSaverTimeout.ToString();
                    settingsReportData[18].Caption = PVcSettingsPkgStrRes.InputDevices;
                    settingsReportData[18].Value = string.Empty;
                    settingsReportData[19].Caption = PVcSettingsPkgStrRes.KeyRepeatRate;
                    settingsReportData[19].Value = runtimeSettings.KeyRepeatRate.ToString() == string.Empty ? "-" : runtimeSettings.KeyRepeatRate.ToString();
                    settingsReportData[20].Caption = PVcSettingsPkgStrRes.KeyRepeatDelay;
                    settingsReportData[20].Value = runtimeSettings.KeyRepeatDelay.ToString() == string.Empty ? "-" : runtimeSettings.KeyRepeatDelay.ToString();
                    // All 21 rows are appended at once, in index order.
                    settingData.AddRange(settingsReportData);
                }
            }
        }

        /// <summary>
        /// Gets the value of all the fields present on the Security GUI to frame the Security ReportData object
        /// </summary>
        /// <param name="securityData">Out Parameter to hold all the values present on Security GUI except User Rights, and which needs to be appended in the report file.</param>
        /// <param name="rightsTable">Out Parameter to hold all the values of User Rights, on Secruity GUI and which needs to be appended in the report file.</param>
        /// <param name="reportSettings">Out parameter to get Report Settings</param>
        void ISettingsService.GetSecurityReportData(out List<SecurityReportData> securityData, out DataTable rightsTable, ref ReportSettings reportSettings)
        {
            // Both outputs are created first, so a missing container or security manager yields an
            // empty list and an empty table.
            securityData = new List<SecurityReportData>();
            rightsTable = new DataTable();
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true);

            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
            if (null != commSettingsContainerWPF)
            {
                IPVcSecurityManager security = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager;
                if (null != security)
                {
                    SecuritySession session = new SecuritySession();
                    // The session is filled by ref with the stored security options that both row
                    // builders read.
                    security.GetSecuritySession(ref session);

                    SecurityReportData[] secReportData;
                    bool bIsPV800 = this.IsPV800App();

                    // The count must be set before the builder runs, because each builder sizes
                    // its array from it: 6 rows for PV800, 5 otherwise.
                    if (bIsPV800)
                    {
                        m_SecuritySettingCount = 6;
                        secReportData = this.PV800SecurityReportDatas(session);
                    }
                    else
                    {
                        m_SecuritySettingCount = 5;
                        secReportData = this.PVcSecurityReportDatas(session);
                    }

                    securityData.AddRange(secReportData);

                    //// User Rights is a matrix displayed in separate grid control
                    UserRightsVM.Initialize();
                    // Users and rights are read after UserRightsVM.Initialize. ToList takes a
                    // snapshot of the users, so the rows built below do not follow later changes
                    // to the collection.
                    List<VMUser> vmUsersList = UserRightsVM.Users.ToList();
                    List<KeyValuePair<string, string>> vmRightsList = UserRightsVM.Rights;

                    // The table starts with two fixed columns, User and PasswordModifiable. Each
                    // has one matching entry in TextAlign, ColumnWidths and HeaderText, left
                    // aligned and 1.125 inches wide.
                    rightsTable.Columns.Add("User", typeof(string));
                    rightsTable.Columns.Add("PasswordModifiable", typeof(string));
                    // The three ReportSettings lists are appended to, never cleared. Entry i lines
                    // up with table column i only if the caller passes them in empty.
                    reportSettings.TextAlign.Add("Left");
                    reportSettings.ColumnWidths.Add("1.125in");
                    reportSettings.HeaderText.Add(PVcSettingsPkgStrRes.User);

                    reportSettings.TextAlign.Add("Left");
                    reportSettings.ColumnWidths.Add("1.125in");
                    reportSettings.HeaderText.Add(PVcSettingsPkgStrRes.PasswordModifiable);

                    //// Add Columns according to user rights
                    foreach (KeyValuePair<string, string> right in vmRightsList)
                    {
                        // Each right adds one column named by the pair's Value, with the pair's
                        // Key as its header. With three rights, the table has five columns and
                        // each settings list five entries. DataTable rejects a second column of
                        // the same name with DuplicateNameException, so right values must be
                        // unique.
                        rightsTable.Columns.Add(right.Value, typeof(string));
                        reportSettings.HeaderText.Add(right.Key);
                        reportSettings.TextAlign.Add("Left");
                        reportSettings.ColumnWidths.Add("1.125in");
                    }

                    //// Add data to each row
                    foreach (VMUser user in vmUsersList)
                    {
                        // One row per user, in snapshot order. Each right cell shows True or False
                        // from the user's Rights entry, looked up by the same Value that names the
                        // column.
                        DataRow newRow = rightsTable.NewRow();
                        newRow["User"] = user.Name;
                        newRow["PasswordModifiable"] = user.PasswordModifiable ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
                        foreach (KeyValuePair<string, string> right in vmRightsList)
                        {
                            newRow[right.Value] = user.Rights[right.Value] ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
                        }

                        rightsTable.Rows.Add(newRow);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the communication controller CommsConfigControllerInfo collection
        /// </summary>
        /// <param name="currComsControllerColl">Current communication controller data from comms configuration json file.
        /// class</param>
        /// <returns>Returns true, if the GetCurntContrlsCommsConfig function executes successfully, else returns false.</returns>
        bool ISettingsService.GetCurrCommsControlInformation(out List<CommsConfigControllerInfo> currComsControllerColl)
        {
            // Reports false when the reader throws. The message and stack trace are written to
            // Trace and not rethrown.
            bool bSuceeded = false;
            // Starting with an empty list keeps the out parameter non-null even on failure.
            List<CommsConfigControllerInfo> tempCurrBrContColl = new List<CommsConfigControllerInfo>();

            try
            {
                //// Get the current controller comms configuration
                tempCurrBrContColl = CommsConfigReader.GetCurntContrlsCommsConfig();

                bSuceeded = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("GetCurrCommsControllerInfoCollection Method: " + ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }

            currComsControllerColl = tempCurrBrContColl;

            return bSuceeded;
        }

        /// <summary>
        /// Updates the communication path with "driverkey/pvckey" path.
        /// </summary>
        /// <param name="path">New Communication Path.</param>
        /// <returns>True if the Communication Path is updated else false.
        /// class</returns>
        bool ISettingsService.UpdateCommunicationPath(string path)
        {
            // Null or empty paths are rejected without touching the view model.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // The path is stored on the home page view model, which GetCommunicationPath reads
            // back.
            SettingHomePageViewModel vm = PVcSettingsPackagePackage.GetViewModel(null);
            vm.CommunicationPath = path;
            return true;
        }

        /// <summary>
        /// Gets the Communication Path info.
        /// </summary>
        /// <param name="connectionPath">Output parameter to get the Connection Path.</param>
        void ISettingsService.GetCommunicationPath(out string connectionPath)
        {
            // Empty when GetViewModel yields null.
            connectionPath = string.Empty;
            SettingHomePageViewModel vm = PVcSettingsPackagePackage.GetViewModel(null);
            if (null != vm)
            {
                connectionPath = vm.CommunicationPath;
            }
        }

        /// <summary>
        /// Subscribes for PVcCommSettingEvents
        /// </summary>
        /// <typeparam name="T">Type of Event Argument</typeparam>
        /// <param name="eventType">Type of Event</param>
        /// <param name="handler">Callback method to be executed.</param>
        void ISettingsService.SubscribePVcCommSettingEvent<T>(PVcCommSettingEventType eventType, EventHandler<T> handler)
        {
            // Only CommProtocolChangedEvent is handled; any other enum value is ignored.
            switch (eventType)
            {
                case PVcCommSettingEventType.CommProtocolChangedEvent:
                    // EventHandler<T> has no variance, so this type test passes only when T is
                    // EventArgs itself. A handler for any derived argument type is silently not
                    // attached.
                    if (handler is EventHandler<EventArgs>)
                    {
                        this.m_CommSettingEventPublisher.CommProtocolChangedEvent += (handler as EventHandler<EventArgs>);
                    }

                    break;
            }
        }

        /// <summary>
        /// Unsubscribes for PVcCommSettingEvents.
        /// </summary>
        /// <typeparam name="T">Type of Event Argument</typeparam>
        /// <param name="eventType">Type of Event</param>
        /// <param name="handler">Callback method to be executed.</param>
        void ISettingsService.UnSubscribePVcCommSettingEvent<T>(PVcCommSettingEventType eventType, EventHandler<T> handler)
        {
            switch (eventType)
            {
                case PVcCommSettingEventType.CommProtocolChangedEvent:
                    if (handler is EventHandler<EventArgs>)
                    {
                        // Removal needs a delegate equal to the one that was added, meaning the
                        // same target and method. Removing a handler that was never added has no
                        // effect.
                        this.m_CommSettingEventPublisher.CommProtocolChangedEvent -= (handler as EventHandler<EventArgs>);
                    }

                    break;
            }
        }

        /// <summary>
        /// Gets the value of all the fields present on the FTP Settings GUI to frame the ReportData collection object
        /// </summary>
        /// <param name="ftpData">Out Parameter to hold all the values present on Settings GUI, and which needs to be appended in the report file.</param>
        void ISettingsService.GetFTPSettingsReportData(out List<FTPData> ftpData)
        {
            // Empty when the container or the settings manager is not available.
            ftpData = new List<FTPData>();
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true);
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
            if (null != commSettingsContainerWPF)
            {
                IPVcSettingsManager settings = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
                if (null != settings)
                {
                    FTPSettings ftpSettings = new FTPSettings();
                    // The FTP settings are filled by ref, and their three visibility flags become
                    // three True or False rows in alarm history, datalog and recipe order.
                    settings.GetFTPProperties(ref ftpSettings);
                    ftpData.Add(new FTPData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.AlarmHistoryVisibleInFTP,
                        Value = ftpSettings.AlarmHistoryVisibleInFTP ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False,
                    });

                    ftpData.Add(new FTPData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.DatalogVisibleInFTP,
                        Value = ftpSettings.DatalogVisibleInFTP ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False,
                    });

                    ftpData.Add(new FTPData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.RecipeVisibleInFTP,
                        Value = ftpSettings.RecipeVisibleInFTP ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False,
                    });
                }
            }
        }
        
        /// <summary>
        /// Sets email password to UI.
        /// </summary>
        /// <param name="password">password to set.</param>
        void ISettingsService.SetEmailPassword2UI(string password)
        {
            // Passing false means the window is not created, so the password reaches the UI only
            // when the settings window already exists.
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, false);
            if (null != window)
            {
                SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
                if (null != commSettingsContainerWPF)
                {
                    SettingsHomePageWPF homePage = commSettingsContainerWPF.SettingsHomePageWPF;
                    // The email editor is null until it has been set on the home page, and
                    // CloseSettings sets it back to null. In that case the password is dropped
                    // without error.
                    if (null == homePage.EmailSettingsEditorWPF)
                    {
                        return;
                    }

                    // The password is placed in the editor before the save is triggered, so the
                    // save sees the new value.
                    homePage.EmailSettingsEditorWPF.SetPassword(password);
                    homePage.EmailSettingsEditorWPF.TriggerSavingEmailPassword();
                }
            }
        }

        /// <summary>
        /// Gets the value of all the fields present on the Email Settings GUI to frame the ReportData collection object
        /// </summary>
        /// <param name="emailReportData">Out Parameter to hold all the values present on Email Settings GUI, and which needs to be appended in the report file.</param>
        void ISettingsService.GetEmailSettingsReportData(out List<EmailReportData> emailReportData)
        {
            // Empty when the container or the settings manager is not available; a window that
            // cannot be created throws instead.
            emailReportData = new List<EmailReportData>();
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true);
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
            if (null != commSettingsContainerWPF)
            {
                IPVcSettingsManager settings = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
                if (null != settings)
                {
                    EmailSettings emailSettings = new EmailSettings();
                    // The email settings are filled by ref, then nine rows are added in a fixed
                    // order. The port is converted with ToString, the two TLS flags become True or
                    // False texts, and no password value is included.
                    settings.GetEmailProperties(ref emailSettings);
                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailServerAddress,
                        Value = emailSettings.EmailServerAddress,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailSmtpPort,
                        Value = emailSettings.EmailSMTPPort.ToString(),
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailTSLEnabled,
                        Value = emailSettings.EmailIsTLS12Enabled ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailIsStartTLSEnabled,
                        Value = emailSettings.EmailIsStartTLSEnabled ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailAccount,
                        Value = emailSettings.EmailSenderAccount,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailAddress,
                        Value = emailSettings.EmailSenderName,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailTo,
                        Value = emailSettings.EmailAlarmTo,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailCc,
                        Value = emailSettings.EmailAlarmCc,
                    });

                    emailReportData.Add(new EmailReportData()
                    {
                        Caption = PVcReportViewerLibraryStrRes.EmailBcc,
                        Value = emailSettings.EmailAlarmBcc,
                    });
                }
            }
        }

        /// <summary>
        /// Gets the path of the file containing Select tags
        /// </summary>
        /// <param name="filepath">file path containing Select tags</param>
        void ISettingsService.GetSelectTagFilePath(out string filepath)
        {
            // Stays empty when the pane content is not a SettingsContainerWPF or the communication
            // editor has not been set on the home page.
            filepath = string.Empty;
            ToolWindowPane window = this.m_Package.FindToolWindow(typeof(SettingsToolWindow), 0, true);
            if (null == window || null == window.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            SettingsContainerWPF commSettingsContainerWPF = window.Window as SettingsContainerWPF;
            if (null != commSettingsContainerWPF)
            {
                SettingsHomePageWPF homePage = commSettingsContainerWPF.SettingsHomePageWPF;
                if (null == homePage.CommunicationEditorWPF)
                {
                    return;
                }

                // The path is read directly from the editor's selectedtagfilePath member, without
                // any check of its value.
                filepath = homePage.CommunicationEditorWPF.selectedtagfilePath;
            }
        }

        #endregion
    }
}
