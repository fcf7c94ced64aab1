/*
 * Requests one packet of a named file from the controller and keeps what the reply carries.
 * SendUploadFilePacket checks the name length and stores the name, packet size, offset and
 * resource number in fields. It also sets requestSize and then calls the inherited SendMessage.
 * BuildBodyForNet writes the request body from those fields, and ReadBodyFromNet overwrites them
 * from the reply. A reply whose packet size is zero carries the total file size instead of data;
 * otherwise its data bytes become FileData.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{ 
    //=============================================================================
    // Class    :   RsiUploadFilePacket
    // 
    // Function :   This class implements the encapsulation of the addition for
    //              all the necessary actions to upload file from the embedded controller target.
    //
    // **********************************************************************/
    internal class RsiUploadFilePacket : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_UPLOAD = 117;

        /// <summary>
        /// A 31-character name passes the check in SendUploadFilePacket; a 32-character name makes
        /// the call return false without sending.
        /// </summary>
        private const byte MAX_FILE_NAME = 31;      // Can't be more than 31 characters
        public const byte RSI_UPLOAD_FILE_PKT_OVERHEAD_SIZE = 45;
                                              

        /***************** Class Data ******************/
        byte reservedByte;
        ushort resourceNumber;
        uint packetSize;
        uint packetOffset;
        byte fileIDsize;
        string fileID;
        uint fileSize;
        /// <summary>
        /// Allocated with the requested packet size before each send and replaced by the bytes of a
        /// data reply; after a last-packet reply it keeps that zero-filled array.
        /// </summary>
        byte[] packetData;

        /// <summary>
        /// The setter can change the number, but SendUploadFilePacket overwrites it with
        /// theResNumber before sending.
        /// </summary>
        public ushort ResourceNumber
        {
            get { return resourceNumber; }
            set { resourceNumber = value; }
        }

        /// <summary>
        /// Reset to 0 at each send and set only by a reply whose packet size is zero, so it reads 0
        /// after any data packet.
        /// </summary>
        public uint FileSize
        {
            get { return fileSize; }
        }

        public byte[] FileData
        {
            get { return packetData; }
        }


        public RsiUploadFilePacket()
        {
            requestCode = ISA_RQ_UPLOAD;
            reservedByte = 0;
            resourceNumber = 1;
            fileID = "";
        }


        public bool SendUploadFilePacket(Stream theNetStream, BinaryReader br, ushort theResNumber, 
                        string theFileID, uint theFilePacketSize, uint theFilePacketOffset,
                        ushort destResNumber, ushort rsiChannel)
        {
            try 
            {
                bool success = true;

                // A rejected name returns false before any field changes or message is sent; the
                // finally block still runs Dispose.
                if (theFileID.Length > MAX_FILE_NAME)
                {
                    return false;
                }
                else
                {
                    fileID = theFileID;
                }

                // After the check the length is at most 31, so it fits the single length byte
                // written to the body.
                fileIDsize = (byte)theFileID.Length;
                packetSize = theFilePacketSize;
                packetOffset = theFilePacketOffset;
                resourceNumber = theResNumber;

                packetData = new byte[packetSize];

                fileSize = 0;

                // Set length of message.  Add up the whole body
                requestSize = 16;   // fixed header length except body
                requestSize += 2;   // ushort resourceNumber
                requestSize += 2;   // ushort reservedWord;
                requestSize += 4;   // uint packetSize;
                requestSize += 4;   // uint theFilePacketOffset;
                requestSize++;      //byte fileIDsize;
                requestSize += (uint)theFileID.Length;   // byte fileID[20] up to the size;
                requestSize++;
                requestSize += 4;   // uint fileSize;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                // An IOException is recorded as a timeout and any other exception as a system
                // exception; both are logged and rethrown unchanged.
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendUploadFilePacket : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendUploadFilePacket : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }

        }

        //=======================================================================
        // Method: BuildBodyForNet
        // 
        // Description: 
        //=======================================================================
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Body order is reserved byte, resource number, packet size, offset, name length, name
            // characters, then NULL; the reply parser expects the name back in the same form.
            bw.Write(reservedByte);
            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(resourceNumber);
            }
            else
            {
                bw.Write(resourceNumber);
            }

            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(packetSize);
            }
            else
            {
                bw.Write(packetSize);
            }

            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(packetOffset);
            }
            else
            {
                bw.Write(packetOffset);
            }

            bw.Write(fileIDsize);
            char[] fileIDname = fileID.ToCharArray();
            bw.Write(fileIDname);
            bw.Write((byte) 0);     // The file name end with a NULL

        }


        //=======================================================================
        // Method: ReadBodyFromNet">Read response by making body response.
        // 
        // Description: 
        //=======================================================================
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (System.BitConverter.IsLittleEndian)
            {
                resourceNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                resourceNumber = br.ReadUInt16();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                packetSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                packetSize = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                packetOffset = br.ReadLittleEndianUInt32();
            }
            else
            {
                packetOffset = br.ReadUInt32();
            }

            // A zero packet size in the reply marks the end of the file: the next four bytes hold
            // the total file size and no data follows.
            if (packetSize == 0)
            {
                // This is the last packet
                if (System.BitConverter.IsLittleEndian)
                {
                    fileSize = br.ReadLittleEndianUInt32();
                }
                else
                {
                    fileSize = br.ReadUInt32();
                }
            }
            else
            {
                // A declared size larger than what remains in the stream is rejected with an
                // exception, so ReadBytes never runs past the received message.
                long remainLength = br.BaseStream.Length - br.BaseStream.Position;
                if (packetSize > remainLength)
                {
                    throw new InvalidDataException("Upload packet size exceeds the received message length.");
                }
                packetData = br.ReadBytes((int)packetSize);
            }

            // The echoed name is read with the length of the name that was sent, not with the
            // received fileIDsize, and then its NULL terminator is skipped.
            fileIDsize = br.ReadByte();
            char[] fileIDnameArray = new char[fileID.Length];
            fileIDnameArray = br.ReadChars(fileIDnameArray.Length);
            br.ReadByte(); // Skip the end character
        }

    }
}
