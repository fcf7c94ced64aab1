/*
 * Keeps settings by string id and layers them: default settings carry a value and its type, global
 * settings refer to a default by object or by id, and owner-bound settings attach change callbacks
 * or getter and setter pairs to an object.
 */
using System;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam.Setting
{
  public interface IWbSettingManager : IWbPartManager<string, IWbSetting>
  {
    IWbSetting AddDefaultSetting(string id, Type typeOfValue, object value, WbSettingCategory category, string displayName);
    IWbSetting AddGlobalSetting(string id, IWbSetting defaultValue, WbSettingCategory category, string displayName);
    IWbSetting AddGlobalSetting(string id, IWbSetting defaultValue);
    IWbSetting AddGlobalSetting(string id, string idDefault, WbSettingCategory category, string displayName);
    IWbSetting AddGlobalSetting(string id, string idDefault);
    IWbSetting AddSetting(string idSetting, object owner, Action<IWbSetting> onChangeAction);
    IWbSetting AddSetting(string idSetting, object owner, Func<object> getter, Action<object> setter);
    /// <summary>
    /// Works per owner, returning an unsigned count for that owner's settings.
    /// </summary>
    uint RemoveSettings(object owner);
    IWbSetting GetSetting(string idExisting, object owner);
    object GetValue(string idSetting);
    bool GetValue(string idSetting, out object value);
    object GetValue(string idExisting, object owner);
    /// <summary>
    /// Generic form of the owner-scoped lookup, with the result typed by the caller as TSetting.
    /// </summary>
    TSetting GetValue<TSetting>(string idExisting, object owner);
  }
}
