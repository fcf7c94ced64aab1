/*
 * Reads and writes the device's current language over DPI as attribute 2 of instance 0 of class 1,
 * and encodes a language as a single byte. The static GetReadMessage overloads build the request
 * that both the read and the write path start from. The upload and download adapters also use that
 * request as the key of the configuration block holding this attribute.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive;
using static LORLEVEX.Utilities.ResultExtensions;
using static LORLEVEX.Model.Core.DataExtensions;
using static LORLEVEX.Model.StdDrive.DescriptionHelper;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    /// <summary>
    /// Handles interpretation of dpi messages to object class
    /// </summary>
    public partial class DeviceLanguageLanguageDpiAdapter : DpiItemWriteTranslator<StdDriveLanguage>
    {
        #region Constructors

        public DeviceLanguageLanguageDpiAdapter(IDpiLanguageValue owner, IConnection connection) :
            base(owner, connection)
        { }

        #endregion

        #region Methods

        public static DpiMessage GetReadMessage(IDpiLanguageValue src)
        {
            // Takes the port number and the virtual flag from the owner's manager, so each read
            // and write addresses that manager's device path.
            return GetReadMessage(src.Manager.Port.Number, src.Manager.IsVirtualDevice);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            DpiMessage message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x1, // Device language class number
                InstanceNumber = 0x0, // Instance 0 always provides common attributes.
                AttributeNumber = 0x2, // Language attribute 2
                Priority = MessagePriority.High,
            };
            return message;
        }

        public static Byte[] GetBytes(StdDriveLanguage data)
        {
            // One byte per value, the same encoding that InitWrite sends and the configuration
            // download carries.
            return new Byte[] { (Byte)data };
        }

        #region data parsing
        protected override Result TryParseData(Byte[] data, object translatorToken, ref int startIndex, out StdDriveLanguage value)
        {
            // The translator token is not used here; InitRead and InitWrite always set it to null,
            // and parsing is handed to the static three-argument overload.
            return TryParseData(data, ref startIndex, out value);
        }
        #endregion

        #region data writing
        protected override OnlineMessage InitWrite(StdDriveLanguage value, out object translatorToken)
        {
            translatorToken = null;
            // Starts from the read message so the write targets the same path, class, instance and
            // attribute; only the service, priority and payload change.
            DpiMessage outgoing = GetReadMessage((IDpiLanguageValue)Owner);
            outgoing.ServiceType = DpiService.DpiSet;
            outgoing.Priority = MessagePriority.High;
            outgoing.ServiceData = GetBytes(value);
            return outgoing;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiLanguageValue)Owner);
        }
        #endregion

        #endregion
    }
}
