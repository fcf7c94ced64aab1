/*
 * Reads the clock status bits of one timer instance over DPI. It is read-only and builds no write
 * message. GetReadMessage addresses a get request by port number, virtual-device flag and timer
 * instance, and replies are decoded as a 32-bit integer cast to DpiClockStatusOptions. InitRead
 * and the instance TryParseData only forward to the static members, which other code can also call
 * directly.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    public class TimerClockStatusDpiAdapter :
        DpiItemTranslator<DpiClockStatusOptions>
    {
        public TimerClockStatusDpiAdapter(IDpiClockStatusBits owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiClockStatusBits src)
        {
            var portNumber = src.Owner.Manager.Port.Number;
            var isVirtual = src.Owner.Manager.IsVirtualDevice;
            var instance = src.Owner.TimerInstance;
            return GetReadMessage(portNumber, isVirtual, instance);
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, ushort instance)
        {
            // This uses the same class and addressing as the clock-options adapter, but attribute
            // 6.
            var msg = new DpiMessage()
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                              ClassNumber = 24,
                              InstanceNumber = instance,
                              AttributeNumber = 6,
                              Priority = MessagePriority.Normal
                          };
            return msg;
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out DpiClockStatusOptions value)
        {
            int tempValue;
            var result = DpiParsing.TryGetInt32(data, ref startIndex, out tempValue);
            // Value is assigned whether or not TryGetInt32 succeeded, so check the returned Result
            // before trusting it.
            value = (DpiClockStatusOptions)tempValue;
            return result;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiClockStatusBits)Owner);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiClockStatusOptions value)
        {
            return TryParseData(data, ref startIndex, out value);
        }
    }

}
