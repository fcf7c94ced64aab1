/*
 * Turns edits and queries on panel devices into JSON command strings and posts them through
 * m_LocalSvc.SendBridgeCommand to paths of the form
 * /Applications/{app}/Screens/{screen}/PanelDevices/{device}/{collection}, where the collection is
 * States, Pens or Needles. Each response is checked with IsResponseError and then parsed with
 * Newtonsoft JObject. Every write that succeeds calls SetApplicationInvalid. The readers for
 * states, pens and needles first list the sub-elements with EnumDevices, then fetch one property
 * block, then copy the values onto metaobject properties by reflection. Most methods catch
 * exceptions and report failure only through their bool result or their default out values.
 */
namespace JALROTIX.PVcBridgePackage.Services
{
   using System;
   using System.Collections.Generic;
   using System.Data;
   using System.Linq.Expressions;
   using System.Text;
   using System.Reflection;
   using System.Runtime.InteropServices;

   using Microsoft.VisualStudio.Shell;

   using Newtonsoft.Json;
   using Newtonsoft.Json.Linq;

   using JALROTIX.PVcGlobalDataService.Interfaces;
   using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
   using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
   using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
   using JALROTIX.PanelDeviceLibrary.MetaObjects;
   using JALROTIX.CommonLibrary.Runtime;
   using JALROTIX.PVcBridgePackage.Interfaces;

