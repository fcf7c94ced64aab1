/*
 * Reads the device's status text over DPI. The Unicode flag is taken from the owner's manager when
 * the read message is built. It is carried to InterpretRead in the translator token, so the reply
 * is decoded with the same setting that requested it.
 */
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using DpiStatusTextDpiAdapter = LORLEVEX.Model.DPI.DeviceInfo.StatusTextDpiAdapter;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class StatusTextDpiAdapter : ItemTranslator<string>
    {
        public StatusTextDpiAdapter(IDsiStatusText owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDsiStatusText src, out bool isUnicode)
        {
            byte portNumber = src.Manager.PortNumber;
            isUnicode = src.Manager.IsUnicode;
            return GetReadMessage(portNumber, isUnicode);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isUnicode)
        {
            return DpiStatusTextDpiAdapter.GetReadMessage(portNumber, false, isUnicode);
        }

        public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out string value)
        {
            return DpiStatusTextDpiAdapter.TryParseData(data, isUnicode, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            bool isUnicode;
            DpiMessage message = GetReadMessage((IDsiStatusText)Owner, out isUnicode);
            // InterpretRead casts this token back to bool, so it must be set here for every read.
            translatorToken = isUnicode;
            return message;
        }

        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out string value)
        {
            value = null;
            bool isUnicode = (bool)translatorToken;

            int startIndex = 0;
            Result result;
            // The DPI reply header is checked first; afterwards startIndex points at the text
            // payload for TryParseData.
            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, Connection);

            if (result.IsSuccess())
                result = TryParseData(response.Data, isUnicode, ref startIndex, out value);

            // On failure, value stays null, the raw reply is added to the log, and the header
            // names this item.
            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = DescriptionHelper.ErrorReadingHeader(Owner);
            }

            return result;
        }
    }
}
