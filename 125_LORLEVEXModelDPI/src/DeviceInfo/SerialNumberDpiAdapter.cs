/*
 * Reads the device serial number, attribute 0x0C of class 0x01, as a 32-bit unsigned value. The
 * three GetReadMessage overloads narrow from owner, to port and virtual flag, to a ready path, so
 * callers holding any of these build the same request. TryParseData decodes the reply, and the
 * overrides forward to both.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class SerialNumberDpiAdapter : DpiItemTranslator<uint>
    {
        public SerialNumberDpiAdapter(IDpiSerialNumberValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiSerialNumberValue src)
        {
            var portNumber = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            return GetReadMessage(DpiParsing.GetMessagePath(portNumber, isVirtual));
        }

        /// <summary>
        /// Uses the given path as is, for callers that already hold one; every other field is
        /// fixed.
        /// </summary>
        public static DpiMessage GetReadMessage(byte[] path)
        {
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 0x01,
                InstanceNumber = 0,
                AttributeNumber = 0x0C,
                Priority = MessagePriority.Normal,
            };
            return request;
        }

        /// <summary>
        /// Reads 4 bytes as a UInt32 in host byte order and advances startIndex by 4; for example,
        /// startIndex 0 on a 4-byte reply ends at 4. A short buffer leaves value at 0 and returns
        /// the failed size check.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out UInt32 value)
        {
            value = 0;
            var result = data.VerifyMinSize(startIndex, 4);

            if (result.IsSuccess())
            {
                value = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
            }

            return result;
        }

        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// Owner must implement IDpiSerialNumberValue or the cast throws.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            var request = GetReadMessage((IDpiSerialNumberValue)Owner);
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out uint value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
