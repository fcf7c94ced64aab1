using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities.Message;
using static LORLEVEX.Utilities.ResultExtensions;
using static LORLEVEX.Utilities.Message.DpiParsing;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    /// <summary>
    /// Handles interpretation of dpi messages to object class
    /// </summary>
    public class DeviceLanguageSupportedLanguagesDpiAdapter : DpiItemTranslator<ReadOnlyCollection<StdDriveLanguage>>
    {
        #region Constructors

        /// <summary>
        /// Reads the supported language list, class 1 attribute 0xF, from the device.
        /// </summary>
        public DeviceLanguageSupportedLanguagesDpiAdapter(IDpiSupportedLanguagesValue owner, IConnection connection) :
            base(owner, connection)
        { }

        #endregion

        #region Methods

        public static DpiMessage GetReadMessage(IDpiSupportedLanguagesValue src)
        {
            return GetReadMessage(src.Manager.Port.Number, src.Manager.IsVirtualDevice);
        }

        /// <summary>
        /// Supported Languages - This object attribute indicates the languages stored in this instance of the device. It is
        ///used to show the range of supported languages for the device. If this attribute is zero, then the device does not support
        ///this feature.
        /// </summary>
        /// <param name="portNumber">Port to read at</param>
        /// <param name="isVirtual">Is device virtual</param>
        /// <returns>Message to send to receive data</returns>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            DpiMessage message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x1, // Device language class number
                InstanceNumber = 0x0, // Instance 0 always provides common attributes
                AttributeNumber = 0xF, // SupportedLanguages
                Priority = MessagePriority.High,
            };
            return message;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiSupportedLanguagesValue)Owner);
        }

        /// <summary>
        /// Translates incoming bytes to Language List
        /// </summary>
        /// <param name="data">Bytes received from device</param>
        /// <param name="startIndex">Position to initiate parsed data</param>
        /// <param name="value">Outgoing processed value</param>
        /// <returns>Success or Failure and Reason</returns>
        public static Result TryParseData(byte[] data, ref int startIndex, out ReadOnlyCollection<StdDriveLanguage> value)
        {
            value = null;

            // At least one byte is needed for the count prefix.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 1);

            if (!result.IsSuccess()) { return result; }

            // The first byte gives the number of languages. For example, 03 0A 0B 0C yields three
            // languages.
            Byte sequenceSize = data[startIndex];
            startIndex++;

            // The remaining data must hold at least as many bytes as the count. A count of zero
            // gives an empty collection.
            result = DpiParsing.VerifyMinMaxSize(data, startIndex, sequenceSize, sequenceSize);
            if (!result.IsSuccess()) { return result; }

            List<StdDriveLanguage> item = new List<StdDriveLanguage>(sequenceSize);

            Byte temp = default(Byte);
            for (int len = 0; len < sequenceSize; len++)
            {
                result = DpiParsing.TryGetByte(data, ref startIndex, out temp);
                if (!result.IsSuccess()) { return result; }
                item.Add((StdDriveLanguage)temp);
            }
            value = new ReadOnlyCollection<StdDriveLanguage>(item);
            return result;
        }

        #region data parsing
        protected override Result TryParseData(Byte[] data, object translatorToken, ref int startIndex, out ReadOnlyCollection<StdDriveLanguage> value)
        {
            return TryParseData(data, ref startIndex, out value);
        }
        #endregion
        #endregion
    }
}
