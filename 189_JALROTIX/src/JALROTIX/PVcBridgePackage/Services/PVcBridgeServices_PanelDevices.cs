/*
 * Reads, edits, creates, deletes, copies and pastes panel devices through the bridge. Each method
 * builds a resource path of the form /Applications/{m_AppId}/Screens/{screenId}/PanelDevices,
 * sometimes followed by a device id and a collection name. It then either calls a shared helper
 * (GetProperty, SetProperty, SetProperties, NewObject, CreateDevicesFromXML) or sends a hand-built
 * JSON block request through m_LocalSvc.SendBridgeCommand and parses the reply with Newtonsoft
 * JObject. Design-time property names go through GetRuntimePropName before they reach the bridge,
 * and both delete methods call SetApplicationInvalid after a reply that is not an error. Copy and
 * paste share DeviceClipboardData: copy fills copiedObjectData, and paste reads it and fills
 * pastedDevice.
 */
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Services;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;

namespace JALROTIX.PVcBridgePackage.Services
{
    public partial class PVcBridgeServices: IPVcPanelDevices
    {
        #region IPVcPanelDevices REGION

        /// <summary>
        /// 讀取單一一個PanelDevice裡面的Property (this Property will assign to object metaObject when calling this function))
        /// 從PVcBridge讀
        /// </summary>
        bool IPVcPanelDevices.GetPanelDeviceProperties(int screenId, int deviceId, ref MetaObject metaObject)
        {

            // Starts false. The catch block below returns whatever value isSucc held when the
            // exception was thrown, so a throw during a sub-collection read can still return the
            // true from the first read.
            var isSucc = false;
            //flag
            try
            {
                // The current UpdateRuntime value is saved and the flag is turned off while
                // GetPropertiesByRef assigns bridge values into metaObject. The saved value is put
                // back right after that call.
                var held = metaObject.UpdateRuntime;
                metaObject.UpdateRuntime = false;
                //API
                var path = "/Applications/" + m_AppId
                + "/Screens/" + screenId.ToString()
                + "/PanelDevices/" + deviceId.ToString();
                // For example, m_AppId 1, screenId 6 and deviceId 0 give the path
                // "/Applications/1/Screens/6/PanelDevices/0".
                isSucc = GetPropertiesByRef(path, ref metaObject);
                //flag
                metaObject.UpdateRuntime = held;
                //get sub object's data
                if (isSucc)
                {
                    // Exact type comparison (not "is") is used, so a subclass of one of these
                    // types gets only its top-level properties. Nine types read their States
                    // collection, MOTrend reads TrendPens and MOAnalogGauge reads Needles. Any
                    // other type stops after the property read. The result of the sub-read
                    // replaces isSucc.
                    if (metaObject.GetType().Equals(typeof(MOMultistateIndicator)))
                    {
                        var obj = (MOMultistateIndicator)metaObject;
                        // The collection is passed through a local ref variable. Changes made to
                        // the existing collection object reach metaObject, but an object the
                        // helper assigns to the local is not written back to the property.
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                        

                    }
                    else if (metaObject.GetType().Equals(typeof(MOMaintainedPushButton)))
                    {
                        var obj = (MOMaintainedPushButton)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);        
                    }
                    else if (metaObject.GetType().Equals(typeof(MOMomentaryPushButton)))
                    {
                        var obj = (MOMomentaryPushButton)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOMultistatePushButton)))
                    {
                        var obj = (MOMultistatePushButton)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOLatchedPushButton)))
                    {
                        var obj = (MOLatchedPushButton)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOEnableSecurity)))
                    {
                        var obj = (MOEnableSecurity)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOListSelector)))
                    {
                        var obj = (MOListSelector)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOListIndicator)))
                    {
                        var obj = (MOListIndicator)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOScreenSelector)))
                    {
                        var obj = (MOScreenSelector)metaObject;
                        var objState = obj.States;
                        isSucc = GetPanelDeviceStates(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOTrend)))
                    {
                        var obj = (MOTrend)metaObject;
                        // Trends keep their sub-items as pens, so the pen reader is used instead
                        // of the state reader.
                        var objState = obj.TrendPens;
                        isSucc = GetPanelDevicePens(screenId, deviceId, ref objState);
                    }
                    else if (metaObject.GetType().Equals(typeof(MOAnalogGauge)))
                    {
                        var obj = (MOAnalogGauge)metaObject;
                        // Gauges keep their sub-items as needles, read through the needle reader.
                        var objState = obj.Needles;
                        isSucc = GetPanelDeviceNeedles(screenId, deviceId, ref objState);
                    }
                }
            }
            catch (Exception)
            {
            }
            return isSucc;
        }

        /// <summary>
        /// 讀取單一一個PanelDevice裡面的Property (指定要獲取哪個property)
        /// 從PVcBridge讀
        /// </summary>
        bool IPVcPanelDevices.GetPanelDeviceProperty(int screenId, int deviceId, string propName, out object propValue)
        {
            // Unlike the next method, propName is passed to the bridge as given, so the caller
            // must already use the bridge's runtime name.
            var path = "/Applications/" + m_AppId
                + "/Screens/" + screenId.ToString()
                + "/PanelDevices/" + deviceId.ToString();
            return GetProperty(path, propName, out propValue);
        }

        bool IPVcPanelDevices.GetPanelDevicePropertyByDesignTimePropertyName(int screenId, int deviceId, Type metaObjectType, string propName, out object propValue)
        {
            //get runtome propname in bridge
            string runtimePropName;
            // Maps a design-time property name of metaObjectType to the name the bridge uses. The
            // helper's return value is ignored; only the out value is used.
            GetRuntimePropName(metaObjectType, propName, out runtimePropName);
            //get pd property
            var path = "/Applications/" + m_AppId
                + "/Screens/" + screenId.ToString()
                + "/PanelDevices/" + deviceId.ToString();
            var isSucc = GetProperty(path, runtimePropName, out propValue);
            return isSucc;
        }

        bool IPVcPanelDevices.GetPanelDeviceName(int screenId, int deviceId, out string name)
        {
            // Set up front so callers get an empty string on every false return.
            name = string.Empty;
            //api
            var path = "/Applications/" + m_AppId
                   + "/Screens/" + screenId.ToString()
                   + "/PanelDevices/" + deviceId.ToString();
            const string attri = "Name";//get
            object attriValue;
            var isSucc = GetProperty(path, attri, out attriValue);
            if (!isSucc)
            {
                return false;
            }
            //result
            var _name = attriValue as string;
            // "as" yields null when the bridge value is not a string (for example a number), so
            // such a value counts as failure rather than being converted.
            if (_name == null)
            {
                return false;
            }
            name = _name;
            return true;
        }

        bool IPVcPanelDevices.GetPanelDeviceSnapshot(int screenId, int deviceId, ref MetaObject metaObject)
        {
            try
            {
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices/" + deviceId.ToString();
                // A GET with an empty body. The raw response text is stored as SnapshotPath
                // without an IsResponseError check, so the method returns false only when an
                // exception is thrown.
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETIMAGE, "", REQ_GET);
                //get result
                metaObject.SnapshotPath = response;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 修改單一一個PanelDevice裡面的Property (position)
        /// 寫入PVcBridge
        /// </summary>
        /// <param name="nPosX"></param>
        /// <param name="nPosY"></param>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        /// <returns></returns>
        bool IPVcPanelDevices.SetPanelDevicePosition(int screenId, int deviceId, Type metaObjectType, int nPosX, int nPosY, int nWidth, int nHeight)
        {
            bool isSucc = false;
            try
            {
                // The path stops at the PanelDevices collection because SetProperties picks the
                // device by the id list, not by the path.
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices";


                // idList, keyList and valList are parallel: idList[i] pairs with keyList[i] and
                // valList[i], and inside those the j-th key pairs with the j-th value.
                var idList = new List<int> { deviceId };
                string attriKey;
                var keyStrList = new List<string>();
                // The key order AbsWidth, AbsHeight, AbsX, AbsY must match the value order below.
                // For deviceId 3 at x 10, y 20, width 100, height 50, the lists become ids [3],
                // keys [[w, h, x, y]] and values [[100, 50, 10, 20]]. Reordering only one list
                // would write the width into X.
                GetRuntimePropName(metaObjectType, "AbsWidth", out attriKey);
                keyStrList.Add(attriKey);
                GetRuntimePropName(metaObjectType, "AbsHeight", out attriKey);
                keyStrList.Add(attriKey);
                GetRuntimePropName(metaObjectType, "AbsX", out attriKey);
                keyStrList.Add(attriKey);
                GetRuntimePropName(metaObjectType, "AbsY", out attriKey);
                keyStrList.Add(attriKey);
                var keyList = new List<List<string>> { keyStrList };
                var valObjList = new List<object> { nWidth, nHeight, nPosX, nPosY };
                var valList = new List<List<object>> { valObjList };

                isSucc = SetProperties(path, idList, keyList, valList);

            }
            catch (Exception)
            {
                return false;
            }
            return isSucc;
        }
        /// <summary>
        /// 修改單一一個PanelDevice指定的Property
        /// 寫入PVcBridge
        /// </summary>
        /// <returns></returns>
        bool IPVcPanelDevices.SetPanelDeviceProperty(int screenId, int deviceId, Type metaObjectType, string propName, object propValue)
        {
            var path = "/Applications/" + m_AppId
                + "/Screens/" + screenId.ToString()
                + "/PanelDevices/" + deviceId.ToString();

            string runtimePropName;
            GetRuntimePropName(metaObjectType, propName, out runtimePropName);
            // The events below are raised only after the bridge write succeeds.
            var isSucc = SetProperty(path, runtimePropName, propValue);
            if (!isSucc)
            {
                return false;
            }
            // The untranslated design-time name is compared here. The Name and LogConfig checks
            // are independent, and each forwards propValue.ToString() to its event.
            if (propName == "Name")
            {
                var name = propValue.ToString();
                m_PVcPanelDevicesEventPublisher.FirePDNameChangedEvent(deviceId, name);
            }
            if (propName == "LogConfig")
            {
                var config = propValue.ToString();
                m_PVcPanelDevicesEventPublisher.FireTrendLocationChangedEvent(deviceId, config);
            }
            return true;
        }

        #endregion

        /// <summary>
        /// 刪除單一一個(多個)PanelDevices
        /// send cmd to bridge to remove device, object data will then send back
        /// </summary>
        /// <param name="screenId"></param>
        ///
        /// <returns></returns>
        bool IPVcPanelDevices.DeletePanelDevices(int screenId, List<int> listIds, out List<string> objectDataList)
        {
            var isSucc = false;
            // Created before the try so the out list is never null, even when the method returns
            // false.
            objectDataList = new List<string>();

            try
            {
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices";
                var sbBody = new StringBuilder();
                // The request body is built by hand. For listIds [4, 7] it becomes
                // [{"params":[],"blockRequests":[{"subElem":4,"cmdData":[true]},{"subElem":7,"cmdData":[true]}]}].
                sbBody.Append("[{\"params\":[],\"blockRequests\":[");
                foreach (var id in listIds)
                {
                    sbBody.Append("{\"subElem\":");
                    sbBody.Append(id.ToString());
                    sbBody.Append(",");
                    sbBody.Append("\"cmdData\":[true]},");

                    //fire event
                    var pdpath = "/Applications/" + m_AppId
                        + "/Screens/" + screenId.ToString()
                        + "/PanelDevices/" + id.ToString();
                    
                    // The name is looked up and the deleted event is raised inside the loop,
                    // before the removal command is sent, so the name is read while the device
                    // still exists. The events are raised whatever the bridge later answers.
                    object  _name = GetPanelDeviceName(pdpath, typeof(States));
                    // A lookup result that is not a string becomes a null name in the event.
                    string name = _name as string;
                    m_PVcPanelDevicesEventPublisher.FirePDdeletedEvent(id, name);
                }

                // Removes the trailing comma left after the last block request.
                sbBody.Remove(sbBody.Length - 1, 1);
                sbBody.Append("]}]");
                var body = sbBody.ToString();
                var response = m_LocalSvc.SendBridgeCommand(path, CMD_BLOCK_REMOVE, body, REQ_POST);
                //get result
                if (!IsResponseError(response))
                {
                    //application dirty
                    SetApplicationInvalid();

                    // The block responses are read by position, so the i-th deviceData is taken to
                    // belong to listIds[i]. If the counts differ, isSucc stays false even though
                    // SetApplicationInvalid has already run.
                    var o = JObject.Parse(response);
                    var results = (JArray)o["blockResponses"];
                    if (listIds.Count == results.Count)
                    {
                        //get each device xml, push into list in order
                        for (var i = 0; i < results.Count; i++)
                        {
                            // Each deviceData token is stored as compact JSON text. If the token
                            // is missing, data is null, ToString throws, and the catch returns
                            // false with only the entries added so far.
                            var data = results[i].SelectToken("cmdData.deviceData");
                            objectDataList.Add(data.ToString(Formatting.None));
                        }
                        isSucc = true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return isSucc;
        }

        /// <summary>
        /// 刪除單一個PanelDevice 的state or pen or needle 根據typeName決定action
        /// states type: "States"
        /// pen type: "TrendPens"
        /// needle type: "Needles"
        /// </summary>
        /// <param name="screenId"></param>
        /// <param name="deviceId"></param>
        /// <param name="listIds"></param>
        /// <param name="T">type string, indicate what data you want to deleted</param>
        /// <returns></returns>
        bool IPVcPanelDevices.DeletePanelDeviceT(int screenId, int deviceId, List<int> listIds, string T)
        {
            var isSucc = false;
            /* ex: remove PD772_Needle_0 , in /Applications/1/Screens/6/PanelDevices/0/Needles
                [{"params":[],
                "blockRequests":[{"subElem":0,"cmdData":[false]}]}]
            */
            try
            {
                // T is the collection segment, such as "States", "TrendPens" or "Needles", so the
                // ids in listIds are item indexes inside that collection rather than device ids.
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices/" + deviceId.ToString()
                    + "/" + T;

                var sbBody = new StringBuilder();
                sbBody.Append("[{\"params\":[],\"blockRequests\":[");
                foreach (var id in listIds)
                {
                    sbBody.Append("{\"subElem\":");
                    sbBody.Append(id.ToString());
                    sbBody.Append(",");
                    // Sub-items are removed with cmdData [false], while whole devices in
                    // DeletePanelDevices use [true].
                    sbBody.Append("\"cmdData\":[false]},");
                }
                sbBody.Remove(sbBody.Length - 1, 1);
                sbBody.Append("]}]");
                var body = sbBody.ToString();

                var response = m_LocalSvc.SendBridgeCommand(path, CMD_BLOCK_REMOVE, body, REQ_POST);
                //get result
                if (!IsResponseError(response))
                {
                    // Success depends only on IsResponseError; the reply body is not inspected.
                    isSucc = true;

                    //application dirty
                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return isSucc;
        }

        /// <summary>
        /// interact with Local Bridge
        /// 根據傳進的name來判斷 修改哪個canvas，指定哪個Device
        /// 可以修改project內任何一個device
        /// </summary>
        /// <param name="screenId"></param>
        /// <param name="deviceId"></param>
        /// <param name="modifies"></param>
        /// <param name="typeName"> //ex: State or TrendPens or Needles..</param>
        /// <param name="propNameIgnoredList">jsonSerializer會自動serialize此物件全部的property, 指定某些property當成object name 傳進 此處做忽略的動作</param>
        /// <returns></returns>
        bool IPVcPanelDevices.SetRuntimeModifies<T>(int screenId, int deviceId, List<T> modifies, string typeName, List<string> propNameIgnoredList)
        {
            var isSucc = false;
            /*from PVc
            [
              {
                "blockRequests" : [{ "subElem" : 2,
                                     "cmdData" : ["ID111", "Text348", 1, 1, 123, true]}]
              }
            ]*/
            //API: Applications/1/Screens/472/PanelDevices/0/States

            try
            {
                // For example, screen 472, device 0 and typeName "States" give
                // "/Applications/{m_AppId}/Screens/472/PanelDevices/0/States".
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices/" + deviceId.ToString()
                    + "/" + typeName;
                var idList = new List<int>();
                var keyList = new List<List<string>>();
                var valList = new List<List<object>>();
                // sTemp is only used to get the names of State's Id and Flag properties through
                // GetPropertyName, so these checks follow any rename of those properties.
                var sTemp = new State();

                foreach (var info in modifies)
                {
                    var objInfo = info as object;
                    var keyStrList = new List<string>();
                    var valObjList = new List<object>();

                    //find each property type
                    foreach (var prop in objInfo.GetType().GetProperties())
                    {
                        var attriName = prop.Name; 
                        var attriVal = prop.GetValue(objInfo, null); 

                        //acquire state ID from property of object
                        if (
                            (attriName.Equals(
                            GetPropertyName(() => sTemp.Id))))
                        {
                            // The cast requires Id to hold a boxed int; any other type throws, and
                            // the method returns false. Each item needs exactly one Id property so
                            // that idList stays aligned with keyList and valList.
                            idList.Add((int)attriVal);
                        }

                        // A null ignore list means no property is ignored.
                        bool isIgnored = (propNameIgnoredList != null) && propNameIgnoredList.Contains(attriName);

                        if ((!attriName.Equals(
                            GetPropertyName(() => sTemp.Id)))
                            && (!attriName.Equals(
                            GetPropertyName(() => sTemp.Flag)))
                            && (!isIgnored))
                        {
                            string runtimePropName;
                            // The item's own type is passed, not State, so each property name is
                            // translated for the actual item class.
                            GetRuntimePropName(objInfo.GetType(), attriName ,out runtimePropName);
                            keyStrList.Add(runtimePropName);
                            valObjList.Add(attriVal);
                        }
                    }
                    keyList.Add(keyStrList);
                    valList.Add(valObjList);
                }
                // One SetProperties call sends all rows, so the bridge receives every modified
                // item in a single request.
                isSucc = SetProperties(path, idList, keyList, valList);
            }
            catch (Exception)
            {
                return false;
            }
            return isSucc;
        }

        /// <summary>
        /// modified data of some info which is in typeName domain (ex State, TrendPens, NeedleList)
        /// Ex: InfoList typeName = "States" , Type=typeof(State)
        /// </summary>
        /// <param name="screenId"></param>
        /// <param name="modifies"></param>
        bool IPVcPanelDevices.SetRuntimeModifiedRow<T>(int screenId, int deviceId, T modifies, string typeName)
        {
            var isSucc = false;
            try
            {
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices/" + deviceId.ToString()
                    + "/" + typeName;
                var idList = new List<int>();
                var keyList = new List<List<string>>();
                var valList = new List<List<object>>();
                // Same filtering as SetRuntimeModifies, but for a single row and without an ignore
                // list: Id fills idList, and Id and Flag are never sent as values.
                var sTemp = new State();


                var keyStrList = new List<string>();
                var valObjList = new List<object>();

                //find each property type
                foreach (var prop in modifies.GetType().GetProperties())
                {
                    var attriName = prop.Name;
                    var attriVal = prop.GetValue((object)modifies, null);

                    //acquire state ID from property of object
                    if (
                        (attriName.Equals(
                        GetPropertyName(() => sTemp.Id))))
                    {
                        // If the row type has no Id property, idList stays empty while keyList and
                        // valList hold one entry each.
                        idList.Add((int)attriVal);
                    }

                    if ((!attriName.Equals(
                        GetPropertyName(() => sTemp.Id)))
                        && (!attriName.Equals(
                        GetPropertyName(() => sTemp.Flag))))
                    {
                        string runtimePropName;                        
                        GetRuntimePropName(modifies.GetType(), attriName, out runtimePropName);
                        keyStrList.Add(runtimePropName);
                        valObjList.Add(attriVal);
                    }
                }
                // Exactly one key list and one value list are added, matching the single row.
                keyList.Add(keyStrList);
                valList.Add(valObjList);

                isSucc = SetProperties(path, idList, keyList, valList);
            }
            catch (Exception)
            {
                return false;
            }
            return isSucc;
        }

        /// <summary>
        /// Update State's current state index
        /// </summary>
        /// <param name="screenId"></param>
        /// <param name="deviceId"></param>
        /// <param name="curStateIndex"></param>
        bool IPVcPanelDevices.SetRuntimeCurrentStateIndex(int screenId, int deviceId, uint curStateIndex)
        {
            var path = "/Applications/" + m_AppId
                + "/Screens/" + screenId.ToString()
                + "/PanelDevices/" + deviceId.ToString();
            string attri;
            // The bridge name is always taken from the States type, whatever the device class, and
            // the write targets the device path rather than its States collection.
            GetRuntimePropName(typeof(States), "CurrentItemIndex", out attri);
            // The index is sent as a uint.
            return SetProperty(path, attri, curStateIndex);
        }

        bool IPVcPanelDevices.NewRuntimeRecord<T>(int screenId, int deviceId, T dataInfo, ref int newId, int? curId, string typeName)
        {
            var isSucc = false;
            try
            {
                var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices/" + deviceId.ToString()
                    + "/" + typeName;
                string response;

                // Id and Flag are left out because the new record's id comes back from the bridge.
                // Only the remaining properties are translated and sent, in reflection order.
                var attriNameList = new List<string>();
                var attriList = new List<Object>();
                var sTemp = new State();

                //find each property type
                foreach (var prop in dataInfo.GetType().GetProperties())
                {
                    var attriName = prop.Name;

                    if ((!attriName.Equals(
                        GetPropertyName(() => sTemp.Id)))
                        && (!attriName.Equals(
                        GetPropertyName(() => sTemp.Flag))))
                    {
                        // A property value is read only for properties that are sent.
                        var attriVal = prop.GetValue((object)dataInfo, null);
                        string runtimePropName;
                        GetRuntimePropName(dataInfo.GetType(), attriName, out runtimePropName);
                        attriNameList.Add(runtimePropName);
                        attriList.Add(attriVal);
                    }
                }

                // The true/false result of NewObject is overwritten below whenever the response is
                // not an error, so the reply decides the final result.
                isSucc = NewObject(path, attriNameList, attriList, out response, curId);
                //get return
                if (!IsResponseError(response))
                {
                    var obj = JObject.Parse(response);
                    var objs = (JArray)obj["devices"];
                    // The new id is the devId of the first entry in the reply's "devices" array.
                    // On error or exception newId keeps the caller's value, and exceptions are
                    // swallowed here.
                    newId = ((int)objs[0].SelectToken("devId"));
                    isSucc = true;
                }
            }
            catch (Exception)
            {
            }
            return isSucc;
        }
        bool IPVcPanelDevices.CopyPanelDevices(int screenId, ref List<DeviceClipboardData> deviceClipboardDataList)
        {
            var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices";
            // An empty list returns false without contacting the bridge.
            if (deviceClipboardDataList.Count == 0)
            {
                return false;
            }

            // The dictionary is keyed by copied device id. A duplicate id makes Dictionary.Add
            // throw, and that exception is not caught here.
            var deviceXMLData = new Dictionary<int, string>();
            foreach (var dev in deviceClipboardDataList)
            {
                //first add all ids we'll get xml
                deviceXMLData.Add(dev.copiedDevice.Id, string.Empty);
            }
            //get xml data back
            var isSucc = GetDeviceXML(path, ref deviceXMLData);
            if (!isSucc)
            {
                return false;
            }
            //Assign xml data back
            foreach (var data in deviceClipboardDataList)
            {
                // Each entry receives its device's JSON text, or an empty string when the bridge
                // returned no deviceData for that id.
                data.copiedObjectData = deviceXMLData[data.copiedDevice.Id];
            }

            return true;
        }

        bool IPVcPanelDevices.PastePanelDevices(int screenId, ref List<DeviceClipboardData> deviceClipboardDataList)
        {
            var path = "/Applications/" + m_AppId
                    + "/Screens/" + screenId.ToString()
                    + "/PanelDevices";
            if (deviceClipboardDataList.Count == 0)
            {
                return false;
            }
            //re-order
            var orderedDclDataList = deviceClipboardDataList.OrderByDescending(element => element.copiedDeviceZIndex);

            var objDataDic = new Dictionary<int, string>();
            foreach (var data in orderedDclDataList)
            {
                objDataDic.Add(data.copiedDevice.Id, data.copiedObjectData);
            }
            //paste... we keep the copied device id and PVcDevice, then create new runtime device
            Dictionary<int, Device> pdIds;
            // Each created device is returned keyed by the copied device id it was made from.
            var isSucc = CreateDevicesFromXML(path, 0, objDataDic, out pdIds);
            //failed
            if (!isSucc)
            {
                return false;
            }
                            //get the device id (created) again, store back in list for paste canvasdev use
            foreach (var data in deviceClipboardDataList)
            {
                // Each clipboard entry is matched to its created Device by copied id. First()
                // throws if an id is missing from pdIds, and that exception is not caught here.
                data.pastedDevice = pdIds.Where(x => x.Key == data.copiedDevice.Id).First().Value;
            }
            return true;
        }

        /// <summary>
        /// helper method, get
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool GetDeviceXML(string path, ref Dictionary<int, string> deviceXMLData)
        {
            var isSucc = false;
            try
            {
                // A block request with an empty cmdData object is sent for each id. Keys 2 and 5
                // give ...{"subElem":2,"cmdData":{}},{"subElem":5,"cmdData":{}}...
                var body = "[{\"params\":[],\"blockRequests\":[";
                foreach (var id in deviceXMLData.Keys)
                {
                    body += "{\"subElem\":" + id + ",\"cmdData\":{}},";
                }
                //remove last ","
                body = body.Remove(body.Length - 1, 1);
                body += "]}]";

                var cmd = CMD_GETOBJECT;
                var response = m_LocalSvc.SendBridgeCommand(path, cmd, body, REQ_POST);

                if (!IsResponseError(response))
                {
                    var o = JObject.Parse(response);
                    var results = (JArray)o["blockResponses"];
                    // A count mismatch leaves the dictionary unchanged and returns false.
                    if (deviceXMLData.Count == results.Count)
                    {
                        for (var i = 0; i < results.Count; i++)
                        {
                            // Unlike DeletePanelDevices, replies are matched by their subElem id
                            // rather than by position, so reply order does not matter.
                            var resId = results[i].SelectToken("subElem");
                            int ID = resId.Value<int>();

                            //if xml data empty means device not existed
                            resId = results[i].SelectToken("cmdData.deviceData");
                            if (resId != null)
                            {
                                // Assigning by key also adds a new entry if the bridge returns a
                                // subElem that was not requested.
                                deviceXMLData[ID] = resId.ToString(Formatting.None);
                            }
                            else
                            {
                                deviceXMLData[ID] = string.Empty;
                            }
                        }
                        isSucc = true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return isSucc;
        }
    }
}
