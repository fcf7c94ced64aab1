/*
 * Reads and writes the clock-options enable bits of one timer instance as DPI messages. Both
 * static GetReadMessage overloads build a get request addressed by the owner's port number,
 * virtual-device flag and timer instance. InitWrite takes that same request and turns it into a
 * set carrying the encoded value. Replies are decoded as a 32-bit integer cast to
 * DpiClockOptionsEnableOptions. The static members let other code build and decode these messages
 * without an adapter instance.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    public class TimerClockOptionsEnableDpiAdapter :
        DpiItemWriteTranslator<DpiClockOptionsEnableOptions>
    {
        public TimerClockOptionsEnableDpiAdapter(IDpiClockOptionsEnableBits owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiClockOptionsEnableBits src)
        {
            var portNumber = src.Owner.Manager.Port.Number;
            var isVirtual = src.Owner.Manager.IsVirtualDevice;
            var instance = src.Owner.TimerInstance;
            return GetReadMessage(portNumber, isVirtual, instance);
        }

        /// <summary>
        /// The timer adapters differ here mainly in the attribute number. This one uses attribute
        /// 10 with class 24 and the given instance.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, ushort instance)
        {
            var msg = new DpiMessage()
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                              ClassNumber = 24,
                              InstanceNumber = instance,
                              AttributeNumber = 10,
                              Priority = MessagePriority.Normal
                          };
            return msg;
        }

        public static Result TryParseData(byte[] data, ref int startIndex, out DpiClockOptionsEnableOptions value)
        {
            int tempValue;
            var result = DpiParsing.TryGetInt32(data, ref startIndex, out tempValue);
            // The cast runs even when TryGetInt32 fails, so value is meaningful only when the
            // returned Result succeeds.
            value = (DpiClockOptionsEnableOptions)tempValue;
            return result;
        }

        public static byte[] GetBytes(DpiClockOptionsEnableOptions value)
        {
            return StructExtensions.GetBytes(value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiClockOptionsEnableBits)Owner);
        }

        protected override OnlineMessage InitWrite(DpiClockOptionsEnableOptions value, out object translatorToken)
        {
            translatorToken = null;
            // Starting from the read message keeps the write addressed to the same path, class,
            // instance and attribute that reads use. Only the service type, priority and payload
            // change.
            var msg = GetReadMessage((IDpiClockOptionsEnableBits)Owner);
            msg.ServiceType = DpiService.DpiSet;
            msg.Priority = MessagePriority.High;
            msg.ServiceData = GetBytes(value);
            return msg;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiClockOptionsEnableOptions value)
        {
            return TryParseData(data, ref startIndex, out value);
        }
    }
}
