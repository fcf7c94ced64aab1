using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceConfiguration.CIPDataType;
using Xunit;

namespace DeviceLayer.Tests
{
    // CIP data types (129) as the CIP creators (319) build them, fed with device buffers.
    public class CipDataTypeRegressionTests
    {
        // A block whose length field is one USINT wide and counts bytes, capped by a UINT: the
        // buffer the device sends is read back and written out unchanged.
        [Fact]
        public void DataBlockWithDynamicSizeKeepsTheDeviceBuffer()
        {
            var block = new CIPDyncDataBlockWithDyncSize(typeof(byte), typeof(ushort), new CIPAttribute(new CIPObject()));
            block.MaxLength = 10;
            byte[] device = { 3, 0x0A, 0x0B, 0x0C };

            block.SetBuffer(device);

            Assert.Equal(device, block.GetBuffer());
        }

        // A device reply with no language entries still leaves the default entry in place.
        [Fact]
        public void StringIWithNoEntriesFromTheDeviceReadsEmpty()
        {
            var text = new CIPStringI(null);

            text.SetBuffer(new byte[] { 0 });

            Assert.Equal(string.Empty, text.GetValue());
        }
    }
}
