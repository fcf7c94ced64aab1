using System.Linq;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.DeviceConfigPages.ViewModel.StartUp;
using NORSAREX.DeviceGraphicViewCtrl.ViewModel;
using NORSAREX.Enums;
using Xunit;

namespace LightCurtain.Tests
{
    [Collection("Light curtain")]
    public class ConfigPageTests
    {
        /// <summary>A 300 mm hand-resolution stick of the given type with the blanking Rx plug-in and one fixed zone on beams 5-8.</summary>
        private static IDevicesDataManager OneBlankingZone(int windowId, string type, string dipSwitches)
        {
            var manager = LightCurtain.AddDevice(windowId);
            var config = manager.GetDeviceConfiguration(windowId);
            var systemInfo = (ICIPFile)config.GetConfigObject(ConfigObjectKeys.SystemInfoFile);
            Helper.SetCatalogNumber(systemInfo, "450L-" + type + "4HL0300YD");
            systemInfo.SetValue(SystemInfoFullNames.BottomPluginType, "3");
            systemInfo.SetValue(SystemInfoFullNames.DipswitchSettings, dipSwitches);
            var file = config.GetConfigObject(ConfigObjectKeys.ConfigurationFile);
            file.SetValue(LightCurtain.Zone + "0BYTE", "3");
            file.SetValue(LightCurtain.Zone + "1UINT", "5");
            file.SetValue(LightCurtain.Zone + "2UINT", "8");
            file.SetValue(LightCurtain.Zone + "4INT16", "1");
            return manager;
        }

        [Fact]
        public void HardwarePageAndPictureShowTheBlankingZoneAndTheResolutionItLeaves()
        {
            var manager = OneBlankingZone(236, "E", "16");
            var hw = new HwSetupVM(236);
            var zone = hw.BlankingZoneInfo.Values.Single(z => z.BlankingType != BlankingEnum.None);
            Assert.Equal(5, zone.FirstLensBlanking);
            Assert.Equal(8, zone.LastLensBlanking);
            Assert.Equal(32u, ((IHwSetupVM)hw).TotaLenses);
            Assert.Equal(63m, ((IHwSetupVM)hw).ResultingResolutionValue);
            Assert.Equal(SystemStatus.None, new ModeStatusVM(236).SystemStatus);
            manager.Cleanup();
        }

        [Fact]
        public void BlankingReducesTheResolutionOnlyOnAnEnhancedStickWithTeachBlanking()
        {
            var manager = OneBlankingZone(237, "E", "0");
            Assert.Equal(30m, new HwSetupVM(237).ResultingResolutionValue);
            manager = OneBlankingZone(238, "B", "16");
            var standard = new HwSetupVM(238);
            Assert.Empty(standard.BlankingZoneInfo);
            Assert.False(standard.IsBlankingActive);
            manager.Cleanup();
        }
    }
}