   public partial class PVcBridgeServices : global::PVcBridgePackage.Interfaces.IPVcAlarmManager,
      global::PVcBridgePackage.Interfaces.IPVcCommunicationManager,
      global::PVcBridgePackage.Interfaces.IPVcLocaleManager,
      IPVcRecipeManager, IPVcScreenManager,
      IPVcPanelDevices, IPVcApplicationManager,
      IPVcEventPublisher, SPVcBridgeServices, IPVcSecurityManager,
      global::PVcBridgePackage.Interfaces.IPVcSettingsManager,
      IPVcSystemInfo, IPVcTagManager
   {
      /// <summary>
      /// Create Devices from XML
      /// </summary>
      /// <param name="path">Path where device is stored</param>
      /// <param name="createParams">Create Flag (CopyStr/Tagnames)</param>
      /// <param name="deviceXMLData">Device XML List</param>
      /// <param name="newDeviceData">Device ID to (Device type/Device Id)</param>
      /// <returns>Operation Status</returns>
      private Boolean CreateDevicesFromXML(string path, int createParams,
         Dictionary<int, string> deviceXMLData, out Dictionary<int, Device> newDeviceData)
      {
         // newDeviceData is created before anything can fail, so the caller always gets a non-null
         // dictionary; retVal becomes true only once the response is parsed and its block count
         // matches the input.
         Boolean retVal = false;
         newDeviceData = new Dictionary<int, Device>();

         try
         {
            // Example with createParams 3 and one entry {5: V}: the finished payload is
            // [{"params":[3],"blockRequests":[{"subElem":"5","cmdData":[{"deviceData":V},3]}]},3].
            // V is pasted in without quoting, so each dictionary value must already be valid JSON
            // text.
            string cmdData = "[{\"params\":[" + createParams.ToString() + "],\"blockRequests\":[";

            foreach (KeyValuePair<int, string> deviceData in deviceXMLData)
            {
               cmdData += "{\"subElem\":\"" + deviceData.Key + "\"";
               cmdData += ",\"cmdData\":[{\"deviceData\":" + deviceData.Value + "},"
                  + createParams.ToString() + "]},";
            }

            // Drops the comma left after the last block request before the arrays are closed.
            cmdData = cmdData.Remove(cmdData.Length - 1, 1);
            cmdData += "]}," + createParams.ToString() + "]";

            string query = CMD_SETOBJECT;
            // The whole batch is sent as a single CMD_SETOBJECT POST to the given path.
            string response = m_LocalSvc.SendBridgeCommand(path, query, cmdData, REQ_POST);

            if (!IsResponseError(response))
            {
               JObject jsonResponse = JObject.Parse(response);
               JArray jsonBlockResp = (JArray)jsonResponse["blockResponses"];

               // Results are used only when the response has exactly one block per input entry; on
               // any other count retVal stays false and newDeviceData stays empty.
               if (deviceXMLData.Count == jsonBlockResp.Count)
               {
                  for (int iIdx = 0; iIdx < jsonBlockResp.Count; iIdx++)
                  {
                     JToken token;
                     // The output is keyed by the subElem that each response block reports, not by
                     // the position of the block; a repeated subElem makes Add throw, and the
                     // catch then returns false.
                     token = jsonBlockResp[iIdx].SelectToken("subElem");

                     int subElem = token.Value<int>();
                     token = jsonBlockResp[iIdx].SelectToken("cmdData.devId");

                     // A block without cmdData.devId is stored as a null entry, so callers must
                     // check each value for null before using it as a Device.
                     if (token != null)
                     {
                        Device newDeviceItem = new Device();
                        newDeviceItem.Id = token.Value<int>();
                        token = jsonBlockResp[iIdx].SelectToken("cmdData.devType");
                        newDeviceItem.DeviceType = token.Value<string>();
                        newDeviceData.Add(subElem, newDeviceItem);
                     }
                     else
                     {
                        newDeviceData.Add(subElem, null);
                     }
                  }

                  // Runs once, and only after every block has been read; if an exception happens
                  // first, the application is not marked invalid.
                  SetApplicationInvalid();
                  retVal = true;
               }
            }
         }
         catch (Exception)
         {
            // Nothing to Do
         }

         return retVal;
      }

      /// <summary>
      /// Changes the Z order.
      /// </summary>
      /// <param name="screenId">The screen id.</param>
      /// <param name="listDevicesToMove">The devices to move.</param>
      /// <param name="referenceDevice">The device to move them to, or null.</param>
      /// <returns></returns>
      bool IPVcPanelDevices.ChangeZOrder(int screenId, List<Device> listDevicesToMove, Device referenceDevice)
      {
         bool retVal = false;

         try
         {
            // The command targets the screen's PanelDevices collection, not a single device.
            string path = "/Applications/" + m_AppId.ToString() + "/Screens/" + screenId.ToString() +
               "/PanelDevices";
            // The payload is two arrays of the same length: the first repeats the reference id, or
            // null, once for each device to move, and the second lists the ids of the moving
            // devices. Example: moving 7 and 9 relative to 4 gives [[4,4],[7,9]], and with no
            // reference it gives [[null,null],[7,9]].
            string cmdData = "[[";

            for (int index = 0; index < listDevicesToMove.Count; ++index)
            {
               if (referenceDevice == null)
               { cmdData += "null,"; }
               else
               { cmdData += referenceDevice.Id.ToString() + ","; }
            }

            // Removes the comma that follows the last reference entry.
            cmdData = cmdData.Remove(cmdData.Length - 1, 1);
            cmdData += "],";

            cmdData += "[";
            for (int index = 0; index < listDevicesToMove.Count; ++index)
            { cmdData += listDevicesToMove[index].Id.ToString() + ","; }

            // Removes the comma that follows the last moved id before the outer array is closed.
            cmdData = cmdData.Remove(cmdData.Length - 1, 1);
            cmdData += "]]";

            string query = CMD_MOVESUBELEMENT;
            // Sent as CMD_MOVESUBELEMENT; only the error check of the response matters, and
            // nothing in its body is read.
            string response = m_LocalSvc.SendBridgeCommand(path, query, cmdData, REQ_POST);

            if (!IsResponseError(response))
            {
               SetApplicationInvalid();
               retVal = true;
            }
         }
         catch (Exception)
         {
         }

         return retVal;
      }

      DataTable IPVcPanelDevices.GetScreenList(int screenId, int deviceId)
      {
         DataTable table = new DataTable();

         try
         {
            // The columns are ScreenNum as long and ScreenName as string, which is why the uint
            // screen numbers are widened when they are stored below.
            table.Columns.Add("ScreenNum", typeof(long));
            table.Columns.Add("ScreenName", typeof(string));

            // A blank first row (number 0, empty name) is always added first, so the table holds
            // at least that row even when the screen lookup fails.
            DataRow blankRow = table.NewRow();
            blankRow["ScreenNum"] = 0;
            blankRow["ScreenName"] = string.Empty;
            table.Rows.Add(blankRow);

            List<uint> screenNumberList;
            // The global data service is resolved on every call; if it is missing, the as-cast
            // gives null, the next call throws, and the table is returned with only the blank row.
            IPVcGlobalDataService PVcGlobalDataServ =
               Package.GetGlobalService(typeof(SPVcGlobalDataService))
                  as IPVcGlobalDataService;

            PVcGlobalDataServ.GetScreenNumberList(out screenNumberList);

            // Each screen number becomes one row, named by GetScreenDisplayName, in the order the
            // service returned the list.
            foreach (uint screenNumber in screenNumberList)
            {
               DataRow screenRow = table.NewRow();
               string screenName = PVcGlobalDataServ.GetScreenDisplayName(screenNumber);

               screenRow["ScreenNum"] = (long)screenNumber;
               screenRow["ScreenName"] = screenName;
               table.Rows.Add(screenRow);
            }
         }
         catch (Exception)
         {
            // Nothing to Do
         }

         return table;
      }

      List<string> IPVcPanelDevices.GetTagList()
      {
         List<string> tagList;
         // The tag manager is taken from the global service registered as SPVcBridgeServices
         // rather than from this instance, and the result is cast to IPVcTagManager.
         IPVcTagManager tagServ =
            Package.GetGlobalService(typeof(SPVcBridgeServices))
               as IPVcTagManager;

         tagServ.GetAllTagNames(out tagList);

         // A null list from GetAllTagNames becomes an empty list, so callers never get null.
         if (tagList == null)
         { tagList = new List<string>(); }

         return tagList;
      }

      /// <summary>
      /// Get the Panel Device state IDs
      /// </summary>
      /// <param name="screenId">Screen ID</param>
      /// <param name="deviceId">Panel Device ID</param>
      /// <param name="panelDeviceStates">Out List of States</param>
      /// <returns></returns>
      public bool GetPanelDeviceStatesList(int screenId, int deviceId,
         out List<int> panelDeviceStates, string strType = "States")
      {
         // The out list is created first, so on failure the caller gets an empty list and not
         // null.
         panelDeviceStates = new List<int>();

         // strType names the child collection; it defaults to States, and the values used
         // elsewhere in this class are Pens and Needles.
         string path = "/Applications/" + m_AppId.ToString() +
            "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
            "/" + strType;

         List<Device> stateList;
         // The list stays empty when enumeration fails.
         if (!EnumDevices(path, out stateList))
         { return false; }

         // Only the Id of each enumerated sub-element is kept.
         foreach (var state in stateList)
         {
            panelDeviceStates.Add(state.Id);
         }

         return true;
      }

      public bool GetStateProperty(int screenId, int deviceId, int stateId, string propName, out object value)
      {
         // Public wrapper that reads from the States collection, using State metadata to translate
         // the property name.
         return GetStateProperty(screenId, deviceId, stateId, propName,
         typeof(PanelDeviceLibrary.MetaObjects.State), "States", out value);
      }

      public bool GetNeedleProperty(int screenId, int deviceId, int stateId, string propName, out object value)
      {
         // Reads from the Needles collection, using Needle metadata.
         return GetStateProperty(screenId, deviceId, stateId, propName,
         typeof(PanelDeviceLibrary.MetaObjects.Needle), "Needles", out value);
      }

      public bool GetTrendPenProperty(int screenId, int deviceId, int stateId, string propName, out object value)
      {
         // Reads from the Pens collection, using TrendPen metadata.
         return GetStateProperty(screenId, deviceId, stateId, propName,
         typeof(PanelDeviceLibrary.MetaObjects.TrendPen), "Pens", out value);
      }

      private bool GetStateProperty(int screenId, int deviceId, int stateId,
         string propName, Type T, string strType, out object value)
      {
         string path = "/Applications/" + m_AppId.ToString() +
            "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
            "/" + strType;

         // value starts as an empty string rather than null, and keeps that value on every false
         // path and also when the returned token is not a scalar.
         value = string.Empty;
         List<int> deviceId_list = new List<int>() { stateId };
         string propNameTemp;
         // The caller's property name is translated into its runtime name through the metadata of
         // T; an empty result means there is no mapping, and false is returned before any request
         // is sent.
         GetRuntimePropName(T, propName, out propNameTemp);

         if (string.IsNullOrEmpty(propNameTemp))
         { return false; }

         // Builds [[ids],[names]] with a single id (the stateId) and a single runtime property
         // name, for example [[3],[name]] for stateId 3.
         string cmdData = "[[" + ConvertCommaSeparatedString(deviceId_list) + "],[" + ConvertCommaSeparatedString(new List<string>() { propNameTemp }) + "]]";
         string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTYBLOCK, cmdData, REQ_POST);

         // Error responses return false and leave value as the empty string.
         if (IsResponseError(response))
         { return false; }

         JObject jsonResponse = JObject.Parse(response);
         JArray jsonValBlock = (JArray)jsonResponse["valBlock"];

         // The reply must be exactly one row (one sub-element) holding exactly one value (one
         // property); any other shape returns false.
         if (jsonValBlock.Count != 1)
         { return false; }

         JArray jsonVal = (JArray)jsonValBlock[0];

         if (jsonVal.Count != 1)
         { return false; }

         // An object or array in that slot fails the JValue cast, so value stays an empty string
         // while the method still returns true.
         JValue jsonValue = jsonVal[0] as JValue;

         if (jsonValue != null)
         {
            value = jsonValue.Value;
         }

         return true;
      }

