/*
 * Reads the communication configuration as a JSON string and pulls device, module, serial and
 * controller values out of it. Two loaders ask the bridge service for the live setting or the last
 * saved one and keep the result in a static cache. Most parsers work on
 * CommsConfigWriter.CurCommsconfig instead; GetCurntContrlsCommsConfig falls back to the runtime
 * fetch only when that string is empty. Property paths are semicolon-separated names walked one
 * level at a time, either over JTokens or by re-parsing nested JSON text. The CustPropDesc helpers
 * deep-copy a description tree and fill its sub-property values from such paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;

namespace JALROTIX.PVcSettingsPackage.Communication
{
    /// <summary>
    /// 通讯配置读取
    /// </summary>
    public class CommsConfigReader
    {
        /// <summary>
        /// Starts empty and is replaced only by the two loaders below, through their out argument.
        /// </summary>
        private static string m_CurConfig = string.Empty;

        /// <summary>
        /// 获当前通讯配置
        /// </summary>
        public static string CurCommsConfig { get { return m_CurConfig; } }
        /// <summary>
        /// 从Runtime读实时的通讯配置
        /// </summary>
        /// <returns></returns>
        public static bool GetCommsConfigFromRuntime()
        {
            bool bRet = false;
            // The service is looked up by the SPVcBridgeServices type and cast; if it is absent or
            // does not implement the interface, the method returns false and leaves the cache
            // unchanged.
            IPVcCommunicationManager commMgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcCommunicationManager;
            if (commMgr != null)
            {
                // An out argument must be assigned by the callee, so the cache is overwritten with
                // whatever the service assigns, even when it reports failure.
                bRet = commMgr.GetCommunicationSetting(out m_CurConfig);
            }
            return bRet;
        }
        /// <summary>
        /// 从项目文件中读最新保存的通讯配置
        /// </summary>
        /// <returns></returns>
        public static bool LoadLastSavedCommsConfig()
        {
            bool bRet = false;
            IPVcCommunicationManager commMgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcCommunicationManager;
            if (commMgr != null)
            {
                // The saved setting must be loaded into the service first, because
                // GetCommunicationSetting only reads what the service currently holds; if loading
                // fails, the cache is not touched.
                bRet = commMgr.LoadLastSavedCommunicationSetting();
                if (bRet == true)
                {
                    bRet = commMgr.GetCommunicationSetting(out m_CurConfig);
                }
            }
            return bRet;
        }

        #region 设备&属性解析

        /// <summary>
        /// 获得设备配置数组
        /// </summary>
        /// <param name="curCommsConfig"></param>
        /// <returns></returns>
        public static JArray GetJArrayOfDevices(JObject curCommsConfig)
        {
            // Every segment is an object key, so Channel must be a single object here, not an
            // array.
            string path = @"Project;ChannelList;Channel;DeviceList";
            JToken jt = GetJTokenByPathNoJArray(curCommsConfig, path);
            // If any segment is missing, jt is null and the cast returns null, so callers that
            // read Count need a DeviceList to be present.
            JArray jDevices = (JArray)jt;
            return jDevices;
        }

        /// <summary>
        /// 通过属性链获得属性值, 属性链不包含JArray, 结果可靠
        /// 返回的属性值本身是一个JsonStr（如果其本身是Object或Array的话）
        /// </summary>
        /// <param name="curCommsConfig"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static JToken GetJTokenByPathNoJArray(JToken curCommsConfig, string path)
        {
            string[] arrPath = path.Split(';');
            JToken tokenRet = curCommsConfig;
            for (int i = 0; i < arrPath.Length; i++)
            {
                // Blank segments are skipped and names are trimmed, so "Project;; ChannelList"
                // visits Project, then ChannelList.
                if (!string.IsNullOrEmpty(arrPath[i].Trim()))
                {
                    // Once a lookup yields null, the remaining segments are ignored and null is
                    // returned.
                    if (tokenRet != null)
                    {
                        tokenRet = tokenRet[arrPath[i].Trim()];
                    }
                }
            }
            return tokenRet;
        }

        /// <summary>
        /// 获得设备个数
        /// </summary>
        /// <returns></returns>
        public static int GetDevicesNum()
        {
            // Parses the writer's string, not this class's cache, so the writer must already hold
            // a non-empty configuration.
            JArray jDevices = GetJArrayOfDevices(JObject.Parse(CommsConfigWriter.CurCommsconfig));
            int nDevicesNum = jDevices.Count;
            return nDevicesNum;
        }

        /// <summary>
        /// 显示单个设备数组中序号为index的设备的属性
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetJsonStrOfDeviceByIndex(int index)
        {
            string curSelectedControllerJsonStr = string.Empty;
            JArray jDevices = GetJArrayOfDevices(JObject.Parse(CommsConfigWriter.CurCommsconfig));
            // An out-of-range index returns an empty string instead of throwing.
            if ((index >= 0) && (index < jDevices.Count))
            {
                // Each array entry wraps its device in a "Device" property; that inner object is
                // what the device path readers expect.
                JObject jo = (JObject)jDevices[index]["Device"];
                if (jo != null)
                {
                    curSelectedControllerJsonStr = jo.ToString();
                }
            }
            return curSelectedControllerJsonStr;
        }

        /// <summary>
        /// 获取Json字符串中特定属性的值
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="curCommStr"></param>
        /// <returns></returns>
        public static string GetValueByPropertyName(string propName, string curCommStr)
        {
            string value = string.Empty;
            JObject jObj = JObject.Parse(curCommStr);
            // Only direct properties of the top-level object are found; a missing name gives an
            // empty string.
            JProperty jProp = jObj.Property(propName);
            if (jProp != null)
            {
                // Object values come back as JSON text, so the next path step can parse them
                // again.
                value = (jProp.Value).ToString();
            }
            return value;
        }

        /// <summary>
        /// 获取Json字符串中通过特定属性链找到的最底层属性的值
        /// 与GetJTokenByPathNoJArray属性类似
        /// </summary>
        /// <param name="propPath"></param>
        /// <param name="jsonStr"></param>
        /// <returns></returns>
        public static string GetValueByPropertyPath(string propPath, string jsonStr)
        {
            string[] props = propPath.Split(';');
            string currStr = jsonStr;
            // Example: "A;B" on {"A":{"B":1}} first yields the JSON text of {"B":1}, then "1".
            for(int i = 0; i < props.Length; i++)
            {
                // Descent stops once the current text is empty or is the two-character quote
                // literal; the remaining segments are skipped and that value is returned.
                if (!string.IsNullOrEmpty(props[i].Trim()) && !string.IsNullOrEmpty(currStr) && !currStr.Equals("\"\""))
                {
                    props[i] = props[i].Trim();                    
                    currStr = GetValueByPropertyName(props[i], currStr);
                }
            }
            return currStr;
        }

        /// <summary>
        /// 获取设备的与传入属性链匹配的值
        /// 与GetJTokenByPathNoJArray属性类似
        /// </summary>
        /// <param name="propPath"></param>
        /// <param name="devJsonStr"></param>
        /// <returns></returns>
        public static string GetDevPropValueByPath(string propPath, string devJsonStr)
        {
            string[] props = propPath.Split(';');
            string currStr = devJsonStr;
            // The input is already the device object, so the segments up to and including "Device"
            // are skipped.
            bool bStartDevProps = false;
            for (int i = 0; i < props.Length; i++)
            {
                if (bStartDevProps && !string.IsNullOrEmpty(props[i].Trim()) && !string.IsNullOrEmpty(currStr) && !currStr.Equals("\"\""))
                {
                    props[i] = props[i].Trim();
                    currStr = GetValueByPropertyName(props[i], currStr);
                }
                // The check uses the untrimmed segment and exact case. Example:
                // "Project;ChannelList;Channel;DeviceList;Device;ModelInfo;Model" applies only
                // ModelInfo, then Model. With no "Device" segment, the input is returned
                // unchanged.
                if (props[i].Equals("Device"))
                {
                    bStartDevProps = true;
                }
            }
            return currStr;
        }

        /// <summary>
        /// 获得当前所有控制器的通讯信息
        /// </summary>
        /// <returns></returns>
        public static List<CommsConfigControllerInfo> GetCurntContrlsCommsConfig()
        {
            string commsConfigStr = CommsConfigWriter.CurCommsconfig;
            List<CommsConfigControllerInfo> commsCollection = new List<CommsConfigControllerInfo>();
            // The writer's string takes priority; the runtime is asked only when it is empty, and
            // a successful fetch also refreshes this class's cache.
            if (string.IsNullOrEmpty(commsConfigStr))
            {
                if (CommsConfigReader.GetCommsConfigFromRuntime())
                {
                    commsConfigStr = CommsConfigReader.CurCommsConfig;
                }
            }
            if (!string.IsNullOrEmpty(commsConfigStr))
            {
                JObject jCommConfig = JObject.Parse(commsConfigStr);
                JArray jaDevices = CommsConfigReader.GetJArrayOfDevices(jCommConfig);
                // Each entry must contain Device with Name, ID and ModelInfo.Model, because these
                // are indexed without null checks.
                foreach (JToken jtDevice in jaDevices)
                {
                    if (jtDevice != null)
                    {
                        JToken jtDevNameToken = jtDevice["Device"]["Name"];
                        string devNameTokenToStr = jtDevNameToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref devNameTokenToStr);
                        JToken jtDevAddrToken = jtDevice["Device"]["ID"];
                        string devAddrTokenToStr = jtDevAddrToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref devAddrTokenToStr);
                        JToken jtDevModelInfoToken = jtDevice["Device"]["ModelInfo"];
                        JToken jtDevModelToken = jtDevModelInfoToken["Model"];
                        string devModelTokenToStr = jtDevModelToken.ToString();
                        CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref devModelTokenToStr);
                        CommsConfigControllerInfo commsInfoUnit = new CommsConfigControllerInfo
                        {
                            ControllerName = devNameTokenToStr,
                            ControllerAddress = devAddrTokenToStr,
                            ControllerType = devModelTokenToStr,
                        };
                        commsCollection.Add(commsInfoUnit);
                    }
                }
            }
            else
            {
                // An empty list is still returned, so callers cannot tell a missing configuration
                // from one with no devices.
                Trace.WriteLine("GetCurrCommsControllerInfoCollection *** CommsConfigWriter.CurCommsconfig is Empty ***");
            }
            return commsCollection;
        }
        #endregion

        /// <summary>
        /// 获取模块的与传入属性链匹配的值
        /// 与GetJTokenByPathNoJArray属性类似
        /// </summary>
        /// <param name="propPath"></param>
        /// <param name="slotModuleJsonStr"></param>
        /// <returns></returns>
        public static string GetSlotModulePropValueByPath(string propPath, string slotModuleJsonStr)
        {
            string[] props = propPath.Split(';');
            string currStr = slotModuleJsonStr;
            bool bStartProps = false;//starting from a multi-level prop name,such as SLCModule
            for (int i = 0; i < props.Length; i++)
            {
                if (bStartProps && !string.IsNullOrEmpty(props[i].Trim()) && !string.IsNullOrEmpty(currStr) && !currStr.Equals("\"\""))
                {
                    props[i] = props[i].Trim();
                    currStr = GetValueByPropertyName(props[i], currStr);
                }
                // Same skip rule as GetDevPropValueByPath, with SLCModule as the marker segment.
                if (props[i].Equals("SLCModule"))
                {
                    bStartProps = true;
                }
            }
            return currStr;
        }

        /// <summary>
        /// 将设置好的Json字符串中的双引号去掉
        /// </summary>
        /// <param name="propValue"></param>
        /// <returns></returns>
        public static void RemoveDoubleQuotationFromJsonValue(ref string propValue)
        {
            // When the text contains a quote anywhere, the first and last characters are dropped
            // without checking what they are; for example, "\"COM1\"" becomes COM1.
            if (propValue.Contains("\""))
            {
                propValue = propValue.Remove(0, 1);//remove ""
                propValue = propValue.Remove(propValue.Length - 1, 1);
            }
        }

        /// <summary>
        /// 为传入属性对象的属性值赋实时系统中的值
        /// </summary>
        /// <param name="custProp"></param>
        /// <param name="jsonStr"></param>
        public static void FillRTValuesInCustPropDesc(ref CommXmlParser.CustPropDesc custProp, string jsonStr)
        {
            // Only direct sub-properties are filled. Each PropPath is resolved from the root of
            // jsonStr, and the values are written into the existing sub-property objects.
            foreach (CommXmlParser.CustPropDesc subProp in custProp.SubProperties)
            {
                string currPropValue = GetValueByPropertyPath(subProp.PropPath, jsonStr);
                RemoveDoubleQuotationFromJsonValue(ref currPropValue);
                subProp.Value = currPropValue;
            }
        }

        /// <summary>
        /// Returns the Serial section as JSON text, or an empty string when the section is absent.
        /// </summary>
        public static string GetSerialJsonStr()
        {
            //serial section isn't in the config string if comm channel is Native-USB
            string propPath = @"Project;ChannelList;Channel;Serial";
            string serialJsonStr = CommsConfigReader.GetValueByPropertyPath(propPath, CommsConfigWriter.CurCommsconfig);
            return serialJsonStr;
        }

        public static bool SerialIsContainedInJson()
        {
            bool ret = true;
            //serial section isn't in the config string if comm channel is Native-USB
            string propPath = @"Project;ChannelList;Channel;Serial";
            string serialJsonStr = CommsConfigReader.GetValueByPropertyPath(propPath, CommsConfigWriter.CurCommsconfig);
            RemoveDoubleQuotationFromJsonValue(ref serialJsonStr);
            // A section that is empty after quote stripping is treated as absent.
            if (string.IsNullOrEmpty(serialJsonStr) || serialJsonStr == "")
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 解析出设备相应属性值
        /// </summary>
        /// <param name="custProp"></param>
        /// <param name="devStr"></param>
        /// <returns></returns>
        public static CommXmlParser.CustPropDesc FillDevRTValuesInCustPropDesc(CommXmlParser.CustPropDesc custProp, string devStr)
        {
            CommXmlParser.CustPropDesc initPropDesc = null;
            // The work is done on a deep copy, so the caller's template description keeps its
            // original values and can be filled again for another device.
            InitializeCustPropDesc(custProp, out initPropDesc);
            foreach (CommXmlParser.CustPropDesc subProp in initPropDesc.SubProperties)
            {
                // Paths are resolved against the device object, skipping the segments through
                // "Device".
                string currPropValue = GetDevPropValueByPath(subProp.PropPath, devStr);
                RemoveDoubleQuotationFromJsonValue(ref currPropValue);
                subProp.Value = currPropValue;
            }
            return initPropDesc;
        }

        /// <summary>
        /// 初始化属性描述对象
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public static void InitializeCustPropDesc(CommXmlParser.CustPropDesc source, out CommXmlParser.CustPropDesc destination)
        {
            destination = new CommXmlParser.CustPropDesc(source.Name, source.ValueType);
            destination.DefaultValue = source.DefaultValue;
            destination.DispName = source.DispName;
            destination.DispStyle = source.DispStyle;
            destination.EnumList = source.EnumList;
            destination.MaxValue = source.MaxValue;
            destination.MinValue = source.MinValue;
            destination.Name = source.Name;
            destination.PropPath = source.PropPath;
            // The sub-property tree is rebuilt recursively, so setting Value on the copy's
            // children leaves the source's children untouched; the other members are assigned as
            // they are.
            List<CommXmlParser.CustPropDesc> subProps = new List<CommXmlParser.CustPropDesc>();
            foreach (CommXmlParser.CustPropDesc origSubProp in source.SubProperties)
            {
                CommXmlParser.CustPropDesc subProp = null;
                InitializeCustPropDesc(origSubProp, out subProp);
                subProps.Add(subProp);
            }
            destination.SubProperties = subProps;
            destination.Tag = source.Tag;
            destination.Value = source.Value;
        }
    }
}
