using System.Linq;
using ixmeRex.DNP3Config;
using ixmeRex.IXMS;
using Xunit;

namespace CommModule.Tests
{
    // The iXMS add-in's statistics blocks and DNP3 device attributes (372).
    public class IxmsRegressionTests
    {
        // The DNP3 statistics written by Encode are read back by Decode, the last counter too.
        [Fact]
        public void Dnp3OutstationStatsRoundTrip()
        {
            var stats = new IXMSDNP3OutstationStats { AppMsgSent = 5, InvalidTagAddress = 9 };
            stats.Encode();
            var read = new IXMSDNP3OutstationStats { RawData = stats.RawData };

            Assert.True(read.Decode());
            Assert.Equal(new uint[] { 5, 9 }, new[] { read.AppMsgSent, read.InvalidTagAddress });
        }

        // The EtherNet/IP CIP statistics written by Encode are read back by Decode.
        [Fact]
        public void EnipCipStatsRoundTrip()
        {
            var stats = new IXMSENIPObjectCIPStats { Class1TimeoutCount = 3, InvalidTagAddress = 7 };
            stats.Encode();
            var read = new IXMSENIPObjectCIPStats { RawData = stats.RawData };

            Assert.True(read.Decode());
            Assert.Equal(new uint[] { 3, 7 }, new[] { read.Class1TimeoutCount, read.InvalidTagAddress });
        }

        // An 8-byte power status reply gives one state per peripheral.
        [Fact]
        public void DevicePowerStatusReplyIsDecoded()
        {
            var stats = new IXMSDeviceStats { RawData = new byte[] { 2, 1, 1, 1, 1, 1, 1, 2 } };

            Assert.True(stats.Decode());
            Assert.Equal(new[] { IXMSDevicePowerStatus.ON, IXMSDevicePowerStatus.OFF, IXMSDevicePowerStatus.ON }, new[] { stats.Adc, stats.Dac, stats.PvSensor });
        }

        // Counter event points (group 22) report counter event support, not frozen counter events.
        [Fact]
        public void CounterEventPointsReportCounterEventSupport()
        {
            var config = new IXMSDNP3OutstationConfig();
            config.OutstationItems.Add(new IXMSDNP3OutstationMapItem { DNPGroup = 22, DNPVariation = 1, DNPIndexCount = 2 });
            config.BuildDeviceAttributeConfiguration();

            string Support(int variation) => config.DeviceAttributes.Single(a => a.VariationCode == variation).Data;
            Assert.Equal(new[] { "01000000", "00000000" }, new[] { Support(227), Support(225) });
        }
    }
}
