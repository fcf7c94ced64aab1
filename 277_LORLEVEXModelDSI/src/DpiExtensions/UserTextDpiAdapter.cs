/*
 * Reads and writes a module's user text over DPI. The static helpers pass through to
 * DPI.DeviceInfo.UserTextDpiAdapter and fix the second argument of GetReadMessage to false.
 * InitRead and InitWrite build the message from the owner's port and Unicode setting. They pass
 * that Unicode flag as the translator token, and TryParseData casts it back to decode the reply.
 */
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    public class UserTextDpiAdapter : DpiItemWriteTranslator<string>
    {
        #region Constructor

        public UserTextDpiAdapter(IDsiUserText owner, IConnection connection)
            : base(owner, connection)
        {
        }
        #endregion

        public static DpiMessage GetReadMessage(IDsiUserText src, out bool isUnicode)
        {
            byte portNumber = src.Manager.PortNumber;
            // The out flag returns the same encoding choice that selected the message, so the
            // caller can decode and encode text in that encoding.
            isUnicode = src.Manager.DeviceInfo.IsUnicode;
            return GetReadMessage(portNumber, isUnicode);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isUnicode)
        {
            return DPI.DeviceInfo.UserTextDpiAdapter.GetReadMessage(portNumber, false, isUnicode);
        }

        public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out string value)
        {
            return DPI.DeviceInfo.UserTextDpiAdapter.TryParseData(data, isUnicode, ref startIndex, out value);
        }

        public static byte[] GetBytes(string value, bool isUnicode)
        {
            return DPI.DeviceInfo.UserTextDpiAdapter.GetBytes(value, isUnicode);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            bool isUnicode;
            DpiMessage returnVal = GetReadMessage((IDsiUserText)Owner, out isUnicode);

            // The token is a boxed bool. TryParseData casts it straight back to bool, so any other
            // token type would throw.
            translatorToken = isUnicode;
            return returnVal;
        }

        protected override OnlineMessage InitWrite(string value, out object translatorToken)
        {
            const MessagePriority Priority = MessagePriority.High;
            // A write reuses the read message. It raises the priority to High, replaces
            // ServiceType with the value 99 cast to DpiService, and carries the encoded text as
            // service data.
            const ushort Parameter = 99;

            bool isUnicode;

            DpiMessage returnVal = GetReadMessage((IDsiUserText)Owner, out isUnicode);
            returnVal.Priority = Priority;
            returnVal.ServiceType = (DpiService)Parameter;

            // The text is encoded with the same Unicode setting that chose the message.
            returnVal.ServiceData = GetBytes(value, isUnicode);
            translatorToken = isUnicode;
            return returnVal;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out string value)
        {
            // The cast expects the bool stored by InitRead or InitWrite.
            bool isUnicode = (bool)translatorToken;

            return TryParseData(data, isUnicode, ref startIndex, out value);
        }
    }
}
