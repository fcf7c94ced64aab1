using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.DeviceConfigPages.ViewModel.StartUp;
using NORSAREX.Enums;
using Xunit;

namespace LightCurtain.Tests
{
    [Collection("Light curtain")]
    public class PluginTypeRegressionTests
    {
        [Fact]
        public void OnlineTxStickKeepsItsCombinedPluginValueOfSixteen()
        {
            var manager = LightCurtain.AddDevice(239);
            LightCurtain.StandInDevice();
            var session = manager.GetOnlineSession(239);
            try
            {
                Assert.True(session.ConnectToDevice(LightCurtain.Path));
                var systemInfo = (ICIPFile)manager.GetDeviceConfiguration(239).GetConfigObject(ConfigObjectKeys.SystemInfoFile);
                systemInfo.SetValue(SystemInfoFullNames.StickRole, "1");
                // Tx plug-in 1 and no Rx part: 1 * 16 + 0.
                systemInfo.SetValue(SystemInfoFullNames.BottomPluginType, "16");
                Assert.Equal(ConnectionPluginTxType.Tdx, new HwSetupVM(239).ConnectionPluginTx);
                Assert.Equal("16", systemInfo.GetValue(SystemInfoFullNames.BottomPluginType));
                session.DisconnectFromDevice(true);
            }
            finally
            {
                manager.Cleanup();
            }
        }
    }
}
