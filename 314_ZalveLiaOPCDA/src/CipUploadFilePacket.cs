/*
 * Fetches one packet of a named file. SendUploadFilePacket checks the ID length, stores the
 * request values, sizes a buffer and computes requestSize before calling SendMessage.
 * BuildBodyForNet writes the request, and ReadBodyFromNet parses either a data packet or, when the
 * reply's packet size is zero, a file size. The buffer is exposed through FileData, and the
 * instance is disposed on every exit from the send method.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipUploadFilePacket : CipMessageProc
    {
        const byte ISA_RQ_UPLOAD = 0x75;

        /// <summary>
        /// A longer ID makes SendUploadFilePacket return false without sending, because the length
        /// has to fit the one-byte fileIDsize.
        /// </summary>
        const byte MAX_FILE_NAME = 31;	// max file name allowed is 31 chars

        readonly byte reservedByte;
        ushort resourceNumber;

        uint packetSize;
        uint packetOffset;
        byte fileIDsize;
		string fileID;
		uint fileSize;
		byte[] packetData;

        public string FileID
        {
			get { 
				return this.fileID; 
			}
			set
			{
				this.fileID = value;
			}
        }
        public ushort ResourceNumber
        {
			get { 
				return this.resourceNumber; 
			}
			set
			{
				this.resourceNumber = value;
			}
        }
        public uint PacketSize
        {
			get { 
				return this.packetSize; 
			}
			set
			{
				this.packetSize = value;
			}
        }
        public uint PacketOffset
        {
			get { 
				return this.packetOffset; 
			}
			set
			{
				this.packetOffset = value;
			}
        }
        public uint FileSize
        {
            get { return this.fileSize; }
        }
        public byte[] FileData
        {
            get { return this.packetData; }
        }


		/// <summary>
		/// requestSize is not set here, because it depends on the ID length; SendUploadFilePacket
		/// computes it on each call.
		/// </summary>
		public CipUploadFilePacket()
            : base()
        {
            this.requestCode = ISA_RQ_UPLOAD;

            this.reservedByte = 0;
            this.resourceNumber = 1;
            this.packetSize = 0;
            this.packetOffset = 0;
            this.fileID = "";
            this.fileIDsize = 0;
            this.fileSize = 0;
        }
        

        public Boolean SendUploadFilePacket(NetworkStream theNetStream, BinaryReader br, ushort theResNumber, string theFileID, uint theFilePacketSize, uint theFilePacketOffset, ushort notificationID)
        {
            Boolean retCheck = true;

            try
            {
                // A null theFileID throws here and goes through the general catch. An ID over 31
                // characters returns false, and the finally block still disposes the instance.
                if (theFileID.Length > CipUploadFilePacket.MAX_FILE_NAME)
                {
                    return false;
                }

                this.fileID = theFileID;
                this.fileIDsize = (byte)theFileID.Length;
                this.packetSize = theFilePacketSize;
                this.packetOffset = theFilePacketOffset;
                this.resourceNumber = theResNumber;

                // The buffer is zero-filled and has the requested size. It stays that way when the
                // reply carries a file size instead of data.
                this.packetData = new byte[this.packetSize];
                this.fileSize = 0;

                // With an ID of "abc", the size is the header plus 2+4+4+1+3+1+1, that is the
                // header plus 16 bytes.
                this.requestSize = CipMessageProc.ISA_HEADER_LENGTH;

                this.requestSize += 2;	// this.resourceNumber
                this.requestSize += 4;	// this.packetSize
                this.requestSize += 4;	// this.packetOffset
                this.requestSize += 1;	// this.fileIDsize
                this.requestSize += (uint)theFileID.Length;		// the File ID

                this.requestSize++;	// null char after the File ID

                this.requestSize++; // this.reservedByte

                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendUploadFilePacket : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendUploadFilePacket : Exception ", eX);
                throw;
            }
            finally
            {
                this.Dispose();
            }

            return retCheck;
        }


        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The reserved byte goes first on the wire even though it is added last in
            // requestSize; only the total matters for the size.
            bw.Write(this.reservedByte);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.resourceNumber);
            }
            else
            {
                bw.Write(this.resourceNumber);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.packetSize);
            }
            else
            {
                bw.Write(this.packetSize);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.packetOffset);
            }
            else
            {
                bw.Write(this.packetOffset);
            }
            bw.Write(this.fileIDsize);
            // The characters are encoded by the writer's encoding, so the byte count equals
            // fileIDsize only when each character encodes to one byte.
            char[] fileCharArray = this.fileID.ToCharArray();
            bw.Write(fileCharArray);
            bw.Write((byte)0);
        }


        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The requested size is saved before the reply's own packet size overwrites the field,
            // so the two can be compared.
            uint requestedPacketSize = this.packetSize;
            if (BitConverter.IsLittleEndian)
            {
                this.resourceNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.resourceNumber = br.ReadUInt16();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.packetSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.packetSize = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.packetOffset = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.packetOffset = br.ReadUInt32();
            }
            // A zero packet size in the reply means that a four-byte file size follows and no
            // data; FileSize stays 0 otherwise.
            if (this.packetSize == 0)
            {
                if (BitConverter.IsLittleEndian)
                {
                    this.fileSize = br.ReadLittleEndianUInt32();
                }
                else
                {
                    this.fileSize = br.ReadUInt32();
                }
            }
            else
            {
                // If 512 bytes were requested and the reply claims 600, this throws
                // InvalidDataException before any data is read.
                if (this.packetSize > requestedPacketSize)
                {
                    throw new InvalidDataException("Upload packet size " + this.packetSize + " exceeds requested size " + requestedPacketSize);
                }
                // BinaryReader.ReadBytes returns fewer bytes than asked only when the stream ends
                // first, and it replaces the earlier buffer.
                this.packetData = br.ReadBytes((int)this.packetSize);
            }
            this.fileIDsize = br.ReadByte();
            // The count is taken from the requested fileID and not from the byte just read into
            // fileIDsize. The characters are consumed and not stored, so fileID keeps its
            // requested value, and the following byte is discarded.
            char[] readChars = new char[this.fileID.Length];
            readChars = br.ReadChars(readChars.Length);
            br.ReadByte();
        }
    }
}
