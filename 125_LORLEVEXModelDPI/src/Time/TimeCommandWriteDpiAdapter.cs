using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Device adapter for write access to IDpiTimeCommand
    /// </summary>
    public class TimeCommandWriteDpiAdapter : DpiItemWriteTranslator<DpiTimeService>
    {
        /// <summary>
        /// Constructs the adapter for IDpiTimeCommand
        /// </summary>
        /// <param name="owner">Write object's implementation</param>
        /// <param name="connection">Source Connection</param>
        public TimeCommandWriteDpiAdapter(IDpiTimeCommandWriteValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        #region Message Translators

        /// <summary>
        /// Time commands are write-only: class 24, attribute 4, sent at high priority.
        /// </summary>
        public static DpiMessage GetWriteMessage(IDpiTimeCommandWriteValue src, DpiTimeService data)
        {
            var destinationPort = src.Manager.Port.Number;
            var isVirtual = src.Manager.IsVirtualDevice;
            return GetWriteMessage(destinationPort, isVirtual, data);
        }

        /// <summary>
        /// Gets an adapter write message for IDpiTimeCommand
        /// </summary>
        /// <param name="portNumber">Port Number where the device is located.</param>
        /// <param name="isVirtual">Whether or not this device is virtual.</param>
        /// <param name="data">command</param>
        /// <returns></returns>
        public static DpiMessage GetWriteMessage(byte portNumber, bool isVirtual, DpiTimeService data)
        {
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 24,
                InstanceNumber = 0,
                AttributeNumber = 4,
                Priority = MessagePriority.High,
                ServiceData = GetBytes(data)
            };
            return request;
        }

        /// <summary>
        /// Converts the data value to bytes for writing
        /// </summary>
        /// <param name="value">source data</param>
        /// <returns>data</returns>
        public static byte[] GetBytes(DpiTimeService value)
        {
            // One byte. A DpiTimeService value above 255 would be truncated.
            return new[] {(byte) value};
        }

        #endregion

        #region ItemTranslator<DpiTimeService> Overrides and Helpers

        /// <summary>
        /// Reading a command is not possible, so both read paths throw.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new NotSupportedException();
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiTimeService value)
        {
            throw new NotSupportedException();
        }

        protected override OnlineMessage InitWrite(DpiTimeService value, out object translatorToken)
        {
            translatorToken = null;
            return GetWriteMessage((IDpiTimeCommandWriteValue) this.Owner, value);
        }

        #endregion
    }
}
