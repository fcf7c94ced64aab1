using System;

namespace SolviTo.WFCU
{
	/*
	 * Event
	 * 
	 * Date: 5/1/06
	 * 
	 * Description:
	 * This is a container class that holds information about an event for use by
	 * the EventMgr class. 
	 * 
	 * Security Issues:
	 * N/A
	 * 
	 * Notes:
	 * N/A
	 * 
	 * */

	public class Event
	{
		/*
		 * Private Members
		 * */

		/*
		 * This is the resource ID the user passed in to look up a resource
		 * message.
		 * */
		private string m_sResourceID;

		/*
		 * This is the event message that is to be posted in the log file, 
		 * or displayed in the message box, or both. 
		 * */
		private string m_sEventMsg;

		/*
		 * This is the date and time of the message. 
		 * */
		private DateTime m_DateTime;

		/*
		 * This is enumeration that holds the type of message
		 * */
		private WFCUEventType m_WFCUEventType;


		/*
		 * Constructor
		 * */
		public Event(string sMsgOrID, WFCUEventType eventType, params object[] args)
		{
			// The message for "ERR_UNKNOWN" is used when sMsgOrID is null or empty, and in that
			// case the ID is replaced by "ERR_UNKNOWN" as well.
			string sMessage = WFCUHelpers.GetStringFromResourceID("ERR_UNKNOWN", "ErrorStrings");
			if (sMsgOrID != null)
			{
				if (sMsgOrID != "")
				{
					sMessage = WFCUHelpers.GetStringFromResourceID(sMsgOrID, "ErrorStrings", args);
				}
				else
				{
					sMsgOrID = "ERR_UNKNOWN";
				}
			}
			else
			{
				sMsgOrID = "ERR_UNKNOWN";
			}

			m_sResourceID		=	sMsgOrID;
			m_sEventMsg			=	sMessage;
			// The time is taken when the event is made, and WriteEventsToFile uses this time for
			// its entries.
			m_DateTime			=	DateTime.Now;
			m_WFCUEventType		=	eventType;
		}


		/*
		 * Properties
		 * */
		public string sResourceID
		{
			get{ return m_sResourceID; }
		}

		
		public string sEventMsg
		{
			get{ return m_sEventMsg; }
		}		
		
		public DateTime DateTime
		{
			get{ return m_DateTime; }
		}		
		
		public WFCUEventType WFCUEventType
		{
			get{ return m_WFCUEventType; }
		}
	}
}
