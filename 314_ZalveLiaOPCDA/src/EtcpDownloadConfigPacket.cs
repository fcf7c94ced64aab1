/*
 * Sends one block of configuration data with its offset. SendDownloadConfigPacket stores the data,
 * derives the size from its length, computes requestSize and calls the base Execute.
 * BuildBodyForNet writes three reserved bytes, the size, the offset and the raw data.
 * ReadBodyFromNet skips two reserved bytes and reads a size and offset back into the same fields.
 * Errors are logged and rethrown, and Dispose runs on every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// class for managing download link redundancy ETCP 
    /// </summary>
    internal class EtcpDownloadConfigPacket : EtcpMessageProc
    {
        private const byte ISA_RQ_DWN_CONF_PKT = 17;
        /// <summary>
        /// Added to the header size, one more byte and the data length to give requestSize.
        /// </summary>
        public const byte ETCP_CFG_PKT_OVERHEAD_SIZE = 12;//without header

        private byte reservedByte;
        private UInt32 configPacketOffset;
        private UInt32 configPacketSize;
        private byte [] configPacketData;
        
        public EtcpDownloadConfigPacket()
            : base()
        {
            this.requestCode = ISA_RQ_DWN_CONF_PKT;
            this.reservedByte  = 0x00;  // reserved byte
            this.configPacketSize = 0;
            this.configPacketOffset = 0;
        }

        public bool SendDownloadConfigPacket(NetworkStream theNetStream, BinaryReader br, UInt32 cfgPacketOffset, byte [] cfgPacketData, UInt16 notificationID)
        {
            try
            {
                bool retValue = true;

                this.configPacketData = cfgPacketData;
                // The size comes from the array itself. A null array throws here and ends in the
                // general catch, which logs and rethrows.
                this.configPacketSize = (UInt32)(cfgPacketData.Length);
                this.configPacketOffset = cfgPacketOffset;
                this.requestSize = ETCP_CFG_PKT_OVERHEAD_SIZE;//header & 3 reserved bytes ; 2 DWORD
                this.requestSize += ETCP_HEADER_SIZE;//ETCP Header
                this.requestSize ++; //1 Reserved byte
                // Example: 200 data bytes give a requestSize of 12 + ETCP_HEADER_SIZE + 1 + 200.
                this.requestSize += this.configPacketSize; //size of CFG_PKT_DATA

                retValue = Execute(theNetStream, br, notificationID);

                return retValue;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadConfigPacket : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadConfigPacket : Exception ", e);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }

        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // Body layout: three reserved bytes, the 32-bit size, the 32-bit offset, then the
            // data.
            bw.Write(reservedByte);  // reserved byte
            bw.Write(reservedByte);  // reserved byte
            bw.Write(reservedByte);  // reserved byte
            if(BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.configPacketSize);
            }
            else
            {
                bw.Write(this.configPacketSize);
            }
            if(BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.configPacketOffset);
            }
            else
            {
                bw.Write(this.configPacketOffset);
            }
            // Data bytes go out as they are; byte order applies only to the two counters.
            bw.Write(this.configPacketData);
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            // The reply's two leading reserved bytes are consumed to reach the size and offset.
            this.reservedByte = br.ReadByte();
            this.reservedByte = br.ReadByte();
            if (BitConverter.IsLittleEndian)
            {
                // The size and offset from the reply replace the values that were sent.
                this.configPacketSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.configPacketSize = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.configPacketOffset = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.configPacketOffset = br.ReadUInt32();
            }
        }



    }
}
