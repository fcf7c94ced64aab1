/*
 * Requests a batch of events from the target and decodes them into Str_event records. The
 * constructor turns the caller's maximum answer size into how many events fit. SendGetEventList
 * refuses to send when none fit; otherwise it clears the counts and hands off to the inherited
 * Execute. ReadBodyFromNet reads a marker byte compared against EVENT_WITH_GMT, the number of
 * events in this answer and a remaining count. It then reads each event's fixed fields and its
 * variable-length text. Dispose runs in finally after every send.
 */
using System;
using System.IO;
using System.Net.Sockets;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	internal class EtcpGetEventList : EtcpMessageProc
	{
		private const byte ISA_RQ_WNGGET = 86;
		private const byte EVENT_WITH_GMT = 88;		
		private const byte EVENT_WITHOUT_GMT = 89;
        private const ushort ETCP_EVT_GETLIST_OVERHEAD_SIZE = 7;
        /// <summary>
        /// Largest size of one event as ReadBodyFromNet reads it. That is two 4-byte values
        /// (number, argument), two 2-byte values (task ID, year), seven single bytes (day, month,
        /// hour, minute, second, text length and the byte after the text), and up to 255 for the
        /// text, the most a one-byte length allows: 8 + 4 + 7 + 255 = 274.
        /// </summary>
        private const ushort EVT_SIZE = 2 * sizeof(uint) + (2 * sizeof(ushort)) + (7 * sizeof(byte)) + 255;
        /// <summary>
        /// 7 + 274 = 281, the smallest answer size that leaves room for one event.
        /// </summary>
        public const ushort ETCP_EVT_GETLIST_ANSWER_MIN_SIZE = ETCP_EVT_GETLIST_OVERHEAD_SIZE + EVT_SIZE;

		private byte reservedByte;
		private ushort eventCountMax;
		
		private byte withGmtOrNot;			// eventWithGmt or eventWithoutGmt
		private ushort eventCountInList;	// Available event count in eventList
		/// <summary>
		/// Read from the answer directly after the listed count and exposed unchanged.
		/// </summary>
		private ushort eventCountRemaining;
		private Str_event[] eventList;		// List of available events
		
        /// <summary>
        /// Event with gmt or not
        /// </summary>
		public bool IsWithGmt
		{
		    get
		    {
				// Any byte other than EVENT_WITH_GMT gives false, including EVENT_WITHOUT_GMT and
				// the initial 0 before any answer is read.
				return this.withGmtOrNot == EVENT_WITH_GMT;    
		    }
		}
		
        /// <summary>
        /// Event count in list
        /// </summary>
		public ushort EventCountInList
		{
		    get
		    {
				return this.eventCountInList;    
		    }
		}
		
        /// <summary>
        /// Event count remaining
        /// </summary>
		public ushort EventCountRemaining
		{
		    get
		    {
				return this.eventCountRemaining;    
		    }
		}
		
        /// <summary>
        /// Maximum event count in list
        /// </summary>
		public ushort EventMaxCountInList
		{
		    get
		    {
				return this.eventCountMax;    
		    }
		}
		
        /// <summary>
        /// List of event
        /// </summary>
		public Str_event[] EventList
		{
		    get
		    {
				return this.eventList;    
		    }
		}

		//-------------------------------METHODS-------------------------------
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theAnswerMaxSize">Answer maximum size</param>
		public EtcpGetEventList(uint theAnswerMaxSize)
		{
		    this.requestCode = ISA_RQ_WNGGET;
			// 10 plus 4 body bytes: two reserved bytes and the 2-byte maximum count.
			this.requestSize = 10 + (2 * sizeof(byte) + sizeof(ushort));
            this.reservedByte = 0;
		    this.eventCountInList = 0;
		    this.eventCountRemaining = 0;
            uint temp = theAnswerMaxSize;
            // theAnswerMaxSize below 7 gives a capacity of 0. For example, 1024
            // gives (1024 - 7) / 274 = 3 events.
            temp = (temp < ETCP_EVT_GETLIST_OVERHEAD_SIZE) ? 0 : temp - ETCP_EVT_GETLIST_OVERHEAD_SIZE;
            temp = temp / EVT_SIZE; 
            this.eventCountMax = (ushort)temp;
		}
		
		/// <summary>
		/// Send the message to target
		/// </summary>
		/// <param name="theNetStream">Network stream</param>
		/// <param name="br">Binary reader</param>
        /// <param name="notificationID"></param>
        /// <returns>True if success, otherwise false</returns>
        public bool SendGetEventList(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
		{
            try
            {
                // With a capacity of 0, nothing is sent and ISA_RC_BUFFER_OVERFLOW is recorded.
                // For example, an answer size of 280 gives (280 - 7) / 274 = 0.
                if (this.eventCountMax == 0)
                {
                    this.retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }
                
                bool bRetVal = true;
                
                // Cleared so counts from a previous answer are not left behind.
                this.eventCountInList = 0;
                this.eventCountRemaining = 0;
            
                bRetVal = this.Execute(theNetStream, br, notificationID);
                
                return bRetVal;
            
            }
            catch (System.IO.IOException ex)
            {
                // Any IOException is recorded as Etcp_Err_TimeOut, logged and rethrown. Other
                // exceptions get Etcp_Err_SystemException.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetEventList : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetEventList : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
		}
        
        /// <summary>
        /// The body will be wrote in a stream.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Write the bytes
            bw.Write(this.reservedByte);
            bw.Write(this.reservedByte);
			
			if (System.BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt16(this.eventCountMax);
			}
			else
			{
				bw.Write(this.eventCountMax);
			}
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            this.withGmtOrNot = br.ReadByte();
			
			if (System.BitConverter.IsLittleEndian)
			{
				this.eventCountInList = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.eventCountInList = br.ReadUInt16();
			}
			
			if (System.BitConverter.IsLittleEndian)
			{
				this.eventCountRemaining = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.eventCountRemaining = br.ReadUInt16();
			}
			
			// The array is sized by eventCountInList, and each event is then filled field by field
			// in wire order.
			this.eventList = new Str_event[this.eventCountInList];
			
			for (ushort i = 0; i < this.eventCountInList; ++i)
			{
				// Read event datas
				if (System.BitConverter.IsLittleEndian)
				{
					this.eventList[i].eventNumber = br.ReadLittleEndianUInt32();
				}
				else
				{
					this.eventList[i].eventNumber = br.ReadUInt32();
				}
							
				if (System.BitConverter.IsLittleEndian)
				{
					this.eventList[i].eventArgument = br.ReadLittleEndianUInt32();
				}
				else
				{
					this.eventList[i].eventArgument = br.ReadUInt32();
				}
				
				if (System.BitConverter.IsLittleEndian)
				{
					this.eventList[i].taskID = br.ReadLittleEndianUInt16();
				}
				else
				{
					this.eventList[i].taskID = br.ReadUInt16();
				}
				
				this.eventList[i].eventDay = br.ReadByte();
				this.eventList[i].eventMonth = br.ReadByte();
				
				if (System.BitConverter.IsLittleEndian)
				{
					this.eventList[i].eventYear = br.ReadLittleEndianUInt16();
				}
				else
				{
					this.eventList[i].eventYear = br.ReadUInt16();
				}
				
				// The year arrives as an offset from 1900 and is stored as a full year.
				this.eventList[i].eventYear += 1900;
				this.eventList[i].eventHour = br.ReadByte();
				this.eventList[i].eventMinute = br.ReadByte();
				this.eventList[i].eventSecond = br.ReadByte();
				
				// The text is prefixed by a one-byte length, so a length of 0 gives an empty
				// description.
				byte tempEventTxtLen = br.ReadByte();
                
				char[] buffer = new char[tempEventTxtLen];
                buffer = br.ReadChars(buffer.Length);
                // One more byte follows the text and is discarded. Without this read, every later
                // event would start one byte too early.
                br.ReadByte();
				string eventTxt = new string(buffer); 
				
				this.eventList[i].eventDescription = eventTxt;
            }
        }
    }
}
