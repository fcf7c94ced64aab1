/*
 * Sends a request carrying a module type and a module size, and reads back those fields plus a
 * maximum packet size, which MaxPacketSize exposes. SendDownloadOptionalModuleInit stores the size
 * and clears the previous packet limit. It then hands the stream, reader and notification ID to
 * the inherited Execute. BuildBodyForNet and ReadBodyFromNet define the request and answer body
 * layouts. Dispose is called in a finally block, so the object ends disposed after every send,
 * whether it returned or threw.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// This class contains the implementation details of the ISA_RQ_DWN_OPMD_INIT commands.
    /// </summary>
    internal class EtcpDownloadOptionalModuleInit : EtcpMessageProc 
    {
        private const byte ISA_RQ_DWN_OPMD_INIT = 20;
        
        private byte reservedByte;
        private IsaOptionalModuleType moduleType;
        /// <summary>
        /// Set from the send argument for the request, then overwritten by the size read back from
        /// the answer.
        /// </summary>
        private uint moduleSize;
        /// <summary>
        /// Filled only from the answer. It is reset to 0 before each send, so afterwards it holds
        /// only a value from this call's answer, or 0.
        /// </summary>
        private uint maxPacketSize;

        public IsaOptionalModuleType ModuleType
        {
            get
            {
                return this.moduleType;
            }

            set
            {
                this.moduleType = value;
            }
        }

        public uint MaxPacketSize
        {
            get
            {
                return this.maxPacketSize;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpDownloadOptionalModuleInit(IsaOptionalModuleType theModuleType)
        {
            this.requestCode = ISA_RQ_DWN_OPMD_INIT;
            // 16 is the base of 10 plus the 6 body bytes BuildBodyForNet writes: 1 reserved, 1
            // module type and 4 size.
            this.requestSize = 16;
            this.reservedByte = 0;
            this.moduleType = theModuleType;
            this.moduleSize = 0;            
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendDownloadOptionalModuleInit(NetworkStream theNetStream, BinaryReader br,
            uint theModuleSizeToDownload, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
                this.maxPacketSize = 0;
                this.moduleSize = theModuleSizeToDownload;
                
                bRetVal = this.Execute(theNetStream, br, notificationID);
                
                return bRetVal;
            }
            catch (System.IO.IOException ex)
            {
                // Any IOException from the exchange is recorded as Etcp_Err_TimeOut and logged. It
                // is then rethrown with throw;, so callers still see the original exception. This
                // catch must stay before the general one so that IO failures get their own status.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadOptionalModuleInit : Timeout ", ex);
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
                this.Dispose();    
            }
        }
        
        /// <summary>
        /// The body will be wrote in a stream.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Write the bytes
			bw.Write(this.reservedByte);
			// The module type goes out as a single byte.
			bw.Write((byte)this.moduleType);
							
			// BitConverter.IsLittleEndian reports the host byte order. On little-endian hosts the
			// size goes through WriteLittleEndianUInt32, and elsewhere through the plain
			// BinaryWriter.Write.
			if (System.BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.moduleSize);
			}
			else
			{
				bw.Write(this.moduleSize);
			}
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Fields are read back in the order the request wrote them, followed by the 4-byte
            // maximum packet size, 10 bytes in all.
            this.reservedByte = br.ReadByte();
                
            this.moduleType = (IsaOptionalModuleType) br.ReadByte();

            if (System.BitConverter.IsLittleEndian)
            {
                this.moduleSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.moduleSize = br.ReadUInt32();
            }
            
            if (System.BitConverter.IsLittleEndian)
            {
                this.maxPacketSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.maxPacketSize = br.ReadUInt32();
            }
        }
    }
}
