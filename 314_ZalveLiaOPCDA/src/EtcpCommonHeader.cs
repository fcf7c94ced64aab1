namespace ZalveLia.OPC.DA
{

    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// This struct is a utility to build/parse the ETCP messages.
    /// </summary>
    internal class EtcpCommonHeader : IHeaderSerialization
    {

        /// <summary>
        /// Header layout: command code (1), message length (4), notification ID (2), integrity flag
        /// (1), 8 bytes in all.
        /// </summary>
        public const byte ETCP_HEADER_SIZE = 8;
        public const byte ETCP_FOOTER_SIZE = 1;

        private byte commandCode;
        private uint messageLength;
        private ushort notificationID;
        private byte integrityFlag;

        /// <summary>
        /// Constructor with initial values
        /// </summary>
        public EtcpCommonHeader() { }

        /// <summary>
        /// Constructor with initial values
        /// </summary>
        public EtcpCommonHeader(ushort theNotificationID) { notificationID = theNotificationID; }

        /// <summary>
        /// The notification ID stays 0 with this constructor.
        /// </summary>
        public EtcpCommonHeader(byte command, uint msgSize) { InitValue(command, msgSize); }

        public EtcpCommonHeader(byte command, uint msgSize, ushort theNotificationID)
        {
            notificationID = theNotificationID;
            InitValue(command, msgSize);
        }

        public byte CommandCode { get { return commandCode; } }

        public uint MessageLength { get { return messageLength; } set { messageLength = value; } }

        public ushort NotificationID { get { return notificationID; } }

        public byte IntegrityFlag { get { return integrityFlag; } }

        /// <returns>The ETCP UnexpectedMessage received</returns>
        public UnexpectedMessage LastUnexpectedMessage { get { return lastUnexpectedMessage; } }



        private UnexpectedMessage lastUnexpectedMessage = new UnexpectedMessage();





        public void InitValue(byte command, uint msgSize)
        {
            commandCode = command;
            messageLength = msgSize;
            // Every header built locally carries the integrity flag 0xAA, whatever the caller
            // passes.
            integrityFlag = 0xAA;
        }

        /// <summary>
        /// Write this structure in the bw
        /// </summary>
        /// <param name="bw">This value should be the same as the one that created this structure in order to avoid structure memory alignment issue</param>
        public void BuildHeaderForNet(BinaryWriter bw)
        {
            // Field order and widths must match ETCP_HEADER_SIZE, and multi-byte fields always go
            // out little-endian. Example: length 300 is written as 2C 01 00 00.
            bw.Write(CommandCode);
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
                bw.WriteLittleEndianUInt16(this.NotificationID);
            }
            else
            {
                bw.Write(this.NotificationID);
            }
            bw.Write(this.IntegrityFlag);
        }

        public bool ReadHeaderFromNet(BinaryReader br)
        {
            bool isExpectedResponse = true;
            // Copy of the header kept only for the debug log and for the unexpected-message
            // record.
            byte[] headerBytes = new byte[ETCP_HEADER_SIZE]; // For debugging

            commandCode = br.ReadByte();
            headerBytes[0] = commandCode;

            if (BitConverter.IsLittleEndian)
            {
                this.messageLength = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.messageLength = br.ReadUInt32();
            }
            // Only the low 16 bits of the length are copied into the debug bytes, high byte first.
            // Example: length 300 gives 00 00 01 2C.
            headerBytes[1] = 0x00;
            headerBytes[2] = 0x00;
            // A length of 65536 or more overflows this cast, so the logged bytes no longer show
            // the real length.
            headerBytes[3] = (byte)(this.messageLength / 0x00000100); // Firstly reverse bytes 2 and 3.
            headerBytes[4] = (byte)(this.messageLength % 0x00000100);

            if (BitConverter.IsLittleEndian)
            {
                this.notificationID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.notificationID = br.ReadUInt16();
            }
            headerBytes[5] = (byte)(this.notificationID / 0x0100);
            headerBytes[6] = (byte)(this.notificationID % 0x0100);

            this.integrityFlag = br.ReadByte();
            headerBytes[7] = this.integrityFlag;

            if (Form1.OPCLog.IsDebugEnabled) Form1.OPCLog.Debug("ETCP RX ReadHeaderFromNet, header: " + BitConverter.ToString(headerBytes, 0));

            // Special case for MessageGetServerVersionUnexpectedResponse, (Q-OPC can open several connections to 1 client)
            if (commandCode == 10 && messageLength == uint.MinValue + 8) // Unexpected message body is null
            {
                this.lastUnexpectedMessage.Header = headerBytes;
                this.lastUnexpectedMessage.Body = new byte[0]; // Unexpected message body is null
                
                this.lastUnexpectedMessage.ReadTime = System.DateTime.UtcNow;
                
                // The header is still fully read and stored; false only tells the caller this is
                // not the reply it is waiting for.
                isExpectedResponse = false;
            }

            if (this.commandCode == 137)
            {
                // Special case for the 0xFF Dialog Unsolicited messages
                // They are recognized by Message Code + message length
                byte[] unsolicitedMessageBody = ReadMessageBody(br, this.messageLength);

                this.lastUnexpectedMessage.Header = headerBytes;
                this.lastUnexpectedMessage.Body = unsolicitedMessageBody;
                this.lastUnexpectedMessage.ReadTime = System.DateTime.UtcNow;

                isExpectedResponse = false;

                if (Form1.OPCLog.IsDebugEnabled)
                {
                    // Bodies longer than 25 bytes are logged as their first 25 bytes only, to keep
                    // log lines short.
                    if (unsolicitedMessageBody.Length <= 25)
                    {
                        Form1.OPCLog.Debug("UNSOLICITED RX Body : " + BitConverter.ToString(unsolicitedMessageBody, 0));
                    }
                    else
                    {
                        byte[] temp = new byte[25];
                        temp = unsolicitedMessageBody.Take<byte>(25).ToArray<byte>();
                        Form1.OPCLog.Debug("UNSOLICITED RX Body (clipped) : " + BitConverter.ToString(temp, 0));
                    }
                }

            }

            return isExpectedResponse;
        }

        /// <summary>
        /// Reads the message body that follows the header, as the data arrives.
        /// </summary>
        private static byte[] ReadMessageBody(BinaryReader br, uint messageLength)
        {
            // A length below 8 would make the subtraction below wrap around to a huge unsigned
            // value, so it is rejected first.
            if (messageLength < ETCP_HEADER_SIZE)
                throw new IOException("ETCP message length " + messageLength + " is shorter than the header.");

            // The message length includes the 8-byte header. Example: length 20 leaves 12 body
            // bytes to read.
            uint remaining = messageLength - ETCP_HEADER_SIZE;
            using (MemoryStream body = new MemoryStream())
            {
                byte[] chunk = new byte[4096];
                while (remaining > 0)
                {
                    // Read can return fewer bytes than asked, so reading goes on until the whole
                    // body has arrived, in chunks of at most 4096 bytes.
                    int count = br.Read(chunk, 0, (int)Math.Min(remaining, (uint)chunk.Length));
                    if (count <= 0)
                        throw new EndOfStreamException();
                    body.Write(chunk, 0, count);
                    remaining -= (uint)count;
                }
                return body.ToArray();
            }
        }
    
        /// <summary>
        /// Reads the ETCP header structure from memory.
        /// </summary>
        /// <param name="br">Pointer on the stream raw input bytes.</param>
        public bool ReadHeaderFromMem(BinaryReader br) 
        {
            byte[] headerBytes = new byte[ETCP_HEADER_SIZE]; // For debugging

            commandCode = br.ReadByte();
            headerBytes[0] = commandCode;

            if (BitConverter.IsLittleEndian)
            {
                this.messageLength = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.messageLength = br.ReadUInt32();
            }
            // All four length bytes are logged here, high byte first; the casts keep only the low
            // 8 bits of each quotient. Example: length 300 gives 00 00 01 2C.
            headerBytes[1] = (byte)(this.messageLength / 0x01000000);
            headerBytes[2] = (byte)(this.messageLength / 0x00010000);
            headerBytes[3] = (byte)(this.messageLength / 0x00000100);
            headerBytes[4] = (byte)(this.messageLength % 0x00000100);

            if (BitConverter.IsLittleEndian)
            {
                this.notificationID = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.notificationID = br.ReadUInt16();
            }
            headerBytes[5] = (byte)(this.notificationID / 0x0100);
            headerBytes[6] = (byte)(this.notificationID % 0x0100);

            this.integrityFlag = br.ReadByte();
            headerBytes[7] = this.integrityFlag;

            if (Form1.OPCLog.IsDebugEnabled) Form1.OPCLog.Debug("ETCP RX ReadHeaderFromMem, header: " + BitConverter.ToString(headerBytes, 0));

            // Special case for MessageGetServerVersionUnexpectedResponse, (Q-OPC can open several connections to 1 client)
            if (this.commandCode == 10 && this.messageLength == uint.MinValue + 8) // Unexpected message body is null
            {
                this.lastUnexpectedMessage.Header = headerBytes;
                this.lastUnexpectedMessage.Body = new byte[0]; // Unexpected message body is null
                this.lastUnexpectedMessage.ReadTime = System.DateTime.UtcNow;
                // This message is an unexpected message.  It must not be board casted to all clients
                return false;
            }

            if (this.commandCode == 137)
            {
                // Special case for the 0xFF Dialog Unsolicited messages
                // They are recognized by Message Code + message length
                byte[] unsolicitedMessageBody = ReadMessageBody(br, this.messageLength);

                this.lastUnexpectedMessage.Header = headerBytes;
                this.lastUnexpectedMessage.Body = unsolicitedMessageBody;
                this.lastUnexpectedMessage.ReadTime = System.DateTime.UtcNow;

                if (Form1.OPCLog.IsDebugEnabled)
                {
                    if (unsolicitedMessageBody.Length <= 25)
                    {
                        Form1.OPCLog.Debug("UNSOLICITED RX Body : " + BitConverter.ToString(unsolicitedMessageBody, 0));
                    }
                    else
                    {
                        byte[] temp = new byte[25];
                        temp = unsolicitedMessageBody.Take<byte>(25).ToArray<byte>();
                        Form1.OPCLog.Debug("UNSOLICITED RX Body (clipped) : " + BitConverter.ToString(temp, 0));
                    }
                }

                return false; // This message is an unsolicited message.  It must not be board casted to all clients
            }

            return true;
        }
    }
}
