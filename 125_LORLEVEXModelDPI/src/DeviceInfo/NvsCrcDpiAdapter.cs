/*
 * Reads the NVS CRC over DPI in either its 16-bit or 32-bit form. The owner's Is32Bit flag selects
 * both the attribute requested (0x23 or 0x0B) and the width parsed from the reply. InitRead stores
 * that flag as the translator token. The parse of the reply then uses the width captured when the
 * request was built rather than reading the owner again.
 */
using System;

using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{

    public class NvsCrcDpiAdapter : DpiItemTranslator<CrcValue>
    {
        public NvsCrcDpiAdapter(IDpiNvsCrcValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiNvsCrcValue src)
        {
            bool expected32Bit = src.Is32Bit;

            IDpiModuleData moduleData = (IDpiModuleData)src.Manager;
            byte portNumber = moduleData.Port.Number;
            bool isVirtual = moduleData.IsVirtualDevice;

            return GetReadMessage(portNumber, isVirtual, expected32Bit);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, bool is32Bit)
        {
            var msg = new DpiMessage();

            msg.ServiceType = DpiService.DpiGet;
            msg.Path = DpiParsing.GetMessagePath(portNumber, isVirtual);
            msg.ClassNumber = 0x01;
            msg.InstanceNumber = 0;
            // The cast keeps the conditional typed as byte; without it the result would be int and
            // would not assign.
            msg.AttributeNumber = is32Bit ? (byte)0x23 : (byte)0x0B;
            msg.Priority = MessagePriority.Low;

            return msg;
        }

        public static Result TryParseData(byte[] data, bool is32Bit, ref int startIndex, out CrcValue value)
        {
            value = default(CrcValue);
            Result ret;
            if (is32Bit)
            {
                ret = DpiParsing.VerifyMinSize(data, startIndex, 4);
                if (ret.IsSuccess())
                {
                    // The 32-bit path needs 4 bytes; on a little-endian host, bytes 78 56 34 12
                    // give 0x12345678.
                    value = new CrcValue(BitConverter.ToUInt32(data, startIndex), false);
                }
            }
            else
            {
                ret = DpiParsing.VerifyMinSize(data, startIndex, 2);
                if (ret.IsSuccess())
                {
                    // The 16-bit path needs only 2 bytes, and the value is widened into the same
                    // CrcValue type. For example, bytes 34 12 give 0x1234.
                    value = new CrcValue(BitConverter.ToUInt16(data, startIndex), false);
                }
            }

            return ret;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var owner = (IDpiNvsCrcValue)Owner;
            translatorToken = owner.Is32Bit;

            var ret = GetReadMessage(owner);
            return ret;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out CrcValue value)
        {
            // The token must be the bool boxed by InitRead; any other token would make this
            // unboxing throw.
            var is32Bit = (bool)translatorToken;
            return NvsCrcDpiAdapter.TryParseData(data, is32Bit, ref startIndex, out value);
        }
    }
}
