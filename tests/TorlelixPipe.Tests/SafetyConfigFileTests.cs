using System;
using System.Linq;
using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceConfiguration.CIPDataType;
using TORLELIX.ModelInterface.Common;
using Xunit;

namespace TorlelixPipe.Tests
{
    /// <summary>
    /// A safety configuration file of the device configuration (129) packed with its CRC and read back.
    /// </summary>
    public class SafetyConfigFileTests
    {
        private static CIPSafetyConfigFile NewIOConfigFile(byte kind)
        {
            var file = new CIPSafetyConfigFile(eProcessorType.Processor_A, kind) { ConfigDataSize = 3 };
            var filter = new CIPField(file) { Offset = 0, Name = "InputFilter" };
            filter.DataType = new CipDigital<byte>(filter) { ValueType = typeof(byte), BuffSize = 1 };
            var delay = new CIPField(file) { Offset = 1, Name = "DelayTime" };
            delay.DataType = new CipDigital<ushort>(delay) { ValueType = typeof(ushort), BuffSize = 2 };
            file.AddField(filter);
            file.AddField(delay);
            return file;
        }

        [Fact]
        public void PacketCarriesHeaderDataAndBigEndianCrcAndReadsBack()
        {
            var file = NewIOConfigFile((byte)SafetyFileKind.IOConfig);
            file.GetField(0).SetValue("5");
            file.GetField(1).SetValue("300");

            byte[] packet = file.ToPacket();

            // CRC-16/MODBUS of 0A 01 05 2C 01 is 0xFC70.
            Assert.Equal(new byte[] { 0x0A, 0x01, 0x05, 0x2C, 0x01, 0xFC, 0x70 }, packet);
            Assert.Equal(0xFC70, file.FileCRC);
            var back = NewIOConfigFile(0);
            back.FromPacket(packet);
            Assert.Equal(SafetyFileKind.IOConfig, back.FileKind);
            Assert.Equal("300", back.GetField(1).GetValue());
        }

        [Fact]
        public void BitInvertedPacketFromTheDeviceIsReadAsThePlainOne()
        {
            var file = NewIOConfigFile((byte)SafetyFileKind.IOConfig);
            file.GetField(0).SetValue("5");
            byte[] inverted = file.ToPacket().Select(b => (byte)~b).ToArray();

            var back = NewIOConfigFile(0);
            back.FromPacket(inverted);

            Assert.Equal("5", back.GetField(0).GetValue());
            Assert.Equal(file.FileCRC, back.FileCRC);
            Assert.Throws<Exception>(() => back.FromPacket(new byte[3]));
        }
    }
}
