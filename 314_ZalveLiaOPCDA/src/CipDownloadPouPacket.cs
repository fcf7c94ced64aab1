using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download POU Packet Message
    /// </summary>
    internal class CipDownloadPouPacket : CipMessageProc
    {
        /// <summary>
        /// Cip Download POU Packet Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_POU_PKT = 19;

        /// <summary>
        /// Reserved byte
        /// </summary>
        private readonly byte reservedByte;

        /// <summary>
        /// POU Identifier
        /// <para>The program define the increments.</para>
        /// </summary>
        private ushort pouNumber;

        /// <summary>
        /// POU Packet Size
        /// </summary>
        private uint pouPacketSize;

        /// <summary>
        /// POU Packet Offset
        /// <para>The program define the increments.</para>
        /// </summary>
        private uint pouPacketOffset;

        /// <summary>
        /// POU Packet Data
        /// </summary>
        private byte[] pouPacketData;

        /// <summary>
        /// Pou Number
        /// </summary>
        public ushort PouNumber
        {
            get { return pouNumber; }
            set { pouNumber = value; }
        }

        /// <summary>
        /// POU Packet Size
        /// </summary>
        public uint PouPacketSize
        {
            get { return pouPacketSize; }
            set { pouPacketSize = value; }
        }

        /// <summary>
        /// POU Packet Offset
        /// </summary>
        public uint PouPacketOffset
        {
            get { return pouPacketOffset; }
            set { pouPacketOffset = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDownloadPouPacket()
        {
            requestCode = ISA_RQ_DWN_POU_PKT;

            reservedByte = 0x00;

            pouPacketSize = 0U;
            pouPacketOffset = 0U;
        }

        /// <summary>
        /// Send Download POU Packet Message
        /// </summary>
        /// <param name="theNetStream"> NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="thePouNumber">POU Number</param>
        /// <param name="thePouPacketOffset">Offset</param>
        /// <param name="thePouPacketData">POU Data</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadPouPacket(NetworkStream theNetStream, System.IO.BinaryReader br, ushort thePouNumber, uint thePouPacketOffset, byte[] thePouPacketData, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //packet to send
                pouNumber = thePouNumber;
                // A null data array throws here and ends up in the general handler with status
                // SystemException.
                pouPacketSize = (uint)thePouPacketData.Length;
                // The offset is sent as given; the caller sets how it advances between packets.
                pouPacketOffset = thePouPacketOffset;
                pouPacketData = thePouPacketData;

                //Complete the Header with parameters
                requestSize = 10U + 2U; //header size + POU Number
                requestSize += 8U; //packet size and offset
                requestSize += pouPacketSize; //data
                requestSize += 1U; //last byte

                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadPouPacket : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadPouPacket : Exception ", ex);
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
            //reserved byte

            bw.Write(reservedByte);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // Body order: reserved byte, 2-byte POU number, 4-byte size, 4-byte offset, then
                // the data.
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, PouNumber);
            }
            else
            {
                bw.Write(PouNumber);
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, pouPacketSize);
            }
            else
            {
                bw.Write(pouPacketSize);
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, pouPacketOffset);
            }
            else
            {
                bw.Write(pouPacketOffset);
            }

            // The data length must equal pouPacketSize.
            bw.Write(pouPacketData);
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // The reply has no leading reserved byte and starts directly at the POU number.
                PouNumber = BinaryStreamExtension.ReadLittleEndianUInt16(br);
            }
            else
            {
                PouNumber = br.ReadUInt16();
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                pouPacketSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                pouPacketSize = br.ReadUInt32();
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                pouPacketOffset = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                pouPacketOffset = br.ReadUInt32();
            }
        }

        #region Nested Classe(s)/Struct(s)

        #endregion
    }
}
