/*
 * Reads a timer's full record with one DPI get on attribute 0. It decodes the raw 64-bit timer
 * value and its descriptor options into TimerData. It is read-only, and InitRead builds the
 * address from the owner's port, virtual-device flag and timer instance.
 */
using System;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    public class TimerFullDataDpiAdapter : DpiItemTranslator<TimerData>
    {
        public TimerFullDataDpiAdapter(IDpiTimerValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out TimerData value)
        {
            value = new TimerData();

            // The check needs 10 bytes from startIndex: an 8-byte unsigned raw value followed by a
            // 2-byte options field, both read by BitConverter in machine byte order. On failure,
            // value stays a default TimerData.
            var result = DpiParsing.VerifyMinSize(data, startIndex, 10);
            if (!result.IsSuccess())
            {
                return result;
            }

            UInt64 raw = BitConverter.ToUInt64(data, startIndex);
            startIndex += 8;

            DpiTimerDescriptorOptions options = (DpiTimerDescriptorOptions)BitConverter.ToInt16(data, startIndex);
            startIndex += 2;

            value = new TimerData(raw, options);
            return Result.GetSuccessResult();
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out TimerData value)
        {
            // The reply's first 16 bytes are skipped before decoding. For example, starting at 0,
            // the fields are read from bytes 16 to 25 and startIndex ends at 26.
            startIndex += 16;
            return TryParseData(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var owner = (IDpiTimerValue)Owner;

            var portNumber = owner.Owner.Manager.Port.Number;
            var isVirtual = owner.Owner.Manager.IsVirtualDevice;
            var instance = owner.Owner.TimerInstance;
            translatorToken = null;
            return GetReadMessage(portNumber, isVirtual, instance);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, ushort instance)
        {
            var msg = new DpiMessage()
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                              ClassNumber = 24,
                              InstanceNumber = instance,
                              AttributeNumber = 0,
                              Priority = MessagePriority.Normal
                          };
            return msg;
        }
    }
}