      public bool SetTrendPenProperty(int screenId, int deviceId, int stateId, string propertyName, object value)
      {
         // Writes into the Pens collection, using TrendPen metadata for the name translation.
         return SetStateProperty(screenId, deviceId, stateId, propertyName, value,
         typeof(PanelDeviceLibrary.MetaObjects.TrendPen), "Pens");
      }

      public bool SetNeedleProperty(int screenId, int deviceId, int stateId, string propertyName, object value)
      {
         // Writes into the Needles collection, using Needle metadata.
         return SetStateProperty(screenId, deviceId, stateId, propertyName, value,
         typeof(PanelDeviceLibrary.MetaObjects.Needle), "Needles");
      }

      public bool SetStateProperty(int screenId, int deviceId, int stateId, string propertyName, object value)
      {
         // Writes into the States collection, using State metadata.
         return SetStateProperty(screenId, deviceId, stateId, propertyName, value,
         typeof(PanelDeviceLibrary.MetaObjects.State), "States");
      }

      private bool SetStateProperty(int screenId, int deviceId, int stateId, string propertyName, object value, Type T, string strType)
      {
         string path = "/Applications/" + m_AppId.ToString() +
            "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
            "/" + strType;

         // SetProperties takes parallel lists: one sub-element id, with one list of names and one
         // list of values per id. Here each list holds a single entry for one state and one
         // property.
         List<int> subElem_list = new List<int>();
         List<List<string>> rtPropNames_list = new List<List<string>>();
         List<List<object>> propVals_list = new List<List<object>>();

         string rtPropName;
         List<string> rtPropNames = new List<string>();
         List<object> propVals = new List<object>();

         GetRuntimePropName(T, propertyName, out rtPropName);

         // A property with no runtime mapping returns false, and nothing is sent.
         if (string.IsNullOrEmpty(rtPropName))
         { return false; }

         subElem_list.Add(stateId);
         rtPropNames.Add(rtPropName);
         propVals.Add(value);
         rtPropNames_list.Add(rtPropNames);
         propVals_list.Add(propVals);

         return SetProperties(path, subElem_list, rtPropNames_list, propVals_list);
      }

