/*
 * Requests a batch of logged events sized to fit the caller's answer buffer, and decodes each one
 * into an entry of EventList. The constructor turns the buffer size into an event cap.
 * SendGetEventList rejects a zero cap, or otherwise clears the counts and runs the exchange.
 * BuildBodyForNet sends the cap, and ReadBodyFromNet parses a GMT flag, two counts and the event
 * records.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
	internal class RsiGetEventList : RsiMessageProc
	{
		private const byte ISA_RQ_WNGGET = 86;
		private const byte EVENT_WITH_GMT = 88;
		private const byte EVENT_WITHOUT_GMT = 89;
		private const ushort RSI_EVT_GETLIST_OVERHEAD_SIZE = 7;
		private const ushort EVT_SIZE = 274;
		/// <summary>
		/// Equals the 7 overhead bytes plus one 274-byte event, which is the smallest buffer that
		/// yields a nonzero cap.
		/// </summary>
		public const ushort RSI_EVT_GETLIST_ANSWER_MIN_SIZE = 281;
		private byte reservedByte;
		private ushort eventCountMax;
		private byte withGmtOrNot;
		private ushort eventCountInList;
		private ushort eventCountRemaining;
		private Str_event[] eventList;
		public bool IsWithGmt
		{
			get
			{
				// Only the exact value 88 counts as with GMT; 89 and every other byte read as
				// false.
				return this.withGmtOrNot == 88;
			}
		}
		public ushort EventCountInList
		{
			get
			{
				return this.eventCountInList;
			}
		}
		public ushort EventCountRemaining
		{
			get
			{
				return this.eventCountRemaining;
			}
		}
		public ushort EventMaxCountInList
		{
			get
			{
				return this.eventCountMax;
			}
		}
		public Str_event[] EventList
		{
			get
			{
				return this.eventList;
			}
		}
		public RsiGetEventList(uint theAnswerMaxSize)
		{
			this.requestCode = 86;
			// This is 21 plus the 4 body bytes: two reserved bytes and the 2-byte cap.
			this.requestSize = 25u;
			this.reservedByte = 0;
			this.eventCountInList = 0;
			this.eventCountRemaining = 0;
			uint eventBytes = theAnswerMaxSize;
			eventBytes = (eventBytes < 7u) ? 0u : eventBytes - 7u;
			// For an answer buffer of 2747 bytes, (2747 - 7) / 274 gives 10 events. Buffers under
			// 7 bytes give no room for an event.
			this.eventCountMax = (ushort)(eventBytes / 274u);
		}
		public bool SendGetEventList(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
		{
			bool result;
			try
			{
				// Happens for any buffer under 281 bytes. Nothing is sent, retCheck reports an
				// invalid request, and the method returns false.
				if (this.eventCountMax == 0)
				{
					base.retCheck = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST;
					result = false;
				}
				else
				{
					bool flag = true;
					this.eventCountInList = 0;
					this.eventCountRemaining = 0;
					flag = base.SendMessage(theNetStream, br, destResNumber, rsiChannel);
					result = flag;
				}
			}
			catch (IOException ex)
			{
				base.rsiStatus = RsiError.Rsi_Err_TimeOut;
				Form1.OPCLog.Error("SendGetEventList : Timeout ", ex);
				throw;
			}
			catch (Exception ex2)
			{
				base.rsiStatus = RsiError.Rsi_Err_SystemException;
				Form1.OPCLog.Error("SendGetEventList : Exception ", ex2);
				throw;
			}
			finally
			{
				base.Dispose();
			}
			return result;
		}
		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
			if (BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt16(this.eventCountMax);
				return;
			}
			bw.Write(this.eventCountMax);
		}
		public override void ReadBodyFromNet(BinaryReader br)
		{
			// The answer holds one flag byte, the count in this answer, the remaining count, and
			// then that many records.
			this.withGmtOrNot = br.ReadByte();
			if (BitConverter.IsLittleEndian)
			{
				this.eventCountInList = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.eventCountInList = br.ReadUInt16();
			}
			if (BitConverter.IsLittleEndian)
			{
				this.eventCountRemaining = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.eventCountRemaining = br.ReadUInt16();
			}
			// Sized from the answer's count, not from eventCountMax.
			this.eventList = new Str_event[this.eventCountInList];
			for (ushort eventIndex = 0; eventIndex < this.eventCountInList; eventIndex += 1)
			{
				if (BitConverter.IsLittleEndian)
				{
					// Each record starts with 17 fixed bytes: 4-byte number and argument, 2-byte
					// task id, 1-byte day and month, 2-byte year, then 1-byte hour, minute and
					// second. Fields are assigned in place on the array elements.
					this.eventList[(int)eventIndex].eventNumber = br.ReadLittleEndianUInt32();
					this.eventList[(int)eventIndex].eventArgument = br.ReadLittleEndianUInt32();
					this.eventList[(int)eventIndex].taskID = br.ReadLittleEndianUInt16();
					this.eventList[(int)eventIndex].eventDay = br.ReadByte();
					this.eventList[(int)eventIndex].eventMonth = br.ReadByte();
					this.eventList[(int)eventIndex].eventYear = br.ReadLittleEndianUInt16();
					// The year arrives as an offset from 1900.
					this.eventList[(int)eventIndex].eventYear += 1900;
					this.eventList[(int)eventIndex].eventHour = br.ReadByte();
					this.eventList[(int)eventIndex].eventMinute = br.ReadByte();
					this.eventList[(int)eventIndex].eventSecond = br.ReadByte();
				}
				else
				{
					this.eventList[(int)eventIndex].eventNumber = br.ReadUInt32();
					this.eventList[(int)eventIndex].eventArgument = br.ReadUInt32();
					this.eventList[(int)eventIndex].taskID = br.ReadUInt16();
					this.eventList[(int)eventIndex].eventDay = br.ReadByte();
					this.eventList[(int)eventIndex].eventMonth = br.ReadByte();
					this.eventList[(int)eventIndex].eventYear = br.ReadUInt16();
					this.eventList[(int)eventIndex].eventYear += 1900;
					this.eventList[(int)eventIndex].eventHour = br.ReadByte();
					this.eventList[(int)eventIndex].eventMinute = br.ReadByte();
					this.eventList[(int)eventIndex].eventSecond = br.ReadByte();
				}
				// A length byte comes before the description. ReadChars counts characters as
				// decoded by the reader's encoding, and returns fewer if the stream ends.
				byte b = br.ReadByte();
				char[] array = new char[(int)b];
				array = br.ReadChars(array.Length);
				// One byte after the description is consumed and discarded so the next record
				// starts at its first field.
				br.ReadByte();
				string text = new string(array);
				this.eventList[(int)eventIndex].eventDescription = text;
			}
		}
	}
}
