/**********************************************************************
 * SOFTWARE:    GALVETO.EXE
 * MODULE_FILE: RsiCommonHeader.cs
 *
 * DESCRIPTION: Class for RsiCommonHeader objects
 **********************************************************************/
using System;
using System.IO;
using System.Linq;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Class for RsiCommonHeader management.
    /// </summary>
    internal class RsiCommonHeader : IRsiHeaderSerialization
    {
        /** The Size of the header, excluding the 2byte checksum at the end. */
        public const byte RSI_HEADER_SIZE_WO_CHECKSUM = 14;
        /** The Size of the header, with the full 16 bytes including the checksum.
         *  Note: The header must be a multiple of 4 bytes in size, this is an XL-4000 limitation.
         */
        public const byte RSI_HEADER_SIZE = 16;
        /** The Size of the header checksum. (placed at the of the header) */
        public const byte RSI_HEADER_CHECKSUM_SIZE = 2;
        /** The Size of the body checksum. (placed at the of the body) */
        public const byte RSI_FOOTER_SIZE = 4;
        //------ RSI COMMON HEADER --------
        private byte commandCode;
        /// <summary>
        /// Only the constructors that take a command and the two read methods set the command code.
        /// The default constructor leaves it at zero until a header is read.
        /// </summary>
        public byte CommandCode
        {
            get { return commandCode; }
        }
        /// <summary>
        /// This is the whole message size as carried in the header, and it includes the 16 header
        /// bytes. The code-137 branch subtracts RSI_HEADER_SIZE to get the body length. For
        /// example, a connect question is 16 header + 8 body + 4 body checksum = 28.
        /// </summary>
        private UInt32 messageLength;
        public UInt32 MessageLength
        {
            get { return messageLength; }
            set { messageLength = value; }
        }
        /// <summary>
        /// The constructors always set notificationID to zero for outgoing headers. On receive, it
        /// and the following fields are overwritten with the values read from the wire.
        /// </summary>
        private UInt16 notificationID;
        private UInt16 channelID;
        private UInt16 remoteRsiAddress;
        private UInt16 remoteResourceID;
        private byte reservedByte;
        /// <summary>
        /// rxHeaderChecksum holds the value read from the wire. txHeaderChecksum holds the value
        /// last computed and written by BuildHeaderForNet.
        /// </summary>
        private UInt16 rxHeaderChecksum;
        private UInt16 txHeaderChecksum;
        /// <summary>
        /// Every constructor starts this at true, so a header built for sending reports OK. Only
        /// the two read methods can set it to false.
        /// </summary>
        private bool rxHeaderChecksumOK;
        public bool IsRxHeaderChecksumOK
        {
            get { return rxHeaderChecksumOK; }
        }

        /** @brief The last unsolicited message received from the XL-4000. */
        private UnexpectedMessage lastUnexpectedMessage = new UnexpectedMessage();

        /** @brief Access function for the unsolicited message held within the connection object.
        *  @return UnexpectedMessage Details of the last unsolicited message that has arrived on the connection.
        */
        public UnexpectedMessage LastUnexpectedMessage
        {
            get { return lastUnexpectedMessage; }
        }



        /// <summary>
        /// Used for receiving: the fields are filled in by ReadHeaderFromNet or
        /// ReadUnsolicitedMessageFromNet.
        /// </summary>
        public RsiCommonHeader()
        {
            messageLength = 0;
            channelID = 0;
            remoteRsiAddress = 0;
            remoteResourceID = 0;
            reservedByte = 0;
            rxHeaderChecksumOK = true;
        }

        /// <summary>
        /// Sending constructor for streams without a remote address; the remote RSI address goes
        /// out as zero.
        /// </summary>
        public RsiCommonHeader(byte command, UInt32 msgSize, UInt16 remoteResNumber, UInt16 rsiChannel)
        {
            commandCode = command;
            messageLength = msgSize;
            notificationID = 0;
            channelID = rsiChannel;
            remoteRsiAddress = 0;
            remoteResourceID = remoteResNumber;
            reservedByte = 0;
            rxHeaderChecksumOK = true;
        }

        /// <summary>
        /// Sending constructor with an explicit remote RSI address. SendConnect uses it when the
        /// stream is an RsiNetworkStream.
        /// </summary>
        public RsiCommonHeader(byte command, UInt32 msgSize, UInt16 remoteResNumber, UInt16 rsiChannel, UInt16 rsiAddress)
        {
            commandCode = command;
            messageLength = msgSize;
            notificationID = 0;
            channelID = rsiChannel;
            remoteRsiAddress = rsiAddress;
            remoteResourceID = remoteResNumber;
            reservedByte = 0;
            rxHeaderChecksumOK = true;
        }

        /*****************************************************
         * Method:  BuildHeaderForNet
         * Description:  Format the RSI header, using the configured
         * attributes in the member variables.
         * 
         * Do not call this function, use the PacketLoader.BuildRSIPacketForNet function instead.
         * 
         * Inputs:  bw : Write the data to memory
         *          
         *****************************************************/
        public void BuildHeaderForNet(BinaryWriter bw)
        {
            // The write order here fixes the 14-byte layout: command code (1), message length (4),
            // notification ID (2), channel ID (2), remote RSI address (2), remote resource ID (2)
            // and reserved byte (1). That is 1+4+2+2+2+2+1 = 14 bytes, and the 2-byte checksum
            // brings the header to RSI_HEADER_SIZE = 16.
            bw.Write(this.CommandCode);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.MessageLength);
            }
            else
            {
                bw.Write(this.MessageLength);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.notificationID);
            }
            else
            {
                bw.Write(this.notificationID);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.channelID);
            }
            else
            {
                bw.Write(this.channelID);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.remoteRsiAddress);
            }
            else
            {
                bw.Write(this.remoteRsiAddress);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.remoteResourceID);
            }
            else
            {
                bw.Write(this.remoteResourceID);
            }
            bw.Write(this.reservedByte);
            // The checksum is taken over the whole underlying stream, so BaseStream must be a
            // MemoryStream, or the cast throws InvalidCastException. The stream must also hold
            // exactly these 14 bytes; with any earlier data its length is not 14 and
            // ComputeHeaderChecksum returns 0. The header must therefore be the first thing
            // written into an empty stream, before the body.
            txHeaderChecksum = ComputeHeaderChecksum((MemoryStream)bw.BaseStream);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.txHeaderChecksum);
            }
            else
            {
                bw.Write(this.txHeaderChecksum);
            }
        }

        /*****************************************************
         * Method:  ReadHeaderFromNet
         * Description:  Read the RSI header, and store the
         * attributes in the member variables.
         * 
         * Inputs:  br: Read the data from memory
         *          
         *****************************************************/
        public bool ReadHeaderFromNet(BinaryReader br)
        {
            // True means an ordinary answer header. False means the header was a ping or a
            // code-137 message that was captured in lastUnexpectedMessage, and the caller should
            // not take it as its answer.
            bool result = true; //return false if this is an unsolicited message
            byte[] headerDataInMem = new byte[RsiCommonHeader.RSI_HEADER_SIZE];
            byte[] unsolicitedMessage;
            UInt32 unsolicictedMessageSize;
            UInt16 computedChecksum;
            // ms collects the 14 header bytes without the checksum, to recompute the checksum.
            // headerDataInMem is a separate 16-byte copy, most significant byte first, used for
            // logging and for storing in lastUnexpectedMessage.
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            ms.Position = 0;
            this.commandCode = br.ReadByte();
            bw.Write(this.commandCode);
            headerDataInMem[0] = this.commandCode;
            if (BitConverter.IsLittleEndian)
            {
                this.messageLength = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.messageLength = br.ReadUInt32();
            }
            // bw.Write uses the host byte order, so ms may hold the multi-byte fields in a
            // different order than the wire. This does not change the result, because the checksum
            // is a plain sum of bytes and is the same in any byte order.
            bw.Write(this.messageLength);
            // Each division moves one byte down and the cast drops the higher bits. For a length
            // of 0x0000001C, entries 1 to 4 become 00 00 00 1C.
            headerDataInMem[1] = (byte)(this.messageLength / (256 * 256 * 256));
            headerDataInMem[2] = (byte)(this.messageLength / (256 * 256));
            headerDataInMem[3] = (byte)(this.messageLength / (256));
            headerDataInMem[4] = (byte)(this.messageLength % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.notificationID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.notificationID = br.ReadUInt16();
            }
            bw.Write(this.notificationID);
            headerDataInMem[5] = (byte)(this.notificationID / (256));
            headerDataInMem[6] = (byte)(this.notificationID % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.channelID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.channelID = br.ReadUInt16();
            }
            bw.Write(this.channelID);
            headerDataInMem[7] = (byte)(this.channelID / (256));
            headerDataInMem[8] = (byte)(this.channelID % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.remoteRsiAddress = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.remoteRsiAddress = br.ReadUInt16();
            }
            bw.Write(this.remoteRsiAddress);
            headerDataInMem[9] = (byte)(this.remoteRsiAddress / (256));
            headerDataInMem[10] = (byte)(this.remoteRsiAddress % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.remoteResourceID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.remoteResourceID = br.ReadUInt16();
            }
            bw.Write(this.remoteResourceID);
            headerDataInMem[11] = (byte)(this.remoteResourceID / (256));
            headerDataInMem[12] = (byte)(this.remoteResourceID % 256);
            this.reservedByte = br.ReadByte();
            bw.Write(this.reservedByte);
            headerDataInMem[13] = (byte)(this.reservedByte);
            if (BitConverter.IsLittleEndian)
            {
                this.rxHeaderChecksum = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.rxHeaderChecksum = br.ReadUInt16();
            }
            // The received checksum is kept out of ms, so ms stays at the 14 bytes that
            // ComputeHeaderChecksum requires.
            headerDataInMem[14] = (byte)(this.rxHeaderChecksum / (256));
            headerDataInMem[15] = (byte)(this.rxHeaderChecksum % 256);
            // Compute RSI header checksum
            computedChecksum = ComputeHeaderChecksum(ms);
            // A mismatch only clears the flag; parsing continues and the caller decides what to do
            // with the header.
            if (computedChecksum == this.rxHeaderChecksum)
            {
                this.rxHeaderChecksumOK = true;
            }
            else
            {
                this.rxHeaderChecksumOK = false;
            }
            // Logs all 16 header bytes, including the received checksum, before the message is
            // classified.
            if (Form1.OPCLog.IsDebugEnabled)
            {
                Form1.OPCLog.Debug("RSI RX ReadHeaderFromMem, header: " + BitConverter.ToString(headerDataInMem, 0));
            }
            // A ping is recognised as command 10 with a length of exactly 16, i.e. a header with
            // no body, so nothing more is read. The header checksum is not required for this case.
            if ((this.commandCode == 10) && (this.messageLength == 16))
            {
                //this is a ping message from the XL-4000, this can not be accepted as an correct answer to a request
                //could cause the Request to lock up waiting for correct configuration information, disable updates.
                this.lastUnexpectedMessage.Header = headerDataInMem;
                this.lastUnexpectedMessage.Body = new byte[0];
                this.lastUnexpectedMessage.ReadTime = DateTime.UtcNow;
                result = false;
                Form1.OPCLog.Debug("PING message received");
            }
            else if ((this.commandCode == 137) && this.rxHeaderChecksumOK && (this.messageLength >= RSI_HEADER_SIZE))
            {
                //we may be reading an unsolicited message here
                //This could be an errant Configuration Ack, or something else.
                unsolicictedMessageSize = messageLength - RSI_HEADER_SIZE;
                unsolicitedMessage = ReadMessageBody(br, unsolicictedMessageSize);
                this.lastUnexpectedMessage.Header = headerDataInMem;
                this.lastUnexpectedMessage.Body = unsolicitedMessage;
                this.lastUnexpectedMessage.ReadTime = DateTime.UtcNow;
                result = false;
                Log.InfoFine(Form1.OPCLog, "UNSOLICITED message received : code=" + headerDataInMem[0].ToString("X") + ", size=" + unsolicictedMessageSize);
                if (Form1.OPCLog.IsDebugEnabled)
                {
                    // Debug output of the body is limited to its first 25 bytes.
                    if (unsolicitedMessage.Length <= 25)
                    {
                        Form1.OPCLog.Debug("UNSOLICITED RX Body : " + BitConverter.ToString(unsolicitedMessage, 0));
                    }
                    else
                    {
                        //clip body to 25 entries
                        byte[] clippedBody = new byte[25];
                        clippedBody = unsolicitedMessage.Take(25).ToArray();
                        Form1.OPCLog.Debug("UNSOLICITED RX Body (clipped) : " + BitConverter.ToString(clippedBody, 0));
                    }
                }
            }
            return result;
        }

        /*****************************************************
         * Method:  ReadUnsolicitedMessageFromNet
         * Description:  Read an msg from the connection
         * not wait for a specific response
         *
         * Inputs:  br: Read the data from memory
         *          
         *****************************************************/
        public bool ReadUnsolicitedMessageFromNet(BinaryReader br)
        {
            // Parses the header exactly like ReadHeaderFromNet but with the result inverted: true
            // only when a ping or code-137 message was captured. Any other header returns false
            // after its 16 bytes have been consumed, with its body left in the stream.
            bool result = false;
            byte[] headerDataInMem = new byte[RsiCommonHeader.RSI_HEADER_SIZE];
            byte[] unsolicitedMessage;
            UInt32 unsolicictedMessageSize;
            UInt16 computedChecksum;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            ms.Position = 0;
            this.commandCode = br.ReadByte();
            bw.Write(this.commandCode);
            headerDataInMem[0] = this.commandCode;
            if (BitConverter.IsLittleEndian)
            {
                this.messageLength = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.messageLength = br.ReadUInt32();
            }
            bw.Write(this.messageLength);
            headerDataInMem[1] = (byte)(this.messageLength / (256 * 256 * 256));
            headerDataInMem[2] = (byte)(this.messageLength / (256 * 256));
            headerDataInMem[3] = (byte)(this.messageLength / (256));
            headerDataInMem[4] = (byte)(this.messageLength % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.notificationID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.notificationID = br.ReadUInt16();
            }
            bw.Write(this.notificationID);
            headerDataInMem[5] = (byte)(this.notificationID / (256));
            headerDataInMem[6] = (byte)(this.notificationID % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.channelID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.channelID = br.ReadUInt16();
            }
            bw.Write(this.channelID);
            headerDataInMem[7] = (byte)(this.channelID / (256));
            headerDataInMem[8] = (byte)(this.channelID % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.remoteRsiAddress = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.remoteRsiAddress = br.ReadUInt16();
            }
            bw.Write(this.remoteRsiAddress);
            headerDataInMem[9] = (byte)(this.remoteRsiAddress / (256));
            headerDataInMem[10] = (byte)(this.remoteRsiAddress % 256);
            if (BitConverter.IsLittleEndian)
            {
                this.remoteResourceID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.remoteResourceID = br.ReadUInt16();
            }
            bw.Write(this.remoteResourceID);
            headerDataInMem[11] = (byte)(this.remoteResourceID / (256));
            headerDataInMem[12] = (byte)(this.remoteResourceID % 256);
            this.reservedByte = br.ReadByte();
            bw.Write(this.reservedByte);
            headerDataInMem[13] = (byte)(this.reservedByte);
            if (BitConverter.IsLittleEndian)
            {
                this.rxHeaderChecksum = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.rxHeaderChecksum = br.ReadUInt16();
            }
            headerDataInMem[14] = (byte)(this.rxHeaderChecksum / (256));
            headerDataInMem[15] = (byte)(this.rxHeaderChecksum % 256);
            // Compute RSI header checksum
            computedChecksum = ComputeHeaderChecksum(ms);
            // As on the answer path, a checksum mismatch only sets the flag, and it blocks the
            // code-137 capture below.
            if (computedChecksum == this.rxHeaderChecksum)
            {
                this.rxHeaderChecksumOK = true;
            }
            else
            {
                this.rxHeaderChecksumOK = false;
            }
            if (Form1.OPCLog.IsDebugEnabled)
            {
                Form1.OPCLog.Debug("RSI RX ReadHeaderFromMem, header: " + BitConverter.ToString(headerDataInMem, 0));
            }
            // Same ping rule as in ReadHeaderFromNet: command 10 and length 16, no body to read.
            if ((this.commandCode == 10) && (this.messageLength == 16))
            {
                //this is a ping message from the XL-4000, this can not be accepted as an correct answer to a request
                //could cause the Request to lock up waiting for correct configuration information, disable updates.
                this.lastUnexpectedMessage.Header = headerDataInMem;
                this.lastUnexpectedMessage.Body = new byte[0];
                this.lastUnexpectedMessage.ReadTime = DateTime.UtcNow;
                result = true;
            }
            else if ((this.commandCode == 137) && this.rxHeaderChecksumOK && (this.messageLength >= RSI_HEADER_SIZE))
            {
                //we may be reading an unsolicited message here
                //This could be an errant Configuration Ack, or something else.
                unsolicictedMessageSize = messageLength - RSI_HEADER_SIZE;
                // Consumes messageLength - 16 body bytes so the reader ends at the next message
                // boundary.
                unsolicitedMessage = ReadMessageBody(br, unsolicictedMessageSize);
                this.lastUnexpectedMessage.Header = headerDataInMem;
                this.lastUnexpectedMessage.Body = unsolicitedMessage;
                this.lastUnexpectedMessage.ReadTime = DateTime.UtcNow;
                result = true;
                if (Form1.OPCLog.IsDebugEnabled)
                {
                    if (unsolicitedMessage.Length <= 25)
                    {
                        Form1.OPCLog.Debug("UNSOLICITED RX Body : " + BitConverter.ToString(unsolicitedMessage, 0));
                    }
                    else
                    {
                        //clip body to 25 entries
                        byte[] clippedBody = new byte[25];
                        clippedBody = unsolicitedMessage.Take(25).ToArray();
                        Form1.OPCLog.Debug("UNSOLICITED RX Body (clipped) : " + BitConverter.ToString(clippedBody, 0));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads exactly size bytes, one at a time, and returns an empty array for size 0. If the
        /// stream ends first, BinaryReader.ReadByte throws EndOfStreamException, which propagates
        /// to the read method's caller.
        /// </summary>
        private static byte[] ReadMessageBody(BinaryReader br, UInt32 size)
        {
            using (MemoryStream body = new MemoryStream())
            {
                for (UInt32 i = 0; i < size; i++)
                {
                    body.WriteByte(br.ReadByte());
                }
                return body.ToArray();
            }
        }

        /// <summary>
        /// Sums the 14 header bytes into a UInt16, e.g. bytes 03 and 1C with the rest zero give
        /// 0x001F. Any stream length other than 14 returns 0. ToArray reads the whole stream
        /// regardless of its position and leaves the position unchanged.
        /// </summary>
        private UInt16 ComputeHeaderChecksum(MemoryStream theStream)
        {
            UInt16 headerDigits = 0;
            if (theStream.Length != RSI_HEADER_SIZE_WO_CHECKSUM)
            {
                return 0;
            }
            byte[] holder = theStream.ToArray();
            for (long i = 0; i < RSI_HEADER_SIZE_WO_CHECKSUM; i++)
            {
                // The largest possible sum is 14 × 255 = 3570, so this 16-bit total cannot wrap.
                headerDigits += holder[i];
            }
            return (headerDigits);
        }
    }
}