      public bool AddState(int screenId, int deviceId, out int stateId, string strType = "States")
      {
         // stateId stays 0 on every failure path.
         stateId = 0;

         string path = "/Applications/" + m_AppId.ToString() +
           "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
           "/" + strType;

         try
         {
            string propName = null;

            // strType chooses the one property seeded on the new item: caption text for States,
            // the data point sink for Pens and the read tag sink for Needles. Any other strType
            // returns false without a request.
            if (strType == "States")
            {
               propName = "Caption.TextElement.Text";
            }

            if (strType == "Pens")
            {
               propName = "DataPoint..snk";
            }

            if (strType == "Needles")
            {
               propName = "ReadTag..snk";
            }

            if (propName == null)
            {
               return false;
            }

            List<string> rtPropNames = new List<string>() { propName };
            // The chosen property is seeded with an empty string as its only value.
            List<object> propVals = new List<object>() { string.Empty };

            StringBuilder sbRtPropNames = new StringBuilder();
            StringBuilder sbPropVals = new StringBuilder();

            string propNames = ConvertCommaSeparatedString(rtPropNames);
            sbRtPropNames.Append("[");
            sbRtPropNames.Append(propNames);
            sbRtPropNames.Append("]");

            string propVal = ConvertCommaSeparatedString(propVals);
            sbPropVals.Append("[");
            sbPropVals.Append(propVal);
            sbPropVals.Append("]");

            // The payload is ["",[names],[values]], the same shape NewObject builds when no
            // curStateId is given.
            string cmdData = "[\"\"," + sbRtPropNames + "," + sbPropVals + "]";

            string query = CMD_ADD;
            string response = m_LocalSvc.SendBridgeCommand(path, query, cmdData, REQ_POST);

            if (!IsResponseError(response))
            {
               JObject jsonResponse = JObject.Parse(response);
               // The new item's id is read from devices[0].devId; if the token is missing the int
               // cast throws, the catch runs, and the method returns false with stateId still 0.
               stateId = (int)jsonResponse.SelectToken("devices[0].devId");
               SetApplicationInvalid();
               return true;
            }
         }
         catch
         {
         }

         return false;
      }

