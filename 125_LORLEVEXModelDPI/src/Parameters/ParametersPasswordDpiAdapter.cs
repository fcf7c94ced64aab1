/*
 * Reads and writes a 16-bit write-protect password on a DPI device at class 0x03, instance 0,
 * attribute 0x02. InitRead sends the DpiGet message from GetReadMessage. InitWrite builds the same
 * message and turns it into a DpiSet carrying the value's bytes. Both directions use only the
 * owner's port number and virtual-device flag.
 */
using System;

using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersPasswordDpiAdapter : DpiItemWriteTranslator<UInt16>
    {
        public ParametersPasswordDpiAdapter(IDpiWriteProtectPasswordValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region OnlineReadTranslator Members
        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;

            return GetReadMessage((IDpiWriteProtectPasswordValue)Owner);
        }
        protected override Result TryParseData(Byte[] data, Object translatorToken, ref int startIndex, out UInt16 value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
        #region OnlineWriteTranslator Members

        protected override OnlineMessage InitWrite(UInt16 value, out Object translatorToken)
        {
            // Starting from the read message keeps read and write addressing identical; only the
            // service type, priority and payload are changed.
            DpiMessage dpiMessage = GetReadMessage((IDpiWriteProtectPasswordValue)Owner);
            dpiMessage.ServiceType = DpiService.DpiSet;
            dpiMessage.Priority = MessagePriority.Normal;
            dpiMessage.ServiceData = GetBytes(value);
            translatorToken = null;
            return dpiMessage;
        }

        #endregion
        #region Translation methods

        public static DpiMessage GetReadMessage(IDpiWriteProtectPasswordValue src)
        {
            Byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;

            return GetReadMessage(portNumber, isVirtual);
        }

        public static DpiMessage GetReadMessage(Byte portNumber, bool isVirtual)
        {
            DpiMessage dpiMessage = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x02
            };
            dpiMessage.Priority = MessagePriority.Normal;
            return dpiMessage;
        }
        public static Result TryParseData(Byte[] data, ref int startIndex, out UInt16 value)
        {
            value = 0;
            // Any reply of 2 bytes or more passes; the value comes from its first two bytes and
            // stays 0 when the check fails.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 2);
            if (result.IsSuccess())
                value = BitConverter.ToUInt16(data, startIndex);

            return result;
        }
        public static Byte[] GetBytes(UInt16 value)
        {
            // BitConverter.GetBytes on a UInt16 gives two bytes in the machine's byte order, the
            // same order BitConverter.ToUInt16 uses when reading them back.
            return BitConverter.GetBytes(value);
        }

        #endregion
    }
}
