/*
 * Sends one chunk of optional-module data with its offset, and reads back a module type, size and
 * offset from the answer. SendDownloadOptionalModulePacket takes the chunk bytes and derives the
 * packet size from their length. It then computes the request size and hands the stream, reader
 * and notification ID to the inherited Execute. BuildBodyForNet lays out two reserved bytes, the
 * type byte, the size, the offset and then the raw chunk; ReadBodyFromNet overwrites type, size
 * and offset. Dispose runs in finally after every send.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{	
	/// <summary>
	/// This class contains the implementation details of the ISA_RQ_DWN_OPMD_PKT command.
	/// </summary>
    internal class EtcpDownloadOptionalModulePacket : EtcpMessageProc 
    {
        private const byte ISA_RQ_DWN_OPMD_PKT = 21;
        /// <summary>
        /// Fixed part of the request size. Adding the 9 bytes counted in the send method gives 21,
        /// which equals the base of 10 plus the 11 fixed body bytes: 2 reserved, 1 type, 4 size and
        /// 4 offset.
        /// </summary>
        public const byte ETCP_OPT_MOD_PKT_OVERHEAD_SIZE = 12;

        private byte reservedByte;
        private IsaOptionalModuleType moduleType;
        private uint packetOffset;                  
        private uint packetSize;
        /// <summary>
        /// Stored as the caller's array reference, not a copy, and written after the fixed fields.
        /// </summary>
        private byte[] packetData;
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

        public uint PacketSize
        {
            get
            {
                return this.packetSize;
            }
            set
            {
                this.packetSize = value;
            }
        }

        public uint PacketOffset
        {
            get
            {
                return this.packetOffset;
            }
            set
            {
                this.packetOffset = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpDownloadOptionalModulePacket(IsaOptionalModuleType theModuleType)
        {
            this.requestCode = ISA_RQ_DWN_OPMD_PKT;
            this.reservedByte = 0;
            this.packetOffset = 0;
            this.packetSize = 0;
            this.moduleType = theModuleType;
        }

		/// <summary>
		/// Send the Mesage to the target.
		/// </summary>
        public bool SendDownloadOptionalModulePacket(NetworkStream theNetStream,
            BinaryReader br, uint modPacketOffset, byte[] modPacketData, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
                this.packetData = modPacketData;
                // The size is taken from the data, so any PacketSize set beforehand is replaced. A
                // null array throws here, and the general catch logs it as a system exception.
                this.packetSize = (uint) modPacketData.Length;
                this.packetOffset = modPacketOffset;               

                // Example: a 100-byte chunk gives 12 + 8 + 1 + 100 = 121 bytes.
                this.requestSize = ETCP_OPT_MOD_PKT_OVERHEAD_SIZE +
                    (2 * sizeof(uint)) + sizeof(byte) + this.packetSize;
                
                bRetVal = this.Execute(theNetStream, br, notificationID);              
              
                return bRetVal;

            }
            catch (System.IO.IOException ex)
            {
                // Every IOException is recorded as Etcp_Err_TimeOut and rethrown unchanged. Other
                // exceptions get Etcp_Err_SystemException instead.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadOptionalModulePacket : Timeout ", ex);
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
			// Two reserved bytes precede the type byte in the request.
			bw.Write(this.reservedByte);
            bw.Write((byte) this.moduleType);
            
			if (System.BitConverter.IsLittleEndian) 
            {
				bw.WriteLittleEndianUInt32(this.packetSize);
			}
			else
			{
				bw.Write(this.packetSize);
			}
			
			if (System.BitConverter.IsLittleEndian)
			{
                bw.WriteLittleEndianUInt32(this.packetOffset);
			}
			else
			{
				bw.Write(this.packetOffset);
			}
            
            // packetSize was taken from this array's length, so the size field written above and
            // the trailing data always agree.
            bw.Write(this.packetData);
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The answer carries one reserved byte before the type, then size and offset, which
            // replace the values that were sent.
            this.reservedByte = br.ReadByte();
                
            this.moduleType = (IsaOptionalModuleType) br.ReadByte();

            if (System.BitConverter.IsLittleEndian)
            {
                this.packetSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.packetSize = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
			{
                this.packetOffset = br.ReadLittleEndianUInt32();
			}
			else
			{
                this.packetOffset = br.ReadUInt32();
			}
        }
    }
}
