/*
 * Reads and writes the second technical support text of a device, attribute 0x14 of class 0x01. It
 * mirrors the first-text adapter except for the attribute number. GetReadMessage builds the Get
 * request. InitWrite reuses it and switches it to a high-priority Set with the text encoded as a
 * DPI short string. TryParseData decodes replies in the same short-string form.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class TechSupportText2DpiAdapter : DpiItemWriteTranslator<string>
    {
        public TechSupportText2DpiAdapter(IDpiTechSupportTextValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiTechSupportTextValue src)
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
                AttributeNumber = 0x14,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        #region Static Methods

        /// <summary>
        /// On success, the parsed string has trailing nulls and whitespace removed. On failure, the
        /// result from TryGetShortString is returned as is.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out string value)
        {
            var result = data.TryGetShortString(ref startIndex, out value);
            if ( result.IsSuccess())
            {
                value = value.TrimEndNullWhite();
            }
            return result;

        }

        /// <summary>
        /// Produces the Set payload in the short-string format that the read side parses.
        /// </summary>
        public static byte[] GetBytes(string value)
        {
            return DpiParsing.GetBytesForShortString(value);
        }

        #endregion

        #region DpiItemWriteTranslator<string> Overrides

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var request = GetReadMessage((IDpiTechSupportTextValue)Owner);
            translatorToken = null;
            return request;
        }

        /// <summary>
        /// Changing ServiceType, Priority and ServiceData on a fresh read request keeps its routing
        /// fields identical to a read. The priority set here is High, unlike the Normal used for
        /// reads.
        /// </summary>
        protected override OnlineMessage InitWrite(string value, out object translatorToken)
        {
            translatorToken = null;
            var request = GetReadMessage((IDpiTechSupportTextValue)Owner);
            request.ServiceType = DpiService.DpiSet;
            request.Priority = MessagePriority.High;
            request.ServiceData = GetBytes(value);
            return request;
        }

        /// <summary>
        /// No token is needed because the reply format is the same for every read.
        /// </summary>
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out string value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
