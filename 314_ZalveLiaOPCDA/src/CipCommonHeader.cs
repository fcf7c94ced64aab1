/*
 * Models the fixed 8-byte header in front of every message exchanged with the device: a command
 * byte, a 32-bit message length, a 16-bit notification ID and an integrity byte, in that order.
 * Outgoing headers are filled by a constructor through InitValue and written by BuildHeaderForNet.
 * Incoming headers start empty and are filled by ReadHeaderFromNet, which keeps reading until it
 * meets a header that is not one of two skipped kinds. Both methods use the same field order and
 * widths, so a change to one must be made in the other.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA {
    /// <summary>
    /// This class is used to send and receive a message from device.
    /// </summary>
    internal class CipCommonHeader : IHeaderSerialization {
        /// <summary>
        /// 1 + 4 + 2 + 1 bytes. The message classes subtract it from their totals, and a length
        /// equal to it means the message has no body.
        /// </summary>
        public const byte ETCP_HEADER_SIZE = 8;  //!< MessageCode+MessageLength+NotificationID+IntegrityFlag = 1byte+4byte+2byte+1byte

        private byte commandCode = 0x00;
        private uint messageLength = 0;
        /*!< 
        * Indicates the message length in bytes if the message body is no NULL. If message body is NULL then field is 8(=the size of the message header)
        */
        private ushort notificationID = 0;
        /// <summary>
        /// Stays 0 until InitValue sets 0xAA or ReadHeaderFromNet stores the received byte.
        /// </summary>
        private byte integrityFlag;

        public byte CommandCode {
            get {
                return commandCode;
            }
        }

        /// <summary>
        /// Get message length.
        /// </summary>
        public uint MessageLength {
            get {
                return messageLength;
            }
            set {
                messageLength = value;
            }
        }

        /// <summary>
        /// Get NotificationID.
        /// </summary>
        public ushort NotificationID {
            get {
                return notificationID;
            }
        }

        public byte IntegrityFlag {
            get {
                return integrityFlag;
            }
        }

        /**
         * Constructor, when receiving answer.
         * @param theNotificationID : The notification ID.
         */
        public CipCommonHeader(ushort theNotificationID) {
            // Used for answers: every field except the notification ID keeps its default until
            // ReadHeaderFromNet overwrites it.
            notificationID = theNotificationID;
        }
        /**
       * Constructor, when sending object value.
       * @param msgSize : The size of the message. if no data, this is 8
       */
        public CipCommonHeader(byte command, uint msgSize) {
            InitValue(command, msgSize);
        }

        /**
         * Constructor, when only sending message.
         * @param command: Command to be sent
         * @param msgSize : The size of the message. if no data, this is 8
         * @param theNotificationID : The notification ID.
         */
        public CipCommonHeader(byte command, uint msgSize, ushort theNotificationID) {
            notificationID = theNotificationID;
            InitValue(command, msgSize);
        }
        /**
         * Initialize the class with default value.
         * @param command : Command ID.
         * @param msgSize : The size of the full message (8 bytes + data).
         */
        public void InitValue(byte command, uint msgSize) {
            commandCode = command;
            messageLength = msgSize;
            notificationID = 0;
            // Every header built for sending carries 0xAA as its integrity byte.
            integrityFlag = 0xAA;
        }

        /// <summary>
        /// Extract the class in the network format.
        /// </summary>
        /// <param name="bw">bw: Binary writer that receives all the header fields.</param>
        public void BuildHeaderForNet(BinaryWriter bw) {

            //Network byte order --> tranfert msb first, little byte last

            bw.Write((byte)CommandCode);

            // World size
            if (BitConverter.IsLittleEndian) {
                // On little-endian hosts the extension helper writes the length, otherwise
                // BinaryWriter.Write is called directly; either way 4 bytes follow the command
                // byte.
                bw.WriteLittleEndianUInt32(MessageLength);
            }
            else {
                bw.Write(MessageLength); // In dot net it is possible to directly write a word and it is writtent firts byte 1st
            }

            // World size
            if (BitConverter.IsLittleEndian) {
                bw.WriteLittleEndianUInt16(NotificationID);
            }
            else {
                bw.Write(NotificationID); // In dot net it is possible to directly write a word and it is writtent firts byte 1st
            }

            // This byte completes the 8-byte header that the message classes count in their length
            // values.
            bw.Write((byte)IntegrityFlag);
        }

        /*!
         * \brief Big endian.
         * \param br : Binary reader that provides the header fields.
         * \return true : Succes
         */
        public bool ReadHeaderFromNet(BinaryReader br) {
            // Reads one header after another and stops at the first that is neither an empty
            // command-10 header nor a command-137 message; the skipped ones are consumed and lost.
            // The method always returns true, and running out of data shows up as the
            // EndOfStreamException that BinaryReader throws, not as false.
            bool qFind = false;
            while (!qFind) {
                commandCode = br.ReadByte();
                if (BitConverter.IsLittleEndian) {
                    messageLength = br.ReadLittleEndianUInt32();
                }
                else {
                    messageLength = br.ReadUInt32();
                }
                if (BitConverter.IsLittleEndian) {
                    notificationID = br.ReadLittleEndianUInt16();
                }
                else {
                    notificationID = br.ReadUInt16();
                }
                integrityFlag = br.ReadByte();

                // A command-10 header is skipped only when its length is exactly 8, so there is no
                // body to drain; a command-10 header with a longer length ends the loop and is
                // handed back.
                if ((commandCode == 10) &&
                     (messageLength == CipCommonHeader.ETCP_HEADER_SIZE)) {
                    // Ignore void message
                    qFind = false;
                }
                else if (commandCode == 137) {
                    // Ignore void message
                    for (uint varVal = messageLength - ETCP_HEADER_SIZE; varVal > 0; varVal--) {
                        // Drains the body of a command-137 message, which is its length minus 8
                        // bytes. A length of 12 drains 4 bytes and a length of 8 drains none; the
                        // next pass then reads a fresh header.
                        br.ReadByte();
                    }
                    qFind = false;
                }
                else {
                    qFind = true;
                }
            }
            return true;
        }


    }
}
