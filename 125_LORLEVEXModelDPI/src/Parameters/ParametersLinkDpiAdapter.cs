/*
 * Reads and writes a 16-bit link value for one DPI parameter. InitRead and InitWrite both take the
 * port number, virtual-device flag and parameter number from the owner's ParameterItem. From these
 * they build a DpiGet message on class 0x03, attribute 0x0B. A write reuses that message and
 * switches it to DpiSet with a 3-byte payload. Replies are decoded by the static TryParseData, and
 * the static helpers can be called without an adapter instance.
 */
using System;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersLinkDpiAdapter : DpiItemWriteTranslator<UInt16>
    {
        public ParametersLinkDpiAdapter(IDpiLinkValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region OnlineWriteTranslator Members
        protected override OnlineMessage InitWrite(UInt16 value, out Object translatorToken)
        {
            translatorToken = null;
            // Building the Get message first supplies the path, class, instance and attribute, so
            // only the service type and payload change for a write.
            DpiMessage dpiMessage = GetReadMessage(((IDpiLinkValue)Owner).ParameterItem);
            dpiMessage.Priority = MessagePriority.Normal;
            dpiMessage.ServiceType = DpiService.DpiSet;
            // The payload is the three bytes from GetBytes, the same size TryParseData insists on
            // when reading.
            dpiMessage.ServiceData = GetBytes(value);

            return dpiMessage;
        }
        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;

            return GetReadMessage(((IDpiLinkValue)Owner).ParameterItem);
        }
        protected override Result TryParseData(Byte[] data, Object translatorToken, ref int startIndex, out UInt16 value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
        #region Translation Methods

        public static DpiMessage GetReadMessage(IDpiBasicParameterItem src)
        {
            Byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            UInt16 parameterNumber = src.Instance;

            return GetReadMessage(portNumber, isVirtual, parameterNumber);
        }
        public static DpiMessage GetReadMessage(Byte portNumber, bool isVirtual, UInt16 parameterNumber)
        {
            DpiMessage dpiMessage = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = parameterNumber,
                AttributeNumber = 0x0B
            };
            dpiMessage.Priority = MessagePriority.Normal;
            return dpiMessage;
        }
        public static Result TryParseData(Byte[] data, ref int startIndex, out UInt16 value)
        {
            value = 0;
            // Min and max are both 3, so the reply must hold exactly three bytes from startIndex;
            // any other size fails and logs the whole buffer as a byte string.
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 3, 3);
            if (!result.IsSuccess())
            {
                result.AppendLog("Didn't get 3 bytes for Parameter Link: " + data.ToByteString());
                return result;
            }


            // Only the first two bytes form the value; advancing startIndex by 3 skips the third
            // byte and leaves the index at the next unread byte.
            value = BitConverter.ToUInt16(data, startIndex);
            startIndex += 3;

            return Result.GetSuccessResult();
        }

        public static Byte[] GetBytes(UInt16 value)
        {
            // Low byte first, then the high byte, then a zero pad, so 0x1234 becomes {0x34, 0x12,
            // 0x00}.
            return new byte[] { (byte)value, (byte)(value >> 8), 0 };
        }

        #endregion
    }
}
