using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// class for managing download link redundancy ETCP 
    /// </summary>
    internal class EtcpDownloadFilePacket : EtcpMessageProc
    {
        /// <summary>
        /// Request code for sending one chunk of a file being downloaded.
        /// </summary>
        private const byte ISA_RQ_DWN_FIL_PKT = 59;
        /// <summary>
        /// Fixed body bytes other than the data and the leading reserved byte: the 31-character
        /// name, its terminating zero and three UInt32 values.
        /// </summary>
        public const byte ETCP_FILE_PKT_OVERHEAD_SIZE = 46; //    with header & reserved bytes ; 3 DWORD + 31 MAX_FILE_NAME
        private const byte MAX_FILE_NAME = 31;     // "filename.ext"    in 8.3 format.

        private byte reservedByte;
        private UInt32 totalSize;
        private UInt32 packetSize;
        private UInt32 packetOffset;
        private byte[] packetData;
        private String fileName;

        /// <summary>
        /// Property to get last answer so as to know which name
        /// had the treated file
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// get FileTotalSize information of answer
        /// </summary>
        public UInt32 TotalSize
        {
            get
            {
                return totalSize;

            }
            set
            {
                totalSize = value;          
            }
        }

        /// <summary>
        /// get FilePacketSize information of answer
        /// </summary>
        public UInt32 PacketSize
        {
            get
            {
                return packetSize;

            }
            set
            {
                packetSize = value;
            }
        }

        /// <summary>
        /// get FilePacketOffset information of answer
        /// </summary>
        public UInt32 PacketOffset
        {
            get
            {
                return packetOffset;

            }
            set
            {
                packetOffset = value;
            }
        }


        /// <summary>
        /// The name and total size stay fixed for every chunk sent with this instance. Size and
        /// offset change with each call.
        /// </summary>
        public EtcpDownloadFilePacket(String theFileName, UInt32 theTotalSize)
            : base()
        {
            this.requestCode = ISA_RQ_DWN_FIL_PKT;
            this.reservedByte = 0x00;  // reserved byte
            this.totalSize = theTotalSize;
            this.packetSize = 0;
            this.packetOffset = 0;
            this.fileName = theFileName; 
        }

        /// <summary>
        /// Use this function to send a File packet
        /// </summary>
        /// <param name="theNetStream"></param>
        /// <param name="br"></param>
        /// <param name="filePacketOffset">Where to start reading in the file</param>
        /// <param name="filePacketData">packet data read in the file</param>
        /// <param name="notificationID"></param>
        /// <returns>true if transmission OK </returns>
        public bool SendDownloadFilePacket(NetworkStream theNetStream, BinaryReader br,  UInt32 filePacketOffset, byte [] filePacketData,  UInt16 notificationID)
        {
            try
            {
                bool retValue = true;

                this.packetData = filePacketData;
                this.packetSize = (UInt32)(filePacketData.Length);
                this.packetOffset = filePacketOffset;
                this.requestSize = ETCP_FILE_PKT_OVERHEAD_SIZE;//header & 3 * 4 bytes + 31 reserved
                this.requestSize += ETCP_HEADER_SIZE;//ETCP Header
                this.requestSize ++; //1 Reserved byte
                this.requestSize += this.packetSize; //size of FIL_PKT_DATA

                retValue = Execute(theNetStream, br, notificationID);

                return retValue;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadFilePacket : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadFilePacket : Exception ", e);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }



        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            bw.Write(reservedByte);  // reserved byte
            // The name is cut to 31 characters and padded with '\0' characters, so the field is
            // always exactly 31 characters long.
            if (fileName.Length > MAX_FILE_NAME)
                fileName = fileName.Remove(MAX_FILE_NAME); //clamp input string
            char[] blanks = new char[MAX_FILE_NAME - fileName.Length];
            String strBlanks = new String(blanks);
            // This changes fileName itself, so FileName returns the padded value after a send.
            fileName += strBlanks;
            
            char[] fileNameChars = fileName.ToCharArray();
            bw.Write(fileNameChars);
            // Body layout after the name and its zero byte: packet size, offset and total size as
            // little-endian UInt32 values, then the data.
            bw.Write((byte)0); //last info to 0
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
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.totalSize);
            }
            else
            {
                bw.Write(this.totalSize);
            }
            // The chunk bytes are written as given; their count must match packetSize, which is
            // taken from the same array.
            bw.Write(this.packetData);
        }

        /// <summary>
        /// The answer has no body to decode.
        /// </summary>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }



    }
}
