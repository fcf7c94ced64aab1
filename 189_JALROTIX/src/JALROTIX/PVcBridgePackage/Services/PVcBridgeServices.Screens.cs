/*
 * Implements the screen-manager and panel-device parts of the bridge services. Each call becomes a
 * command sent through a local service to a path under "/Applications/<m_AppId>" or
 * "/UDOCollection". Request bodies are bracketed argument strings built by hand, and responses are
 * parsed with Newtonsoft's JObject. Reads go through the shared helpers GetProperty,
 * GetPropertiesByRef and EnumDevices, and writes go through SetProperty or a direct
 * SendBridgeCommand with an add, remove or set-property command. Successful structural changes
 * raise events on m_PVcScreenManagerEventPublisher, and several of them also call
 * SetApplicationInvalid. Methods call one another through the interface view of this, and most
 * wrap their work in a catch-all, reporting only the bool status and out values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;

using System.Data;
using System.Drawing;


using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EnvDTE80;


using JALROTIX.CommonLibrary;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcBridgePackage.Interfaces;
using _EnvDTE = global::EnvDTE;
using IPanelDev = JALROTIX.PVcBridgePackage.Interfaces.PanelDevices.IPVcPanelDevices;
using IScreenMgr = JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager.IPVcScreenManager;
using IAppMgr = JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager.IPVcApplicationManager;
using PVLocalSvc = JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices.IPVcLocalServices;

using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PVcScreenEditorPackage;

namespace JALROTIX.PVcBridgePackage.Services
{
    public partial class PVcBridgeServices:
        global::PVcBridgePackage.Interfaces.IPVcAlarmManager,
        global::PVcBridgePackage.Interfaces.IPVcCommunicationManager,
        global::PVcBridgePackage.Interfaces.IPVcLocaleManager,
        JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager.IPVcRecipeManager,
        JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager.IPVcScreenManager,
        JALROTIX.PVcBridgePackage.Interfaces.PanelDevices.IPVcPanelDevices,
        JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager.IPVcApplicationManager,
        JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.IPVcEventPublisher,
        JALROTIX.PVcBridgePackage.Interfaces.SPVcBridgeServices,
        JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager.IPVcSecurityManager,
        global::PVcBridgePackage.Interfaces.IPVcSettingsManager,
        JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo,
        JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager.IPVcTagManager
    {
        #region IPVcScreenManager
        /// <summary>
        /// Enumerates the application's screens by sending the enum command to the Screens path
        /// with two null arguments. Each entry of the response's "devices" array becomes a Device
        /// built from its devId and devType, in response order. For example,
        /// {"devices":[{"devId":3,...},{"devId":7,...}]} yields Devices 3 and 7. screens is a fresh
        /// list before any work, so a false return still hands back an empty list rather than null.
        /// </summary>
        bool IScreenMgr.GetScreens(out List<Device> screens)
        {
            bool retStatus = false;
            screens = new List<Device>();
            // If this bridge is being provided as library by another GPA, the m_ServiceProvider will
            // be null, so in that case, we have to use the global service SPVcBridgeServicesLocal
            PVLocalSvc pvLocSvc = null;
            // m_ServiceProvider takes precedence, and m_LocalSvc is used only when the provider is
            // null. If a provider exists but GetService returns null, m_LocalSvc is not tried and
            // the method returns false.
            if (m_ServiceProvider != null)
            {
                pvLocSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as PVLocalSvc;
            }
            else if (m_LocalSvc != null)
            {
                pvLocSvc = m_LocalSvc;
            }

            if (pvLocSvc != null)
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens";
                string devParams = "[null, null]";
                // There is no try/catch here, so an exception from the send, from JObject.Parse or
                // from the token casts below reaches the caller instead of becoming a false
                // return.
                string strEnum = pvLocSvc.SendBridgeCommand(appPath, CMD_ENUM, devParams, REQ_POST);
                JObject joEnum = JObject.Parse(strEnum);

                // The inner brace block only narrows the scope of screenId and devType to the
                // loop.
                JArray arrDev = (JArray)joEnum["devices"];
                {
                    int screenId;
                    string devType;
                    for (int i = 0; i < arrDev.Count; i++)
                    {
                        screenId = (int)arrDev[i].SelectToken("devId");
                        devType = (string)arrDev[i].SelectToken("devType");
                        screens.Add(new Device(screenId, devType));
                    }
                }

                retStatus = true;
            }

            return retStatus;
        }

        /// <summary>
        /// Unlike the Device overload, this asks the screen editor service, found through
        /// Package.GetGlobalService, instead of sending a bridge command. It returns true even when
        /// that service is absent, in which case screens stays null. Callers must test the list for
        /// null rather than rely on the return value.
        /// </summary>
        bool IScreenMgr.GetScreens(out List<ScreenMetaObject> screens)
        {
            screens = null;
            IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (screenEditorService != null)
            {
                screenEditorService.GetScreens(out screens);
            }
            return true;
        }

        /// <summary>
        /// Reads a screen's name and number in a single get-property request. The response's
        /// "propvals" array is read by position: index 0 is the name and index 1 the number. The
        /// order in propsToGet must therefore match the reads below. On any false return,
        /// screenName stays "" and screenNum stays 0.
        /// </summary>
        bool IScreenMgr.GetScreen(int screenId, out string screenName, out int screenNum)
        {
            bool retStatus = false;
            screenName = ""; screenNum = 0;
            // If this bridge is being provided as library by another GPA, the m_ServiceProvider will
            // be null, so in that case, we have to use the global service SPVcBridgeServicesLocal
            PVLocalSvc pvLocSvc = null;
            if (m_ServiceProvider != null)
            {
                pvLocSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as PVLocalSvc;
            }
            else if (m_LocalSvc != null)
            {
                pvLocSvc = m_LocalSvc;
            }

            if (pvLocSvc != null)
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString();
                StringBuilder propsList = new StringBuilder();
                List<string> propsToGet = new List<string>();
                propsToGet.Add("Name"); propsToGet.Add("ScreenNum");

                // With the two names in propsToGet, this loop produces the body
                // [["Name","ScreenNum"]].
                propsList.Append("[[");
                propsList.Append("\"" + propsToGet[0] + "\"");
                for (int i = 1; i < propsToGet.Count; i++)
                {
                    propsList.Append(",");
                    propsList.Append("\"" + propsToGet[i] + "\"");
                }
                propsList.Append("]]");
                string props = propsList.ToString();
                string strRetval = pvLocSvc.SendBridgeCommand(appPath, CMD_GETPROPERTY, props, REQ_POST);
                JObject joVal = JObject.Parse(strRetval);
                JArray jArrayPropvals = (JArray)joVal["propvals"];
                // A response without "propvals" ends the method here, with the outputs still at
                // their defaults.
                if (jArrayPropvals == null) { return false; }
                screenName = (string)jArrayPropvals[0];
                screenNum = (int)jArrayPropvals[1];
                retStatus = true;
            }

            return retStatus;
        }

        /// <summary>
        /// Fills the whole meta object from the screen's runtime properties through
        /// GetPropertiesByRef. The caller's UpdateRuntime flag is saved and cleared for the fill,
        /// then restored, so the object leaves with the flag it came in with. Id is written only
        /// when the fill succeeds.
        /// </summary>
        bool IScreenMgr.GetScreen(int screenId, ref ScreenMetaObject screenMetaObject)
        {
            bool retStatus = false;

            // Ids are formatted with InvariantCulture here and in GetScreenProperty, so the path
            // text does not depend on the thread culture.
            string appPath = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/Screens/" + screenId.ToString(CultureInfo.InvariantCulture);
            bool update = screenMetaObject.UpdateRuntime;
            screenMetaObject.UpdateRuntime = false;
            retStatus = GetPropertiesByRef<ScreenMetaObject>(appPath, ref screenMetaObject);
            if (retStatus)
            {
                screenMetaObject.Id = screenId;
            }
            screenMetaObject.UpdateRuntime = update;

            return retStatus;
        }

        /// <summary>
        /// Fetches one property into the meta object. The design-time propName is first translated
        /// with GetRuntimePropName, using the object's actual runtime type, and only that
        /// translated name is requested. Unlike GetScreen, this leaves Id untouched. UpdateRuntime
        /// is saved, cleared and restored in the same way.
        /// </summary>
        bool IScreenMgr.GetScreenProperty(int screenId, string propName, ref ScreenMetaObject screenMetaObject)
        {
            bool retStatus = false;

            string appPath = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/Screens/" + screenId.ToString(CultureInfo.InvariantCulture);
            bool update = screenMetaObject.UpdateRuntime;
            screenMetaObject.UpdateRuntime = false;

            List<string> propNames = new List<string>();
            string runtimePropName;
            GetRuntimePropName(screenMetaObject.GetType(), propName, out runtimePropName);
            propNames.Add(runtimePropName);

            retStatus = GetPropertiesByRef<ScreenMetaObject>(appPath, ref screenMetaObject, propNames);
            screenMetaObject.UpdateRuntime = update;
            return retStatus;
        }


        /// <summary>
        /// Returns the raw value of one screen property. The property name is translated using the
        /// ScreenMetaObject type, whatever type the screen actually has.
        /// </summary>
        bool IScreenMgr.GetScreenProperty(int screenId, string propName, out Object propValue)
        {
            bool retStatus = false;

            string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString();

            string runtimePropName = string.Empty;
            GetRuntimePropName(typeof(ScreenMetaObject), propName, out runtimePropName);
            retStatus = GetProperty(appPath, runtimePropName, out propValue);

            return retStatus;
        }

        /// <summary>
        /// Same as GetScreenProperty with an out value, except that the caller chooses which
        /// meta-object type's name translation applies.
        /// </summary>
        bool IScreenMgr.GetSpecialScreenProperty(int screenId, string propName, Type metaObjectType, out Object propValue)
        {
            bool retStatus = false;

            string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString();

            string runtimePropName = string.Empty;
            GetRuntimePropName(metaObjectType, propName, out runtimePropName);
            retStatus = GetProperty(appPath, runtimePropName, out propValue);

            return retStatus;
        }

        /// <summary>
        /// Writes one property, then reads back the screen's name and number so that any event
        /// carries current values. The read-back runs even when the write failed, and its own
        /// result is ignored. The return value reflects only SetProperty. The event choice compares
        /// the translated runtime name, not propName, against "ScreenNum" and "Name".
        /// </summary>
        bool IScreenMgr.SetScreenProperty(int screenId, string propName, object propValue, Type metaObjectType)
        {
            bool retStatus = false;

            string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString();

            string runtimePropName = string.Empty;
            GetRuntimePropName(metaObjectType, propName, out runtimePropName);
            retStatus = SetProperty(appPath, runtimePropName, propValue);

            string screenName = string.Empty;
            int screenNum = 0;
            // GetScreen is an explicit interface implementation, so it can only be called through
            // an IScreenMgr reference, not on this directly.
            IScreenMgr thisPtrIntf = this;
            thisPtrIntf.GetScreen(screenId, out screenName, out screenNum);


            if (retStatus && runtimePropName == "ScreenNum")
            {
                m_PVcScreenManagerEventPublisher.FireScreenNumberChangedEvent(screenId, screenNum, screenName);
            }

            if (retStatus && runtimePropName == "Name")
            {
                m_PVcScreenManagerEventPublisher.FireScreenNameChangedEvent(screenId, screenNum, screenName);
            }

            return retStatus;
        }

        /// <summary>
        /// Sends width, height, X and Y in one set-property request shaped [[names][values]]. Names
        /// and values are appended in the same order, so the two lists pair by position. m_LocalSvc
        /// is used directly, without the provider lookup, and the method returns true once the send
        /// returns. The response is not inspected.
        /// </summary>
        bool IScreenMgr.SetScreenPosition(int screenId, object AbsX, object AbsY, object AbsHeight, object AbsWidth, Type metaObjectType)
        {
            bool retStatus = false;

            string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString();

            StringBuilder propsList = new StringBuilder();
            propsList.Append("[[");

            string runtimePropName;
            List<string> propNames = new List<string>();
            GetRuntimePropName(metaObjectType, "AbsWidth", out runtimePropName);
            propNames.Add(runtimePropName);
            GetRuntimePropName(metaObjectType, "AbsHeight", out runtimePropName);
            propNames.Add(runtimePropName);
            GetRuntimePropName(metaObjectType, "AbsX", out runtimePropName);
            propNames.Add(runtimePropName);
            GetRuntimePropName(metaObjectType, "AbsY", out runtimePropName);
            propNames.Add(runtimePropName);
            propsList.Append(ConvertCommaSeparatedString<string>(propNames));
            // "][" closes the names list and opens the values list inside the same outer brackets.
            propsList.Append("][");

            List<object> propValues = new List<object>();
            propValues.Add(AbsWidth);
            propValues.Add(AbsHeight);
            propValues.Add(AbsX);
            propValues.Add(AbsY);
            propsList.Append(ConvertCommaSeparatedString<object>(propValues));
            propsList.Append("]]");
            string props = propsList.ToString();
            string strRetval = m_LocalSvc.SendBridgeCommand(appPath, CMD_SETPROPERTY, props, REQ_POST);
            retStatus = true;

            return retStatus;
        }

        /// <summary>
        /// Adds a "Panels.MvScreen" meta object under Screens and takes the new screen's id from
        /// devices[0].devId. It then reads back the assigned name and number so that the added
        /// event can carry them. The event and SetApplicationInvalid happen only when that
        /// read-back succeeds, so screenId can be non-zero even when the method returns false.
        /// </summary>
        bool IScreenMgr.CreateScreen(out int screenId)
        {
            bool retStatus = false; screenId = 0;
            const string metaObject = "Panels.MvScreen";
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens";

                string metaObjDetails = "[\"" + metaObject + "\",null,null]";
                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_ADD, metaObjDetails, REQ_POST);
                if (IsResponseError(strRetVal) == false)
                {
                    JObject joScreen = JObject.Parse(strRetVal);
                    screenId = (int)joScreen.SelectToken("devices[0].devId");
                    string tmpScrName = string.Empty;
                    int tmpScrNum = 0;
                    IScreenMgr pvdoScreen = this as IScreenMgr;
                    retStatus = pvdoScreen.GetScreen(screenId, out tmpScrName, out tmpScrNum);
                    if (retStatus)
                    {
                        m_PVcScreenManagerEventPublisher.FireScreenAddedEvent(screenId, tmpScrNum, tmpScrName);
                        SetApplicationInvalid();
                    }
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Sets the application-level CurrentScreenNumber. For screenNum 4 the body is
        /// [["CurrentScreenNumber"],[4]]. The service is chosen as in GetScreens. If neither source
        /// yields one, the call on the null reference throws inside the try, and the method returns
        /// false.
        /// </summary>
        bool IScreenMgr.SetCurrentScreenNumber(int screenNum)
        {
            bool retStatus = false;
            string reqBody = string.Empty;
            string respStr = string.Empty;
            // If this bridge is being provided as library by another GPA, the m_ServiceProvider will
            // be null, so in that case, we have to use the global service SPVcBridgeServicesLocal
            PVLocalSvc pvLocSvc = null;
            if (m_ServiceProvider != null)
            {
                pvLocSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as PVLocalSvc;
            }
            else if (m_LocalSvc != null)
            {
                pvLocSvc = m_LocalSvc;
            }
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString();
                reqBody = "[[\"CurrentScreenNumber\"],[" + screenNum.ToString()
                    + "]]";
                respStr = pvLocSvc.SendBridgeCommand(appPath, CMD_SETPROPERTY, reqBody, REQ_POST);
                retStatus = !IsResponseError(respStr);
            }
            catch (Exception e) {/* Eat it*/ }
            return retStatus;
        }

        /// <summary>
        /// Reads CurrentScreenNumber from the application path and converts the boxed JSON value
        /// with Convert.ToInt32. screenNum stays 0 when the read fails.
        /// </summary>
        bool IScreenMgr.GetCurrentScreenNumber(out int screenNum)
        {
            screenNum = 0; Object propValue = 0; bool retStatus = false;
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString();
                retStatus = GetProperty(appPath, "CurrentScreenNumber", out propValue);
                if (retStatus) { screenNum = Convert.ToInt32(propValue); }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Enumerates the devices on one screen through EnumDevices at the screen's PanelDevices
        /// path. panelDevices starts as null and holds whatever EnumDevices produced.
        /// </summary>
        bool IScreenMgr.GetPanelDevices(int screenId, out List<Device> panelDevices)
        {
            bool retStatus = false; panelDevices = null;
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices";
                retStatus = EnumDevices(appPath, out panelDevices);
            }
            catch (Exception e) {/* Eat it*/ }
            return retStatus;
        }

        /// <summary>
        /// Removes the screen with the argument list [false]. screenNum and screenName are not
        /// sent; they are only passed through to the deleted event. The event and
        /// SetApplicationInvalid follow only a response that IsResponseError accepts.
        /// </summary>
        bool IScreenMgr.DeleteScreen(int screenId, int screenNum, string screenName)
        {
            bool retStatus = false;
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString();
                string remDevParams = "[false]";

                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_REMOVE, remDevParams, REQ_POST);
                if (IsResponseError(strRetVal) == false)
                {
                    retStatus = true;
                    m_PVcScreenManagerEventPublisher.FireScreenDeletedEvent(screenId, screenNum, screenName);
                    SetApplicationInvalid();
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Sets the application's StartupScreenNumber, then finds the screen with that number so
        /// the number-changed event can name it. If the lookup fails, the method returns false even
        /// though the property was already written.
        /// </summary>
        bool IScreenMgr.SetStartupScreen(int screenNum)
        {
            bool retStatus = false;
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString();
                retStatus = SetProperty(appPath, "StartupScreenNumber", screenNum);
                if (retStatus)
                {
                    int screenId = 0;
                    string screenName = string.Empty;

                    IScreenMgr thisptrIntf = this as IScreenMgr;
                    if (thisptrIntf != null)
                    {
                        retStatus = thisptrIntf.GetScreenByNumber(screenNum, out screenId, out screenName);
                        if (retStatus)
                        {
                            m_PVcScreenManagerEventPublisher.FireScreenNumberChangedEvent(screenId, screenNum, screenName);
                        }
                    }
                }
            }
            catch (Exception e) {/* Eat it*/ }
            return retStatus;
        }

        /// <summary>
        /// Reads StartupScreenNumber the same way GetCurrentScreenNumber reads the current one.
        /// screenNum stays 0 when the read fails.
        /// </summary>
        bool IScreenMgr.GetStartupScreen(out int screenNum)
        {
            screenNum = 0; Object propValue = 0; bool retStatus = false;
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString();
                retStatus = GetProperty(appPath, "StartupScreenNumber", out propValue);
                if (retStatus) { screenNum = Convert.ToInt32(propValue); }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }



        /// <summary>
        /// Linear search: it enumerates all screens, then asks each screen for its number in turn,
        /// so one call costs one request per screen checked plus the enumeration. Example: with
        /// screens 10 and 11 numbered 1 and 2, searching for 2 queries 10, then 11, and returns id
        /// 11. A failed GetScreen stops the search and returns false. If no screen matches, or
        /// there are none, the result is true with screenId 0 and an empty name.
        /// </summary>
        bool IScreenMgr.GetScreenByNumber(int screenNum, out int screenId, out string screenName)
        {
            bool retStatus = false;
            screenId = 0; screenName = string.Empty;
            List<JALROTIX.CommonLibrary.Runtime.Device> screens;
            IScreenMgr thisptrIntf = this as IScreenMgr;
            if (thisptrIntf == null) { return false; }
            retStatus = thisptrIntf.GetScreens(out screens);
            if (retStatus == false) { return retStatus; }
            int tmpScreenId; string tmpScreenName; int tmpScreenNum;
            foreach (JALROTIX.CommonLibrary.Runtime.Device dev in screens)
            {
                tmpScreenName = string.Empty; tmpScreenNum = 0;
                retStatus = thisptrIntf.GetScreen(dev.Id, out tmpScreenName, out tmpScreenNum);
                if (retStatus == false) { break; }
                if (screenNum == tmpScreenNum)
                {
                    screenId = dev.Id;
                    screenName = tmpScreenName;
                    break;
                }
            }
            return retStatus;
        }

        /// <summary>
        /// Enumerates the UDO library at "/UDOCollection". That path is outside any application,
        /// unlike the screen paths.
        /// </summary>
        bool IScreenMgr.GetUDOCollection(out List<Device> udoDevices)
        {
            bool retStatus = false; udoDevices = null;
            try
            {
                string appPath = "/UDOCollection";
                retStatus = EnumDevices(appPath, out udoDevices);
            }
            catch (Exception e) {/* Eat it*/ }
            return retStatus;
        }

        /// <summary>
        /// Adds an "MvUDOCollection" entry to the library, built from panel devices on one screen.
        /// The body supplies ParentContainer (that screen's PanelDevices path), UDOName (udoName
        /// plus ".udo") and the device id list. The new UDO's id is read from devices[0].devId, and
        /// the added event is fired. SetApplicationInvalid is not called here.
        /// </summary>
        bool IScreenMgr.AddUDOToLibrary(int screenId, List<int> panelDeviceIds, string udoName, out int udoId)
        {
            bool retStatus = false; udoId = 0;
            try
            {
                string appPath = "/UDOCollection";
                string metaObjDetails = "[\"MvUDOCollection\",[\"ParentContainer\",\"UDOName\",\"PanelDevices\"],[";
                metaObjDetails = metaObjDetails + "\"/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices\",";
                metaObjDetails = metaObjDetails + "\"" + udoName + ".udo\",[";
                // Example: screenId 3, udoName "Pump" and ids 5 and 6 give values
                // ["/Applications/<app>/Screens/3/PanelDevices","Pump.udo",[5,6,]. The trailing
                // comma is removed just below, before the closing "]]]" is added.
                foreach (int panelDeviceId in panelDeviceIds)
                {
                    metaObjDetails = metaObjDetails + panelDeviceId.ToString() + ",";
                }
                // Remove comma
                metaObjDetails = metaObjDetails.Remove(metaObjDetails.Length - 1);
                // End "]]]"
                metaObjDetails += "]]]";

                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_ADD, metaObjDetails, REQ_POST);
                if (IsResponseError(strRetVal) == false)
                {
                    // the devid 
                    JObject joDevice = JObject.Parse(strRetVal);
                    udoId = (int)joDevice.SelectToken("devices[0].devId");

                    m_PVcScreenManagerEventPublisher.FireUDOAddedEvent(udoId, udoName);
                    retStatus = true;
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Reads the UDOName property of one library entry at "/UDOCollection/&lt;id&gt;" and
        /// returns it through ToString.
        /// </summary>
        bool IScreenMgr.GetUDOName(int deviceId, out string udoName)
        {
            udoName = string.Empty;
            Object propValue = null;
            bool retStatus = false;

            try
            {
                string appPath = "/UDOCollection/" + deviceId.ToString();
                retStatus = GetProperty(appPath, "UDOName", out propValue);
                if (retStatus)
                {
                    udoName = propValue.ToString();
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Places an instance of library UDO deviceId on a screen by adding the meta object
        /// "MvUDO.&lt;deviceId&gt;" with AbsX, AbsY and CreateTag values. For example, deviceId 12,
        /// x 40, y 80 and mode 1 give ["MvUDO.12",["AbsX","AbsY","CreateTag"],[40,80,1]]. Every
        /// device listed in the response is collected in order, so one call may return several
        /// devices.
        /// </summary>
        bool IScreenMgr.CreateUDO(int screenId, int deviceId, int AbsX, int AbsY, out List<Device> udoDevices, int createTagMode)
        {
            bool retStatus = false; udoDevices = new List<Device>();
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices";
                string metaObjDetails = "[\"MvUDO." + deviceId.ToString() + "\",[\"AbsX\",\"AbsY\",\"CreateTag\"],["
                    + AbsX.ToString() + "," + AbsY.ToString() + "," + createTagMode.ToString() + "]]";
                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_ADD, metaObjDetails, REQ_POST);
                if (IsResponseError(strRetVal) == false)
                {
                    JObject joCopyDev = JObject.Parse(strRetVal);
                    JArray jarrDev = (JArray)joCopyDev["devices"];
                    for (int index = 0; index < jarrDev.Count; ++index)
                    {
                        Device device = new Device();
                        JToken jt = jarrDev[index].SelectToken("devId");
                        device.Id = jt.Value<int>();
                        jt = jarrDev[index].SelectToken("devType");
                        device.DeviceType = jt.Value<string>();
                        udoDevices.Add(device);
                    }
                    SetApplicationInvalid();
                    retStatus = true;
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Removes a library entry with [false]. udoName is used only for the deleted event, which
        /// fires after a response that IsResponseError accepts.
        /// </summary>
        bool IScreenMgr.RemoveUDOFromLibrary(int udoId, string udoName)
        {
            bool retStatus = false;

            try
            {
                string appPath = "/UDOCollection/" + udoId.ToString();
                string remDevParams = "[false]";

                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_REMOVE, remDevParams, REQ_POST);
                if (IsResponseError(strRetVal) == false)
                {
                    retStatus = true;
                    m_PVcScreenManagerEventPublisher.FireUDODeletedEvent(udoId, udoName);
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }


        #endregion


        #region IPVcPanelDevices
        /// <summary>
        /// Creates one panel device on a screen. The meta-object name and the DeviceType value come
        /// from PanelDeviceInfo, keyed by devType. Width and height are sent only when both are
        /// non-zero, and they then lead both lists. For example, 100x50 at (10,20) gives names
        /// ["AbsWidth","AbsHeight","AbsX","AbsY","DeviceType"] and values
        /// [100,50,10,20,"&lt;type&gt;"]. A width of 0 gives ["AbsX","AbsY","DeviceType"] and
        /// [10,20,"&lt;type&gt;"].
        /// </summary>
        bool IPanelDev.CreatePanelDevice(JALROTIX.PanelDeviceLibrary.DeviceManager.EnumPanelDeviceType devType, int nPosX, int nPosY, int nWidth, int nHeight, int screenId, out int deviceId)
        {
            bool retStatus = false; deviceId = 0;
            try
            {

                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices";
                // Preparing the string.
                StringBuilder metaObjDetails = new StringBuilder();
                metaObjDetails.Append("[");
                metaObjDetails.Append("\"" + JALROTIX.PanelDeviceLibrary.DeviceManager.PanelDeviceInfo[devType].DeviceName + "\",");

                metaObjDetails.Append("[");

                if (nWidth != 0 && nHeight != 0)
                {
                    metaObjDetails.Append("\"AbsWidth\",");
                    metaObjDetails.Append("\"AbsHeight\",");
                }
                metaObjDetails.Append("\"AbsX\",");
                metaObjDetails.Append("\"AbsY\",");
                metaObjDetails.Append("\"DeviceType\"");
                metaObjDetails.Append("],[");

                // This test must match the one that added the names above, or names and values
                // would pair wrongly.
                if (nWidth != 0 && nHeight != 0)
                {
                    metaObjDetails.Append(nWidth.ToString());
                    metaObjDetails.Append(",");
                    metaObjDetails.Append(nHeight.ToString());
                    metaObjDetails.Append(",");
                }
                metaObjDetails.Append(nPosX.ToString());
                metaObjDetails.Append(",");
                metaObjDetails.Append(nPosY.ToString());
                metaObjDetails.Append(",");
                metaObjDetails.Append("\"");
                metaObjDetails.Append(JALROTIX.PanelDeviceLibrary.DeviceManager.PanelDeviceInfo[devType].DeviceType);
                metaObjDetails.Append("\"");
                metaObjDetails.Append("]]");

                string metaObjectDetails = metaObjDetails.ToString();

                // Sending the Command.
                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_ADD, metaObjectDetails, REQ_POST);

                // Checking the response.
                if (IsResponseError(strRetVal) == false)
                {
                    JObject joDevice = JObject.Parse(strRetVal);
                    deviceId = (int)joDevice.SelectToken("devices[0].devId");
                    SetApplicationInvalid();
                    retStatus = true;
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Same as the other overload, plus a "ShapeVE.Points" property placed between AbsY and
        /// DeviceType. The points are sent as a single quoted string of "x,y" pairs separated by
        /// semicolons. For example, (0,0) and (30,40) become "0,0;30,40".
        /// </summary>
        bool IPanelDev.CreatePanelDevice(JALROTIX.PanelDeviceLibrary.DeviceManager.EnumPanelDeviceType devType, int nPosX, int nPosY, int nWidth, int nHeight, List<Point> listPoints, int screenId, out int deviceId)
        {
            bool retStatus = false; deviceId = 0;
            try
            {

                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices";
                StringBuilder metaObjDetails = new StringBuilder();
                metaObjDetails.Append("[");
                metaObjDetails.Append("\"" + JALROTIX.PanelDeviceLibrary.DeviceManager.PanelDeviceInfo[devType].DeviceName + "\",");

                metaObjDetails.Append("[");

                if (nWidth != 0 && nHeight != 0)
                {
                    metaObjDetails.Append("\"AbsWidth\",");
                    metaObjDetails.Append("\"AbsHeight\",");
                }

                metaObjDetails.Append("\"AbsX\",");
                metaObjDetails.Append("\"AbsY\",");
                metaObjDetails.Append("\"ShapeVE.Points\",");
                metaObjDetails.Append("\"DeviceType\"");
                metaObjDetails.Append("],[");

                if (nWidth != 0 && nHeight != 0)
                {
                    metaObjDetails.Append(nWidth.ToString());
                    metaObjDetails.Append(",");
                    metaObjDetails.Append(nHeight.ToString());
                    metaObjDetails.Append(",");
                }

                metaObjDetails.Append(nPosX.ToString());
                metaObjDetails.Append(",");
                metaObjDetails.Append(nPosY.ToString());
                metaObjDetails.Append(",");

                metaObjDetails.Append("\"");
                foreach (Point point in listPoints)
                {
                    metaObjDetails.Append(point.X.ToString() + "," + point.Y.ToString() + ";");
                }
                // Each point appends a trailing ';', so removing the final character leaves
                // separators only between pairs.
                metaObjDetails.Remove(metaObjDetails.Length - 1, 1); // Remove the last ';'
                metaObjDetails.Append("\"");
                metaObjDetails.Append(",");

                metaObjDetails.Append("\"");
                metaObjDetails.Append(JALROTIX.PanelDeviceLibrary.DeviceManager.PanelDeviceInfo[devType].DeviceType);
                metaObjDetails.Append("\"");
                metaObjDetails.Append("]]");

                string metaObjectDetails = metaObjDetails.ToString();

                // Sending the Command.
                string strRetVal = m_LocalSvc.SendBridgeCommand(appPath, CMD_ADD, metaObjectDetails, REQ_POST);

                // Checking the response.
                if (IsResponseError(strRetVal) == false)
                {
                    JObject joDevice = JObject.Parse(strRetVal);
                    deviceId = (int)joDevice.SelectToken("devices[0].devId");
                    SetApplicationInvalid();
                    retStatus = true;
                }
            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Recreates deleted devices from saved blobs, keyed by each blob's original device id.
        /// Dictionary.Add throws on a duplicate id, which is caught and gives false. The creation
        /// itself is handed to CreateDevicesFromXML. Only non-null results are copied into
        /// newDevices.
        /// </summary>
        bool IPanelDev.RecreatePanelDevicesForUndoRedo(int screenId, List<JALROTIX.CommonLibrary.Designtime.DeviceRecreationBlob> deviceBlobs, out List<JALROTIX.CommonLibrary.Runtime.Device> newDevices)
        {
            bool retStatus = false;
            newDevices = new List<JALROTIX.CommonLibrary.Runtime.Device>();

            try
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices";
                // Order descending by ZIndex so that we create latest at the top.
                var orderedDevices = deviceBlobs.OrderByDescending(element => element.m_ZIndex);
                Dictionary<int, string> deviceDatas = new Dictionary<int, string>();

                foreach (var device in orderedDevices)
                {
                    deviceDatas.Add(device.m_DeletedDevice.Id, device.m_DeviceData);
                }

                // Create the devices.
                Dictionary<int, Device> IdToDevice;
                retStatus = CreateDevicesFromXML(appPath, 1, deviceDatas, out IdToDevice);
                if (retStatus)
                {
                    // Put in the IList.
                    foreach (var device in IdToDevice.Values)
                    {
                        // Null entries in IdToDevice are skipped, so newDevices can hold fewer
                        // items than deviceBlobs.
                        if (device != null)
                        {
                            newDevices.Add(device);
                        }
                    }
                }

            }
            catch (Exception e) {/* Eat it*/ }

            return retStatus;
        }

        /// <summary>
        /// Fetches width, height, X and Y of one device into metaObject. Each design-time name is
        /// translated with the object's runtime type, and only those four properties are requested.
        /// UpdateRuntime is saved, cleared for the fill and restored, as in GetScreen.
        /// </summary>
        bool IPanelDev.GetPanelDevicePosition(int screenId, int deviceId, ref MetaObject metaObject)
        {
            bool retStatus = false;
            try
            {
                string appPath = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString();
                string runtimePropName;
                List<string> propNames = new List<string>();
                GetRuntimePropName(metaObject.GetType(), "AbsWidth", out runtimePropName);
                propNames.Add(runtimePropName);
                GetRuntimePropName(metaObject.GetType(), "AbsHeight", out runtimePropName);
                propNames.Add(runtimePropName);
                GetRuntimePropName(metaObject.GetType(), "AbsX", out runtimePropName);
                propNames.Add(runtimePropName);
                GetRuntimePropName(metaObject.GetType(), "AbsY", out runtimePropName);
                propNames.Add(runtimePropName);
                bool update = metaObject.UpdateRuntime;
                metaObject.UpdateRuntime = false;
                retStatus = GetPropertiesByRef<MetaObject>(appPath, ref metaObject, propNames);
                metaObject.UpdateRuntime = update;
            }
            catch (Exception e) {/* Eat it*/ }
            return retStatus;
        }
        #endregion

    }
}
