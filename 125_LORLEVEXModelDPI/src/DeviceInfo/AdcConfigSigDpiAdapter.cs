/*
 * Builds DPI Get and Set messages for a 16-byte signature attribute of the device and parses
 * replies into AdcConfigSigValue. The read message is addressed from the owner's module port
 * number and virtual-device flag. The write message is the read message changed to a Set at high
 * priority, carrying the Guid's bytes. Parsing checks that 16 bytes are available, turns them into
 * a Guid and moves the start index past them. The translator hooks keep no per-request state, so
 * both set a null token.
 */
using System;

using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class AdcConfigSigDpiAdapter : DpiItemWriteTranslator<AdcConfigSigValue>
    {
        public AdcConfigSigDpiAdapter(IStdDriveAdcConfigSignatureValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IStdDriveAdcConfigSignatureValue src)
        {
            IDpiModuleData moduleData = (IDpiModuleData)src.Manager;
            byte portNumber = moduleData.Port.Number;
            bool isVirtual = moduleData.IsVirtualDevice;

            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            var msg = new DpiMessage();

            msg.ServiceType = DpiService.DpiGet;
            msg.Path = DpiParsing.GetMessagePath(portNumber, isVirtual);
            msg.ClassNumber = 0x01;
            msg.InstanceNumber = 0;
            msg.AttributeNumber = 0x26;
            msg.Priority = MessagePriority.Low;

            return msg;
        }

        /// <summary>
        /// On a short buffer the value stays default and startIndex is not moved, so the caller can
        /// rely on the index only after a success.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out AdcConfigSigValue value)
        {
            value = default(AdcConfigSigValue);
            Result ret = DpiParsing.VerifyMinSize(data, startIndex, 16);
            if (ret.IsSuccess())
            {
                // Exactly 16 bytes are copied because the Guid(byte[]) constructor rejects any
                // other length.
                byte[] toParse = data.SubArray(startIndex, 16);

                // Guid(byte[]) reads the first three fields little-endian, which mirrors
                // ToByteArray in GetBytes. A signature that is read and then written back
                // therefore yields the same 16 bytes.
                var sigAsGuid = new Guid(toParse);
                value = new AdcConfigSigValue(sigAsGuid, false);
                startIndex += 16;
            }

            return ret;
        }

        /// <summary>
        /// converts a guid into a byte[] compatible with dpi (Microsoft GUID serialization format, i.e. little endian
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] GetBytes(Guid value)
        {
            return value.ToByteArray();
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IStdDriveAdcConfigSignatureValue)Owner);
        }

        /// <summary>
        /// The Set reuses the Get addressing, so reads and writes always target the same attribute
        /// and port.
        /// </summary>
        protected override OnlineMessage InitWrite(AdcConfigSigValue value, out object translatorToken)
        {
            DpiMessage msg = GetReadMessage((IStdDriveAdcConfigSignatureValue)Owner);
            msg.ServiceType = DpiService.DpiSet;
            msg.Priority = MessagePriority.High;
            msg.ServiceData = GetBytes(value.Value);

            translatorToken = null;
            return msg;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out AdcConfigSigValue value)
        {
            return AdcConfigSigDpiAdapter.TryParseData(data, ref startIndex, out value);
        }
    }
}
