/*
 * Requests the controller's event and warning list and decodes each reply entry into a Str_event.
 * SendGetEventList zeroes both counters, calls the inherited SendMessage with 15000, and disposes
 * the object in its finally block. BuildBodyForNet writes the request asking for up to 32 events.
 * ReadBodyFromNet sets the time-zone flag and the counts, then fills eventList. The getters expose
 * the result afterwards, and EventList remains null until a reply has been parsed.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    internal class CipGetEventList : CipMessageProc
    {
        private const byte ISA_RQ_WNGGET = 0x56;	// get full list (events and warnings)
        private const byte EVENT_WITH_GMT = 0x58;	// event with GMT time
        private const byte EVENT_WITHOUT_GMT = 0x59;	// event with local tome
        private const UInt16 MAX_EVENT_IN_LIST = 32;


        #region ISA_Q_WNG_GET in (fix size = 14 bytes long)
        private readonly byte reservedByte;             //above : assert(reservedByte == 0)
        /// <summary>
        /// Taken from the first reply byte. IsWithGmt is true only when this equals EVENT_WITH_GMT;
        /// every other value, including EVENT_WITHOUT_GMT, reads as false.
        /// </summary>
        private byte withGmtOrNot;
        #endregion ISA_Q_WNG_GET in (fix size = 14 bytes long)

        #region ISA_A_WNG_GET out (size = 136 bytes + list)
        private UInt16 eventCountInList;
        private UInt16 eventCountRemaining;
        private Str_event[] eventList = null;
        #endregion ISA_A_WNG_GET  out (size = 136 bytes + list)

        #region GETTERS and SETTERS
        public bool IsWithGmt
        {
            get { return withGmtOrNot == EVENT_WITH_GMT; }
        }
        public UInt16 EventCountInList
        {
            get { return eventCountInList; }
        }
        public UInt16 EventCountRemaining
        {
            get { return eventCountRemaining; }
        }
        public UInt16 EventMaxCountInList
        {
            get { return MAX_EVENT_IN_LIST; }
        }
        public Str_event[] EventList
        {
            get { return eventList; }
        }

        #endregion GETTERS and SETTERS

        public CipGetEventList()
        {
            requestCode = ISA_RQ_WNGGET;
            // 10 plus the 4 body bytes: two zero bytes and the 2-byte maximum event count.
            requestSize = 14;

            reservedByte = 0;

            eventCountInList = 0;
            eventCountRemaining = 0;
        }

        #region send / receive
        public bool SendGetEventList(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // Cleared before sending so the counts read 0 if the exchange fails, although
                // eventList keeps any array from an earlier reply.
                eventCountInList = 0;
                eventCountRemaining = 0;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // Timeouts and other failures set different etcpStatus values. Both are logged and
                // rethrown, and Dispose still runs in the finally block.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetEventList : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetEventList : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The reserved zero byte is written twice to fill two body positions before the count.
            bw.Write(reservedByte);
            bw.Write(reservedByte);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(MAX_EVENT_IN_LIST);
            else
                bw.Write(MAX_EVENT_IN_LIST);
        }

        /// <summary>
        /// Each entry holds a 4-byte number, a 4-byte argument, a 2-byte task ID, day and month
        /// bytes, a 2-byte year, hour, minute and second bytes, then a length-prefixed description.
        /// Both byte-order branches read the same field order.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            withGmtOrNot = br.ReadByte();

            if (BitConverter.IsLittleEndian)
                eventCountInList = br.ReadLittleEndianUInt16();
            else
                eventCountInList = br.ReadUInt16();

            if (BitConverter.IsLittleEndian)
                eventCountRemaining = br.ReadLittleEndianUInt16();
            else
                eventCountRemaining = br.ReadUInt16();

            // Sized from eventCountInList as sent by the controller, not from MAX_EVENT_IN_LIST.
            eventList = new Str_event[eventCountInList];

            for (UInt16 i = 0; i < eventCountInList; i++)
            {
                if (BitConverter.IsLittleEndian)
                {
                    eventList[i].eventNumber = br.ReadLittleEndianUInt32();
                    eventList[i].eventArgument = br.ReadLittleEndianUInt32();
                    eventList[i].taskID = br.ReadLittleEndianUInt16();
                    eventList[i].eventDay = br.ReadByte();
                    eventList[i].eventMonth = br.ReadByte();
                    eventList[i].eventYear = br.ReadLittleEndianUInt16();
                    // The wire year is an offset from 1900, so a raw value of 5 is stored as 1905.
                    eventList[i].eventYear += 1900;
                                        eventList[i].eventHour = br.ReadByte();
                    eventList[i].eventMinute = br.ReadByte();
                    eventList[i].eventSecond = br.ReadByte();
                }
                else
                {
                    eventList[i].eventNumber = br.ReadUInt32();
                    eventList[i].eventArgument = br.ReadUInt32();
                    eventList[i].taskID = br.ReadUInt16();
                    eventList[i].eventDay = br.ReadByte();
                    eventList[i].eventMonth = br.ReadByte();
                    eventList[i].eventYear = br.ReadUInt16();
                    eventList[i].eventYear += 1900;
                                        eventList[i].eventHour = br.ReadByte();
                    eventList[i].eventMinute = br.ReadByte();
                    eventList[i].eventSecond = br.ReadByte();
                }
                // A one-byte length limits the description to 255 characters, and a length of 0
                // yields an empty string. The byte read after the characters is discarded and only
                // keeps the reader aligned on the next entry.
                byte taille = br.ReadByte();
                char[] mess = new char[taille];
                mess = br.ReadChars(mess.Length);
                br.ReadByte();
                string tempStr = new string(mess);
                eventList[i].eventDescription = tempStr;
            }
        }
        #endregion send / receive
    }
}
