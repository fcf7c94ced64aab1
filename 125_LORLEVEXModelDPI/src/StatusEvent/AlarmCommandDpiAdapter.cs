/*
 * Builds the write request that clears alarms. Each of the two constructors fixes which clear
 * service the adapter sends. InitWrite turns that service into a set message for class 20,
 * instance 0, attribute 3, addressed to the owner's port. The written bool is not used, so writing
 * either true or false sends the same command. Reads and parsing are not supported and throw.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	public class AlarmCommandDpiAdapter : DpiItemWriteTranslator<bool>
	{
        private EventService m_service;

		public AlarmCommandDpiAdapter(IDpiEventClearCommand owner, IConnection connection)
			: base(owner, connection)
        {
            m_service = EventService.ClearEvents;
		}

        public AlarmCommandDpiAdapter(IDpiEventQueueClearCommand owner, IConnection connection)
            : base(owner, connection)
        {
            m_service = EventService.ClearEventQueue;
        }

		public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, EventService data)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 20,
                InstanceNumber = 0,
                AttributeNumber = 3,
                ServiceData = GetBytes(data),
                Priority = MessagePriority.High
            };
        }

        /// <summary>
        /// ClearEvents becomes the single byte 0x01 and ClearEventQueue becomes 0x02. Any other
        /// service throws ArgumentOutOfRangeException, so only the two values the constructors
        /// assign can reach a message.
        /// </summary>
        public static byte[] GetBytes(EventService data)
        {
            switch(data)
            {
                case EventService.ClearEvents:
                    return new byte[]{0x01};
                case EventService.ClearEventQueue:
                    return new byte[]{0x02};
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

		protected override OnlineMessage InitWrite(bool value, out object translatorToken)
		{
			IDpiStatusEventClass owner = (IDpiStatusEventClass)this.Owner.Manager;
			translatorToken = null;
			return GetWriteMessage(owner.Port.Number, owner.IsVirtualDevice, m_service);
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			throw new NotSupportedException();
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value)
		{
			throw new NotSupportedException();
		}
	}
}
