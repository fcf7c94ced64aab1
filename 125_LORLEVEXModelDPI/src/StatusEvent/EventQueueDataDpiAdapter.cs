/*
 * Reads one entry of an event queue over DPI and turns the reply into an EventInfo with a code,
 * text, severity, timestamp and parameter values. InitRead builds the request from the owning
 * entry's manager port, virtual flag, instance and index. The base translator sends the request
 * and passes the reply bytes to TryParseData. TryParseData decodes the fixed header and timestamp,
 * then pairs the remaining 32-bit values with the keys of the owner's EventParameterList, in
 * order. The event text comes from TryGetString, which looks the code up in the status-event class
 * of the port the code points to and otherwise falls back to the code's decimal digits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class EventQueueDataDpiAdapter : DpiItemTranslator<EventInfo>
    {
        public EventQueueDataDpiAdapter(IDpiEventEntryValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(
            byte portNumber,
            bool isVirtual,
            ushort instanceNumber,
            ushort indexNumber)
        {
            // The request targets class 53, attribute 6 of the given instance. The queue index
            // goes in ServiceData as the two bytes BitConverter produces for the ushort, so its
            // byte order is that of the running machine.
            var message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 53,
                InstanceNumber = instanceNumber,
                AttributeNumber = 6,
                Priority = LORLEVEX.Utilities.Message.MessagePriority.Normal,
                ServiceData = BitConverter.GetBytes(indexNumber)
            };
            return message;
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            IDpiEventEntryValue item = Owner as IDpiEventEntryValue;
            translatorToken = null;
            return GetReadMessage(item.Manager.PortNumber, item.Manager.IsVirtualDevice, item.Owner.Instance, item.Index);
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out EventInfo value)
        {
            value = null;
            // The fixed part needs at least 16 bytes. Bytes 0-1 hold the code and byte 2 holds the
            // severity; byte 3 is passed over by the advance of 4.
            var result = DpiParsing.VerifyMinSize(data, startIndex, 16);
            if (!ResultExtensions.IsSuccess(result))
                return result;
            ushort code = BitConverter.ToUInt16(data, startIndex);
            string msg = TryGetString(Owner as IDpiEventEntryValue, code);
            EventSeverity severity = (EventSeverity)data[startIndex + 2];
            startIndex += 4;
            TimerData timeStamp = default(TimerData);
            // TimerFullDataDpiAdapter moves startIndex past the timestamp itself. The 2 bytes
            // after the timestamp are skipped without being read.
            result = TimerFullDataDpiAdapter.TryParseData(data, ref startIndex, out timeStamp);
            startIndex += 2;

            var paramList = ((IDpiEventEntryValue)Owner).Owner.EventParameterList;
            result =
                DpiParsing.VerifyMinMaxSize(data, startIndex, paramList.Count * 4, paramList.Count * 4);
            if (!result.IsSuccess())
            {
                Logger.Instance.Error("The number of event list values do not match the number of keys");
                return result;
            }
            var values = new uint[paramList.Count];
            // Values are copied as raw uint32 in machine byte order and matched to keys by
            // position, so key i gets value i.
            Buffer.BlockCopy(data, startIndex, values, 0, paramList.Count * 4);
            var paramData = new List<Tuple<ushort, uint>>();
            for (int i = 0, count = paramList.Count; i < count; i++)
                paramData.Add(new Tuple<ushort, uint>(paramList[i], values[i]));
            value = new EventInfo(code, msg, severity, timeStamp, paramData);
            return result;
        }

        public static string TryGetString(IDpiEventEntryValue item, ushort code)
        {
            string result = null;

            // The code splits into a port in the thousands and a per-port code below 1000. For
            // example, 2015 gives niceCode 15 and, when the manager is on port 0, port 2.
            ushort niceCode = (ushort)(code % 1000);
            byte port;
            if (item.Manager.PortNumber == 0)
            {
                port = (byte)(code / 1000);
            }
            else
            {
                port = item.Manager.PortNumber;
            }

            IDpiStatusEventClass statusEventClass;
            // If the port is unknown, the caller still gets a text: the code written as decimal
            // digits.
            if (!item.Manager.Node.Ports.TryGetValue(port, out IDpiPort currPort))
                return code.ToString(CultureInfo.CurrentCulture);
            // Port 0 uses the real device's status events. Other ports use the virtual device's
            // status events when read through port 0, and otherwise use the manager itself.
            if (port == 0)
            {
                statusEventClass = currPort.Real?.StatusEvent;
            }
            else
            {
                if (item.Manager.PortNumber == 0)
                {
                    statusEventClass = currPort.Virtual?.StatusEvent;
                }
                else
                {
                    statusEventClass = item.Manager;
                }
            }

            IDpiStatusEventItem statusEvent = null;
            if (statusEventClass != null)
            {
                // Instances count from 1 while Items is indexed from 0, so instance 1 reads item
                // 0. A missing item leaves statusEvent null.
                statusEventClass.Items.TryGetAtReadOnly(item.Owner.Instance - 1, out statusEvent);
            }

            if(statusEvent != null)
            {
                statusEvent.EventText.TryGetValue(niceCode, out result);
            }

            // When no text is found for any of the reasons above, the full code is returned in
            // digits, not niceCode.
            if (result.IsNull())
                return code.ToString(CultureInfo.CurrentCulture);

            return result;
        }
    }
}
