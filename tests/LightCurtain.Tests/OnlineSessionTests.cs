using System.Threading;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Enums;
using RSLinx;
using Xunit;

namespace LightCurtain.Tests
{
    [Collection("Light curtain")]
    public class OnlineSessionTests
    {
        [Fact]
        public void UploadReadsTheDeviceConfigurationAndChecksItsCrc()
        {
            LightCurtain.StandInDevice();
            var manager = LightCurtain.AddDevice(231);
            var session = manager.GetOnlineSession(231);
            try
            {
                Assert.True(session.Upload(LightCurtain.Path));
                Assert.True(session.IsOnline);
                var file = manager.GetDeviceConfiguration(231).GetConfigObject(ConfigObjectKeys.ConfigurationFile);
                Assert.Equal("5", file.GetValue(LightCurtain.Zone + "1UINT"));
                Assert.True(file.CheckCrc(ConfigurationFileFullNames.ConfigurationChecksum, 4, CrcType.CRCAlways));
                session.DisconnectFromDevice(true);
                Assert.False(session.IsOnline);
            }
            finally
            {
                manager.Cleanup();
            }
        }

        [Fact]
        public void DeviceAbsentOrLeavingIsReportedOffline()
        {
            RSLinxDevice device = LightCurtain.StandInDevice();
            var manager = LightCurtain.AddDevice(232);
            var session = manager.GetOnlineSession(232);
            var lost = new ManualResetEventSlim();
            session.ConnectionLost += (s, e) => lost.Set();
            try
            {
                Assert.False(session.ConnectToDevice("PC!AB_ETHIP-1\\10.0.0.99"));
                Assert.False(session.IsOnline);

                Assert.True(session.ConnectToDevice(LightCurtain.Path));
                RSLinxServer.Drivers[0].RemoveDevice("10.0.0.7");
                // The connection check scans every 300 ms.
                Assert.True(lost.Wait(10000));
                Assert.False(session.IsOnline);
            }
            finally
            {
                manager.Cleanup();
            }
        }
    }
}
