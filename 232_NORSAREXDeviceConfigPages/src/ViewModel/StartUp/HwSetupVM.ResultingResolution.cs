/*
 * Computes the resolution shown to the user: the nominal resolution from the catalog number, or,
 * for Enhanced hardware with blanking active on the Rx plug-in, the larger of that and the value
 * Plugins calculates from the plug-in, the lens range and the current blanking zones.
 * ResultingResolution turns that number into display text, either the enum's own display string or
 * a millimetre and inch text, and two flags report whether the value is visible and whether
 * blanking is active.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    using System.Linq;
    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Services;
    using NORSAREX.Device.Interfaces;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Enums;
    using NORSAREX.Plugin;

    /// <summary>
    /// Hardware setup view model
    /// </summary>
    public partial class HwSetupVM : HWBase, IHwSetupVM
    {
        /// <summary>
        /// Gets a value indicating whether resulting resolution visibility
        /// </summary>
        public bool ResultingResolutionVisibility
        {
            get
            {
                // Only Enhanced hardware shows a resulting resolution; an unknown type hides it.
                return this.LightCurtainHwType == null ? false : this.LightCurtainHwType.Value.Equals(HwType.Enhanced);
            }
        }

        /// <summary>
        /// Gets resulting resolution value
        /// </summary>
        public decimal ResultingResolutionValue
        {
            get
            {
                if (this.Resolution == null)
                {
                    // Zero signals no resolution to ResultingResolution, which then shows empty
                    // text.
                    return 0;
                }

                // SystemInfo returns SystemInfoFile, so this check and the calculation look at the
                // same system info.
                if (this.LightCurtainHwType != null && 
                    this.LightCurtainHwType.Value.Equals(HwType.Enhanced) &&
                    this.ConnectionPluginRx != null && 
                    Plugins.IsBlankingActive(this.ConnectionPluginRx.Value, this.SystemInfo))
                {
                  // Reading BlankingZoneInfo here may build and cache the zone list on first use.
                  decimal millimeter = Plugins.CalculatedResolution(
                      (ConnectionPluginRxType)this.ConnectionPluginRx,
                      this.SystemInfoFile,
                      (HwResolution)this.Resolution,
                      (int)this.FirstLensNo,
                      (int)this.LastLensNo,
                      this.BlankingZoneInfo.Values.ToArray());

                  // The enum's numeric value is taken as millimetres and the larger value wins,
                  // e.g. nominal 30 with a calculated 45 gives 45, while a calculated 25 gives 30.
                  if (millimeter > (ushort)((HwResolution)this.Resolution))
                  {
                    return millimeter;
                  }

                  return (ushort)this.Resolution;
                }
                else
                {
                    return (ushort)((HwResolution)this.Resolution);
                }
            }
        }

        /// <summary>
        /// Gets Resulting Resolution Text
        /// convert from Value to string
        /// </summary>
        public string ResultingResolution
        {
            get
            {
                if (this.ResultingResolutionValue != 0 && this.Resolution != null)
                {
                    // A value above nominal is shown as millimetres with inches; an unchanged
                    // value uses the enum's display string, so the wording matches the resolution
                    // list.
                    if (this.ResultingResolutionValue != (ushort)((HwResolution)this.Resolution))
                    {
                        return ConvertMillMeterToInchDisplayText(this.ResultingResolutionValue);
                    }
                    else
                    {
                        return this.GetResulotionText((HwResolution)this.Resolution);
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool IsBlankingActive
        {
            get
            {
                // Same conditions as the blanking branch of ResultingResolutionValue, without the
                // resolution check.
                if (this.LightCurtainHwType == null || 
                    !this.LightCurtainHwType.Value.Equals(HwType.Enhanced))
                {
                    return false;
                }

                if (this.ConnectionPluginRx != null)
                {
                    return Plugins.IsBlankingActive(this.ConnectionPluginRx.Value, this.SystemInfo);
                }
                
                return false;
            }
        }

        private bool IsDipSwitchSettingsDefault
        {
            get
            {
                string dipSwitchSettingStr = this.SystemInfoFile.GetValue(CIPFullName.SystemInfoFullNames.DipswitchSettings);
                // Only the exact text "0" counts as default; an empty or any other value makes
                // ResetDipSwitchSetting show its message.
                return string.IsNullOrWhiteSpace(dipSwitchSettingStr) == false && dipSwitchSettingStr.Equals("0");
            }
        }

        private string GetResulotionText(HwResolution resolution)
        {
            // The display text comes from EnumItem, the same wrapper used for the selection lists.
            return new EnumItem<HwResolution>(resolution).DisplayString;
        }
    }
}
