/*
 * Builds the write request that clears events for one status event instance. The constructors fix
 * the clear service and capture the owner's Instance. InitWrite sends a set to class 19, attribute
 * 7 at that instance on the owner's port. The written bool is not used, and reads and parsing
 * throw NotSupportedException.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	public class EventCommandDpiAdapter : DpiItemWriteTranslator<bool>
	{
        private ushort m_instanceNumber;
        private EventService m_service;

		public EventCommandDpiAdapter(IDpiEventClearCommand owner, IConnection connection)
			: base(owner, connection)
        {
            m_service = EventService.ClearEvents;	
            // The instance is copied once at construction, so a later change to the owner's
            // Instance does not reach the messages.
            m_instanceNumber = owner.Owner.Instance;
		}

        public EventCommandDpiAdapter(IDpiEventQueueClearCommand owner, IConnection connection)
            : base(owner, connection)
        {
            m_service = EventService.ClearEventQueue;
            m_instanceNumber = owner.Owner.Instance;
        }

        public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, ushort instanceNumber, EventService data)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiSet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 19,
                InstanceNumber = instanceNumber,
                AttributeNumber = 7,
                ServiceData = GetBytes(data),
                Priority = MessagePriority.High
            };
        }

        /// <summary>
        /// The payload is the service's numeric value cast to a single byte, without the explicit
        /// per-value mapping that AlarmCommandDpiAdapter applies.
        /// </summary>
        public static byte[] GetBytes(EventService data)
        {
            return new byte[]{(byte)data};
        }

		protected override OnlineMessage InitWrite(bool value, out object translatorToken)
		{
			IDpiStatusEventClass owner = (IDpiStatusEventClass)this.Owner.Manager;
			translatorToken = null;
			return GetWriteMessage(owner.Port.Number, owner.IsVirtualDevice, m_instanceNumber, m_service);
		}

		protected override OnlineMessage InitRead(out object translatorToken)
		{
			throw new NotSupportedException("cannot read event command");
		}

		protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out bool value)
		{
			throw new NotSupportedException();
		}
	}
}
