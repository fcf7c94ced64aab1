/*
 * Reads the device status text over DPI in either a Unicode or a fixed-width single-byte form,
 * chosen by the owner's IsUnicode flag. InitRead stores that flag in the translator token, and
 * TryParseData reads it back. As a result, the reply is decoded in the form the request asked for,
 * even if the owner's flag changes in between.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class StatusTextDpiAdapter : DpiItemTranslator<string>
    {
        #region Constructor

        public StatusTextDpiAdapter(IDpiStatusTextValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the owner's flag through isUnicode so the caller can decode the matching reply
        /// form later.
        /// </summary>
        public static DpiMessage GetReadMessage(IDpiStatusTextValue src, out bool isUnicode)
        {
            var portNumber = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            isUnicode = src.IsUnicode;

            return GetReadMessage(portNumber, isVirtual, isUnicode);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, bool isUnicode)
        {
            var retVal = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x01,
                InstanceNumber = 0,
            };
            // Unicode selects attribute 0x20, otherwise 0x0F; both are in class 0x01, instance 0.
            retVal.AttributeNumber = (byte)(isUnicode
                ? (int)0x20
                : (int)0x0F);
            retVal.Priority = MessagePriority.Normal;
            return retVal;
        }

        public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out string value)
        {
            value = null;
            Result result;
            if (isUnicode)
            {
                result = data.TryGetStringN(ref startIndex, out value);
            }
            else
            {
                // The non-Unicode form is a fixed 12-byte field decoded with the WestEurope
                // encoding, and startIndex advances by exactly 12.
                result = data.VerifyMinSize(startIndex, 12);
                if ( result.IsSuccess())
                {
                    value = OtherEncoding.WestEurope.GetString(data, startIndex, 12);
                    startIndex += 12;
                }
            }
            // Trailing nulls and whitespace are trimmed in both forms, only after a successful
            // read.
            if (result.IsSuccess())
            {
                value = value.TrimEndNullWhite();
            }

            return result;
        }

        #endregion

        #region Overrides

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            bool value;
            var request = GetReadMessage((IDpiStatusTextValue)Owner, out value);
            translatorToken = value;
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out string value)
        {
            // The token must be the bool stored by InitRead; any other token makes the unboxing
            // cast throw.
            var unicode = (bool)translatorToken;
            return TryParseData(data, unicode, ref startIndex, out value);
        }

        #endregion
    }
}
