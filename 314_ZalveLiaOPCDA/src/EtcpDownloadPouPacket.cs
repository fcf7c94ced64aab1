/*
 * Sends one chunk of a numbered POU's data together with its offset, and reads back a POU number,
 * size and offset. SendDownloadPouPacket records the number, offset and data, and takes the size
 * from the data length. It then computes the request size and hands the stream, reader and
 * notification ID to the inherited Execute. The request body is a reserved byte, the 2-byte
 * number, the size, the offset and the raw bytes. The answer body that ReadBodyFromNet reads has
 * no reserved byte and no data. Dispose runs in finally after every send.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    ///  This class contains the implementation details of the ISA_RQ_DWN_POU_PKT command.
    /// </summary>
    internal class EtcpDownloadPouPacket : EtcpMessageProc 
    {
        private const byte ISA_RQ_DWN_POU_PKT = 19;
        /// <summary>
        /// 12, plus 8 for size and offset, plus 1, gives a fixed 21 bytes. That equals the base of
        /// 10 plus the 11 fixed body bytes: 1 reserved, 2 number, 4 size and 4 offset.
        /// </summary>
        public const byte ETCP_POU_PKT_OVERHEAD_SIZE = 12;
    
        private byte reservedByte;
        private ushort pouNumber;       
        private uint pouPacketSize;
        private uint pouPacketOffset;
        /// <summary>
        /// Holds the caller's array reference, which is written after the fixed fields.
        /// </summary>
        private byte[] pouPacketData;
                  
		public ushort PouNumber
        {
            get
            {
                return this.pouNumber;
            }
            set
            {
                this.pouNumber = value;
            }
        }
		
		public uint PouPacketSize
        {
            get
            {
                return this.pouPacketSize;
            }
            set
            {
                this.pouPacketSize = value;
            }
        }
        
        public uint PouPacketOffset
        {
            get
            {
                return this.pouPacketOffset;
            }
            set
            {
                this.pouPacketOffset = value;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpDownloadPouPacket()
        {
            this.requestCode = ISA_RQ_DWN_POU_PKT;
            this.reservedByte = 0;
            this.pouPacketSize = 0;
            this.pouPacketOffset = 0;	
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendDownloadPouPacket(NetworkStream theNetStream,
            BinaryReader br, ushort thePouNumber, uint thePouPacketOffset, byte[] thePouPacketData, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
                this.pouNumber = thePouNumber;
                // Taking the size from the array keeps the size field equal to the number of bytes
                // appended. A null array throws here and ends in the general catch.
                this.pouPacketSize = (uint) thePouPacketData.Length;
                this.pouPacketOffset = thePouPacketOffset;
                this.pouPacketData = thePouPacketData;

                // Example: 512 bytes of data give 12 + 8 + 1 + 512 = 533.
                this.requestSize = ETCP_POU_PKT_OVERHEAD_SIZE +
                    (2 * sizeof(uint)) + sizeof(byte) + this.pouPacketSize;
                
                bRetVal = this.Execute(theNetStream, br, notificationID); 
              
                return bRetVal;
                        
            }
            catch (System.IO.IOException ex)
            {
                // Any IOException is recorded as Etcp_Err_TimeOut, logged and rethrown. Other
                // exceptions are recorded as Etcp_Err_SystemException.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;	
				Form1.OPCLog.Error("SendDownloadPouPacket : Timeout ", ex);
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
			
			// The number goes through the 16-bit writer, while size and offset use the 32-bit one.
			// Each branch picks its writer by the host byte order that BitConverter reports.
			if (System.BitConverter.IsLittleEndian) 
            {
				bw.WriteLittleEndianUInt16(this.PouNumber);
			}
			else
			{
				bw.Write(this.PouNumber);
			}
			 
			if (System.BitConverter.IsLittleEndian) 
            {
				bw.WriteLittleEndianUInt32(this.pouPacketSize);
			}
			else
			{
				bw.Write(this.pouPacketSize);
			}
			
			if (System.BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.pouPacketOffset);
			}
			else
			{
				bw.Write(this.pouPacketOffset);
			}
            
            // The data is written last, directly after the offset.
            bw.Write(this.pouPacketData);
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The answer starts directly with the number; unlike the request it has no reserved
            // byte. The 10 bytes read here replace the values that were sent.
            if (System.BitConverter.IsLittleEndian)
            {
                this.PouNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.PouNumber = br.ReadUInt16();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                this.pouPacketSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.pouPacketSize = br.ReadUInt32();
            }
               
            if (System.BitConverter.IsLittleEndian)
			{
                this.pouPacketOffset = br.ReadLittleEndianUInt32();
			}
			else
			{
                this.pouPacketOffset = br.ReadUInt32();
			}
        }
    }
}
