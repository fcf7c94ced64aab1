/*
 * Reads the device support option bits, attribute 0x0D of class 0x01, and decodes them into
 * DpiProductSupportOptions. Static helpers build the request and parse the reply, and the
 * translator overrides call them. The read needs no translator token.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class SupportBitsDpiAdapter : DpiItemTranslator<DpiProductSupportOptions>
    {
        public SupportBitsDpiAdapter(IDpiSupportBitsValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiSupportBitsValue src)
        {
            var portNumber = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }

        /// <summary>
        /// The path comes from DpiParsing.GetMessagePath, so the port number and virtual flag
        /// together pick the routing for the request.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            var request = new DpiMessage
            {
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ServiceType = DpiService.DpiGet,
                ClassNumber = 0x01,
                InstanceNumber = 0,
                AttributeNumber = 0x0D,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        /// <summary>
        /// Reads 8 bytes as a UInt64 in host byte order and casts them to the flags enum. Example:
        /// startIndex 2 in a 10-byte reply succeeds and leaves startIndex at 10. An 9-byte reply
        /// fails, keeping None and the old startIndex.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out DpiProductSupportOptions value)
        {
            value = DpiProductSupportOptions.None;
            var result = data.VerifyMinSize(startIndex, 8);

            if (result.IsSuccess())
            {
                value = (DpiProductSupportOptions)BitConverter.ToUInt64(data, startIndex);
                startIndex += 8;
            }

            return result;
        }

        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// Goes through Owner.Manager cast to IDpiModuleData rather than the typed overload, so the
        /// manager must implement that interface.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            var manager = (IDpiModuleData)Owner.Manager;
            var request = GetReadMessage(manager.Port.Number, manager.IsVirtualDevice);
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiProductSupportOptions value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
