/*
 * Reads and writes one 16-bit value at a fixed class, instance and attribute on the owner's port,
 * using DPI get and set messages. Both directions build the same addressed message. A write then
 * switches the service to set and attaches the value's bytes. Replies are parsed as a single
 * UInt16.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    public class ActiveModeDpiAdapter : DpiItemWriteTranslator<ushort>
    {
        public ActiveModeDpiAdapter(IDpiActiveModeValue owner, IConnection connection)
            : base(owner, connection) { }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            DpiMessage readMessage = GetReadMessage((IDpiActiveModeValue)this.Owner);

            // No per-request state is needed, so the token handed back to TryParseData is always
            // null.
            translatorToken = null;

            return readMessage;
        }

        DpiMessage GetReadMessage(IDpiActiveModeValue owner)
        {
            DpiMessage readMessage = new DpiMessage
            {
                ServiceType = DpiService.DpiGet, // 98  0x62
                Path = DpiParsing.GetMessagePath(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice),
                ClassNumber = 0x33,
                InstanceNumber = 0x00,
                AttributeNumber = 0x06
            };

            // Reads are queued at low priority, and InitWrite raises writes to normal priority.
            readMessage.Priority = MessagePriority.Low;

            return readMessage;
        }

        protected override OnlineMessage InitWrite(ushort value, out object translatorToken)
        {
            // Reusing the read builder keeps the write aimed at exactly the same path and
            // attribute. Only the service, the priority and the payload are overwritten
            // afterwards.
            DpiMessage writeMessage = GetReadMessage((IDpiActiveModeValue)this.Owner);
            writeMessage.ServiceType = DpiService.DpiSet; // 99  0x63
            writeMessage.Priority = MessagePriority.Normal;
            writeMessage.ServiceData = value.GetBytes();

            translatorToken = null;

            return writeMessage;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ushort value)
        {
            // startIndex is passed by ref, so the caller sees where parsing of the value stopped
            // in the reply data.
            return DpiParsing.TryGetUInt16(data, ref startIndex, out value);
        }
    }
}
