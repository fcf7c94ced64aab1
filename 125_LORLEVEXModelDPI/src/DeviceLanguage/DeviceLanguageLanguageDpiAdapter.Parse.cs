using System;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public partial class DeviceLanguageLanguageDpiAdapter
    {
        /// <summary>
        /// The language attribute is one byte holding the language code; the value stays English
        /// when the reply is too short.
        /// </summary>
        public static Result TryParseData(Byte[] data, ref int startIndex, out StdDriveLanguage value)
        {
            value = StdDriveLanguage.English;
            byte code;
            var result = data.TryGetByte(ref startIndex, out code);
            if (result.IsSuccess())
            {
                value = (StdDriveLanguage)code;
            }
            return result;
        }
    }
}
