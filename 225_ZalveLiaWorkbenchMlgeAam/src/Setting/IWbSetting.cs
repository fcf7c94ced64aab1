/*
 * One named setting with its value, kind, category and display name, observable both before and
 * after each change.
 */
using System.ComponentModel;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam.Setting
{
  public interface IWbSetting : IWbPart, INotifyPropertyChanged, INotifyPropertyChanging
  {
    string Id { get; }
    WbSettingStatus Status { get; }
    /// <summary>
    /// Kind is a flags value, so a setting can be marked Global and Default at once.
    /// </summary>
    WbSettingKind Kind { get; }
    System.Type ValueType { get; } // To manage validity of setting when it is modified.
    WbSettingCategory Category { get; }
    string DisplayName { get; }

    // Getting/setting
    IWbSetting DefaultValue { get; }
    object Value { get; set; }

    /// <summary>
    /// Resets to default value.
    /// </summary>
    void ResetToDefaultValue();
  }
}
