using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download File Packet Message
    /// </summary>
    internal class CipDownloadFilePacket : CipMessageProc
    {
        /// <summary>
        /// Cip Download File Packet Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_FIL_PKT = 59;

        /// <summary>
        /// Max size file name
        /// </summary>
        private const byte MAX_FILE_NAME = 31;

        /// <summary>
        /// Reserved byte
        /// </summary>
        private readonly byte reservedByte;

        /// <summary>
        /// Total Size of the File
        /// </summary>
        private uint totalSize;

        /// <summary>
        /// Size of the Packet
        /// </summary>
        private uint packetSize;

        /// <summary>
        /// File Offset
        /// <para>The program define the increments.</para>
        /// </summary>
        private uint packetOffset;

        /// <summary>
        /// File Packet Data
        /// </summary>
        private byte[] packetData;

        private string fileName;

        /// <summary>
        /// File Name
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// File Total Size
        /// </summary>
        public uint TotalSize
        {
            get { return totalSize; }
            set { totalSize = value; }
        }

        /// <summary>
        /// Packet Size
        /// </summary>
        public uint PacketSize
        {
            get { return packetSize; }
            set { packetSize = value; }
        }

        /// <summary>
        /// Packet Offset
        /// </summary>
        public uint PacketOffset
        {
            get { return packetOffset; }
            set { packetOffset = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theFileName">File Name</param>
        /// <param name="theTotalSize">File Total Size</param>
        public CipDownloadFilePacket(string theFileName, uint theTotalSize)
        {
            //Request Header Informations

            requestCode = ISA_RQ_DWN_FIL_PKT;

            reservedByte = 0x00;

            // The total size is fixed for the whole file and is sent unchanged with every packet.
            totalSize = theTotalSize;
            packetSize = 0U;
            packetOffset = 0U;
            fileName = theFileName;
        }

        /// <summary>
        /// Send Download File Packet Message
        /// </summary>
        /// <param name="theNetStream"> NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="filePacketOffset">File Packet Offset</param>
        /// <param name="filePacketData">File Packet Data</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadFilePacket(NetworkStream theNetStream, System.IO.BinaryReader br, uint filePacketOffset, byte[] filePacketData, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //packet to send
                packetData = filePacketData;
                // A null data array throws here and ends up in the general handler with status
                // SystemException.
                packetSize = (uint)filePacketData.Length;
                packetOffset = filePacketOffset;

                //Complete the Header with parameters
                requestSize = 10U; //header size
                // Example: a 200-byte packet gives 10 + 31 + 1 + 4 + 4 + 4 + 200 + 1 = 255 bytes.
                requestSize += 31U; //file name
                requestSize += 1U; //reserved byte
                requestSize += 4U; //data size
                requestSize += 4U; //data offset
                requestSize += 4U; //total size
                requestSize += packetSize; //data
                // The body writes reserved byte, 31 name bytes, terminator, three 4-byte fields
                // and the data: 45 + data bytes besides the header.
                requestSize += 1U; //last byte

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadFilePacket : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadFilePacket : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Build Body For Net
        /// </summary>
        /// <param name="bw">Binary Writer</param>
        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            //write the file name
            bw.Write(reservedByte); //my reserved one...

            //truncate if nescessary
            if (fileName.Length > MAX_FILE_NAME)
            {
                // Keeps the first 31 characters; fileName is changed in place, so FileName returns
                // the padded name afterwards.
                fileName = fileName.Remove(MAX_FILE_NAME);
            }

            //We want exactly MAX length in, padded with spaces
            fileName = fileName.PadRight(MAX_FILE_NAME);

            //write it
            char[] chars = fileName.ToCharArray();
            bw.Write(chars);

            // The zero byte follows the name and comes before the numeric fields.
            bw.Write((byte)0x00); //terminate it


            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // The 4-byte fields go in the order packet size, offset, total size.
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, packetSize);
            }
            else
            {
                bw.Write(packetSize);
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, packetOffset);
            }
            else
            {
                bw.Write(packetOffset);
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, totalSize);
            }
            else
            {
                bw.Write(totalSize);
            }

            // The data goes last, and its length must equal packetSize.
            bw.Write(packetData);
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }

        #region Nested Classe(s)/Struct(s)

        #endregion
    }
}
