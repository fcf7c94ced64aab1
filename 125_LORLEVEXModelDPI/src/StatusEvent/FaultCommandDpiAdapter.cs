/*
 * Sends a one-byte clear command to the fault object over DPI and can only write. The constructor
 * overload fixes which command is sent: an event-clear owner selects ClearEvents and a queue-clear
 * owner selects ClearEventQueue. InitWrite ignores the bool being written and always sends the
 * stored command to class 19, instance 0, attribute 3 on the manager's port. Reading and parsing
 * throw NotSupportedException.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class FaultCommandDpiAdapter : DpiItemWriteTranslator<bool>
    {
        /// <summary>
        /// This field is set once in the constructor and not changed afterwards.
        /// </summary>
        private EventService m_service;

        public FaultCommandDpiAdapter(IDpiEventClearCommand owner, IConnection connection)
            : base(owner, connection)
        {
            m_service = EventService.ClearEvents;
        }

        public FaultCommandDpiAdapter(IDpiEventQueueClearCommand owner, IConnection connection)
            : base(owner, connection)
        {
            m_service = EventService.ClearEventQueue;
        }

        public static DpiMessage GetWriteMessage(
            byte portNumber,
            bool virtualPort,
            EventService data)
        {
            var message = new DpiMessage
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 19,
                InstanceNumber = 0,
                AttributeNumber = 3,
                ServiceData = GetBytes(data)
            };
            message.Priority = LORLEVEX.Utilities.Message.MessagePriority.Normal;
            return message;
        }

        public static byte[] GetBytes(EventService data)
        {
            // ClearEvents maps to byte 1 and ClearEventQueue maps to byte 2. Any other
            // EventService value throws ArgumentOutOfRangeException before a message is built.
            switch (data)
            {
                case EventService.ClearEvents:
                    return new byte[] { 1 };
                case EventService.ClearEventQueue:
                    return new byte[] { 2 };
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        protected override OnlineMessage InitWrite(bool value, out object translatorToken)
        {
            IDpiStatusEventClass item = Owner.Manager as IDpiStatusEventClass;
            translatorToken = null;
            return GetWriteMessage(item.Port.Number, item.IsVirtualDevice, m_service);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new System.NotSupportedException("cannot read fault command");
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value)
        {
            throw new System.NotSupportedException();
        }
    }
}
