/*
 * Reads and writes a one-byte access level for a single port instance. The read request is built
 * from the owner's port number, virtual-device flag and PortInstance. The write path reuses that
 * request and turns it into a set with the new byte as its payload.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    #region ItemAccessLevelDpiAdapter
    public class ItemAccessLevelDpiAdapter : DpiItemWriteTranslator<byte>
    {
        #region Constructors
        public ItemAccessLevelDpiAdapter(IDpiAccessLevelValue owner, IConnection connection)
            : base(owner, connection)
        {
        }
        #endregion

        #region Protected Methods
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out byte value)
        {
            // Consumes exactly one byte and advances startIndex by one on success.
            return DpiParsing.TryGetByte(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiAccessLevelValue)Owner);
        }

        #endregion

        #region Public Methods
        public static DpiMessage GetReadMessage(IDpiAccessLevelValue src)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(src.Manager.Port.Number, src.Manager.IsVirtualDevice),
                ClassNumber = 0x02,
                InstanceNumber = src.Owner.PortInstance,
                AttributeNumber = 0x01,
            };
        }

        /// <summary>
        /// Starting from the read message keeps the path, class, instance and attribute the same
        /// for get and set. Only the service type, the priority and the payload change.
        /// </summary>
        protected override OnlineMessage InitWrite(byte value, out object translatorToken)
        {
            DpiMessage message = GetReadMessage((IDpiAccessLevelValue)Owner);
            message.ServiceType = DpiService.DpiSet;
            message.Priority = MessagePriority.High;
            message.ServiceData = new byte[] { value };

            translatorToken = null;
            return message;
        }
        #endregion
    }
    #endregion
}