      /// <summary>
      /// Get the States of a PanelDevice
      /// </summary>
      /// <param name="screenId"></param>
      /// <param name="deviceId"></param>
      /// <param name="panelDeviceStates">States</param>
      /// <returns></returns>
      public bool GetPanelDeviceStates(int screenId, int deviceId,
         ref PanelDeviceLibrary.MetaObjects.States panelDeviceStates)
      {
         // retVal is set true only at the end of the success branch; the cleanup after the try
         // depends on that.
         bool retVal = false;
         try
         {
            PanelDeviceLibrary.MetaObjects.State sTemp;
            string path = "/Applications/" + m_AppId.ToString() +
               "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
               "/States";

            List<Device> stateList;
            if (EnumDevices(path, out stateList))
            {
               // Items is cleared and rebuilt only after enumeration succeeds, with one State per
               // sub-element that so far holds only its Id.
               panelDeviceStates.Items.Clear();
               for (int index = 0; index < stateList.Count; index++)
               {
                  Device deviceTemp = stateList[index];
                  JALROTIX.PanelDeviceLibrary.MetaObjects.State state = new JALROTIX.PanelDeviceLibrary.MetaObjects.State();

                  state.Id = deviceTemp.Id;
                  panelDeviceStates.Items.Add(state);
               }


               // The names come from the Flag and Id members of State through lambdas and are then
               // translated into runtime names; the translated list sets the column order of the
               // response.
               List<string> rtPropNames = new List<string>();
               sTemp = new JALROTIX.PanelDeviceLibrary.MetaObjects.State();

               rtPropNames.Add(GetPropertyName(() => sTemp.Flag));
               rtPropNames.Add(GetPropertyName(() => sTemp.Id));

               List<string> rtPropNamesTranslated;
               GetRuntimePropNameList(typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.State), rtPropNames,
                  out rtPropNamesTranslated);

               string response;
               // The bool result of GetPropertyBlock is not used; the response is parsed as it is,
               // and unparseable text throws into the catch, which makes the method fail.
               GetPropertyBlock(path, stateList, rtPropNamesTranslated, out response);

               JObject jsonResponse = JObject.Parse(response);
               JArray jsonValBlock = (JArray)jsonResponse["valBlock"];

               // Row index maps to Items index, so rows must follow enumeration order; a row
               // without a matching item throws and the whole read fails.
               for (int index = 0; index < jsonValBlock.Count; index++)
               {
                  JArray jsonVal = (JArray)jsonValBlock[index];
                  object currentState = panelDeviceStates.Items[index];

                  for (int index2 = 0; index2 < rtPropNamesTranslated.Count; index2++)
                  {
                     string rtPropName = rtPropNamesTranslated[index2];
                     PropertyInfo propInfo;

                     // A runtime name that maps to no property of State is skipped, and a JSON
                     // null leaves the property at its default.
                     GetPropInfoByRuntimePropName(typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.State), rtPropName, out propInfo);

                     if (propInfo != null)
                     {
                        JTokenType valType = jsonVal[(int)index2].Type;

                        if (valType != JTokenType.Null)
                        {
                           // Enum properties arrive as integers and go through the matching
                           // GetEnum...ByInt helper; a value that does not parse as int leaves the
                           // property unchanged.
                           if (propInfo.PropertyType.Equals(typeof(EnumPatternStyle)))
                           {
                              int tempVal;
                              bool success = int.TryParse(((JValue)jsonVal[(int)index2]).Value.ToString(), out tempVal);

                              if (success)
                              {
                                 object ePatternStyle = GetEnumPatternStyleByInt(tempVal);
                                 propInfo.SetValue(currentState, ePatternStyle, null);
                              }
                           }
                           else if (propInfo.PropertyType.Equals(typeof(EnumAlignment)))
                           {
                              int tempVal;
                              bool success = int.TryParse(((JValue)jsonVal[(int)index2]).Value.ToString(), out tempVal);

                              if (success)
                              {
                                 object ePatternStyle = GetEnumAlignmentByInt(tempVal);
                                 propInfo.SetValue(currentState, ePatternStyle, null);
                              }
                           }
                           else if (propInfo.PropertyType.Equals(typeof(EnumStretchMode)))
                           {
                              int tempVal;
                              bool success = int.TryParse(((JValue)jsonVal[(int)index2]).Value.ToString(), out tempVal);

                              if (success)
                              {
                                 object ePatternStyle = GetEnumStretchModeByInt(tempVal);
                                 propInfo.SetValue(currentState, ePatternStyle, null);
                              }
                           }
                           else if (propInfo.Name.Equals(GetPropertyName(() => sTemp.FontName)))
                           {
                              // All double quote characters are removed from the font name before
                              // it is stored.
                              string fontName = ((JValue)jsonVal[(int)index2]).Value.ToString().Replace(@"""", "");                              
                              propInfo.SetValue(currentState, fontName, null);
                           }
                           else if (propInfo.Name.Equals(GetPropertyName(() => sTemp.Value)))
                           {                              
                              // Value is always converted to Int64 and stored as a nullable long;
                              // text that is not numeric makes ChangeType throw, and the whole
                              // read fails.
                              var newValue = Convert.ChangeType(((JValue)jsonVal[(int)index2]).Value, typeof(Int64));
                              Int64? value = newValue as Int64?;
                              propInfo.SetValue(currentState, value, null);
                           }
                           else
                           {
                              // Any other property is converted to its declared type with
                              // Convert.ChangeType; a failed conversion aborts the read and
                              // triggers the cleanup below.
                              var newValue = Convert.ChangeType(((JValue)jsonVal[(int)index2]).Value, propInfo.PropertyType);
                              propInfo.SetValue(currentState, newValue, null);
                           }
                        }
                     }
                  }
               }

               // The path goes back up to the device itself, where the current index and device
               // name are read.
               path = "/Applications/" + m_AppId.ToString() +
                  "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString();

               object currentStateIndex;
               // CurrentItemIndex is assigned only when the lookup returns non-null, and it is
               // stored as uint.
               currentStateIndex = GetCurrentStateIndex(path);

               if (currentStateIndex != null)
               {
                  panelDeviceStates.CurrentItemIndex = Convert.ToUInt32(currentStateIndex);
               }

               object deviceName;
               // The device name is looked up through States metadata, and the current name is
               // kept when the lookup returns null.
               deviceName = GetPanelDeviceName(path, typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.States));

               if (deviceName != null)
               {
                  panelDeviceStates.DeviceName = Convert.ToString(deviceName);
               }

               List<string> fontList;
               // The font list comes from this instance's own IPVcSystemInfo implementation, and a
               // null list leaves the current FontList in place.
               IPVcSystemInfo systemInfo = this;
               systemInfo.GetFontList(out fontList);
               if (fontList != null)
               {
                  panelDeviceStates.FontList = fontList;
               }
            
               retVal = true;
            }
         }
         catch (Exception)
         {
         }

         // On any failure Items is emptied, adding and removing items is turned off and DeviceName
         // is cleared, so the caller never keeps a half-filled object.
         if (retVal == false)
         {
            panelDeviceStates.Items.Clear();
            panelDeviceStates.CanAddRemoveItems = false;
            panelDeviceStates.DeviceName = string.Empty;
         }

         return retVal;
      }

      /// <summary>
      /// Get the Pens of a PanelDevice
      /// </summary>
      /// <param name="screenId"></param>
      /// <param name="deviceId"></param>
      /// <param name="panelDevicePens">types: PVcPanelDeviceLibrary.TrendPens</param>
      /// <returns></returns>
      private bool GetPanelDevicePens(int screenId, int deviceId,
         ref PanelDeviceLibrary.MetaObjects.TrendPens panelDevicePens)
      {
         // retVal drives the cleanup after the try and is set true only after every step has
         // succeeded.
         bool retVal = false;
         try
         {
            PanelDeviceLibrary.MetaObjects.TrendPen pTemp;
            string path = "/Applications/" + m_AppId.ToString() +
               "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
               "/Pens";

            List<Device> penList;
            if (EnumDevices(path, out penList))
            {
               // Items is rebuilt only after enumeration succeeds, with one TrendPen per
               // sub-element that so far holds only its Id.
               panelDevicePens.Items.Clear();

               for (int index = 0; index < penList.Count; ++index)
               {
                  Device deviceTemp = penList[index];
                  JALROTIX.PanelDeviceLibrary.MetaObjects.TrendPen pen = new JALROTIX.PanelDeviceLibrary.MetaObjects.TrendPen();

                  pen.Id = deviceTemp.Id;
                  panelDevicePens.Items.Add(pen);
               }

               List<string> rtPropNames = new List<string>();
               pTemp = new JALROTIX.PanelDeviceLibrary.MetaObjects.TrendPen();

               // The Flag and Id names of TrendPen are translated into runtime names, and the
               // translated order is the order of the columns in each response row.
               rtPropNames.Add(GetPropertyName(() => pTemp.Flag));
               rtPropNames.Add(GetPropertyName(() => pTemp.Id));

               List<string> rtPropNamesTranslated;
               GetRuntimePropNameList(typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.TrendPen), rtPropNames,
                  out rtPropNamesTranslated);

               string response;
               // The result of GetPropertyBlock is ignored; a response that cannot be parsed
               // throws into the catch.
               GetPropertyBlock(path, penList, rtPropNamesTranslated, out response);

               JObject jsonResponse = JObject.Parse(response);
               JArray jsonValBlock = (JArray)jsonResponse["valBlock"];

               // Rows are matched to Items by index, so the server's row order must follow
               // penList.
               for (int index = 0; index < jsonValBlock.Count; ++index)
               {
                  JArray jsonVal = (JArray)jsonValBlock[index];
                  object currentPen = panelDevicePens.Items[index];

                  for (int index2 = 0; index2 < rtPropNamesTranslated.Count; ++index2)
                  {
                     string rtPropName = rtPropNamesTranslated[index2];
                     PropertyInfo propInfo;

                     GetPropInfoByRuntimePropName(typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.TrendPen), rtPropName, out propInfo);

                     if (propInfo != null)
                     {
                        JTokenType valType = jsonVal[(int)index2].Type;

                        if (valType != JTokenType.Null)
                        {
                           // EnumLineStyle and EnumVisibility arrive as integers and go through
                           // their helper methods; a value that does not parse leaves the property
                           // unchanged.
                           if (propInfo.PropertyType.Equals(typeof(EnumLineStyle)))
                           {
                              int tempVal;
                              bool success = int.TryParse(((JValue)jsonVal[(int)index2]).Value.ToString(), out tempVal);

                              if (success)
                              {
                                 object lineStyle = GetEnumLineStyleByInt(tempVal);
                                 propInfo.SetValue(currentPen, lineStyle, null);
                              }
                           }
                           else if (propInfo.PropertyType.Equals(typeof(EnumVisibility)))
                           {
                              int tempVal;
                              bool success = int.TryParse(((JValue)jsonVal[(int)index2]).Value.ToString(), out tempVal);

                              if (success)
                              {
                                 object visibility = GetEnumPenVisibilityByInt(tempVal);
                                 propInfo.SetValue(currentPen, visibility, null);
                              }
                           }
                           else
                           {
                              // Every other property is converted to its declared type, and a
                              // failed conversion ends the read through the catch.
                              var newValue = Convert.ChangeType(((JValue)jsonVal[(int)index2]).Value, propInfo.PropertyType);
                              propInfo.SetValue(currentPen, newValue, null);
                           }
                        }
                     }
                  }
               }

               path = "/Applications/" + m_AppId.ToString() +
                  "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString();

               object deviceName;
               // The device name is looked up through TrendPens metadata.
               deviceName = GetPanelDeviceName(path, typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.TrendPens));

               if (deviceName != null)
               {
                  panelDevicePens.DeviceName = Convert.ToString(deviceName);
               }

               retVal = true;
            }
         }
         catch (Exception)
         {
         }

         // On failure only Items and DeviceName are reset; unlike the states reader,
         // CanAddRemoveItems is left as it is.
         if (retVal == false)
         {
            panelDevicePens.Items.Clear();
            panelDevicePens.DeviceName = string.Empty;
         }

         return retVal;
      }

      /// <summary>
      /// Get the Needles of a PanelDevice
      /// </summary>
      /// <param name="screenId"></param>
      /// <param name="deviceId"></param>
      /// <param name="panelDeviceNeedles">types: PVcPanelDeviceLibrary.Needles</param>
      /// <returns></returns>
      private bool GetPanelDeviceNeedles(int screenId, int deviceId,
         ref PanelDeviceLibrary.MetaObjects.Needles panelDeviceNeedles)
      {
         // retVal is set true only after the name lookup, and the cleanup after the try reads it.
         bool retVal = false;
         try
         {
            PanelDeviceLibrary.MetaObjects.Needle nTemp;
            string path = "/Applications/" + m_AppId.ToString() +
               "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString() +
               "/Needles";

            List<Device> needleList;
            if (EnumDevices(path, out needleList))
            {
               // Items is rebuilt only after enumeration succeeds, with one Needle per sub-element
               // holding its Id.
               panelDeviceNeedles.Items.Clear();
               for (int index = 0; index < needleList.Count; ++index)
               {
                  Device deviceTemp = needleList[index];
                  JALROTIX.PanelDeviceLibrary.MetaObjects.Needle needle = new JALROTIX.PanelDeviceLibrary.MetaObjects.Needle();

                  needle.Id = deviceTemp.Id;
                  panelDeviceNeedles.Items.Add(needle);
               }

               List<string> rtPropNames = new List<string>();
               nTemp = new JALROTIX.PanelDeviceLibrary.MetaObjects.Needle();

               // The Flag and Id names of Needle are translated, and the translated order is the
               // order of the columns in the response rows.
               rtPropNames.Add(GetPropertyName(() => nTemp.Flag));
               rtPropNames.Add(GetPropertyName(() => nTemp.Id));

               List<string> rtPropNamesTranslated;
               GetRuntimePropNameList(typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.Needle), rtPropNames,
                  out rtPropNamesTranslated);

               string response;
               // As in the other readers, the bool result is ignored and parse errors fall into
               // the catch.
               GetPropertyBlock(path, needleList, rtPropNamesTranslated, out response);

               JObject jsonResponse = JObject.Parse(response);
               JArray jsonValBlock = (JArray)jsonResponse["valBlock"];

               // Rows map by index to Items, so row order must follow needleList.
               for (int index = 0; index < jsonValBlock.Count; ++index)
               {
                  JArray jsonVal = (JArray)jsonValBlock[index];
                  object currentNeedle = panelDeviceNeedles.Items[index];

                  for (int index2 = 0; index2 < rtPropNamesTranslated.Count; ++index2)
                  {
                     string rtPropName = rtPropNamesTranslated[index2];
                     PropertyInfo propInfo;

                     GetPropInfoByRuntimePropName(typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.Needle), rtPropName, out propInfo);

                     if (propInfo != null)
                     {
                        JTokenType valType = jsonVal[(int)index2].Type;

                        // Needles have no enum special cases: every non-null value goes straight
                        // through Convert.ChangeType, and a failed conversion aborts the read.
                        if (valType != JTokenType.Null)
                        {
                           var newValue = Convert.ChangeType(((JValue)jsonVal[(int)index2]).Value, propInfo.PropertyType);
                           propInfo.SetValue(currentNeedle, newValue, null);
                        }
                     }
                  }
               }

               path = "/Applications/" + m_AppId.ToString() +
                  "/Screens/" + screenId.ToString() + "/PanelDevices/" + deviceId.ToString();

               object deviceName;
               // The device name is looked up through Needles metadata.
               deviceName = GetPanelDeviceName(path, typeof(JALROTIX.PanelDeviceLibrary.MetaObjects.Needles));

               if (deviceName != null)
               {
                  panelDeviceNeedles.DeviceName = Convert.ToString(deviceName);
               }
               retVal = true;
            }
         }
         catch (Exception)
         {
         }

         // On failure only Items and DeviceName are cleared.
         if (retVal == false)
         {
            panelDeviceNeedles.Items.Clear();
            panelDeviceNeedles.DeviceName = string.Empty;
         }

         return retVal;
      }

      private object GetCurrentStateIndex(string path)
      {
         string propName;
         // The runtime name of CurrentItemIndex is always looked up through the States type,
         // whichever collection the device holds.
         GetRuntimePropName(typeof(States), "CurrentItemIndex", out propName);

         object tempObj;
         // The success flag of GetProperty is not checked; the method returns whatever GetProperty
         // put in its out value, which the states reader treats as missing when it is null.
         GetProperty(path, propName, out tempObj);
         return tempObj;
      }

      private object GetPanelDeviceName(string path, Type objType)
      {
         object tempObj;
         string propName;
         // The runtime name of DeviceName depends on objType, so one device path may be queried
         // under different names for States, TrendPens and Needles.
         GetRuntimePropName(objType, "DeviceName", out propName);
         GetProperty(path, propName, out tempObj);
         return tempObj;
      }

      private bool NewObject(String path, List<String> rtPropNames, List<object> propVals,
         out string response, int? curStateId)
      {
         // response starts as an empty string, so it is never null even if an exception occurs
         // before the request is sent.
         response = string.Empty;
         try
         {
            StringBuilder sbRtPropNames = new StringBuilder();
            StringBuilder sbPropVals = new StringBuilder();
            string propNames = ConvertCommaSeparatedString(rtPropNames);
            sbRtPropNames.Append("[");
            sbRtPropNames.Append(propNames);
            sbRtPropNames.Append("]");

            string propVal = ConvertCommaSeparatedString(propVals);
            sbPropVals.Append("[");
            sbPropVals.Append(propVal);
            sbPropVals.Append("]");

            // With curStateId the payload is [id,"",[names],[values]], for example
            // [2,"",[...],[...]]; without it the payload is ["",[names],[values]].
            string cmdData = curStateId.HasValue ?
               "[" + curStateId + ",\"\"," + sbRtPropNames + "," + sbPropVals + "]" :
               "[\"\"," + sbRtPropNames + "," + sbPropVals + "]";

            // The presence of curStateId also picks the command: CMD_INSERT when it is given,
            // CMD_ADD when it is not.
            string query = curStateId.HasValue ? CMD_INSERT : CMD_ADD;
            // The raw response is handed back through the out parameter even on error, so the
            // caller can read the new item's data or the error.
            response = m_LocalSvc.SendBridgeCommand(path, query, cmdData, REQ_POST);

            if (!IsResponseError(response))
            {
               // The application is marked invalid only after a successful insert or add.
               SetApplicationInvalid();
               return true;
            }
         }
         catch (Exception)
         {
         }

         return false;
      }
   }
}
