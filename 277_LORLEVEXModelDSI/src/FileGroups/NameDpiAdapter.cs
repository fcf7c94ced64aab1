/*
 * Converts a file group's name to and from the DPI group-text message. The name is a 16-character
 * field, sent either as a device-encoded string or as 16 single bytes, depending on the device's
 * Unicode flag. InitRead and InitWrite build the group-text message for the owner's port, file and
 * group. TryParseData decodes the reply with the same Unicode flag. Both paths read that flag from
 * Manager.DeviceInfo each time, so reads and writes use the same format.
 */
using System;
using System.Text;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.DSI.FileGroups;

namespace LORLEVEX.Model.DSI.FileGroups {
    public class NameDpiAdapter : DsiItemWriteTranslator<String> {
        #region Constructors
        public NameDpiAdapter(IDsiGroupName owner, IConnection connection) : base(owner, connection) {
        }
        #endregion
        #region (static) data conversion
        /// <summary>
        /// PadRight only lengthens. "Motor" becomes "Motor" followed by 11 spaces, but a name
        /// longer than 16 characters is passed on at full length.
        /// </summary>
        public static byte[] GetBytes(String value, bool isUnicode) {
            // first make it 16 long
            value = value.PadRight(16, ' ');
            // is it unicode?
            if (isUnicode) {
                return DpiParsing.GetBytesForStringN(value);
            }
            else {
                return OtherEncoding.WestEurope.GetBytes(value);
            }
        }

        /// <summary>
        /// On failure value stays null and startIndex is not advanced in the non-Unicode path.
        /// </summary>
        public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out String value) {
            value = null;
            Result valid;
            if (isUnicode) {
                valid = DpiParsing.TryGetStringN(data, ref startIndex, out value);
            }
            else {
                // The non-Unicode field is fixed at 16 bytes. Extra bytes after it are left for
                // the caller, since startIndex is moved by exactly 16.
                valid = DpiParsing.VerifyMinSize(data, startIndex, 16);
                if (valid.IsSuccess()) {
                    value = OtherEncoding.WestEurope.GetString(data, startIndex, 16);
                    startIndex += 16;
                }
            }
            if (valid.IsSuccess()) {
                // Trailing padding is stripped, so "Motor" written by GetBytes reads back as
                // "Motor", not the padded 16 characters.
                value = value.TrimEndNullWhite();
            }
            return valid;
        }
        #endregion
        /// <summary>
        /// See DsiItemWriteTranslator.TryParseData
        /// </summary>
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out String value) {
            IDsiGroupName name = (IDsiGroupName)Owner;
            bool isUnicode = name.Manager.DeviceInfo.IsUnicode;
            return TryParseData(data, isUnicode, ref startIndex, out value);
        }
        /// <summary>
        /// See DsiItemWriteTranslator.InitWrite
        /// </summary>
        protected override OnlineMessage InitWrite(String value, out object translatorToken) {
            Guard.ArgumentNotNull(value, "value");
            // No per-message state is needed, so the token is always null.
            translatorToken = null;
            IDsiGroupName name = (IDsiGroupName)Owner;
            bool isUnicode = name.Manager.DeviceInfo.IsUnicode;
            DpiMessage result = DPI.FileGroups.FileGroupsLanguageDpiAdapter.MessageReadFileGroupText(name.Manager.PortNumber, false, name.Group.File.Instance, name.Group.Instance, isUnicode);
            result.Priority = MessagePriority.Low;
            result.ServiceType = DpiService.DpiSet;
            // The read factory's message is turned into a set message, and the padded and encoded
            // name becomes its payload.
            result.ServiceData = GetBytes(value, isUnicode);
            return result;
        }
        /// <summary>
        /// See DsiItemWriteTranslator.InitRead
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken) {
            translatorToken = null;
            IDsiGroupName name = (IDsiGroupName)Owner;
            return DPI.FileGroups.FileGroupsLanguageDpiAdapter.MessageReadFileGroupText(name.Manager.PortNumber, false, name.Group.File.Instance, name.Group.Instance, name.Manager.DeviceInfo.IsUnicode);
        }
    }
}
