using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Device adapter for read access to IDpiActiveTimeZoneID
    /// </summary>
    public class ActiveTimeZoneIDDpiAdapter : DpiItemWriteTranslator<ushort>
    {
        /// <summary>
        /// Constructs the adapter for IDpiActiveTimeZoneID
        /// </summary>
        /// <param name="owner">Read object's implementation</param>
        /// <param name="connection">Source Connection</param>
        public ActiveTimeZoneIDDpiAdapter(IDpiActiveTimeZoneID owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region Message Translators

        /// <summary>
        /// Reads the active time zone ID: class 24, attribute 7, on the owner's port.
        /// </summary>
        public static DpiMessage GetReadMessage(IDpiActiveTimeZoneID src)
        {
            var destinationPort = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(destinationPort, isVirtual);
        }

        /// <summary>
        /// Gets an adapter read message for IDpiActiveTimeZoneID
        /// </summary>
        /// <param name="portNumber">Port Number where the device is located.</param>
        /// <param name="isVirtual">Whether or not this device is virtual.</param>
        /// <returns></returns>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual)
        {
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 24,
                InstanceNumber = 0,
                AttributeNumber = 7,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        /// <summary>
        /// Attempts to parse the data into the linked data container.
        /// </summary>
        /// <param name="data">received data</param>
        /// <param name="startIndex">position of data in received array.  This is incremented by the length of data processsed</param>
        /// <param name="value">data container value</param>
        /// <returns>Operation result information</returns>
        public static Result TryParseData(byte[] data, ref int startIndex, out ushort value)
        {
            // The reply must hold exactly 2 bytes after the header; any other length is an error
            // and value stays 0.
            value = 0;
            var result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);
            if (result.IsSuccess())
            {
                result = DpiParsing.TryGetUInt16(data, ref startIndex, out value);
            }
            return result;
        }

        /// <summary>
        /// Converts the data value to bytes for writing
        /// </summary>
        /// <param name="value">source data value</param>
        /// <returns>Data</returns>
        public static byte[] GetBytes(ushort value)
        {
            // Host byte order, which is little-endian on .NET Framework targets.
            return BitConverter.GetBytes(value);
        }

        #endregion

        #region ItemTranslator<ushort> Overrides and Helpers

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiActiveTimeZoneID) this.Owner);
        }

        /// <summary>
        /// A write reuses the read address and changes only the service, the priority and the
        /// payload.
        /// </summary>
        protected override OnlineMessage InitWrite(ushort value, out object translatorToken)
        {
            translatorToken = null;
            var request = GetReadMessage((IDpiActiveTimeZoneID)this.Owner);
            request.ServiceType = DpiService.DpiSet;
            request.Priority = MessagePriority.High;
            request.ServiceData = GetBytes(value);
            return request;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ushort value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        #endregion
    }
}
