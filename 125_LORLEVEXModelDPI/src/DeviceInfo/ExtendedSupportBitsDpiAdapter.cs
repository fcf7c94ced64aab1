/*
 * Reads the device's extended support option bits over DPI and turns them into a
 * DpiProductExtendedSupportOptions value. The static GetReadMessage overloads build a Get request
 * for class 0x01, instance 0, attribute 0x24 on the given port path, and the static TryParseData
 * decodes the reply. The DpiItemTranslator overrides reuse both statics so the base translator can
 * drive the read.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class ExtendedSupportBitsDpiAdapter : DpiItemTranslator<DpiProductExtendedSupportOptions>
    {
        public ExtendedSupportBitsDpiAdapter(IDpiExtendedSupportBitsValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Takes the port number and virtual flag from the owner's manager and hands them to the
        /// byte/bool overload, so every read request for this attribute is built in one place.
        /// </summary>
        public static DpiMessage GetReadMessage(IDpiExtendedSupportBitsValue src)
        {
            var portNumber = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            var request = new DpiMessage
            {
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ServiceType = DpiService.DpiGet,
                ClassNumber = 0x01,
                InstanceNumber = 0,
                AttributeNumber = 0x24,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        /// <summary>
        /// Consumes exactly 8 bytes from startIndex as a UInt64 in host byte order (BitConverter)
        /// and casts it to the flags enum. On a short buffer, value stays None, startIndex is
        /// unchanged and the failed size check is returned. Example: with startIndex 4 and a
        /// 12-byte buffer the read succeeds and startIndex becomes 12.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out DpiProductExtendedSupportOptions value)
        {
            value = DpiProductExtendedSupportOptions.None;
            var result = data.VerifyMinSize(startIndex, 8);

            if (result.IsSuccess())
            {
                value = (DpiProductExtendedSupportOptions)BitConverter.ToUInt64(data, startIndex);
                startIndex += 8;
            }

            return result;
        }

        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// No per-read state is needed, so the token is null. Owner.Manager must be an
        /// IDpiModuleData or the cast throws.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            var manager = (IDpiModuleData)Owner.Manager;
            var request = GetReadMessage(manager.Port.Number, manager.IsVirtualDevice);
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiProductExtendedSupportOptions value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
