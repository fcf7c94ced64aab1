/*
 * Sends a TrendCommand to a fixed DPI attribute on the owner's port as a set message. The
 * attribute is write-only, so both the read builder and the reply parser throw
 * NotSupportedException. Each write builds the addressed message afresh and attaches the command's
 * bytes as service data.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    public class TrendCommandDpiAdapter : DpiItemWriteTranslator<TrendCommand>
    {
        public TrendCommandDpiAdapter(IDpiTrendCommandValue owner, IConnection connection)
            : base(owner, connection) { }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            // Any read path in the base class that reaches this override fails, so callers must
            // use only the write side.
            throw new NotSupportedException("Reading is not supported by this attribute. It is write-only.");
        }

        protected override OnlineMessage InitWrite(TrendCommand value, out object translatorToken)
        {
            DpiMessage writeMessage = this.GetMessage((IDpiTrendCommandValue)this.Owner);
            // Service type, priority and address are already fixed by GetMessage, so only the
            // payload is set here.
            writeMessage.ServiceData = value.GetBytes();

            translatorToken = null;

            return writeMessage;
        }

        private DpiMessage GetMessage(IDpiTrendCommandValue owner)
        {
            DpiMessage writeMessage = new DpiMessage
            {
                ServiceType = DpiService.DpiSet, // 99  0x63
                Path = DpiParsing.GetMessagePath(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice),
                ClassNumber = 0x33,
                InstanceNumber = 0x00,
                AttributeNumber = 0x0A
            };

            // Writes go out at normal priority.
            writeMessage.Priority = MessagePriority.Normal;

            return writeMessage;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out TrendCommand value)
        {
            throw new NotSupportedException("Reading is not supported by this attribute. It is write-only.");
        }
    }
}
