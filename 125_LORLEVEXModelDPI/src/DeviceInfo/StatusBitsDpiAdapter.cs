/*
 * Reads the device status bits, attribute 0x08 of class 0x01, and decodes them into the StatusBits
 * flags type. Static helpers build the Get request from an owner or from a port number and virtual
 * flag, and parse the 8-byte reply. The overrides forward to them with no translator token.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class StatusBitsDpiAdapter : DpiItemTranslator<StatusBits>
    {
        public StatusBitsDpiAdapter(IDpiStatusBitsValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiStatusBitsValue src)
        {
            var portNumber = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x01,
                InstanceNumber = 0,
                AttributeNumber = 0x08,
                Priority = MessagePriority.Normal
            };
            return request;
        }


        public static Result TryParseData(byte[] data, ref int startIndex, out StatusBits value)
        {
            value = (StatusBits)0;
            // Passes 8 as both the minimum and the maximum size, where the sibling adapters pass
            // only a minimum.
            var result = data.VerifyMinMaxSize(startIndex, 8, 8);

            if (result.IsSuccess())
            {
                // Decodes a UInt64 in host byte order and casts it to StatusBits. On failure,
                // value stays 0 and startIndex is unchanged.
                value = (StatusBits)BitConverter.ToUInt64(data, startIndex);
                startIndex += 8;
            }

            return result;
        }


        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// Owner must implement IDpiStatusBitsValue; otherwise the cast throws.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            var request = GetReadMessage((IDpiStatusBitsValue)Owner);
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out StatusBits value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
