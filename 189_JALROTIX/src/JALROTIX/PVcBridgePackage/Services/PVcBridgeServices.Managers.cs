using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using Newtonsoft.Json.Linq;
using IAlarmMgr = PVcBridgePackage.Interfaces.IPVcAlarmManager;
using ICommMgr = PVcBridgePackage.Interfaces.IPVcCommunicationManager;
using ILocaleMgr = PVcBridgePackage.Interfaces.IPVcLocaleManager;

namespace JALROTIX.PVcBridgePackage.Services
{
    /// <summary>
    /// The alarm, communication and locale preference members of the bridge contract, and the
    /// writing of a whole panel device, in the way of the other managers: each object lives under
    /// the current application in the runtime (AlarmManager, CommunicationManager, LocaleManager)
    /// and is read and written through its runtime property names.
    /// </summary>
    public partial class PVcBridgeServices
    {
        private string AppPath(string rest)
        {
            return "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + rest;
        }

        /// <summary>Writes every runtime property of obj in one request: [[names],[values]].</summary>
        private bool SetAllProperties(string path, object obj)
        {
            List<string> names;
            GetRuntimePropNameList(obj.GetType(), null, out names);
            List<object> values;
            GetRuntimePropValueList(obj, obj.GetType(), names, out values);
            string body = "[[" + ConvertCommaSeparatedString(names) + "],[" + ConvertCommaSeparatedString(values) + "]]";
            try
            {
                if (!IsResponseError(m_LocalSvc.SendBridgeCommand(path, CMD_SETPROPERTY, body, REQ_POST)))
                {
                    SetApplicationInvalid();
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>Adds one object to a collection, with the given first properties, and gives
        /// back its id (0 where the runtime refused it).</summary>
        private int AddObject(string path, List<string> names, List<object> values)
        {
            string body = "[\"\",[" + ConvertCommaSeparatedString(names) + "],[" + ConvertCommaSeparatedString(values) + "]]";
            try
            {
                string response = m_LocalSvc.SendBridgeCommand(path, CMD_ADD, body, REQ_POST);
                if (!IsResponseError(response))
                {
                    SetApplicationInvalid();
                    return (int)JObject.Parse(response).SelectToken("devices[0].devId");
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        private bool RemoveObject(string path)
        {
            try
            {
                if (!IsResponseError(m_LocalSvc.SendBridgeCommand(path, CMD_REMOVE, "[false]", REQ_POST)))
                {
                    SetApplicationInvalid();
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        #region IPVcAlarmManager

        bool IAlarmMgr.GetGlobalAlarmSetting(ref GlobalAlarmSetting globalAlarmSetting)
        {
            return GetPropertiesByRef(AppPath("/AlarmManager"), ref globalAlarmSetting);
        }

        bool IAlarmMgr.SetGlobalAlarmSettingProperty(string propName, object propValue)
        {
            string rtPropName;
            GetRuntimePropName(typeof(GlobalAlarmSetting), propName, out rtPropName);
            return SetProperty(AppPath("/AlarmManager"), string.IsNullOrEmpty(rtPropName) ? propName : rtPropName, propValue);
        }

        /// <summary>Adds an alarm with the defaults of AlarmConfigSpec.</summary>
        bool IAlarmMgr.AddAlarmConfigSpec(out int id)
        {
            return ((IAlarmMgr)this).AddAlarmConfigSpec(new AlarmConfigSpec(), out id);
        }

        /// <summary>Adds an alarm with every property of the given one.</summary>
        bool IAlarmMgr.AddAlarmConfigSpec(AlarmConfigSpec alarm, out int id)
        {
            List<string> names;
            GetRuntimePropNameList(typeof(AlarmConfigSpec), null, out names);
            List<object> values;
            GetRuntimePropValueList(alarm, typeof(AlarmConfigSpec), names, out values);
            id = AddObject(AppPath("/AlarmManager/AlarmConfigSpecs"), names, values);
            return id != 0;
        }

        /// <summary>One result per id, in the order of the ids.</summary>
        void IAlarmMgr.RemoveAlarmConfigSpecs(List<int> ids, out List<bool> results)
        {
            results = ids.Select(id => RemoveObject(AppPath("/AlarmManager/AlarmConfigSpecs/" + id.ToString(CultureInfo.InvariantCulture)))).ToList();
        }

        bool IAlarmMgr.SetAlarmConfigSpecProperty(int id, string propName, object propValue)
        {
            string rtPropName;
            GetRuntimePropName(typeof(AlarmConfigSpec), propName, out rtPropName);
            return SetProperty(AppPath("/AlarmManager/AlarmConfigSpecs/" + id.ToString(CultureInfo.InvariantCulture)),
                string.IsNullOrEmpty(rtPropName) ? propName : rtPropName, propValue);
        }

        bool IAlarmMgr.GetAlarmConfigSpec(int id, out AlarmConfigSpec alarm)
        {
            bool result = GetProperties(AppPath("/AlarmManager/AlarmConfigSpecs/" + id.ToString(CultureInfo.InvariantCulture)), out alarm);
            if (result)
            {
                alarm.Id = id;
            }
            return result;
        }

        /// <summary>Every alarm or none, as the tag lists.</summary>
        bool IAlarmMgr.GetAlarmConfigSpecs(out List<AlarmConfigSpec> alarms)
        {
            alarms = new List<AlarmConfigSpec>();
            List<Device> devices;
            if (!EnumDevices(AppPath("/AlarmManager/AlarmConfigSpecs"), out devices))
            {
                return false;
            }
            foreach (Device device in devices)
            {
                AlarmConfigSpec alarm;
                if (!((IAlarmMgr)this).GetAlarmConfigSpec(device.Id, out alarm))
                {
                    alarms.Clear();
                    return false;
                }
                alarms.Add(alarm);
            }
            return true;
        }

        /// <summary>The alarm's message in the application language.</summary>
        bool IAlarmMgr.GetAlarmConfigSepcMessage(int id, out string message)
        {
            return GetAlarmText(id, "AlarmMessage", out message);
        }

        /// <summary>The subject of the alarm's e-mail in the application language.</summary>
        bool IAlarmMgr.GetAlarmConfigSepcSubject(int id, out string Subject)
        {
            return GetAlarmText(id, "EmailTitle", out Subject);
        }

        private bool GetAlarmText(int id, string propName, out string text)
        {
            string rtPropName;
            GetRuntimePropName(typeof(AlarmConfigSpec), propName, out rtPropName);
            object value;
            bool result = GetProperty(AppPath("/AlarmManager/AlarmConfigSpecs/" + id.ToString(CultureInfo.InvariantCulture)), rtPropName, out value);
            text = result ? Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty : string.Empty;
            return result;
        }

        #endregion

        #region IPVcCommunicationManager

        /// <summary>Takes the communication setting back to the one that the application was last
        /// saved with.</summary>
        bool ICommMgr.LoadLastSavedCommunicationSetting()
        {
            return SetProperty(AppPath("/CommunicationManager"), "LoadLastSaved", true);
        }

        /// <summary>The communication setting: the JSON text of the project's channels and
        /// devices.</summary>
        bool ICommMgr.GetCommunicationSetting(out string setting)
        {
            object value;
            bool result = GetProperty(AppPath("/CommunicationManager"), "CommunicationSetting", out value);
            setting = value as string ?? string.Empty;
            return result;
        }

        bool ICommMgr.SetCommunicationSetting(string setting)
        {
            return SetProperty(AppPath("/CommunicationManager"), "CommunicationSetting", setting);
        }

        #endregion

        #region IPVcLocaleManager: locale preferences, startup language, language filter

        /// <summary>The id of the preference of a language in the LocalePreferences collection, or
        /// 0 where the application has none.</summary>
        private int FindLocalePreference(EnumLanguage language)
        {
            string path = AppPath("/LocaleManager/LocalePreferences");
            List<Device> devices;
            string response;
            if (!EnumDevices(path, out devices) || devices.Count == 0
                || !GetPropertyBlock(path, devices, new List<string> { "LCID" }, out response))
            {
                return 0;
            }
            JArray rows = (JArray)JObject.Parse(response)["valBlock"];
            for (int i = 0; i < rows.Count; i++)
            {
                JToken lcid = rows[i][0];
                if (lcid.Type != JTokenType.Null && Convert.ToInt32(((JValue)lcid).Value, CultureInfo.InvariantCulture) == (int)language)
                {
                    return devices[i].Id;
                }
            }
            return 0;
        }

        private string LocalePreferencePath(int id)
        {
            return AppPath("/LocaleManager/LocalePreferences/" + id.ToString(CultureInfo.InvariantCulture));
        }

        bool ILocaleMgr.GetLocalePreferences(out List<EnumLanguage> languages)
        {
            languages = new List<EnumLanguage>();
            string path = AppPath("/LocaleManager/LocalePreferences");
            List<Device> devices;
            if (!EnumDevices(path, out devices))
            {
                return false;
            }
            string response;
            if (devices.Count > 0)
            {
                if (!GetPropertyBlock(path, devices, new List<string> { "LCID" }, out response) || IsResponseError(response))
                {
                    return false;
                }
                foreach (JToken row in (JArray)JObject.Parse(response)["valBlock"])
                {
                    languages.Add((EnumLanguage)Convert.ToInt32(((JValue)row[0]).Value, CultureInfo.InvariantCulture));
                }
            }
            return true;
        }

        /// <summary>Adds a preference, with the defaults of LocalePreference, for each language
        /// that the application has none of; a language it has already gives false.</summary>
        void ILocaleMgr.AddLocalePreferences(List<EnumLanguage> languages, out List<bool> results)
        {
            results = new List<bool>();
            foreach (EnumLanguage language in languages)
            {
                bool added = false;
                if (FindLocalePreference(language) == 0)
                {
                    var preference = new LocalePreference { LCID = language };
                    List<string> names;
                    GetRuntimePropNameList(typeof(LocalePreference), null, out names);
                    List<object> values;
                    GetRuntimePropValueList(preference, typeof(LocalePreference), names, out values);
                    added = AddObject(AppPath("/LocaleManager/LocalePreferences"), names, values) != 0;
                }
                results.Add(added);
            }
            if (results.Contains(true))
            {
                m_PVcLocaleManagerEventPublisher.FireLocalePreferenceListChangedEvent();
            }
        }

        void ILocaleMgr.RemoveLocalePreferences(List<EnumLanguage> languages, out List<bool> results)
        {
            results = new List<bool>();
            foreach (EnumLanguage language in languages)
            {
                int id = FindLocalePreference(language);
                results.Add(id != 0 && RemoveObject(LocalePreferencePath(id)));
            }
            if (results.Contains(true))
            {
                m_PVcLocaleManagerEventPublisher.FireLocalePreferenceListChangedEvent();
            }
        }

        /// <summary>English (United States) where the application names no startup language.</summary>
        bool ILocaleMgr.GetStartupLanguage(out EnumLanguage language)
        {
            language = EnumLanguage.ENGLISH_UNITED_STATES;
            object value;
            if (!GetProperty(AppPath("/LocaleManager"), "StartupLanguage", out value))
            {
                return false;
            }
            if (value != null)
            {
                language = (EnumLanguage)Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            return true;
        }

        bool ILocaleMgr.SetStartupLanguage(EnumLanguage language)
        {
            return SetProperty(AppPath("/LocaleManager"), "StartupLanguage", (int)language);
        }

        bool ILocaleMgr.GetLocalePreference(EnumLanguage language, ref LocalePreference pref)
        {
            int id = FindLocalePreference(language);
            return id != 0 && GetPropertiesByRef(LocalePreferencePath(id), ref pref);
        }

        bool ILocaleMgr.SetLocalePreference(EnumLanguage language, LocalePreference pref)
        {
            int id = FindLocalePreference(language);
            return id != 0 && SetAllProperties(LocalePreferencePath(id), pref);
        }

        /// <summary>Chooses the language whose texts the text records give and take (for import,
        /// export and the language editor).</summary>
        bool ILocaleMgr.SetLanguageFilter(EnumLanguage language)
        {
            if (!SetProperty(AppPath("/TextManager"), "LanguageFilter", (int)language))
            {
                return false;
            }
            m_LanguageFilter = language;
            return true;
        }

        bool ILocaleMgr.SetLocalePreferenceProperty(EnumLanguage language, string propertyName, object value)
        {
            int id = FindLocalePreference(language);
            string rtPropName;
            GetRuntimePropName(typeof(LocalePreference), propertyName, out rtPropName);
            return id != 0 && SetProperty(LocalePreferencePath(id), string.IsNullOrEmpty(rtPropName) ? propertyName : rtPropName, value);
        }

        void ILocaleMgr.GetLocalePreferenceProperty(EnumLanguage language, string propertyName, out object value)
        {
            value = null;
            int id = FindLocalePreference(language);
            string rtPropName;
            GetRuntimePropName(typeof(LocalePreference), propertyName, out rtPropName);
            if (id != 0)
            {
                GetProperty(LocalePreferencePath(id), string.IsNullOrEmpty(rtPropName) ? propertyName : rtPropName, out value);
            }
        }

        #endregion

        /// <summary>Writes every runtime property of the meta object to its device.</summary>
        bool IPVcPanelDevices.SetPanelDeviceProperties(int screenId, int deviceId, MetaObject metaObject)
        {
            return SetAllProperties(AppPath("/Screens/" + screenId.ToString(CultureInfo.InvariantCulture)
                + "/PanelDevices/" + deviceId.ToString(CultureInfo.InvariantCulture)), metaObject);
        }
    }
}
