/*
 * Sends a request carrying a configuration size, and reads back that size together with a maximum
 * packet size. SendDownloadPrepare stores the size, clears maxPacketSize and hands the stream,
 * reader and notification ID to the inherited Execute. MaxPacketSize is read-only and set only by
 * ReadBodyFromNet. Dispose runs in finally after every send.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// This class contains the implementation details of the ISA_RQ_DWN_PREP command.
    /// </summary>
    internal class EtcpDownloadPrepare : EtcpMessageProc 
    {
        private const byte ISA_RQ_DWN_PREP = 16;
        
        private byte reservedByte;
        private uint configSize;		
        private uint maxPacketSize;
        
        public uint ConfigSize
        {
            get
            {
                return this.configSize;
            }
            set
            {
                this.configSize = value;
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
        public EtcpDownloadPrepare()
        {
            this.requestCode = ISA_RQ_DWN_PREP;
            // 16 is the base of 10 plus 6 body bytes: two reserved bytes and the 4-byte size.
            this.requestSize = 16;
            this.reservedByte = 0;
            this.configSize = 0;
            this.maxPacketSize = 0;	
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendDownloadPrepare(NetworkStream theNetStream, BinaryReader br,
            uint theConfigSizeToDownload, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
				// Cleared first, so after this call MaxPacketSize holds only what this call's
				// answer supplies, or 0.
				this.maxPacketSize = 0;
                this.configSize = theConfigSizeToDownload;
                
                bRetVal = this.Execute(theNetStream,br, notificationID);
                
                return bRetVal;
			}
			catch (System.IO.IOException ex)
			{
			    // Any IOException is recorded as a timeout, logged and rethrown. Other exceptions
			    // become Etcp_Err_SystemException.
			    this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadPrepare : Timeout ", ex);
                throw;
			}
			catch(Exception ex)
			{
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendDownloadPrepare : Exception ", ex);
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
			// Like the answer, the request places two reserved bytes before the size.
			bw.Write(this.reservedByte);
							
			if (System.BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.configSize);
			}
			else
			{
				bw.Write(this.configSize);
			}
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Both reserved bytes are read only to advance the reader, and the second read
            // overwrites the first.
            this.reservedByte = br.ReadByte();
            this.reservedByte = br.ReadByte();				
		    
            if (System.BitConverter.IsLittleEndian)
			{
				this.configSize = br.ReadLittleEndianUInt32();
			}
			else
			{
				this.configSize = br.ReadUInt32();
			} 
            
            // The maximum packet size follows the echoed size, for 10 body bytes in all.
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
