/*
 * Reads and writes a timer's current value as DPI attribute 2 on the owner's timer instance. Reads
 * decode an 8-byte unsigned elapsed count. The descriptor options are not in the reply and come
 * from the defaults for the owner's TimerType instead. Writes reuse the read address, switch to a
 * high-priority set and send the elapsed milliseconds as bytes.
 */
using System;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Time
{
    public class TimerValueDpiAdapter :
        DpiItemWriteTranslator<TimerData>
    {
        public TimerValueDpiAdapter(IDpiTimerValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(IDpiTimerValue src)
        {
            var portNumber = src.Owner.Manager.Port.Number;
            var isVirtual = src.Owner.Manager.IsVirtualDevice;
            var instance = src.Owner.TimerInstance;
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
                              AttributeNumber = 2,
                              Priority = MessagePriority.Normal
                          };
            return msg;
        }

        public static byte[] GetBytes(TimerData data)
        {
            // Only Elapsed.Milliseconds goes into the payload; any options held in data are not
            // sent.
            return data.Elapsed.Milliseconds.GetBytes();
        }
        
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            return GetReadMessage((IDpiTimerValue)Owner);
        }

        protected override OnlineMessage InitWrite(TimerData value, out object translatorToken)
        {
            translatorToken = null;
            var msg = GetReadMessage((IDpiTimerValue)Owner);
            msg.ServiceType = DpiService.DpiSet;
            msg.Priority = MessagePriority.High;
            msg.ServiceData = GetBytes(value);
            return msg;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out TimerData value)
        {
            // Gives value a default so the out parameter is set even when the size check fails.
            value = new TimerData();
            
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 8);
            if (!result.IsSuccess())
            {
                return result;
            }

            UInt64 elapsed = BitConverter.ToUInt64(data, startIndex);
            startIndex += 8;
            // Options come from the Owner's timer type, so this parse works only through an
            // adapter instance. For example, with startIndex 4 and a 12-byte reply, bytes 4 to 11
            // are read and startIndex ends at 12.
            DpiTimerDescriptorOptions options = TimerData.GetDefaultOptions(((IDpiTimerValue)Owner).Owner.TimerType);
            value = new TimerData(elapsed, options);
            return Result.GetSuccessResult();
        }
    }
}
