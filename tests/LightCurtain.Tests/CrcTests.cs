using NORSAREX.CIPFactory;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Enums;
using Xunit;

namespace LightCurtain.Tests
{
    [Collection("Light curtain")]
    public class CrcTests
    {
        [Fact]
        public void EveryConfigurationMustMatchItsChecksum()
        {
            LightCurtain.AddDevice(239);
            var sealedFile = ConfigObjectFactory.CreateConfigObject("00370100");
            byte[] packet = LightCurtain.Seal(sealedFile, ConfigurationFileFullNames.ConfigurationChecksum, 4);

            var read = ConfigObjectFactory.CreateConfigObject("00370100");
            read.FromPacket(packet);
            Assert.True(read.CheckCrc(ConfigurationFileFullNames.ConfigurationChecksum, 4, CrcType.CRCAlways));

            // One byte of the last configuration changed on the way.
            packet[3 * packet.Length / 4 + 1] ^= 1;
            read.FromPacket(packet);
            Assert.False(read.CheckCrc(ConfigurationFileFullNames.ConfigurationChecksum, 4, CrcType.CRCAlways));
            Assert.True(read.CheckCrc(ConfigurationFileFullNames.ConfigurationChecksum, 3, CrcType.CRCAlways));
        }

        [Fact]
        public void UntilFirstChangeTheChecksumHoldsOnlyForWhatWasRead()
        {
            LightCurtain.AddDevice(240);
            var read = ConfigObjectFactory.CreateConfigObject("00370101");
            read.FromPacket(new byte[read.ToPacket().Length]);
            Assert.False(read.CheckCrc(SystemInfoFullNames.SystemInfomationChecksum, 1, CrcType.CRCUntilFirstChange));

            // A value changed here: its checksum is made again when it goes to the device.
            read.SetValue(SystemInfoFullNames.BottomPluginType, "3");
            Assert.True(read.CheckCrc(SystemInfoFullNames.SystemInfomationChecksum, 1, CrcType.CRCUntilFirstChange));
            Assert.False(read.CheckCrc(SystemInfoFullNames.SystemInfomationChecksum, 1, CrcType.CRCAlways));
        }
    }
}
