/*
 * Reads the number of recorded events, a 16-bit count at class 53 attribute 4 of the owner's
 * instance. InitRead builds the request from the manager's port and virtual flag. The static
 * TryParseData decodes the reply, and the override delegates to it so other code can reuse the
 * same decoding.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class NumberOfRecordedEventsDpiAdapter : DpiItemTranslator<ushort>
    {
        public NumberOfRecordedEventsDpiAdapter(IDpiEventRecordedCountValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(
            byte portNumber,
            bool virtualPort,
            ushort instanceNumber)
        {
            var message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 53,
                InstanceNumber = instanceNumber,
                AttributeNumber = (byte)4
                , Priority = LORLEVEX.Utilities.Message.MessagePriority.Normal
            };
            return message;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            IDpiEventRecordedCountValue item = Owner as IDpiEventRecordedCountValue;
            translatorToken = null;
            return GetReadMessage(item.Manager.Port.Number, item.Manager.IsVirtualDevice, item.Owner.Instance);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ushort value)
        {
            return TryParseData(data, ref startIndex, out value);
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out ushort value)
        {
            value = 0;
            // The reply must hold exactly 2 bytes from startIndex. Otherwise the count stays 0,
            // startIndex is not moved, and the failing result is returned.
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);
            if (result.IsSuccess())
            {
                // The count is read in machine byte order. On success, startIndex advances past
                // the two bytes so a following parse starts after the count.
                value = System.BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
            }
            return result;
        }
    }
}
