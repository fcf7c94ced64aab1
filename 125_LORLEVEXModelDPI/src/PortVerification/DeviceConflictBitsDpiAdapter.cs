/*
 * Reads a device's conflict bits over DPI. GetReadMessage builds a get request for class 0x2E,
 * instance 0, attribute 3 on the given port. The static TryParseData decodes the reply into a
 * ConflictBits value. The translator overrides let the base class run that read, taking the port
 * details from the owner's Manager.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PortVerification
{
    public class DeviceConflictBitsDpiAdapter : DpiItemTranslator<ConflictBits>
    {
        public DeviceConflictBitsDpiAdapter(IDpiDeviceConflictBits owner)
            : base(owner, owner.Manager.Connection)
        { }

        public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x2E,
                InstanceNumber = 0x00,
                AttributeNumber = 0x03
            };
        }

        public static Result TryParseData(Byte[] data, ref int startIndex, out ConflictBits value)
        {
            value = null;
            // The reply must hold at least 10 bytes from startIndex; otherwise value stays null,
            // startIndex is unchanged and the failing result is returned.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 10);
            if (result.IsSuccess())
            {
                // Five consecutive 16-bit words, each cast to PortBitFlags; BitConverter reads
                // them in the host's byte order.
                UInt16 bit1 = BitConverter.ToUInt16(data, startIndex);
                UInt16 bit2 = BitConverter.ToUInt16(data, startIndex + 2);
                UInt16 bit3 = BitConverter.ToUInt16(data, startIndex + 4);
                UInt16 bit4 = BitConverter.ToUInt16(data, startIndex + 6);
                UInt16 bit5 = BitConverter.ToUInt16(data, startIndex + 8);

                value = new ConflictBits((PortBitFlags)bit1, (PortBitFlags)bit2, (PortBitFlags)bit3, (PortBitFlags)bit4, (PortBitFlags)bit5);
                // Moves the caller's cursor past the consumed words, e.g. from 4 to 14, so later
                // fields can be parsed from the same buffer.
                startIndex += 10;
            }
            return result;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            byte portNumber = ((IDpiDeviceConflictBits)Owner).Manager.Port.Number;
            bool virtualPort = ((IDpiDeviceConflictBits)Owner).Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, virtualPort);
        }

        protected override Result TryParseData(byte[] data, object translatorToken,
            ref int startIndex, out ConflictBits value)
        {
            return TryParseData(data, ref startIndex, out value);
        }
    }
}
