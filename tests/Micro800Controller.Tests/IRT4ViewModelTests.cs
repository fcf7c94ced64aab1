using System.Linq;
using Moq;
using SELDALOR.DataAccessor;
using SELDALOR.Expansion.IRT4.ViewModel;
using SELDALOR.IOFramework;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The RTD/thermocouple module IRT4 (095): one channel's page model over the module's
    /// configuration block (6 bytes a channel), read from and written back to the data accessor.
    /// </summary>
    public class IRT4ViewModelTests
    {
        private const string ConfigItem = "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED";

        // Channel 1 enabled with a 100 ohm platinum RTD, 2-wire, 1.50 ohm of cable, 4 ms filter.
        // A type K thermocouple has no wiring and no cable resistance (cleared), and does not
        // allow the 4 ms filter; the channel's reset puts the defaults back and keeps it enabled.
        [Fact]
        public void AThermocoupleHasNoWiringAndTheResetRestoresTheDefaults()
        {
            byte[] defaults = new byte[24];
            defaults[7] = 0x01;
            defaults[8] = 0x70;
            byte[] config = (byte[])defaults.Clone();
            config[6] = 0x80;
            config[7] = 0x00;
            config[8] = 0x10;
            config[10] = 150;
            byte[] stored = null;
            var accessor = new Mock<IConfigDataAccessor>();
            accessor.Setup(a => a.GetConfigItemValue(ConfigItem)).Returns(config);
            accessor.Setup(a => a.SetConfigItemValue(ConfigItem, It.IsAny<object>())).Callback<string, object>((id, value) => stored = (byte[])value);
            var mgr = new Mock<IModuleConfigPageMgr>();
            mgr.Setup(m => m.DataAccessor).Returns(accessor.Object);
            mgr.Setup(m => m.DefaultConfigData).Returns(defaults);

            var channel = new IRT4ViewModel(mgr.Object, 1);
            Assert.True(channel.IsRTDResistanceEnabled);
            Assert.Equal(1.5M, channel.RTDResistance);
            Assert.Equal("4", channel.SelectedFilterUpdateTime.DisplayName);

            channel.SelectedFilterUpdateTime = channel.FilterUpdateTimes.Single(t => t.DisplayName == "8");
            channel.SelectedSensorType = channel.SensorTypes.Single(s => (int)s.Value == 0xA0);
            Assert.False(channel.IsRTDWiringEnabled);
            Assert.Equal(0M, channel.RTDResistance);
            Assert.DoesNotContain(channel.FilterUpdateTimes, t => t.DisplayName == "4");
            Assert.Equal(new byte[] { 0x80, 0xA0, 0x20, 0, 0, 0 }, stored.Skip(6).Take(6));
            Assert.True(channel.IsResetButtonEnabled);

            channel.ResetIRT4Config();
            Assert.Equal(new byte[] { 0x80, 0x01, 0x70, 0, 0, 0 }, stored.Skip(6).Take(6));
            Assert.False(channel.IsResetButtonEnabled);
            Assert.All(stored.Take(6).Concat(stored.Skip(12)), b => Assert.Equal(0, b));
        }
    }
}
