/*
 * Reads a 16-bit parameter checksum from a DPI device. InitRead builds a DpiGet message on class
 * 0x03, instance 0, attribute 0x05 from the owner's port number and virtual-device flag. The
 * static TryParseData decodes the reply. The class derives from DpiItemTranslator rather than the
 * write translator, and no write message is built.
 */
using System;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersParameterChecksumDpiAdapter : DpiItemTranslator<UInt16>
    {
        public ParametersParameterChecksumDpiAdapter(IDpiNvsParameterChecksumValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region OnlineReadTranslator Members

        protected override LORLEVEX.Utilities.Message.OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;

            return GetReadMessage((IDpiNvsParameterChecksumValue)Owner);
        }
        protected override Result TryParseData(Byte[] data, Object translatorToken, ref int startIndex, out UInt16 value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
        #region Translation methods

        public static DpiMessage GetReadMessage(IDpiNvsParameterChecksumValue src)
        {
            Byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual);
        }
        public static DpiMessage GetReadMessage(Byte portNumber, bool isVirtual)
        {
            // The instance is fixed at 0, so the request depends only on the port and
            // virtual-device flag, not on a parameter number.
            DpiMessage dpiMessage = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x05
            };
            dpiMessage.Priority = MessagePriority.Normal;
            return dpiMessage;
        }
        public static Result TryParseData(Byte[] data, ref int startIndex, out UInt16 value)
        {
            value = 0;
            // Only a minimum of 2 bytes is checked, so a longer reply still succeeds and its first
            // two bytes form the value.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 2);
            if (result.IsSuccess())
            {
                // If the size check fails, value stays 0 and the failing Result is returned to the
                // caller.
                value = BitConverter.ToUInt16(data, startIndex);
            }

            return result;
        }

        #endregion
    }
}
