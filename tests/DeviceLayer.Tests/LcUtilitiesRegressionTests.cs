using NORSAREX.Device.Interfaces;
using Xunit;

namespace DeviceLayer.Tests
{
    public class LcUtilitiesRegressionTests
    {
        [Fact]
        public void SixBitFieldsAreWrittenToTheirOwnBitsOnly()
        {
            // A field at the start leaves the neighbouring bit 6 set.
            var buffer = new byte[] { 0xFF };
            LcUtilities.SetBitsValueToBytes(0, buffer, 0, LcUtilities.FwOneCharBitsLen);
            Assert.Equal(0xC0, buffer[0]);

            // A field that ends at the buffer end is still written.
            buffer = new byte[] { 0x00 };
            LcUtilities.SetBitsValueToBytes(0x3F, buffer, 2, LcUtilities.FwOneCharBitsLen);
            Assert.Equal(0xFC, buffer[0]);

            // The tenth character of the third unit keeps its place at bit 182.
            Assert.Equal(182, LcUtilities.SetBitStartPos(176));
        }
    }
}
