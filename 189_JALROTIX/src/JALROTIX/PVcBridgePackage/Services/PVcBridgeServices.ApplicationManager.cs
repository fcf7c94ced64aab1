/*
 * Implements the application-manager part of the bridge service by sending JSON command strings
 * through an IPVcLocalServices bridge and parsing the JSON replies with Newtonsoft.Json. Most
 * public methods first resolve the bridge: the service provider comes first, and the stored
 * m_LocalSvc is used only when there is no provider. They then address a device path such as
 * "/Applications/{id}" and build property-name/value arrays as literal strings.
 * CreateNewApplication and OpenExistingApplication store the chosen id in m_AppId, which
 * SaveApplication, ValidateRTE, ValidateProgress and GetValidationMessages later use, so one of
 * those two must run first. ValidateRTE starts a background thread that polls the validator's
 * progress and raises the completion event, after which GetValidationMessages can read the
 * results. Small private helpers map integers from the engine to library enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Designtime;

using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;

using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;




using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;

using System.Linq.Expressions;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Ports;
using System.Globalization;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace JALROTIX.PVcBridgePackage.Services
{
    public partial class PVcBridgeServices : IPVcApplicationManager, IPVcCommunicationManager, IPVcLocaleManager, IPVcScreenManager, IPVcSettingsManager, IPVcSystemInfo, IPVcAlarmManager, IPVcRecipeManager, IPVcTagManager, IPVcSecurityManager, IPVcPanelDevices, IPVcEventPublisher, SPVcBridgeServices
    {
        #region Core
        /// <summary>
        /// Converts a pattern style integer to the corresponding PVcCommonLibrary pattern style enum.
        /// </summary>
        private JALROTIX.PVcCommonLibrary.Designtime.Enumerations.EnumPatternStyle GetEnumPatternStyleByInt(int value)
        {
            // Unknown values, including 1, fall to NONE through the shared default.
            switch (value)
            {
                default:
                // Value 1 is not listed, so it reaches NONE through the shared default in the same
                // way as any out-of-range number.
                case 0: return EnumPatternStyle.NONE;
                case 2: return EnumPatternStyle.BACKCOLOR;
                case 3: return EnumPatternStyle.HLINES;
                case 4: return EnumPatternStyle.VLINES;
                case 5: return EnumPatternStyle.FDIAGONAL;
                case 6: return EnumPatternStyle.BDIAGONAL;
                case 7: return EnumPatternStyle.CROSSHATCH;
                case 8: return EnumPatternStyle.DCROSSHATCH;
            }
        }

        /// <summary>
        /// Converts an alignment number to the corresponding PVcCommonLibrary alignment enum.
        /// </summary>
        private JALROTIX.PVcCommonLibrary.Designtime.Enumerations.EnumAlignment GetEnumAlignmentByInt(int value)
        {
            switch (value)
            {
                // Numbers are laid out as 3 × horizontal + vertical, with left/center/right as
                // 0/1/2 and top/center/bottom as 0/1/2; for example 7 = 3×2 + 1 gives
                // HRIGHT_VCENTER.
                case 0: return EnumAlignment.HLEFT_VTOP;
                case 1: return EnumAlignment.HLEFT_VCENTER;
                case 2: return EnumAlignment.HLEFT_VBOTTOM;
                case 3: return EnumAlignment.HCENTER_VTOP;
                // Any value outside 0 to 8 maps to HCENTER_VCENTER.
                default:
                case 4: return EnumAlignment.HCENTER_VCENTER;
                case 5: return EnumAlignment.HCENTER_VBOTTOM;
                case 6: return EnumAlignment.HRIGHT_VTOP;
                case 7: return EnumAlignment.HRIGHT_VCENTER;
                case 8: return EnumAlignment.HRIGHT_VBOTTOM;
            }
        }

        /// <summary>
        /// Converts a stretch mode number to the corresponding PVcCommonLibrary enum.
        /// </summary>
        private JALROTIX.PVcCommonLibrary.Designtime.Enumerations.EnumStretchMode GetEnumStretchModeByInt(int value)
        {
            switch (value)
            {
                // Any value outside 0 to 3 maps to STRETCH_NONE.
                default:
                // Example: 2 gives STRETCH_FIT, while -1 or 4 fall through the default to
                // STRETCH_NONE.
                case 0: return EnumStretchMode.STRETCH_NONE;
                case 1: return EnumStretchMode.STRETCH_STRETCH;
                case 2: return EnumStretchMode.STRETCH_FIT;
                case 3: return EnumStretchMode.STRETCH_FITIFLARGER;

            }
        }

        /// <summary>
        /// Converts a line style number to the corresponding PVcCommonLibrary enum.
        /// </summary>
        private JALROTIX.PVcCommonLibrary.Designtime.Enumerations.EnumLineStyle GetEnumLineStyleByInt(int value)
        {
            switch (value)
            {
                // Anything other than 2 maps to LINE_SOLID, including 0.
                default:
                case 1: return EnumLineStyle.LINE_SOLID;
                case 2: return EnumLineStyle.LINE_DASH;
            }
        }

        /// <summary>
        /// Converts visibility enumeration value to PVcCommonLibrary enumeration.
        /// </summary>
        private JALROTIX.PVcCommonLibrary.Designtime.Enumerations.EnumVisibility GetEnumPenVisibilityByInt(int value)
        {
            // Only an exact 0 is treated as hidden; every other value, negatives included, gives
            // Visible.
            if (0 == value)
            {
                return EnumVisibility.Invisibe;
            }

            return EnumVisibility.Visible;
        }

        /// <summary>
        /// Converts an expression to the corresponding property name.
        /// </summary>
        private static string GetPropertyName<T>(Expression<Func<T>> expr)
        {
            // The cast works only for a bare member access such as () => SomeProperty, which
            // yields "SomeProperty". A method call or a converted expression body makes the cast
            // throw InvalidCastException.
            var body = (MemberExpression)expr.Body;
            return body.Member.Name;
        }

        #endregion

        #region Interface:PVcApplicationManager

        #region IPVcApplicationManager Members

        /// <summary>
        /// Find the specified application in the list of applications & returns the ApliationId if found
        /// </summary>
        bool IPVcApplicationManager.GetApplicationIdFromName(string applicationName, out int applicationId)
        {
            // The out value is reset first so that every false return leaves applicationId at 0.
            applicationId = 0;
            IPVcLocalServices cLocalSvc = null;

            // The provider wins even when m_LocalSvc is set. If the provider returns nothing that
            // implements IPVcLocalServices, cLocalSvc stays null and the method returns false
            // without trying m_LocalSvc.
            if (m_ServiceProvider != null)
            {
                cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                cLocalSvc = m_LocalSvc;
            }
            if (cLocalSvc == null)
            {
                return false;
            }

            //
            // First, retrieve the list of application ids (Device Ids) in /Applications
            //
            // ResponsePayload: {"devices": [{"devId": 1, "devType": "ApplicationManager.Application"}, ...]}
            string devUid = "/Applications";
            // The ENUM call lists child devices under "/Applications". This method has no
            // try/catch, so a reply that is not a JSON object, or one without "devices", throws to
            // the caller instead of returning false.
            string value = "[null,null]";
            string methodResults = cLocalSvc.SendBridgeCommand(devUid, CMD_ENUM, value, REQ_POST);
            JObject RespObj = JObject.Parse(methodResults);
            JArray DevicesArr = (JArray)RespObj["devices"];
            int nDevicesCnt = DevicesArr.Count;
            // An engine with no applications gives an empty devices array, so the lookup fails
            // before any property request is made.
            if (nDevicesCnt <= 0)
            {
                return false;
            }

            int nTmpDevId;
            string sTmpDevType;
            List<JALROTIX.CommonLibrary.Runtime.Device> lstDevices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
            for (int i = 0; i < DevicesArr.Count; i++)
            {
                // Each entry's devId and devType are copied into Device objects, which
                // GetPropertyBlock uses to name the devices whose properties it reads.
                nTmpDevId = (int)DevicesArr[i].SelectToken("devId");
                sTmpDevType = (string)DevicesArr[i].SelectToken("devType");

                lstDevices.Add(new JALROTIX.CommonLibrary.Runtime.Device(nTmpDevId, sTmpDevType));
            }


            // Request the ApplicationName and Id properties from each device in the device list
            // Retrieve the data values for the property name list
            List<string> lstPropNames = new List<string>();
            lstPropNames.Add("ApplicationName");
            lstPropNames.Add("Id");

            string dataValues;
            // The property block is requested for every application at once. The two names fix the
            // column order of each valBlock row: [name, id].
            bool bResult = GetPropertyBlock(devUid, lstDevices, lstPropNames, out dataValues);
            if (!bResult)
            {
                return false;
            }

            // Check for response errors
            if (IsResponseError(dataValues))
            {
                return false;
            }

            // ResponsePayload: {"valBlock": [["Untitled_App", 1], ["Untitled_App1", 2]]}
            RespObj = JObject.Parse(dataValues);
            JArray AppNameIdPairsArr = (JArray)RespObj["valBlock"];

            // Dictionary.Add throws ArgumentException if two applications report the same name,
            // and that exception propagates out of this method.
            Dictionary<string, int> dctAppids = new Dictionary<string, int>();
            for (int i = 0; i < AppNameIdPairsArr.Count; i++)
            {
                JArray tmpArr = (JArray)AppNameIdPairsArr[i];

                dctAppids.Add((string)tmpArr[0], (int)tmpArr[1]);
            }

            int nAppId;
            // The lookup uses the default ordinal, case-sensitive string comparison, so "App1" and
            // "app1" do not match.
            bResult = dctAppids.TryGetValue(applicationName, out nAppId);
            if (false == bResult)
            {
                return false;
            }

            // The id comes from the "Id" property in the reply, not from devId.
            // OpenExistingApplication, by contrast, uses devId.
            applicationId = nAppId;
            return true;
        }

        string IPVcApplicationManager.GetPlatformType()
        {
            try
            {
                IPVcLocalServices cLocalSvc = null;

                if (m_ServiceProvider != null)
                {
                    cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
                }
                else if (m_LocalSvc != null)
                {
                    cLocalSvc = m_LocalSvc;
                }

                if (cLocalSvc == null)
                {
                    return "";
                }

                // The request is a single-element name array sent to the root device (empty uid).
                // The reply is read as {"propvals":[value]}.
                string value = @"[[""PlatformType""]]";
                string res = cLocalSvc.SendBridgeCommand(@"", CMD_GETPROPERTY, value, REQ_POST);
                IsResponseError(res);

                // Any failure here, such as an unparsable reply, a missing "propvals", or a null
                // value whose ToString throws, is caught below and turns into "".
                JObject o = JObject.Parse(res);
                JArray propvals = (JArray)o["propvals"];
                JValue val = (JValue)propvals[0];
                return val.Value.ToString();

            }
            catch (System.Exception ex)
            {
            }
            return "";
        }

        bool IPVcApplicationManager.SetPlatformType(string platformName)
        {
            bool res = false;
            try
            {
                IPVcLocalServices cLocalSvc = null;

                if (m_ServiceProvider != null)
                {
                    cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
                }
                else if (m_LocalSvc != null)
                {
                    cLocalSvc = m_LocalSvc;
                }

                if (cLocalSvc == null)
                {
                    return false;
                }

                // JsonConvert.ToString quotes and escapes the name, so a platform named X produces
                // [["PlatformType"],["X"]], and quotes inside the name stay valid JSON.
                string value = @"[[""PlatformType""],[" + JsonConvert.ToString(platformName) + @"]]";
                string r = cLocalSvc.SendBridgeCommand(@"", CMD_SETPROPERTY, value, REQ_POST);
                // Success means only that the engine's reply was not flagged as an error;
                // exceptions from the bridge are swallowed and leave res false.
                res = !IsResponseError(r);
            }
            catch (System.Exception ex)
            {
            }
            return res;
        }

        /// <summary>
        /// Sets the major version of the platform major version.
        /// </summary>
        bool IPVcApplicationManager.SetPlatformMajorVersion(long majorVersion)
        {
            bool res = false;
            try
            {
                IPVcLocalServices cLocalSvc = null;

                if (m_ServiceProvider != null)
                {
                    cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
                }
                else if (m_LocalSvc != null)
                {
                    cLocalSvc = m_LocalSvc;
                }

                if (cLocalSvc == null)
                {
                    return false;
                }

                // The number is sent as a JSON string, not a JSON number: majorVersion 3 produces
                // [["PlatformMajorVersion"],["3"]].
                string value = @"[[""PlatformMajorVersion""],[""" + majorVersion + @"""]]";
                string r = cLocalSvc.SendBridgeCommand(@"", CMD_SETPROPERTY, value, REQ_POST);
                res = !IsResponseError(r);
            }
            catch (System.Exception ex)
            {
            }
            return res;
        }


        bool IPVcApplicationManager.SetPlatformMinorVersion(long minorVersion)
        {
            bool res = false;
            try
            {
                IPVcLocalServices cLocalSvc = null;

                if (m_ServiceProvider != null)
                {
                    cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
                }
                else if (m_LocalSvc != null)
                {
                    cLocalSvc = m_LocalSvc;
                }

                if (cLocalSvc == null)
                {
                    return false;
                }

                // Same shape as the major version, e.g. 12 produces
                // [["PlatformMinorVersion"],["12"]].
                string value = @"[[""PlatformMinorVersion""],[""" + minorVersion + @"""]]";
                string r = cLocalSvc.SendBridgeCommand(@"", CMD_SETPROPERTY, value, REQ_POST);
                res = !IsResponseError(r);
            }
            catch (System.Exception ex)
            {
            }
            return res;
        }

        #region CreateNewApplication Methods
        bool IPVcApplicationManager.CreateNewApplication(out int appId)
        {
            appId = 0;
            IPVcLocalServices cLocalSvc = null;

            if (m_ServiceProvider != null)
            {
                cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                cLocalSvc = m_LocalSvc;
            }

            if (cLocalSvc == null)
            {
                return false;
            }
            // Builds the ADD arguments ["",null,null] for a new child under "/Applications".
            string val = @"[""""," + "null,null" + @"]";

            string res = cLocalSvc.SendBridgeCommand(@"/Applications", CMD_ADD, val, REQ_POST);
            if (IsResponseError(res))
            {
                return false;
            }

            JObject o = JObject.Parse(res);
            // The new id is read from the first entry of the reply's devices array. It is stored
            // in m_AppId so that save and validation calls target this application.
            appId = (int)o.SelectToken("devices[0].devId");
            m_AppId = appId;

            // Now that we have created app, set mode to edit
            return SetApplicationMode(ApplicationModeEnum.APPLICATION_MODE_EDIT);
        }

        #endregion

        #region OpenExistingApplication Methods
        /// <summary>
        /// Note that fileName is compared with the ApplicationName property of each loaded
        /// application, not with a path on disk.
        /// </summary>
        bool IPVcApplicationManager.OpenExistingApplication(string fileName, out int appId)
        {
            bool retVal = false;
            appId = 0;
            IPVcLocalServices cLocalSvc = null;

            if (m_ServiceProvider != null)
            {
                cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                cLocalSvc = m_LocalSvc;
            }

            if (cLocalSvc != null)
            {

                // Code Sequence:
                // 0. the DTLanguage property is set to en.
                // 1. Get Application ID from the Application name
                // 2. Set the application status to EDIT.
                // 3. Enter the application in EDIT mode.

                string devUid = string.Empty;
                string value = string.Empty;

                // First, set the language property to English.
                devUid = string.Empty;
                value = @"[[""DTLanguage""],[""en""]]";
                // The reply to the language request is not checked, so the method goes on even if
                // setting DTLanguage failed.
                cLocalSvc.SendBridgeCommand(devUid, CMD_SETPROPERTY, value, REQ_POST);

                // Second, retrieve the list of application ids (Device Ids) in /Applications
                // ResponsePayload: {"devices": [{"devId": 1, "devType": "ApplicationManager.Application"}, ...]}
                devUid = "/Applications";
                value = "[null,null]";
                // Unlike the calls after it, this ENUM reply is not checked with IsResponseError
                // before parsing, so an error reply without "devices" throws instead of returning
                // false.
                string res = cLocalSvc.SendBridgeCommand(devUid, CMD_ENUM, value, REQ_POST);

                JObject RespObj = JObject.Parse(res);
                JArray DevicesArr = (JArray)RespObj["devices"];
                int nDevicesCnt = DevicesArr.Count;
                if (nDevicesCnt <= 0)
                {
                    return false;
                }

                int nTmpDevId;
                string sTmpDevType;
                List<JALROTIX.CommonLibrary.Runtime.Device> lstDevices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
                for (int i = 0; i < DevicesArr.Count; i++)
                {
                    nTmpDevId = (int)DevicesArr[i].SelectToken("devId");
                    sTmpDevType = (string)DevicesArr[i].SelectToken("devType");

                    lstDevices.Add(new JALROTIX.CommonLibrary.Runtime.Device(nTmpDevId, sTmpDevType));
                }


                // Third, request the ApplicationName and PlatformType properties from each device in the device list
                // Retrieve the data values for the property name list
                List<string> lstPropNames = new List<string>();
                lstPropNames.Add("ApplicationName");
                lstPropNames.Add("PlatformType");

                string dataValues;
                // devUid is still "/Applications" here, so the properties of all listed
                // applications come back in one valBlock, one row per device, as [ApplicationName,
                // PlatformType].
                retVal = GetPropertyBlock(devUid, lstDevices, lstPropNames, out dataValues);
                if (!retVal)
                {
                    return false;
                }

                // Check for response errors
                if (IsResponseError(dataValues))
                {
                    return false;
                }

                // ResponsePayload: {"valBlock": [["Untitled_App", "PlatformType"], ...]}
                RespObj = JObject.Parse(dataValues);
                JArray ValBlockArr = (JArray)RespObj["valBlock"];

                bool bFound = false;
                // The loop does not stop at the first match, so if several applications share the
                // name, the last one in list order becomes appId and m_AppId.
                for (int i = 0; i < ValBlockArr.Count; i++)
                {
                    JArray tmpArr = (JArray)ValBlockArr[i];

                    string tmpAppName = (string)tmpArr[0];
                    // Matches the name to the device at the same index, which relies on valBlock
                    // rows coming back in the same order as lstDevices. If no name matches, the
                    // method returns false and m_AppId keeps its earlier value.
                    if (fileName.Equals(tmpAppName))
                    {
                        appId = lstDevices[i].Id;
                        m_AppId = appId;
                        bFound = true;
                    }
                }
                if (!bFound)
                {
                    return false;
                }

                // Finally, if everything is good. Set the application to edit mode. i.e. EDIT Status
                retVal = SetRTEApplicationStatus(m_AppId, ApplicationStatusEnum.APPLICATION_STATUS_LOADED);
                if (retVal == false)
                {
                    return retVal;
                }

                // Then, set application mode to EDIT modes
                retVal = SetApplicationMode(ApplicationModeEnum.APPLICATION_MODE_EDIT);
                return retVal;
            }
            return retVal;
        }
        #endregion

        #region SaveApplication Methods
        bool IPVcApplicationManager.SaveApplication(string fileName)
        {
            bool retVal = false;
            IPVcLocalServices cLocalSvc = null;

            if (m_ServiceProvider != null)
            {
                cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                cLocalSvc = m_LocalSvc;
            }

            if (cLocalSvc != null)
            {
                string devUid = string.Empty;
                string value = string.Empty;
                string res = string.Empty;

                //
                // Set App Save To location. This property deterines the application save type
                //
                devUid = @"/Applications/" + m_AppId.ToString();
                // The enum value is sent as its number in string form, so a SaveToFile value of n
                // produces [["AppSaveToLocation"],["n"]]. Both requests go to the application
                // stored in m_AppId.
                value = @"[[""AppSaveToLocation""],[""" + ((int)ApplicationSaveToLocEnumList.SaveToFile).ToString() + @"""]]";
                res = cLocalSvc.SendBridgeCommand(devUid, CMD_SETPROPERTY, value, REQ_POST);
                if (IsResponseError(res))
                {
                    return false;
                }

                //
                // Actually Save the application
                //
                if (fileName == null || fileName == "")
                {
                    // A null or empty fileName sends an empty name, [["Save"],[""]], instead of an
                    // escaped one.
                    value = @"[[""Save""],[""""]]";
                }
                else
                {
                    value = @"[[""Save""],[" + JsonConvert.ToString(fileName) + @"]]";
                }
                // Replies from both set-property calls are checked; an error reply from the engine
                // makes the method return false.
                res = cLocalSvc.SendBridgeCommand(devUid, CMD_SETPROPERTY, value, REQ_POST);
                retVal = !IsResponseError(res);
            }
            return retVal;
        }

        #endregion

        bool IPVcApplicationManager.ValidateRTE()
        {
            bool retVal = false;
            string devUid = string.Empty;
            string value = string.Empty;
            string res = string.Empty;

            // Fire "ValidationStarted" event
            m_PVcApplicationManagerEventPublisher.FireValidationStartedEvent();

            // This method and the polling thread call m_LocalSvc directly rather than resolving
            // through the service provider, so they need that field to be set.
            devUid = "/Applications/" + m_AppId.ToString() + @"/Validator";

            int nMapSrcReference = (int)ValidationMapSrcReferenceEnum.ValidateTargetApp;

            // Two properties are set in one request: ValidationTypeFilter gets the
            // ValidateTargetApp reference number, and Target gets "Application". The reply in res
            // is not inspected.
            value = @"[[""ValidationTypeFilter"",""Target""],[" + nMapSrcReference + @",""Application""]]";

            res = m_LocalSvc.SendBridgeCommand(devUid, CMD_SETPROPERTY, value, REQ_POST);

            //
            // Now, monitor the validator tool for completion
            //
            System.Threading.Thread validationThread = new System.Threading.Thread(ValidateProgress);
            // Ensure the new thread culture is te same culture as the main thread
            validationThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;

            // The method returns right after starting the thread, without waiting for validation.
            // Completion is reported only through the event that ValidateProgress fires.
            validationThread.Start();
            return retVal;
        }

        // Do this in another thread
        private void ValidateProgress()
        {
            string devUid = string.Empty;
            string value = string.Empty;
            string res = string.Empty;

            int nPercentComplete = 0;

            devUid = "/Applications/" + m_AppId.ToString() + @"/Validator";
            // Both properties are requested, but only the first element of propvals, the progress
            // percentage, is read below.
            value = @"[[""ValidationProgress"",""ValidationStage""]]";

            int nErrorCnt = 0;
            // The loop ends in one of two ways: progress reads exactly 100, or three error replies
            // arrive in a row. Either way the completion event fires next.
            do
            {
                //
                // Query the ValidationProgress property until its value == 100
                //
                res = m_LocalSvc.SendBridgeCommand(devUid, CMD_GETPROPERTY, value, REQ_POST);

                if (IsResponseError(res))
                {
                    nErrorCnt++;
                    // A good reply resets the counter, so only consecutive errors count. Error
                    // replies are retried without the 500 ms pause.
                    if (3 <= nErrorCnt)
                    {
                        break;
                    }
                }
                else
                {
                    nErrorCnt = 0;

                    // Parse responsePayload
                    JObject RespObj = JObject.Parse(res);
                    JArray ValBlockArr = (JArray)RespObj["propvals"];

                    // get the valiation progress value
                    nPercentComplete = (int)ValBlockArr[0];

                    // Half-second polling interval between successful progress reads.
                    System.Threading.Thread.Sleep(500);
                }

            } while (nPercentComplete != 100);

            //
            // Fire "ValidationComplete" event
            //
            m_PVcApplicationManagerEventPublisher.FireValidationCompleteEvent();

        }

        /// <summary>
        /// Gets ValidationMsgs list from Validator tool
        /// </summary>
        bool IPVcApplicationManager.GetValidationMessages(out List<ValidationMsg> validationMsgList)
        {
            bool retVal = false;
            // The out list is always created, so callers get an empty list rather than null when
            // the method returns false.
            validationMsgList = new List<ValidationMsg>();

            string devUid = string.Empty;
            string value = string.Empty;
            string res = string.Empty;

            // First, retrieve the list of ids (Device Ids) in /ValidationMsgs
            // ResponsePayload: {"devices": [{"devId": 1, "devType": "ValidatorDialog.ValidationMsg"}, ...]}
            devUid = "/Applications/" + m_AppId.ToString() + @"/Validator/ValidationMsgs";
            value = "[null,null]";
            res = m_LocalSvc.SendBridgeCommand(devUid, CMD_ENUM, value, REQ_POST);

            // Check for response errors
            if (IsResponseError(res))
            {
                return false;
            }

            JObject RespObj = JObject.Parse(res);
            JArray DevicesArr = (JArray)RespObj["devices"];

            int nTmpDevId;
            string sTmpDevType;

            List<JALROTIX.CommonLibrary.Runtime.Device> lstDevices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
            for (int i = 0; i < DevicesArr.Count; i++)
            {
                // At most 10,000 devices, indices 0 to 9999, are collected, which bounds the size
                // of the property-block request.
                if (9999 < i)
                {
                    break;
                }

                nTmpDevId = (int)DevicesArr[i].SelectToken("devId");
                sTmpDevType = (string)DevicesArr[i].SelectToken("devType");

                lstDevices.Add(new JALROTIX.CommonLibrary.Runtime.Device(nTmpDevId, sTmpDevType));
            }

            // Second, request the ValidationMsg properties from each device in the device list
            List<string> lstPropNames = new List<string>();
            lstPropNames.Add("MsgID");
            lstPropNames.Add("MsgType");
            lstPropNames.Add("MsgLevel");
            lstPropNames.Add("LocationID");
            lstPropNames.Add("Args");

            // Get Validation messages
            string dataValues;
            // Property names fix the column order of each valBlock row: [MsgID, MsgType, MsgLevel,
            // LocationID, Args]. The indices read below depend on this order.
            retVal = GetPropertyBlock(devUid, lstDevices, lstPropNames, out dataValues);
            if (!retVal)
            {
                return false;
            }
            // Check for response errors
            if (IsResponseError(dataValues))
            {
                return false;
            }

            // Parse the results from [[id1, msgType1, msglevel1, locationId1, args1], [id2, msgType2, msglevel2, locationId2, args2],...]
            RespObj = JObject.Parse(dataValues);
            JArray ValBlockArr = (JArray)RespObj["valBlock"];

            LanguageEnumConverter languageEnumConverter = new LanguageEnumConverter();
            for (int i = 0; i < ValBlockArr.Count; i++)
            {
                JArray tmpArr = (JArray)ValBlockArr[i];
                int nTmpId = (int)tmpArr[0];
                int nTmpMsgType = (int)tmpArr[1];
                int nTmpMsgLevel = (int)tmpArr[2];
                string sTmpLocId = (string)tmpArr[3];
                string sTmpArgs = (string)tmpArr[4];
                //For Alarm Messages, Args contains the index into the alarm message enum list
                if (nTmpId == ID_ALARMMESSAGEBLANK)
                {
                    int nTmpAlarmEnumId = System.Convert.ToInt32(sTmpArgs);
                    sTmpArgs = (string)languageEnumConverter.ConvertTo(nTmpAlarmEnumId, typeof(string));
                }
                validationMsgList.Add(new ValidationMsg(nTmpId, nTmpMsgType, nTmpMsgLevel, sTmpLocId, sTmpArgs));

                //Check for max messages being returned
                if (9999 == i)
                {
                    validationMsgList.Add(new ValidationMsg(9008, 1, 1, "ValidationResults", sTmpArgs));
                }
            }

            retVal = true;
            return retVal;
        }

        /// <summary>
        /// Gets application platform based on specified appId
        /// </summary>
        bool IPVcApplicationManager.GetApplicationPlatform(int appId, out string platformName)
        {
            bool bRet = false;
            IPVcLocalServices cLocalSvc = null;

            if (m_ServiceProvider != null)
            {
                cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                cLocalSvc = m_LocalSvc;
            }

            platformName = "";
            if (cLocalSvc != null)
            {
                // The request is addressed to the given appId, not to m_AppId, so any application
                // known to the engine can be queried.
                string devUid = "/Applications/" + appId.ToString();
                StringBuilder sbPropNames = new StringBuilder();

                List<string> propNames = new List<string>();
                propNames.Add("PlatformType");

                // With a single name the loop adds nothing, so the payload is exactly
                // [["PlatformType"]].
                sbPropNames.Append(@"[[");

                sbPropNames.Append(@"""" + propNames[0] + @"""");
                for (int i = 1; i < propNames.Count; i++)
                {
                    sbPropNames.Append(@",");
                    sbPropNames.Append(@"""" + propNames[i] + @"""");
                }
                sbPropNames.Append(@"]]");

                string value = sbPropNames.ToString();
                string sRespPayload = cLocalSvc.SendBridgeCommand(devUid, CMD_GETPROPERTY, value, REQ_POST);
                if (IsResponseError(sRespPayload))
                {
                    return false;
                }

                // ResponsePayload: 
                JObject RespObj = JObject.Parse(sRespPayload);
                JArray PropValArr = (JArray)RespObj["propvals"];

                // propvals[0] is cast to string. On any false return, platformName stays "".
                platformName = (string)PropValArr[0];
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Gets application info
        /// </summary>
        bool IPVcApplicationManager.GetApplication(int appId, PVcApplication application)
        {
            bool bRet = false;
            IPVcLocalServices cLocalSvc = null;

            if (m_ServiceProvider != null)
            {
                cLocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                cLocalSvc = m_LocalSvc;
            }

            if (cLocalSvc != null)
            {
                string devUid = "/Applications/" + appId.ToString();
                StringBuilder sbPropNames = new StringBuilder();

                List<string> propNames = new List<string>();
                propNames.Add("ApplicationName");
                propNames.Add("PlatformType");
                propNames.Add("EngineMajorVersion");
                propNames.Add("EngineMinorVersion");
                propNames.Add("SecuredDesign");

                // The payload becomes
                // [["ApplicationName","PlatformType","EngineMajorVersion","EngineMinorVersion","SecuredDesign"]],
                // and the propvals reply follows the same order, which the indices 0 to 4 below
                // depend on.
                sbPropNames.Append(@"[[");

                sbPropNames.Append(@"""" + propNames[0] + @"""");
                for (int i = 1; i < propNames.Count; i++)
                {
                    sbPropNames.Append(@",");
                    sbPropNames.Append(@"""" + propNames[i] + @"""");
                }
                sbPropNames.Append(@"]]");

                string value = sbPropNames.ToString();
                string sRespPayload = cLocalSvc.SendBridgeCommand(devUid, CMD_GETPROPERTY, value, REQ_POST);
                if (IsResponseError(sRespPayload))
                {
                    return false;
                }

                // ResponsePayload: 
                JObject RespObj = JObject.Parse(sRespPayload);
                JArray PropValArr = (JArray)RespObj["propvals"];

                // These fields are written into the caller's object before the platform lookup, so
                // a false return after an unknown platform still leaves Id and both names filled
                // in.
                application.Id = appId;
                application.Name = (string)PropValArr[0];
                application.NewApplicationName = (string)PropValArr[0];

                string platformName = (string)PropValArr[1];
                // The platform name reported by the engine must match an entry that
                // PlatformList.FindPlatform knows; otherwise the method returns false.
                JALROTIX.CommonLibrary.Runtime.SystemInfo.Platform pInfo = PlatformList.FindPlatform(platformName);
                if (pInfo == null)
                {
                    return false;
                }
                application.Platform = pInfo;

                // Set application orientation.
                if (!pInfo.PlatformCapabilities.SupportsOrientation)
                {
                    application.Orientation = PlatformOrientation.Landscape;
                }
                else if (platformName == pInfo.PlatformName.PlatformNamePortrait)
                {
                    application.Orientation = PlatformOrientation.Portrait;
                }
                else
                {
                    application.Orientation = PlatformOrientation.Landscape;
                }


                if (PlatformSeriesEnum.SLC == pInfo.Series)
                {
                    // SLC-series platforms show the minor number as it is, so 2 and 5 give "2.5".
                    // Other series pad the minor number to three digits, so 2 and 5 give "2.005".
                    application.Version = string.Format("{0}.{1}", (int)PropValArr[2], (int)PropValArr[3]);
                }
                else
                {
                    application.Version = string.Format("{0}.{1:000}", (int)PropValArr[2], (int)PropValArr[3]);
                }

                ((IPVcApplicationManager)this).SetPlatformMajorVersion((int)PropValArr[2]);
                ((IPVcApplicationManager)this).SetPlatformMinorVersion((int)PropValArr[3]);

                // SecuredDesign is cast to bool, so the fifth propval must be a JSON boolean or
                // compatible value, or the cast throws.
                application.SecuredDesign = (bool)PropValArr[4];
                bRet = true;
            }
            return bRet;
        }
        #endregion Interface:Interface:IPVcApplicationManager









        #endregion
    }
}
