using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;

using System.Diagnostics;
using System.ComponentModel.Design;

using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace JALROTIX.PVcBridgePackage.Services
{
    public partial class PVcBridgeServices :
            IPVcAlarmManager,
            IPVcRecipeManager,
            IPVcLocaleManager,
            IPVcPanelDevices,
            IPVcScreenManager,
            IPVcSettingsManager,
            IPVcCommunicationManager,
            IPVcApplicationManager,
            IPVcSecurityManager,
            IPVcSystemInfo,
            IPVcTagManager,
            IPVcEventPublisher,
            SPVcBridgeServices
    {
        #region IPVcEventPublisher Members
        public void UnsubscribePVcLocaleManagerEvent<T>(PVcLocaleManagerEventType eventType, EventHandler<T> handler) where T : EventArgs
        {
            switch (eventType)
            {
                case PVcLocaleManagerEventType.AppLanguageChanged:
                    // The cast works only if the handler was created as EventHandler<EventArgs>.
                    // Any other T is silently ignored, so unsubscribe must use the same type that
                    // was used to subscribe.
                    EventHandler<EventArgs> languageChangedHandler = handler as EventHandler<EventArgs>;
                    if (languageChangedHandler != null)
                    {
                        m_PVcLocaleManagerEventPublisher.AppLanguageChangedEvent -= languageChangedHandler;
                    }
                    break;
                case PVcLocaleManagerEventType.AppLanguageTextChanged:
                    EventHandler<EventArgs> languageTextChangedHandler = handler as EventHandler<EventArgs>;
                    if (languageTextChangedHandler != null)
                    {
                        m_PVcLocaleManagerEventPublisher.AppLanguageTextChangedEvent -= languageTextChangedHandler;

                    }
                    break;
                case PVcLocaleManagerEventType.LocalePreferenceListChanged:
                    EventHandler<EventArgs> preferenceListChangedHandler = handler as EventHandler<EventArgs>;
                    if (preferenceListChangedHandler != null)
                    {
                        m_PVcLocaleManagerEventPublisher.LocalePreferenceListChangedEvent -= preferenceListChangedHandler;
                    }
                    break;
            }
        }

        public void SubscribePVcPanelDevicesEvent<T>(PVcPanelDevicesEventType eventType, EventHandler<T> handler) where T : EventArgs
        {
            switch (eventType)
            {
                case PVcPanelDevicesEventType.PannelDeviceNameChanged:
                    // Only EventHandler<NameEventArgs> is accepted. A handler of any other
                    // argument type, or an unknown event type, is ignored without error.
                    EventHandler<NameEventArgs> nameChangedHandler = handler as EventHandler<NameEventArgs>;
                    if (nameChangedHandler != null)
                    {
                        m_PVcPanelDevicesEventPublisher.PannelDeviceNameChangedEvent += nameChangedHandler;
                    }
                    break;
                case PVcPanelDevicesEventType.PannelDeviceDeleted:
                    EventHandler<NameEventArgs> deletedHandler = handler as EventHandler<NameEventArgs>;
                    if (deletedHandler != null)
                    {
                        m_PVcPanelDevicesEventPublisher.PannelDeviceDeletedEvent += deletedHandler;
                    }
                    break;
                case PVcPanelDevicesEventType.TrendFileLocationChanged:
                    EventHandler<NameEventArgs> trendLocationChangedHandler = handler as EventHandler<NameEventArgs>;
                    if (trendLocationChangedHandler != null)
                    {
                        m_PVcPanelDevicesEventPublisher.TrendLocationChangedEvent += trendLocationChangedHandler;
                    }
                    break;
            }
        }

        public void UnsubscribePVcPanelDevicesEvent<T>(PVcPanelDevicesEventType eventType, EventHandler<T> handler) where T : EventArgs
        {
            switch (eventType)
            {
                case PVcPanelDevicesEventType.PannelDeviceNameChanged:
                    // Removal must pass the same delegate instance, or an equal one, that was
                    // added; an unmatched handler leaves the event unchanged.
                    EventHandler<NameEventArgs> nameChangedHandler = handler as EventHandler<NameEventArgs>;
                    if (nameChangedHandler != null)
                    {
                        m_PVcPanelDevicesEventPublisher.PannelDeviceNameChangedEvent -= nameChangedHandler;
                    }
                    break;
                case PVcPanelDevicesEventType.PannelDeviceDeleted:
                    EventHandler<NameEventArgs> deletedHandler = handler as EventHandler<NameEventArgs>;
                    if (deletedHandler != null)
                    {
                        m_PVcPanelDevicesEventPublisher.PannelDeviceDeletedEvent -= deletedHandler;
                    }
                    break;
                case PVcPanelDevicesEventType.TrendFileLocationChanged:
                    EventHandler<NameEventArgs> trendLocationChangedHandler = handler as EventHandler<NameEventArgs>;
                    if (trendLocationChangedHandler != null)
                    {
                        m_PVcPanelDevicesEventPublisher.TrendLocationChangedEvent -= trendLocationChangedHandler;
                    }
                    break;
            }
        }


        // Language Settings
        /// <summary>
        /// Indicates which language we are currently working with
        /// </summary>
        EnumLanguage m_AppLanguage = EnumLanguage.ENGLISH_UNITED_STATES;
        /// <summary>
        /// Indicates which language to deal with when importing and exporting
        /// in langagues
        /// </summary>
        EnumLanguage m_LanguageFilter = EnumLanguage.ENGLISH_UNITED_STATES;
        #endregion

        #region CTORS
        /// <summary>
        /// Designtime constructor
        /// </summary>
        /// <param name="sp"></param>
        public PVcBridgeServices(IServiceProvider sp)
        {
            Trace.WriteLine("Constructing a new instance of SPVcBridgeServices");
            this.m_ServiceProvider = sp;
            // If no service is registered, or it does not implement IPVcLocalServices, m_LocalSvc
            // is null. Every bridge call then throws inside its try block and returns false.
            m_LocalSvc = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;

            // Publishers are created in both constructors, so subscribe and unsubscribe never see
            // a null publisher.
            m_PVcSecurityManagerEventPublisher = new PVcSecurityManagerEventPublisher();
            m_PVcTagManagerEventPublisher = new PVcTagManagerEventPublisher();
            m_PVcScreenManagerEventPublisher = new PVcScreenManagerEventPublisher();
            m_PVcLocaleManagerEventPublisher = new PVcLocaleManagerEventPublisher();
            m_PVcApplicationManagerEventPublisher = new PVcApplicationManagerEventPublisher();
            m_PVcPanelDevicesEventPublisher = new PVcPanelDevicesEventPublisher();
        }

        /// <summary>
        /// Runtime constructor
        /// </summary>
        /// <param name="servicesLocal"></param>
        public PVcBridgeServices(PVcBridgeServicesLocal servicesLocal)
        {
            // The runtime path skips the service provider, so m_ServiceProvider stays unset here.
            m_LocalSvc = servicesLocal;

            m_PVcSecurityManagerEventPublisher = new PVcSecurityManagerEventPublisher();
            m_PVcTagManagerEventPublisher = new PVcTagManagerEventPublisher();
            m_PVcScreenManagerEventPublisher = new PVcScreenManagerEventPublisher();
            m_PVcLocaleManagerEventPublisher = new PVcLocaleManagerEventPublisher();
            m_PVcApplicationManagerEventPublisher = new PVcApplicationManagerEventPublisher();
            m_PVcPanelDevicesEventPublisher = new PVcPanelDevicesEventPublisher();
        }
        #endregion

        #region PRIVATE HELPERS
        /// <summary>
        /// Checks if the response contains an error message
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        bool IsResponseError(string response)
        {
            // Throws if the response is not a JSON object. Callers catch this and report failure.
            var jTestObj = JObject.Parse(response);
            JToken value;
            // Only the presence of an "error" key counts, whatever its value. A response with no
            // such key is a success even if it lacks the expected data.
            return (jTestObj.TryGetValue("error", out value));
        }

        /// <summary>
        /// Concatenate an object list into comma separated string.
        /// Strings are written as JSON values, other values in invariant format.
        /// </summary>
        /// <typeparam name="T">we should use string or object for type parameter T.</typeparam>
        /// <param name="objects">object list</param>
        /// <returns>string separated by comma, (null objects are written as empty strings)</returns>
        private string ConvertCommaSeparatedString<T>(List<T> objects)
        {
            String result = String.Empty;
            // Used for an exact type match, so only values whose runtime type is string get
            // JSON-quoted; everything else goes through ConvertPropValueToString.
            Type stringType = result.GetType();

            Boolean first = true;
            StringBuilder builder = new StringBuilder();
            // An empty list yields an empty string, so the caller's brackets enclose nothing, e.g.
            // "[[]]".
            foreach (T o in objects)
            {
                object tmp = o;
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(",");
                }

                // A null element becomes "" rather than JSON null, so the runtime receives an
                // empty string for it.
                if (tmp == null)
                {
                    //if the value is null, then we should append an empty string.
                    builder.Append("\"");
                    builder.Append("\"");
                }
                else if (tmp.GetType() == stringType)
                {
                    //if the type is string, then we should decorate it with "\"" chars
                    string str = (string)tmp;
                    str = ConvertToJsonValue(str);
                    builder.Append(str);
                }
                else
                {
                    // Numbers and enums come out unquoted here (an enum is sent as its Int32
                    // value), unlike SetProperty, which quotes formattable values.
                    string str = ConvertPropValueToString(tmp);
                    builder.Append(str);
                }
            }

            result = builder.ToString();
            return result;
        }

        /// <summary>
        /// For special string case with "\", convert to JSON value since the string is delimited with "\"
        /// Especially for the reason of C# escaping issues with "\", special string is separated into the API.
        /// 
        /// ex)
        /// Text:     This is an example string\nNew Line,  (builder value: This is an example string\nNew Line)
        /// JSONText: This is an example string\\nNew Line   (JSON Value: This is an example string\\nNew Line)
        /// </summary>
        /// <param name="value">the string value to be converted</param>
        /// <returns>the updated JSON value for delimited string</returns>
        private string ConvertToJsonValue(string value)
        {
            StringBuilder builder = new StringBuilder();
            using (StringWriter textWriter = new StringWriter(builder))
            using (JsonWriter jsonWriter = new JsonTextWriter(textWriter))
            {
                // JsonTextWriter adds the enclosing double quotes and escapes backslashes, quotes
                // and control characters, so the result can be dropped straight into a JSON array.
                jsonWriter.WriteValue(value);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Set the multiple properties by using the block communcation.
        /// </summary>
        /// <param name="path">full path for the scope</param>
        /// <param name="listIds">id list for properties setting (index should be mapped with index of listPropNames and listPropValues)</param>
        /// <param name="listPropNames">property name list for properties setting (index should be mapped with index of listIds and listPropValues)</param>
        /// <param name="listPropValues">value list for properties setting (index should be mapped with index of listIds and listPropNames)</param>
        /// <returns></returns>
        private bool SetProperties(string path, List<int> listIds, List<List<string>> listPropNames, List<List<object>> listPropValues)
        {
            bool returnValue = false;
            try
            {
                StringBuilder propValuesBuilder = new StringBuilder();
                // Block body shape:
                // [{"params":[],"blockRequests":[{"subElem":"<id>","cmdData":[[names],[values]]},...]}].
                // Entry i pairs listIds[i] with listPropNames[i] and listPropValues[i], so all
                // three lists must have the same count and order.
                propValuesBuilder.Append("[{\"params\":[],\"blockRequests\":[");
                for (int i = 0; i < listIds.Count; i++)
                {
                    propValuesBuilder.Append("{\"subElem\":");
                    propValuesBuilder.Append("\"");
                    // The element id goes out as a quoted string, not as a JSON number.
                    propValuesBuilder.Append(listIds[i].ToString());
                    propValuesBuilder.Append("\",");
                    propValuesBuilder.Append("\"cmdData\":[[");
                    // Names and values are written by ConvertCommaSeparatedString, so strings are
                    // JSON-escaped and other values use invariant formatting.
                    propValuesBuilder.Append(ConvertCommaSeparatedString(listPropNames[i]));
                    propValuesBuilder.Append("],[");
                    propValuesBuilder.Append(ConvertCommaSeparatedString(listPropValues[i]));
                    propValuesBuilder.Append("]]},");
                }
                // Drops the trailing comma left by the last block entry. With an empty listIds
                // this removes the '[' of "blockRequests" instead, so the body sent is malformed.
                propValuesBuilder.Remove(propValuesBuilder.Length - 1, 1);
                propValuesBuilder.Append("]}]");
                string propValues = propValuesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_BLOCK_SETPROPERTY, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    returnValue = true;
                    // The application is marked modified (and invalid) only when the runtime
                    // accepted the whole block; an exception or an error response returns false
                    // and fires no events.
                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {
            }

            return returnValue;
        }

        /// <summary>
        /// Gets single property value from PVcBridge for the specified path.
        /// </summary>
        /// <param name="path">full path for scope</param>
        /// <param name="rtPropName">property name for getting</param>
        /// <param name="propValue">property value as Object type, because we don't know the type for the property value right now.</param>
        /// <returns>true if success/false if fail.</returns>
        private bool GetProperty(string path, string rtPropName, out object propValue)
        {
            bool result = false;
            propValue = null;
            try
            {
                StringBuilder propNamesBuilder = new StringBuilder();
                // The name is inserted without escaping. A name that contains a quote or backslash
                // would break the JSON body.
                propNamesBuilder.Append("[[\"");
                propNamesBuilder.Append(rtPropName);
                propNamesBuilder.Append("\"]]");
                string propNames = propNamesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTY, propNames, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject jResponse = JObject.Parse(response);
                    // propvals is taken as an array with one entry per requested name, in request
                    // order; a missing key or a non-array throws and the call returns false.
                    JArray jGetPropertiesArray = (JArray)jResponse["propvals"];
                    // A non-scalar entry (object or array) leaves propValue null but still returns
                    // true.
                    JValue tokenValue = jGetPropertiesArray[0] as JValue;
                    if (tokenValue != null)
                    {
                        // The raw JSON scalar is returned as Newtonsoft typed it (for example
                        // long, double, string, bool), with no conversion to the property's
                        // declared type.
                        propValue = tokenValue.Value;
                    }
                    result = true;
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Gets multiple properties values to extant target object reference from PVcBridge for the specified path.
        /// </summary>
        /// <typeparam name="T">type for the target object</typeparam>
        /// <param name="path">full path for the scope</param>
        /// <param name="rtPropNames">runtime property name list</param>
        /// <param name="obj">target object reference to be updated</param>
        /// <returns>True if success/False if fail.</returns>
        private bool GetPropertiesByRef<T>(string path, ref T obj, List<string> rtPropNames)
        {
            bool result = false;
            try
            {
                StringBuilder propNamesBuilder = new StringBuilder();
                propNamesBuilder.Append("[[");
                propNamesBuilder.Append(ConvertCommaSeparatedString(rtPropNames));
                propNamesBuilder.Append("]]");
                string propNames = propNamesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTY, propNames, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject jResponse = JObject.Parse(response);
                    JArray jGetPropertiesArray = (JArray)jResponse["propvals"];
                    // Values are matched to names by index, so propvals must follow the order of
                    // rtPropNames.
                    for (int i = 0; i < rtPropNames.Count; i++)
                    {
                        PropertyInfo propInfo;
                        GetPropInfoByRuntimePropName(obj.GetType(), rtPropNames[i], out propInfo);

                        // Object-valued entries are skipped and the property keeps its previous
                        // value. Other non-scalar entries fail the cast and abort the call,
                        // although properties already set stay updated.
                        if (propInfo != null && jGetPropertiesArray[i].Type != JTokenType.Object)
                        {
                            JValue tokenValue = (JValue)jGetPropertiesArray[i];
                            // Convert.ChangeType has no Nullable or enum handling, unlike the
                            // other overload, so such properties make the whole call fail.
                            object propValue = Convert.ChangeType(tokenValue.Value, propInfo.PropertyType);
                            propInfo.SetValue(obj, propValue, null);
                        }
                    }
                    result = true;
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Gets multiple properties values to extant target object reference from PVcBridge for the specified path.
        /// </summary>
        /// <typeparam name="T">type for the target object</typeparam>
        /// <param name="path">full path for the scope</param>
        /// <param name="obj">target object reference to be updated</param>
        /// <returns>True if success/False if fail.</returns>
        private bool GetPropertiesByRef<T>(string path, ref T obj)
        {
            bool result = false;
            try
            {
                List<string> rtPropNames;
                // Every property of the object's runtime type carrying RuntimePropertyAttribute is
                // requested, in reflection order. The same list later indexes the response.
                GetRuntimePropNameList(obj.GetType(), null, out rtPropNames);
                StringBuilder propNamesBuilder = new StringBuilder();

                propNamesBuilder.Append("[[");
                string commaSeparatedNames = ConvertCommaSeparatedString(rtPropNames);
                propNamesBuilder.Append(commaSeparatedNames);
                propNamesBuilder.Append("]]");
                string propNames = propNamesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTY, propNames, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject jResponse = JObject.Parse(response);
                    JArray jGetPropertiesArray = (JArray)jResponse["propvals"];
                    for (int i = 0; i < rtPropNames.Count; i++)
                    {
                        PropertyInfo propInfo;
                        // The lookup by attribute name returns the first property with that
                        // runtime name. Two properties sharing a runtime name would both read into
                        // the first.
                        GetPropInfoByRuntimePropName(obj.GetType(), rtPropNames[i], out propInfo);

                        if (propInfo != null)
                        {
                            JValue tokenValue = jGetPropertiesArray[i] as JValue;
                            if (tokenValue != null && tokenValue.Type != JTokenType.Null)
                            {
                                object propValue;
                                Type propType = propInfo.PropertyType;
                                // A Nullable<T> property is converted as its underlying T, so a
                                // JSON number can fill an int? property.
                                propType = Nullable.GetUnderlyingType(propType) ?? propType;

                                if (propType.IsEnum)
                                {
                                    // Enums arrive as text, either a member name or a numeric
                                    // string; Enum.Parse accepts both and throws on an unknown
                                    // name, which fails the whole read.
                                    propValue = Enum.Parse(propType, (jGetPropertiesArray[i]).Value<string>());
                                }
                                else if (propType == typeof(string))
                                {
                                    // Value<string>() turns any scalar, including a number, into
                                    // its string form.
                                    string str = (jGetPropertiesArray[i]).Value<string>();
                                    propValue = str;
                                }
                                else
                                {
                                    propValue = Convert.ChangeType(tokenValue.Value, propType);
                                }
                                // A failure partway leaves obj partly updated even though the call
                                // returns false.
                                propInfo.SetValue(obj, propValue, null);
                            }
                            else
                            {
                                //when the value is null, set to the property with null
                                propInfo.SetValue(obj, null, null);
                            }
                        }
                    }
                    result = true;
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Gets multiple properites from PVcBridge for the specified path.
        /// </summary>
        /// <typeparam name="T">type to be returned</typeparam>
        /// <param name="path">full path to the scope</param>
        /// <param name="obj">target object reference to be updated</param>
        /// <returns>True with obj set if success/False if fail.</returns>
        private bool GetProperties<T>(string path, out T obj) where T : new()
        {
            bool result = false;
            // obj stays default(T) unless the runtime answers without an error. A new T is created
            // only on that path.
            obj = default(T);
            try
            {
                List<string> rtPropNames;
                GetRuntimePropNameList(typeof(T), null, out rtPropNames);
                StringBuilder propNamesBuilder = new StringBuilder();

                propNamesBuilder.Append("[[");
                string commaSeparatedNames = ConvertCommaSeparatedString(rtPropNames);
                propNamesBuilder.Append(commaSeparatedNames);
                propNamesBuilder.Append("]]");
                string propNames = propNamesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTY, propNames, REQ_POST);

                if (!IsResponseError(response))
                {
                    // A fresh instance is built per call, so properties the response does not
                    // cover keep T's constructor defaults.
                    obj = new T();
                    JObject jResponse = JObject.Parse(response);
                    JArray jGetPropertiesArray = (JArray)jResponse["propvals"];
                    for (int i = 0; i < rtPropNames.Count; i++)
                    {
                        PropertyInfo propInfo;
                        GetPropInfoByRuntimePropName(obj.GetType(), rtPropNames[i], out propInfo);

                        if (propInfo != null)
                        {
                            JValue tokenValue = jGetPropertiesArray[i] as JValue;
                            if (tokenValue != null && tokenValue.Type != JTokenType.Null)
                            {
                                object propValue;
                                Type propType = propInfo.PropertyType;
                                propType = Nullable.GetUnderlyingType(propType) ?? propType;


                                if (propType.IsEnum)
                                {
                                    propValue = Enum.Parse(propType, (jGetPropertiesArray[i]).Value<string>());
                                }

                                else if (propType == typeof(string))
                                {
                                    string str = (jGetPropertiesArray[i]).Value<string>();
                                    propValue = str;
                                }

                                else
                                {
                                    propValue = Convert.ChangeType(tokenValue.Value, propType);
                                }
                                propInfo.SetValue(obj, propValue, null);
                            }
                            else
                            {
                                //when the value is null, set to the property with null
                                propInfo.SetValue(obj, null, null);
                            }
                        }
                    }
                    result = true;
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Gets multiple properites from PVcBridge for the specified path with ignored property name list.
        /// </summary>
        /// <typeparam name="T">type to be returned</typeparam>
        /// <param name="path">full path to the scope</param>
        /// <param name="obj">target object reference to be updated</param>
        /// <param name="propNameIgnoredList">property list to be ignored. (Not to be used in constructing object T)</param>
        /// <returns>True with obj set if success/False if fail.</returns>
        private bool GetProperties<T>(string path, List<string> propNameIgnoredList, out T obj) where T : new()
        {
            bool result = false;
            obj = default(T);
            try
            {
                List<string> rtPropNames;
                // Ignored names are matched against CLR property names, not runtime names.
                // Matching is exact and case-sensitive.
                GetRuntimePropNameList(typeof(T), propNameIgnoredList, out rtPropNames);
                StringBuilder propNamesBuilder = new StringBuilder();

                propNamesBuilder.Append("[[");
                string commaSeparatedNames = ConvertCommaSeparatedString(rtPropNames);
                propNamesBuilder.Append(commaSeparatedNames);
                propNamesBuilder.Append("]]");
                string propNames = propNamesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTY, propNames, REQ_POST);

                // As in the overload above, a conversion failure returns false but obj may already
                // hold a partly filled instance.
                if (!IsResponseError(response))
                {
                    obj = new T();
                    JObject jResponse = JObject.Parse(response);
                    JArray jGetPropertiesArray = (JArray)jResponse["propvals"];
                    for (int i = 0; i < rtPropNames.Count; i++)
                    {
                        PropertyInfo propInfo;
                        GetPropInfoByRuntimePropName(obj.GetType(), rtPropNames[i], out propInfo);

                        if (propInfo != null)
                        {
                            JValue tokenValue = jGetPropertiesArray[i] as JValue;
                            if (tokenValue != null && tokenValue.Type != JTokenType.Null)
                            {
                                object propValue;
                                Type propType = propInfo.PropertyType;
                                propType = Nullable.GetUnderlyingType(propType) ?? propType;

                                if (propType.IsEnum)
                                {
                                    propValue = Enum.Parse(propType, (jGetPropertiesArray[i]).Value<string>());
                                }
                                else if (propType == typeof(string))
                                {
                                    string str = (jGetPropertiesArray[i]).Value<string>();
                                    propValue = str;
                                }
                                else
                                {
                                    propValue = Convert.ChangeType(tokenValue.Value, propType);
                                }
                                propInfo.SetValue(obj, propValue, null);
                            }
                            else
                            {
                                //when the value is null, set to the property with null
                                propInfo.SetValue(obj, null, null);
                            }
                        }
                    }
                    result = true;
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Sets single property to PVcBridge for the specified path.
        /// </summary>
        /// <param name="path">full path for the scope</param>
        /// <param name="rtPropName">property name for setting</param>
        /// <param name="propValue">property object for setting, we can get the general type of the property</param>
        /// <returns>true if success/false if fail.</returns>
        private bool SetProperty(string path, string rtPropName, object propValue)
        {
            bool result = false;
            try
            {
                StringBuilder propValuesBuilder = new StringBuilder();
                // The runtime name is inserted unescaped; the value array holds exactly one
                // element.
                propValuesBuilder.Append("[[\"");
                propValuesBuilder.Append(rtPropName);
                propValuesBuilder.Append("\"],[");
                //PVcBridge does not allow concatenated string as properly converting from string to various kinds of types(ex:Enum) is extremely difficult.
                //However, PVcDesigner also needs to be able to update properties of an Enum type through string conversion
                //To summmarize, to give up and use single property communication method for the Enum case.
                if (propValue is string)
                {
                    //In case of string, we should update JSON value
                    string str = (string)propValue;
                    // Strings are the only values escaped through the JSON writer.
                    str = ConvertToJsonValue(str);
                    propValuesBuilder.Append(str);
                }
                else
                {
                    string str;
                    IFormattable formattable = propValue as IFormattable;
                    if (formattable != null)
                    {
                        if (propValue is Enum)
                        {
                            // Enums go out as their Int32 value in quotes, e.g. a member with
                            // value 3 becomes "3". An enum whose value is out of Int32 range
                            // throws, and the call returns false.
                            str = Convert.ToInt32(propValue).ToString(null, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            str = formattable.ToString(null, CultureInfo.InvariantCulture);
                        }

                        // All formattable values, numbers included, are sent quoted. For example
                        // 1.5 becomes "1.5", written with the invariant culture so the decimal
                        // point never depends on the machine locale.
                        str = '\"' + str + '\"';
                    }
                    else
                    {
                        if (propValue == null) //when the value is null, we should append "null" word.
                            str = "null";
                        else
                            str = propValue.ToString();
                    }
                    propValuesBuilder.Append(str);
                }
                propValuesBuilder.Append("]]");
                string propValues = propValuesBuilder.ToString();
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_SETPROPERTY, propValues, REQ_POST);
                if (!IsResponseError(response))
                {
                    result = true;
                    // Only a successful write marks the application as modified.
                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Convert object type to string value as general format.
        /// </summary>
        /// <param name="propValue"></param>
        /// <returns></returns>
        string ConvertPropValueToString(object propValue)
        {
            string str;
            IFormattable formattable = propValue as IFormattable;
            if (formattable != null)
            {
                if (propValue is Enum)
                {
                    // Invariant formatting keeps numbers independent of the current culture; for
                    // example 1.5 stays "1.5" and never becomes "1,5".
                    str = Convert.ToInt32(propValue).ToString(null, CultureInfo.InvariantCulture);
                }
                else
                {
                    str = formattable.ToString(null, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // Throws on null; ConvertCommaSeparatedString never passes null here because it
                // handles null first.
                str = propValue.ToString();
            }
            return str;
        }

        /// <summary>
        /// Gets multiple properties values of the specified devices from PVcBridge for the specified device collection.
        /// If fail, return empty response.
        /// </summary>
        /// <param name="path">full path for the device collection</param>
        /// <param name="devices">device collection</param>
        /// <param name="rtPropNameList">property name list</param>
        /// <param name="response">response from the PVcBridge</param>
        /// <returns>True if success/False if fail.</returns>
        bool GetPropertyBlock(string path, List<Device> devices, List<string> rtPropNameList, out string response)
        {
            bool result = false;
            // On failure the response stays empty unless the runtime answered with an error, in
            // which case that error text is returned along with false.
            response = String.Empty;
            try
            {
                List<int> ids = new List<int>();
                foreach (Device device in devices)
                    ids.Add(device.Id);
                // Body shape: [[id1,id2,...],["name1","name2",...]]. Ids are unquoted numbers
                // here, unlike SetProperties. The raw response is returned for the caller to
                // parse.
                string body = "[[" + ConvertCommaSeparatedString(ids) + "],[" + ConvertCommaSeparatedString(rtPropNameList) + "]]";

                response = m_LocalSvc.SendBridgeCommand(path, CMD_GETPROPERTYBLOCK, body, REQ_POST);

                if (!IsResponseError(response))
                {
                    result = true;
                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Gets device list for the specified path.
        /// If fail, return empty device list.
        /// </summary>
        /// <param name="path">full path for the device collection</param>
        /// <param name="devices">device list</param>
        /// <returns>True if success/False if fail.</returns>
        bool EnumDevices(string path, out List<Device> devices)
        {
            bool result = false;
            // Callers always get a non-null list, empty on failure.
            devices = new List<Device>();
            try
            {
                // Both enumeration arguments are null, so the request is not filtered.
                string body = "[null, null]";
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_ENUM, body, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject jResponse = JObject.Parse(response);
                    JArray jDevices = (JArray)jResponse["devices"];

                    for (int i = 0; i < jDevices.Count; i++)
                    {
                        // Each device entry must carry devId and devType; a missing devId makes
                        // the cast throw. Any throw during the loop returns false, but devices may
                        // already hold the entries added before it.
                        int devId = (int)jDevices[i].SelectToken("devId");
                        string devType = (string)jDevices[i].SelectToken("devType");
                        devices.Add(new Device(devId, devType));
                    }

                    result = true;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Gets the runtime property name from the specified property name within the specified type.
        /// </summary>
        /// <param name="rtType">runtime type name</param>
        /// <param name="propName">property name</param>
        /// <param name="rtPropName">runtime property name </param>
        void GetRuntimePropName(Type rtType, string propName, out string rtPropName)
        {
            // Stays empty if the property does not exist or has no RuntimePropertyAttribute;
            // callers treat empty as "use the name as given".
            rtPropName = String.Empty;
            Object type = new RuntimePropertyAttribute();
            Type attributeType = type.GetType();
            // GetProperty throws AmbiguousMatchException if the type has several public properties
            // with that name.
            PropertyInfo propInfo = rtType.GetProperty(propName);
            if (propInfo != null)
            {
                RuntimePropertyAttribute[] attribs = (propInfo.GetCustomAttributes(attributeType, true) as RuntimePropertyAttribute[]);
                if (attribs != null)
                {
                    // Inherited attributes count; only the first attribute found is used.
                    if(attribs.Length > 0)
                    rtPropName = attribs[0].Name;
                }
            }
        }

        /// <summary>
        /// Gets the runtime property names of the specified type.
        /// </summary>
        /// <param name="rtType">runtime type name</param>
        /// <param name="propNameIgnoredList">property name list to be ignored</param>
        /// <param name="rtPropNameList">runtime property name list</param>
        void GetRuntimePropNameList(Type rtType, List<string> propNameIgnoredList, out List<string> rtPropNameList)
        {

            rtPropNameList = new List<string>();
            Object type = new RuntimePropertyAttribute();
            Type attributeType = type.GetType();
            // Reflection order decides the request order, and the response is indexed by it. Any
            // caller that pairs names with values must build both lists from this same order.
            foreach (PropertyInfo propInfo in rtType.GetProperties())
            {
                bool ignored = false;
                if (propNameIgnoredList != null)
                {
                    foreach (string propNameIgnored in propNameIgnoredList)
                    {
                        if (propInfo.Name == propNameIgnored)
                        {
                            ignored = true;
                            break;
                        }
                    }
                }

                if (!ignored)
                {
                    RuntimePropertyAttribute[] attribs = (propInfo.GetCustomAttributes(attributeType, true) as RuntimePropertyAttribute[]);
                    if (attribs != null)
                    {
                        if (attribs.Length > 0)
                            rtPropNameList.Add(attribs[0].Name);
                    }
                }
            }

        }

        /// <summary>
        /// Gets property value list converted from rtObject.
        /// Note: Descendant type rule is applied...
        ///           we should supply the same order of rtPropNameList and rtPropValueList
        ///           for the same object type...
        ///           it can be ensured by using the same rule for obtaining rt property names
        ///           and for obtaining rt property values.
        /// </summary>
        /// <param name="rtObject">object reference</param>
        /// <param name="rtType">type of object</param>
        /// <param name="rtPropNameList">property name list</param>
        /// <param name="rtPropValueList">property value list. This is corresponded to property name list.</param>
        void GetRuntimePropValueList(Object rtObject, Type rtType, List<string> rtPropNameList, out List<object> rtPropValueList)
        {
            rtPropValueList = new List<object>();

            foreach (String rtPropName in rtPropNameList)
            {
                PropertyInfo propInfo;
                GetPropInfoByRuntimePropName(rtType, rtPropName, out propInfo);

                // Throws NullReferenceException if no property on rtType carries this runtime
                // name.
                rtPropValueList.Add(propInfo.GetValue(rtObject, null));
            }
        }

        /// <summary>
        /// Finds property information which is descripted by Runtime Property Name from the specified type.
        /// </summary>
        /// <param name="rtType">Type of runtime class</param>
        /// <param name="rtPropName">Runtime Property Name to find</param>
        /// <param name="propInfo">Reference variable to be updated by property info</param>
        void GetPropInfoByRuntimePropName(Type rtType, string rtPropName, out PropertyInfo propInfo)
        {
            propInfo = null;

            Object type = new RuntimePropertyAttribute();
            Type attributeType = type.GetType();
            // A linear scan over all public properties per lookup, which gives quadratic cost over
            // a type's property list.
            foreach (PropertyInfo p in rtType.GetProperties())
            {
                RuntimePropertyAttribute[] attribs = (p.GetCustomAttributes(attributeType, true) as RuntimePropertyAttribute[]);
                if (attribs != null)
                {
                    if (attribs.Length > 0 && attribs[0].Name == rtPropName)
                    {
                        propInfo = p;
                        break;
                    }
                }
            }
        }
        #endregion

        private void SetApplicationInvalid()
        {
            // ApplicationModified fires on every successful write. ApplicationInvalid fires only
            // on the change from valid to invalid, so repeated writes raise it once.
            m_PVcApplicationManagerEventPublisher.FireApplicationModifiedEvent();
            if (m_bIsValid == true)
            {
                m_bIsValid = false;
                m_PVcApplicationManagerEventPublisher.FireApplicationInvalidEvent();
            }
        }

        #region IPVcSecurityManager Members
        bool IPVcSecurityManager.GetSecuritySession(ref SecuritySession session)
        {
            string path = @"/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"/SecuritySession";
            return GetPropertiesByRef(path, ref session);
        }

        bool IPVcSecurityManager.SetSecuritySessionProperty(string propName, object propValue)
        {
            string path = @"/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"/SecuritySession";
            string rtPropName;
            GetRuntimePropName(typeof(SecuritySession), propName, out rtPropName);
            // Falls back to the caller's name, so a raw runtime property name can also be passed
            // directly.
            if (String.IsNullOrEmpty(rtPropName))
                rtPropName = propName;
            return SetProperty(path, rtPropName, propValue);
        }

        bool IPVcSecurityManager.GetSecuritySessionProperty(string propName, out object propValue)
        {
            string path = @"/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"/SecuritySession";
            string rtPropName;
            GetRuntimePropName(typeof(SecuritySession), propName, out rtPropName);
            if (String.IsNullOrEmpty(rtPropName))
                rtPropName = propName;
            return GetProperty(path, rtPropName, out propValue);
        }

        bool IPVcSecurityManager.GetUser(int id, ref User user)
        {
            // Both ids are formatted with the invariant culture so the path never carries
            // locale-specific digits or group separators.
            String path = @"/Applications/" + m_AppId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"/SecuritySession/Users/" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
            bool result = GetPropertiesByRef(path, ref user);
            if (result)
            {
                // The Id is filled in locally from the argument because the runtime's property
                // list for a user is not relied on to supply it. It is set only on success.
                user.Id = id;
            }
            return result;
        }

        #endregion
    }
}
