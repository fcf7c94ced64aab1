/*
 * Reads a status value as a 16-bit code from class 53 attribute 12 of the owner's instance and
 * pairs it with a text. The text is not read from the device. TryGetString looks it up in the
 * owner's StatusText list, using the code as the position.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class StatusValueDpiAdapter : DpiItemTranslator<StatusInfo>
    {
        public StatusValueDpiAdapter(IDpiStatusValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(
            byte portNumber,
            bool isVirtual,
            ushort instanceNumber)
        {
            var message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 53,
                InstanceNumber = instanceNumber,
                AttributeNumber = 12
                , Priority = LORLEVEX.Utilities.Message.MessagePriority.Normal
            };
            return message;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            IDpiStatusValue item = Owner as IDpiStatusValue;
            translatorToken = null;
            return GetReadMessage(item.Manager.PortNumber, item.Manager.IsVirtualDevice, item.Owner.Instance);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out StatusInfo value)
        {
            value = default(StatusInfo);
            // Exactly two bytes are expected. On failure, value stays default and startIndex is
            // unchanged.
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);
            if (result.IsSuccess())
            {
                ushort code = System.BitConverter.ToUInt16(data, startIndex);
                value = new StatusInfo(code, this.TryGetString(code));
                startIndex += 2;
            }
            return result;
        }

        private string TryGetString(ushort code)
        {
            string result;
            // The code is used as a 0-based position, so code 3 reads StatusText entry 3 counting
            // from 0. A code with no entry yields an empty string rather than the code's digits.
            if (((IDpiStatusValue)Owner).Owner.StatusText.TryGetAtReadOnly((int)code, out result))
                return result;
            return string.Empty;
        }
    }
}
