using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download Optional Module Init Message
    /// </summary>
    internal class CipDownloadOptionalModuleInit : CipMessageProc
    {
        /// <summary>
        /// Cip Download Optional ModuleInit Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_OPMD_INIT = 20;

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
        /// Size of the Module
        /// </summary>
        private uint moduleSize;

        /// <summary>
        /// Size of the Packet (answer only)
        /// </summary>
        private uint maxPacketSize;

        /// <summary>
        /// Module Type
        /// </summary>
        public byte ModuleType
        {
            get { return moduleType; }
            set { moduleType = value; }
        }

        /// <summary>
        /// Size of the Packet (answer only)
        /// </summary>
        public uint MaxPacketSize
        {
            get { return maxPacketSize; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDownloadOptionalModuleInit()
        {
            requestCode = ISA_RQ_DWN_OPMD_INIT;

            //10U : header size
            //2U : reserved byte and module type
            //4U : module size
            requestSize = 10U + 2U + 4U;

            reservedByte = 0x00;

            // The default is ISA_DSA_RESSYM; there is no setter path in Send, so ModuleType must
            // be set beforehand to send another type.
            moduleType = ISA_DSA_RESSYM;

            moduleSize = 0U;
        }

        /// <summary>
        /// Send Download Optional Module Init Message
        /// </summary>
        /// <param name="theNetStream"> NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="theModuleSizeToDownload">Module Size</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadOptionalModuleInit(NetworkStream theNetStream, System.IO.BinaryReader br, uint theModuleSizeToDownload, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //reset the value...
                maxPacketSize = 0;

                //module to download
                moduleSize = theModuleSizeToDownload;

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadOptionalModuleInit : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadOptionalModuleInit : Exception ", ex);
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
            // Body order: reserved byte, module type, 4-byte size.
            bw.Write(reservedByte);

            //Module Type
            bw.Write(moduleType);

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, moduleSize);
            }
            else
            {
                bw.Write(moduleSize);
            }
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            // The reply echoes the request fields, then adds MaxPacketSize.
            reservedByte = br.ReadByte();

            //Module Type
            moduleType = br.ReadByte();

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                moduleSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                moduleSize = br.ReadUInt32();
            }

            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // Only present in the reply; it is 0 until a reply is read.
                maxPacketSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                maxPacketSize = br.ReadUInt32();
            }
        }

        #region Nested Classe(s)/Struct(s)

        #endregion
    }
}
