using LORLEVEX.Utilities.CIP;
using System.Linq;
using LORLEVEX.Utilities.Message;
using Xunit;

namespace DriveModel.Tests
{
    public class CipMessageTests
    {
        [Fact]
        public void CipRequestIsBuiltAndItsPathParsedBack()
        {
            var message = new CipMessage
            {
                ServiceNumber = 0x0E,
                IOI = CipMessage.CreateIoi(0x93, 0x1234, 7, true),
            };

            Assert.Equal(new byte[] { 0x0E, 4, 0x20, 0x93, 0x25, 0x00, 0x34, 0x12, 0x30, 0x07 }, message.ToArray());

            int index = 0;
            Assert.True(message.TryParseIoiToCia(true, ref index, out uint classNumber, out uint? instance, out uint? attribute));
            Assert.Equal(0x93u, classNumber);
            Assert.Equal(0x1234u, instance);
            Assert.Equal(7u, attribute);
            Assert.Equal(message.IOI.Length, index);
        }

        [Fact]
        public void BackplanePathCarriesTheElectronicKey()
        {
            var key = new AsaKey(1, 0x7B, 0x44, 3, 2);
            byte[] ioi = CipMessage.CreateIoi(5, key, true, 1, 1, true);

            Assert.Equal(new byte[] { 0x01, 0x05, 0x34, 0x04 }, ioi.Take(4));
            Assert.Equal(key.ToByteArray(), ioi.Skip(4).Take(8).Select((b, i) => i == 6 ? (byte)(b & 0x7F) : b));
        }
    }
}
