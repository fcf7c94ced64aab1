using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download Config Packet Message
    /// </summary>
    internal class CipDownloadConfigPacket : CipMessageProc
    {
        /// <summary>
        /// Cip Download Config Packet Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_CONF_PKT = 17;

        /// <summary>
        /// Reserved Byte
        /// </summary>
        private byte reservedByte;

        /// <summary>
        /// Size of the Config Packet
        /// </summary>
        private uint configPacketSize;

        /// <summary>
        /// Config Packet Offset
        /// </summary>
        private uint configPacketOffset;

        /// <summary>
        /// Config Packet to send
        /// </summary>
        private byte[] configPacketData;

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDownloadConfigPacket()
        {
            requestCode = ISA_RQ_DWN_CONF_PKT;

            reservedByte = 0x00;

            configPacketSize = 0U;
            configPacketOffset = 0U;
        }

        /// <summary>
        /// Send Cip Download Config Packet Message
        /// </summary>
        /// <param name="theNetStream">NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="cfgPacketOffset">Offset</param>
        /// <param name="cfgPacketData">Data</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadConfigPacket(NetworkStream theNetStream, System.IO.BinaryReader br, uint cfgPacketOffset, byte[] cfgPacketData, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //packet to send
                configPacketData = cfgPacketData;
                // A null data array throws here and ends up in the general handler with status
                // SystemException.
                configPacketSize = (uint)cfgPacketData.Length;
                // The offset is sent as given; the caller sets how it advances between packets.
                configPacketOffset = cfgPacketOffset;

                //Complete the Header with parameters
                requestSize = 10U + 2U; //header size
                // Example: a 100-byte packet gives 12 + 8 + 100 + 1 = 121 bytes, matching 10
                // header bytes plus 3 + 4 + 4 + 100 written by the body.
                requestSize += 4U + 4U; //message size
                requestSize += configPacketSize; //data
                requestSize += 1U; //last byte

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadConfigPacket : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadConfigPacket : Exception ", ex);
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
            // Three zero bytes come before the size field.
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, configPacketSize);
            }
            else
            {
                bw.Write(configPacketSize);
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // Offset follows size; the reply reader expects the same order.
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, configPacketOffset);
            }
            else
            {
                bw.Write(configPacketOffset);
            }

            // The data goes last, after size and offset, and its length must equal
            // configPacketSize.
            bw.Write(configPacketData);
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            //try to read some reserved bytes
            reservedByte = br.ReadByte();
            // The reply carries two leading bytes that are read and discarded before size and
            // offset.
            reservedByte = br.ReadByte();

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // The reply overwrites the size and offset that were sent.
                configPacketSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                configPacketSize = br.ReadUInt32();
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                configPacketOffset = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                configPacketOffset = br.ReadUInt32();
            }
        }

        #region Nested Classe(s)/Struct(s)

        #endregion

    }
}
