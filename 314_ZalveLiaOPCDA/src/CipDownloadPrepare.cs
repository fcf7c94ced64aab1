using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download Prepare Message
    /// </summary>
    internal class CipDownloadPrepare : CipMessageProc
    {
        /// <summary>
        /// Cip Download Prepare Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_PREP = 16;

        /// <summary>
        /// Reserved byte
        /// </summary>
        private byte reservedByte;

        /// <summary>
        /// Size of the configuration to download
        /// </summary>
        private uint configSize;

        /// <summary>
        /// Max Packet Size (answer only)
        /// </summary>
        private uint maxPacketSize;

        /// <summary>
        /// Size of the configuration
        /// </summary>
        public uint ConfigSize
        {
            get { return configSize; }
            set { configSize = value; }
        }

        /// <summary>
        /// Max Packet Size
        /// </summary>
        public uint MaxPacketSize
        {
            get { return maxPacketSize; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDownloadPrepare()
        {
            requestCode = ISA_RQ_DWN_PREP;

            //10U : header size
            //2U : 2 reserved bytes
            //4U : config size
            requestSize = 10U + 2U + 4U;

            reservedByte = 0x00;

            configSize = 0U;
            maxPacketSize = 0U;
        }

        /// <summary>
        /// Send Cip Download Prepare Message
        /// </summary>
        /// <param name="theNetStream"> NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="theConfigSizeToDownload">Config Size</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadPrepare(NetworkStream theNetStream, System.IO.BinaryReader br, uint theConfigSizeToDownload, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //reset the value...
                maxPacketSize = 0;

                //config to download
                configSize = theConfigSizeToDownload;

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadPrepare : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadPrepare : Exception ", ex);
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
            // Two zero bytes come before the config size.
            bw.Write(reservedByte);
            bw.Write(reservedByte);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, configSize);
            }
            else
            {
                bw.Write(configSize);
            }
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            // The reply's two leading bytes are read and discarded.
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                configSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                configSize = br.ReadUInt32();
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // Only present in the reply, after the echoed config size; it is 0 until a reply
                // is read.
                maxPacketSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                maxPacketSize = br.ReadUInt32();
            }
        }
    }
}
