/*
 * Reads a single 16-bit link checksum from a DPI device with a get request on class 0x03, instance
 * 0, attribute 0x04, which carries no service data. The base translator sends the request from
 * InitRead and passes the reply to the token-taking TryParseData override, which forwards to the
 * static parser.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersLinkChecksumDpiAdapter : DpiItemTranslator<UInt16>
    {
        public ParametersLinkChecksumDpiAdapter(IDpiNvsLinkChecksumValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiNvsLinkChecksumValue src)
        {
            // Port number and virtual-device flag come from the owner's manager.
            byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            DpiMessage message = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x04
            };
            message.Priority = MessagePriority.Normal;
            return message;
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out UInt16 value)
        {
            value = 0;

            // Only a minimum of two bytes is checked, so longer payloads are accepted and only the
            // two bytes at startIndex are read, in host byte order by BitConverter.
            var error = DpiParsing.VerifyMinSize(data, startIndex, 2);
            if (error.IsSuccess())
            {
                value = BitConverter.ToUInt16(data, startIndex);
            }

            return error;
        }

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;
            // The token is null because parsing needs no state from the request.
            return GetReadMessage((IDpiNvsLinkChecksumValue)Owner);
        }

        protected override Result TryParseData(byte[] data, Object translatorToken, ref int startIndex,
                                                out UInt16 value)
        {
            // The translator token is ignored and parsing goes straight to the static overload.
            return TryParseData(data, ref startIndex, out value);
        }


    }
}
