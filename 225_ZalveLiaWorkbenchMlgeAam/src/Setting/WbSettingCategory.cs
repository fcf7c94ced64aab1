/*
 * Setting groups; Misc is zero, so it is the value of a category that was never set.
 */
namespace ZalveLia.Workbench.Mlge.Aam.Setting
{
  /// <summary>
  /// Categories enumeration - they will be shown in the properties view as headers
  /// for the setting's grouping.
  /// </summary>
  public enum WbSettingCategory
  {
    Misc = 0,
    Display,
    Layout
  }
}
