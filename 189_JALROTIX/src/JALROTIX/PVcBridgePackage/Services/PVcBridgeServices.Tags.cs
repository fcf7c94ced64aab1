/*
 * Reads, adds and deletes the current application's external, memory and system tags and global
 * connections. It builds slash-separated paths under "/Applications/<m_AppId>/", sends JSON
 * request text through m_LocalSvc.SendBridgeCommand and parses the JSON replies with Newtonsoft.
 * List getters first get the item ids from EnumDevices, then fetch each item one by one, so one
 * failed fetch empties the whole result. A successful add calls SetApplicationInvalid and raises
 * the tag list changed event on m_PVcTagManagerEventPublisher. Exceptions are caught and
 * swallowed, so callers see only a false result or ids left at 0.
 */
#region NAMESPACES

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;

using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcCommonLibrary;
using Microsoft.VisualStudio.Shell.Interop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Windows.Forms;
using System.ComponentModel;

using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;

#endregion

namespace JALROTIX.PVcBridgePackage.Services
{   
    public partial class PVcBridgeServices
     : IPVcAlarmManager,
       IPVcCommunicationManager,
       IPVcLocaleManager,
       IPVcRecipeManager,
       IPVcScreenManager,
       IPVcPanelDevices,
       IPVcApplicationManager,
       IPVcEventPublisher,
       SPVcBridgeServices,
       IPVcSecurityManager,
       IPVcSettingsManager,
       IPVcSystemInfo,
       IPVcTagManager
	{
        #region IPVcTagManager Methods
        /// <summary>
        /// Works all or nothing. It enumerates the ids under the ExternalTags path and calls
        /// GetExternalTag for each one. It returns true only when the enumeration and every fetch
        /// succeed. If EnumDevices succeeds with no devices, the loop never runs, so the result is
        /// true with an empty list.
        /// </summary>
        public bool GetExternalTags(out List<JALROTIX.CommonLibrary.Runtime.TagManager.ExternalTag> tags)
        {
            bool ret = false;
            tags = new List<JALROTIX.CommonLibrary.Runtime.TagManager.ExternalTag>();

            try
            {
                bool bAllTagsSucceeded = true;
                // The invariant culture keeps the id text in the path independent of the current
                // thread culture. The same pattern is used for every path in this class.
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/ExternalTags";

                List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;
                if (EnumDevices(path, out deviceList))
                {
                    // Get each tag's property
                    foreach (var device in deviceList)
                    {
                        JALROTIX.CommonLibrary.Runtime.TagManager.ExternalTag tag;
                        if (!GetExternalTag(device.Id, out tag))
                        {
                            bAllTagsSucceeded = false;
                            // Stops at the first failed fetch, so the remaining devices are never
                            // requested. The partial list is emptied further down.
                            break;
                        }
                        tags.Add(tag);

                    }

                    if (bAllTagsSucceeded)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception) { }

            if (!ret)
            {
                // Clear out the list as it can have some entries if one of the
                // gets in the foreach loop failed after some others have already
                // succeeded
                tags.Clear();
            }

            return ret; 
        }

        /// <summary>
        /// Hands the work to DeleteTags with the external tag kind, so external and memory tags
        /// share one delete routine. DeleteTags fills results.
        /// </summary>
        public void DeleteExternalTags(List<int> ids, out List<bool> results)
        {
            DeleteTags(TagEnum.ExternalTag, ids, out results);
        }

        /// <summary>
        /// Sends every tag in one block-add request and returns nothing. Instead, ids gets one slot
        /// per input tag, set to 0 first. A slot still at 0 afterwards means that tag got no id,
        /// either because its own response was an error or because the whole request failed.
        /// </summary>
        public void AddExternalTags(List<JALROTIX.CommonLibrary.Runtime.TagManager.ExternalTag> tags, out List<int> ids)
        {
            ids = new List<int>();
            for (int i = 0; i < tags.Count; i++)
            {
                ids.Add(0);
            }

            try
            {
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/ExternalTags";

                StringBuilder sb = new StringBuilder();
                // The request is an array holding one object with empty params and a blockRequests
                // array of one element per tag. For two tags the result is
                // [{"params":[],"blockRequests":[{...},{...}]}].
                sb.Append("[{\"params\":[],\"blockRequests\":[");
                bool firstArray = true;

                // Build request string
                foreach (var tag in tags)
                {
                    // Puts a comma before every element except the first, so the JSON array has no
                    // leading or trailing comma.
                    if (firstArray)
                    {
                        firstArray = false;
                    }
                    else
                    {
                        sb.Append(",");
                    }

                    string runtimePropNames;
                    string runtimePropValues;
                    List<string> runtimePropNameList;
                    List<object> runtimePropValueList;

                    // The values are read using the same name list that produces the names. This
                    // keeps the names array and the values array in step, position by position.
                    GetRuntimePropNameList(tag.GetType(), null, out runtimePropNameList);
                    runtimePropNames = ConvertCommaSeparatedString(runtimePropNameList);

                    GetRuntimePropValueList(tag, tag.GetType(), runtimePropNameList, out runtimePropValueList);
                    runtimePropValues = ConvertCommaSeparatedString(runtimePropValueList);

                    // Each element carries an empty subElem and a cmdData of ["", [names],
                    // [values]]. The joined strings are inserted as raw text, so the request is
                    // valid JSON only if ConvertCommaSeparatedString's output is valid array
                    // content.
                    sb.Append("{\"subElem\":\"\",\"cmdData\":[\"\",[" + runtimePropNames + "],[" + runtimePropValues + "]]}");
                }

                sb.Append("]}]");

                string requestMessage = sb.ToString();

                // Make request
                string res = m_LocalSvc.SendBridgeCommand(path, CMD_BLOCK_ADD, requestMessage, PVcBridgeServices.REQ_POST);

                // Errors are checked twice: once for the whole reply here, and again for each
                // block response in the loop below.
                if (!IsResponseError(res))
                {
                    // Response string will be a block of responses, each one of which has
                    // the format:  "{"modified":"2014-12-05T12:01:00.987Z","cmdReqResult":"OK",
                    // "cmdData":{"devId":0,"devices":[{"devId":70}],"DeviceClass":"ExternalTag",
                    // "Kind":"IntDS","Name":"","InitialValue":5,"GlobalConnMgrRef":0,
                    // "TimerMgrReftype":"","TimerMgrRef":0,"UpdateRate":0.200000,
                    // "LowEU":0,"HighEU":100,"LowRawVal":0,"HighRawVal":100,"GlobalConnectionID":0,
                    // "GlobalConnectionMgrRef":0 }}"
                    JObject jObjRes = JObject.Parse(res);
                    JArray blockRes = (JArray)jObjRes["blockResponses"];

                    // Ids are matched to tags by position, so they are written only when the reply
                    // has exactly one response per tag. For example, 3 tags sent with 2 responses
                    // back leaves all three ids at 0, and then neither the invalidate nor the
                    // event happens.
                    if (blockRes.Count == ids.Count)
                    {
                        for (int i = 0; i < blockRes.Count; i++)
                        {
                            string resString = blockRes[i].ToString();
                            if (!IsResponseError(resString))
                            {
                                // Follows the reply shape shown above, cmdData.devices[0].devId.
                                // With that sample the slot for this tag becomes 70.
                                JToken id = blockRes[i].SelectToken("cmdData");
                                JArray cmdData = (JArray)id["devices"];
                                JToken tagId = cmdData[0].SelectToken("devId");

                                ids[i] = (int)tagId;
                            }
                        }

                        // Note provisional invalidate
                        SetApplicationInvalid();

                        // Fire tag list changed event
                        m_PVcTagManagerEventPublisher.FireTagListChangedEvent();
                    }
        		}

            }
            catch (Exception) { }
        }
       
        /// <summary>
        /// Adds a single memory tag with CMD_ADD rather than a block add. It returns true and sets
        /// id to the new tag's id only when the reply is not an error. On any failure the result is
        /// false and id stays 0.
        /// </summary>
        public bool AddMemoryTag(JALROTIX.CommonLibrary.Runtime.TagManager.MemoryTag tag, out int id)
        {
            bool ret = false;
            id = 0;

            try
            {
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/MemoryTags";
                string res = string.Empty;
                Type tagType = tag.GetType();
                Type stringType = "".GetType();
                Type runtimePropType = (new JALROTIX.CommonLibrary.Designtime.ComponentModel.RuntimePropertyAttribute()).GetType();

                StringBuilder sbRuntimePropName = new StringBuilder();
                StringBuilder sbRuntimePropValue = new StringBuilder();

                string runtimePropNames;
                string runtimePropValues;
                List<string> runtimePropNameList;
                List<object> runtimePropValueList;

                // These four properties are left out of the name and value lists for this single
                // add. AddMemoryTags passes no exclusion list, so the two add paths send different
                // property sets for the same tag.
                List<string> excludeProps = new List<string>();
                excludeProps.Add("Name");
                excludeProps.Add("Description");
                excludeProps.Add("Retentive");
                excludeProps.Add("InitialValue");
                GetRuntimePropNameList(tagType, excludeProps, out runtimePropNameList);
                runtimePropNames = ConvertCommaSeparatedString(runtimePropNameList);

                sbRuntimePropName.Append("[");
                sbRuntimePropName.Append(runtimePropNames);
                sbRuntimePropName.Append("]");

                GetRuntimePropValueList(tag, tagType, runtimePropNameList, out runtimePropValueList);
                runtimePropValues = ConvertCommaSeparatedString(runtimePropValueList);

                sbRuntimePropValue.Append("[");
                sbRuntimePropValue.Append(runtimePropValues);
                sbRuntimePropValue.Append("]");

                // The request has the same ["", [names], [values]] shape as one block element's
                // cmdData. For example: ["",[n1,n2],[v1,v2]].
                string request = "[\"\"," + sbRuntimePropName.ToString() + "," + sbRuntimePropValue.ToString() + "]";

                res = m_LocalSvc.SendBridgeCommand(path, CMD_ADD, request, PVcBridgeServices.REQ_POST);

                if (!IsResponseError(res))
                {
                    // Response string will have the format:
                    // {"modified":"2014-12-03T12:42:10.305Z","cmdReqResult":"OK",
                    //  "cmdData":{"devId":0,"devices":[{"devId":66}]}}
                    JObject jObjRes = JObject.Parse(res);

                    id = (int)jObjRes.SelectToken("devices[0].devId");

                    ret = true;

                    // Fire tag list changed event
                    m_PVcTagManagerEventPublisher.FireTagListChangedEvent();

                    // Note provisional invalidate
                    SetApplicationInvalid();
                }
            }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// Reads every property at MemoryTags/&lt;id&gt; through GetProperties. Only after that
        /// succeeds does it set Id from the argument, so on failure the method returns false
        /// without setting Id.
        /// </summary>
        public bool GetMemoryTag(int id, out JALROTIX.CommonLibrary.Runtime.TagManager.MemoryTag tag)
        {
            string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/MemoryTags/" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);

            bool ret = GetProperties(path, out tag);
            if (!ret)
            {
                return false;
            }
            tag.Id = id;

            return true;
        }
        
        /// <summary>
        /// Shares SetTagProperty with the other tag kinds. The TagEnum value tells that helper
        /// which kind of tag the id belongs to.
        /// </summary>
        public bool SetMemoryTagProperty(int id, string propName, object propValue)
        {
            return SetTagProperty(TagEnum.MemoryTag, id, propName, propValue);
        }

        /// <summary>
        /// Follows the same all-or-nothing pattern as GetExternalTags, but over the MemoryTags path
        /// with GetMemoryTag. A failed fetch after some successes still returns false with an
        /// emptied list.
        /// </summary>
        public bool GetMemoryTags(out List<JALROTIX.CommonLibrary.Runtime.TagManager.MemoryTag> tags)
        {
            bool ret = false;
            tags = new List<JALROTIX.CommonLibrary.Runtime.TagManager.MemoryTag>();

            try
            {
                bool bAllTagsSucceeded = true;
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/MemoryTags";

                List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;
                if (EnumDevices(path, out deviceList))
                {
                    // Get each tag's property
                    foreach (var device in deviceList)
                    {
                        JALROTIX.CommonLibrary.Runtime.TagManager.MemoryTag tag;
                        if (!GetMemoryTag(device.Id, out tag))
                        {
                            bAllTagsSucceeded = false;
                            break;
                        }
                        tags.Add(tag);
                    }

                    if (bAllTagsSucceeded)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception) { }

            if (!ret)
            {
                // Clear out the list as it can have some entries if one of the
                // gets in the foreach loop failed after some others have already
                // succeeded
                tags.Clear();
            }

            return ret; 
        }

        /// <summary>
        /// Routes the delete through DeleteTags with the memory tag kind, the same way external
        /// tags are deleted.
        /// </summary>
        public void DeleteMemoryTags(List<int> ids, out List<bool> results)
        {
            DeleteTags(TagEnum.MemoryTag, ids, out results);
        }

		/// <summary>
		/// Works like AddExternalTags but under the MemoryTags path. Unlike AddMemoryTag, it sends
		/// every runtime property, including Name, Description, Retentive and InitialValue. Ids are
		/// filled by position only when the reply count matches the tag count.
		/// </summary>
		public void AddMemoryTags(List<JALROTIX.CommonLibrary.Runtime.TagManager.MemoryTag> tags, out List<int> ids)
        {
            ids = new List<int>();
            for (int i = 0; i < tags.Count; i++)
            {
                ids.Add(0);
            }

            try
            {
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/MemoryTags";

                StringBuilder sb = new StringBuilder();
                sb.Append("[{\"params\":[],\"blockRequests\":[");
                bool firstArray = true;

                // Build request string
                foreach (var tag in tags)
                {
                    if (firstArray)
                    {
                        firstArray = false;
                    }
                    else
                    {
                        sb.Append(",");
                    }

                    string runtimePropNames;
                    string runtimePropValues;
                    List<string> runtimePropNameList;
                    List<object> runtimePropValueList;

                    GetRuntimePropNameList(tag.GetType(), null, out runtimePropNameList);
                    runtimePropNames = ConvertCommaSeparatedString(runtimePropNameList);

                    GetRuntimePropValueList(tag, tag.GetType(), runtimePropNameList, out runtimePropValueList);
                    runtimePropValues = ConvertCommaSeparatedString(runtimePropValueList);

                    sb.Append("{\"subElem\":\"\",\"cmdData\":[\"\",[" + runtimePropNames + "],[" + runtimePropValues + "]]}");
                }

                sb.Append("]}]");

                string requestMessage = sb.ToString();

                // Make request
                string res = m_LocalSvc.SendBridgeCommand(path, CMD_BLOCK_ADD, requestMessage, PVcBridgeServices.REQ_POST);

                if (!IsResponseError(res))
                {
                    // Response string will be a block of responses, each one of which has
                    // the format:  "{"modified":"2014-12-05T12:01:00.987Z","cmdReqResult":"OK",
                    // "cmdData":{"devId":0,"devices":[{"devId":70}],"DeviceClass":"MemoryTag",
                    // "Kind":"IntDS","Name":"","InitialValue":5,"GlobalConnMgrRef":0,
                    // "TimerMgrReftype":"","TimerMgrRef":0,"UpdateRate":0.200000,
                    // "LowEU":0,"HighEU":100,"LowRawVal":0,"HighRawVal":100,"GlobalConnectionID":0,
                    // "GlobalConnectionMgrRef":0 }}"
                    JObject jObjRes = JObject.Parse(res);
                    JArray blockRes = (JArray)jObjRes["blockResponses"];

                    // The same count rule applies here. A reply with a different number of block
                    // responses leaves every id at 0 and skips the invalidate and the event.
                    if (blockRes.Count == ids.Count)
                    {
                        for (int i = 0; i < blockRes.Count; i++)
                        {
                            string resString = blockRes[i].ToString();
                            if (!IsResponseError(resString))
                            {
                                JToken id = blockRes[i].SelectToken("cmdData");
                                JArray cmdData = (JArray)id["devices"];
                                JToken tagId = cmdData[0].SelectToken("devId");

                                ids[i] = (int)tagId;
                            }
                        }

                        // Note provisional invalidate
                        SetApplicationInvalid();
                        
                        // Fire tag list changed event
                        m_PVcTagManagerEventPublisher.FireTagListChangedEvent();
                    }
        		}

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reads all properties at SystemTags/&lt;id&gt; and sets Id only after a successful read,
        /// the same way GetMemoryTag does.
        /// </summary>
        public bool GetSystemTag(int id, out JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag tag)
        {
            string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/SystemTags/" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);

            bool ret = GetProperties(path, out tag);
            if (!ret)
            {
                return false;
            }
            tag.Id = id;

            return true;
        }

        /// <summary>
        /// Fetches system tags all or nothing. Each fetched tag is kept only when
        /// IsPVcAndEmailSettingsSystemTag returns false. A tag that is filtered out does not count
        /// as a failure, so the method can return true with fewer tags than devices.
        /// </summary>
        public bool GetSystemTags(out List<JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag> tags)
        {
            bool ret = false;
            tags = new List<JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag>();

            try
            {
                bool bAllTagsSucceeded = true;
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/SystemTags";

                List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;
                if (EnumDevices(path, out deviceList))
                {
                    // Get each tag's property
                    foreach (var device in deviceList)
                    {
                        JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag tag;
                        if (!GetSystemTag(device.Id, out tag))
                        {
                            bAllTagsSucceeded = false;
                            break;
                        }
                        // This check queries the global data service once per tag. If that service
                        // is unavailable, the check returns true for every name, so the list comes
                        // back empty while the method still returns true.
                        if (!IsPVcAndEmailSettingsSystemTag(tag.Name))
                        {
                            tags.Add(tag);
                        }

                    }

                    if (bAllTagsSucceeded)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception) { }

            if (!ret)
            {
                // Clear out the list as it can have some entries if one of the
                // gets in the foreach loop failed after some others have already
                // succeeded
                tags.Clear();
            }

            return ret;
        }

        /// <summary>
        /// This overload filters by the isPVC argument instead of the application series. When
        /// isPVC is true, the ten email setting names are dropped. When it is false, every fetched
        /// tag is kept.
        /// </summary>
        public bool GetSystemTags(bool isPVC, out List<JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag> tags)
        {
            bool ret = false;
            tags = new List<JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag>();

            try
            {
                bool bAllTagsSucceeded = true;
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/SystemTags";

                List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;
                if (EnumDevices(path, out deviceList))
                {
                    // Get each tag's property
                    foreach (var device in deviceList)
                    {
                        JALROTIX.CommonLibrary.Runtime.TagManager.SystemTag tag;
                        if (!GetSystemTag(device.Id, out tag))
                        {
                            bAllTagsSucceeded = false;
                            break;
                        }
                        // These settings are only for smart software DT, only PVc DT can change them 
                        if (isPVC) {
                            if (tag.Name != SYSEMAILSMTPPORT && tag.Name != SYSEMAILSERVERADDRESS &&
                                tag.Name != SYSEMAILTLS && tag.Name != SYSEMAILSTARTTLS &&
                                tag.Name != SYSEMAILACCOUNT && tag.Name != SYSEMAILPASSWORD &&
                                tag.Name != SYSEMAILADDRESS && tag.Name != SYSEMAILALARMTO &&
                                tag.Name != SYSEMAILALARMCC && tag.Name != SYSEMAILALARMBCC) {
                                tags.Add(tag);
                            }
                            // Skips the unconditional add below, so a filtered email tag is not
                            // added a second time.
                            continue;
                        }
                        tags.Add(tag);
                    }

                    if (bAllTagsSucceeded)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception) { }

            if (!ret)
            {
                // Clear out the list as it can have some entries if one of the
                // gets in the foreach loop failed after some others have already
                // succeeded
                tags.Clear();
            }

            return ret;
        }

        /// <summary>
        /// set the tag name of gc for smart software dt and pvc dt
        /// </summary>
        public bool SetGlobalConnTagName(int id, bool isReadTag, string tagName)
        {
            // Maps isReadTag to the ReadTagName or WriteTagName property of GlobalConnection. It
            // translates that to its runtime property name with GetRuntimePropName, then writes
            // tagName at GlobalConnections/<id> through SetProperty. The result is SetProperty's
            // result, or false if anything throws.
            bool ret = false;

            try
            {
                Type gcType = typeof(JALROTIX.CommonLibrary.Runtime.TagManager.GlobalConnection);
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/GlobalConnectionMgr/GlobalConnections/" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);

                string propName;
                if (isReadTag)
                {
                    propName = "ReadTagName";
                }
                else
                {
                    propName = "WriteTagName";
                }
                string runtimePropName;
                GetRuntimePropName(gcType, propName, out runtimePropName);

                ret = SetProperty(path, runtimePropName, tagName);
            }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// Reads every property at GlobalConnections/&lt;id&gt; and sets Id from the argument only
        /// after GetProperties succeeds.
        /// </summary>
        public bool GetGlobalConnection(int id, out JALROTIX.CommonLibrary.Runtime.TagManager.GlobalConnection connection)
        {
            string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/GlobalConnectionMgr/GlobalConnections/" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);

            bool ret = GetProperties(path, out connection);
            if (!ret)
            {
                return false;
            }
            connection.Id = id;

            return true;
        }

        /// <summary>
        /// get the updaterate of global connection
        /// </summary>
        public bool GetGlobalConnUpdateRate(out int updateRate)
        {
            // Sends a GetProperty request for TimeDateUpdateRate on the GlobalConnectionMgr path.
            // It succeeds only when the reply's propvals array holds exactly one value, which is
            // cast to int. Any other reply leaves updateRate at 0 and returns false.
            bool ret = false;
            updateRate = 0;

            try
            {
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/GlobalConnectionMgr";

                string request = "[[\"TimeDateUpdateRate\"]]";
                string res = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTY, request, PVcBridgeServices.REQ_POST);

                if (!IsResponseError(res))
                {
                    JObject jObjRes = JObject.Parse(res);
                    JArray propVals = (JArray)jObjRes["propvals"];
                    if (propVals.Count == 1)
                    {
                        updateRate = (int)propVals[0];
                        ret = true;
                    }
                }
            }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// set the updaterate of global connection
        /// </summary>
        public bool SetGlobalConnUpdateRate(int updateRate)
        {
            bool ret = false;

            // Accepts 60 through 3600 inclusive. For example, 30 or 4000 returns false before any
            // request is sent.
            if(updateRate<60 || updateRate>3600)
            {
                return false;
            }

            try
            {
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/GlobalConnectionMgr";

                StringBuilder sb = new StringBuilder();
           
                // Build request string
                sb.Append("[[\"TimeDateUpdateRate\"],[");

                sb.Append(updateRate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sb.Append("]]");

                string request = sb.ToString();
                string res = m_LocalSvc.SendBridgeCommand(path, CMD_SETPROPERTY, request, PVcBridgeServices.REQ_POST);

                // A successful set marks the application invalid but raises no tag list event,
                // because the set of tags does not change.
                if (!IsResponseError(res))
                {
                    ret = true;

                    // Note provisional invalidate
                    SetApplicationInvalid();
                }
            }
            catch (Exception) { }

            return ret;
        }

        /// <summary>
        /// get the names of all tags
        /// </summary>
        public bool GetAllTagNames(out List<string> tagNames)
        {
            // Fetches every tag name with one GetPropertyBlock call over all devices under
            // AllTags, rather than one fetch per tag. It asks only for the name property. Email
            // setting names are filtered out, the rest are sorted with CompareTagName, and any
            // failure returns false with an empty list.
            bool ret = false;
            tagNames = new List<string>();

            try
            {
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/TagManager/AllTags";

                List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;
                if (EnumDevices(path, out deviceList))
                {
                    List<string> names = new List<string>();
                    string runtimePropNameTagName;
                    // Tag's Name is turned into its runtime property name, so the block request
                    // uses the name the bridge expects.
                    GetRuntimePropName(typeof(JALROTIX.CommonLibrary.Runtime.TagManager.Tag), "Name", out runtimePropNameTagName);
                    names.Add(runtimePropNameTagName);

                    string res;
                    if (GetPropertyBlock(path, deviceList, names, out res))
                    {
                        if (!IsResponseError(res))
                        {
                            JObject jObjRes = JObject.Parse(res);
                            // valBlock holds one array per device in the order requested. Element
                            // 0 of each array is the tag name, for example ["InCoilTag2"].
                            JArray rawVals = (JArray)jObjRes["valBlock"];

                            // Values will come back as an array of arrays that look like [["InCoilTag2"],["OutCoilTag2"],["TagGlobalConn2"]]
                            for (int i = 0; i < rawVals.Count; i++)
                            {
                                JArray val = (JArray)rawVals[i];
                                string tagName = (string)val[0];
                                if (!IsPVcAndEmailSettingsSystemTag(tagName))
                                {
                                    tagNames.Add((string)val[0]);
                                }
                            }
                            // The sort puts names without a leading $ first. For example,
                            // ["$Sys","B","A"] becomes ["A","B","$Sys"].
                            tagNames.Sort(CompareTagName);
                            ret = true;
                        }
                    }
                }
            }
            catch (Exception) { }

            if (!ret)
            {
                tagNames.Clear();
            }

            return ret;
        }


        /// <summary>
        /// Fetches global connections all or nothing with GetGlobalConnection. A single failure
        /// returns false and empties connections, while an empty enumeration returns true.
        /// </summary>
        public bool GetGlobalConnections(out List<JALROTIX.CommonLibrary.Runtime.TagManager.GlobalConnection> connections)
        {
            bool ret = false;
            connections = new List<JALROTIX.CommonLibrary.Runtime.TagManager.GlobalConnection>();

            try
            {
                bool bAllGlobalConnections = true;
                string path = "/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/GlobalConnectionMgr/GlobalConnections";

                List<JALROTIX.CommonLibrary.Runtime.Device> deviceList;
                if (EnumDevices(path, out deviceList))
                {
                    // Get each GC's property
                    foreach (var device in deviceList)
                    {
                        JALROTIX.CommonLibrary.Runtime.TagManager.GlobalConnection connection;
                        if (!GetGlobalConnection(device.Id, out connection))
                        {
                            bAllGlobalConnections = false;
                            break;
                        }
                        connections.Add(connection);
                    }

                    if (bAllGlobalConnections)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception) { }

            if (!ret)
            {
                // Clear out the list as it can have some entries if one of the
                // gets in the foreach loop failed after some others have already
                // succeeded
                connections.Clear();
            }

            return ret; 
        }

        /// <summary>
        /// Read and write tag names share SetGlobalConnTagName. The boolean picks ReadTagName or
        /// WriteTagName.
        /// </summary>
        public bool SetGlobalConnReadTagName(int id, string tagName)
        {
            return SetGlobalConnTagName(id, true, tagName);
        }

        public bool SetGlobalConnWriteTagName(int id, string tagName)
        {
            return SetGlobalConnTagName(id, false, tagName);
        }

        /// <summary>
        /// Orders null before any name. It then puts names without a leading $ before names with
        /// one. Within each group it uses String.Compare, which compares by the current culture.
        /// For example, "Alpha" against "$Beta" gives -1, and "$A" against "$B" gives a negative
        /// value.
        /// </summary>
        private static int CompareTagName(string tag1, string tag2)
        {
            // Make sure neither one is null
            if (tag1 == null)
            {
                if (tag2 == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (tag2 == null)
            {
                return 1;
            }

            // If both start with $, go in alpha order
            // If Neither starts with $, go in alpha order
            if ((tag1.StartsWith("$") && tag2.StartsWith("$")) ||
                (!tag1.StartsWith("$") && !tag2.StartsWith("$")))
            {
                return String.Compare(tag1, tag2);
            }
            else if (tag1.StartsWith("$"))
            {
                // First tag starts with, $ so the second comes first
                return 1;
            }
            else
            {
                // Second tag starts with $, so the first comes first
                return -1;
            }
        }

        /// <summary>
        /// Check if a tag is a PVc or email alarm setting and if we are compiling for a PVc
        /// </summary>
        private bool IsPVcAndEmailSettingsSystemTag(string tagName)
        {
            // Returns true when a system tag should be hidden. The series starts at -1 and is
            // passed by ref to the global data service. Only when the service reports 0 are the
            // ten email setting names hidden, and every other name returns false. When the service
            // cannot be found, every name returns true, so callers hide all tags.
            Int32 series = -1;
            var globalService = Package.GetGlobalService(typeof(PVcGlobalDataService.Interfaces.SPVcGlobalDataService)) as PVcGlobalDataService.Interfaces.IPVcGlobalDataService;
            if (globalService == null)
                return true;
            globalService.GetCurrentApplicationSeries(ref series);
            // Series A - 0, B - 1, C - 2
            if (series==0)
            {
                if (tagName == SYSEMAILSMTPPORT || tagName == SYSEMAILSERVERADDRESS ||
                    tagName == SYSEMAILTLS || tagName == SYSEMAILSTARTTLS || tagName == SYSEMAILACCOUNT ||
                    tagName == SYSEMAILPASSWORD || tagName == SYSEMAILADDRESS ||
                    tagName == SYSEMAILALARMTO || tagName == SYSEMAILALARMCC ||
                    tagName == SYSEMAILALARMBCC)
                    return true;
            }
            return false;
        }

        #endregion

        #region INNER CLASS

        /// <summary>
        /// Tells the shared DeleteTags and SetTagProperty helpers which kind of tag an id refers
        /// to. The values 0 and 1 are set explicitly, so renaming or reordering the members does
        /// not change them.
        /// </summary>
        private enum TagEnum : int
        {
            ExternalTag = 0,
            MemoryTag = 1,
        }

        #endregion
    }
}
