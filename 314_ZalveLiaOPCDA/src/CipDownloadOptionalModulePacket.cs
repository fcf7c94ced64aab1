using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download Optional Module Packet Message
    /// </summary>
    internal class CipDownloadOptionalModulePacket : CipMessageProc
    {
        /// <summary>
        /// Cip Download Optional Module Packet Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_OPMD_PKT = 21;

        /// <summary>
        /// Module Type
        /// </summary>
        private const byte ISA_DSA_RESSYM = 1;

        /// <summary>
        /// Module Type
        /// </summary>
        private const byte ISA_DSA_RESUDAT = 2;

        /// <summary>
        /// Module Type
        /// </summary>
        private const byte ISA_DSA_RESEZS = 3;

        /// <summary>
        /// Reserved byte
        /// </summary>
        private byte reservedByte;

        /// <summary>
        /// Module Type
        /// </summary>
        private byte moduleType;

        /// <summary>
        /// (Optional Module) Packet Offset
        /// <para>The program define the increments.</para>
        /// </summary>
        private uint packetOffset;

        /// <summary>
        /// (Optional Module) Packet Size
        /// </summary>
        private uint packetSize;

        /// <summary>
        /// File Packet Data
        /// </summary>
        private byte[] packetData;

        /// <summary>
        /// Module Type
        /// </summary>
        public byte ModuleType
        {
            get { return moduleType; }
            set { moduleType = value; }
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
        public CipDownloadOptionalModulePacket()
        {
            requestCode = ISA_RQ_DWN_OPMD_PKT;

            reservedByte = 0x00;

            packetOffset = 0U;
            packetSize = 0U;

            // The default is ISA_DSA_RESSYM; set ModuleType before sending to use another type.
            moduleType = ISA_DSA_RESSYM;
        }

        /// <summary>
        /// Send Download Optional Module Packet Message
        /// </summary>
        /// <param name="theNetStream"> NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="modPacketOffset">Offset On Module to download</param>
        /// <param name="modPacketData">The packet to download</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadOptionalModulePacket(NetworkStream theNetStream, System.IO.BinaryReader br, uint modPacketOffset, byte[] modPacketData, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //packet to send
                packetData = modPacketData;
                // A null data array throws here and ends up in the general handler with status
                // SystemException.
                packetSize = (uint)modPacketData.Length;
                // The offset is sent as given; the caller sets how it advances between packets.
                packetOffset = modPacketOffset;

                //Complete the Header with parameters
                requestSize = 10U + 1U; //header size + reserved byte
                requestSize += 1U; //reserved byte
                requestSize += 4U + 4U; //packet size and packet offset
                requestSize += packetSize; //data
                requestSize += 1U; //last byte

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadOptionalModulePacket : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadOptionalModulePacket : Exception ", ex);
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
            // The same zero field fills both the cpu and reserved bytes.
            bw.Write(reservedByte); //cpu

            bw.Write(reservedByte); //Reserved

            //Module Type
            bw.Write(moduleType);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // Size comes before offset, and the reply reader expects the same order.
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

            // The data goes last, and its length must equal packetSize.
            bw.Write(packetData);
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            // The reply has one leading byte before the module type, one fewer than the request
            // writes.
            reservedByte = br.ReadByte();

            //Module Type
            moduleType = br.ReadByte();

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                packetSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                packetSize = br.ReadUInt32();
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                packetOffset = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                packetOffset = br.ReadUInt32();
            }
        }

        #region Nested Classe(s)/Struct(s)

        #endregion
    }
}
