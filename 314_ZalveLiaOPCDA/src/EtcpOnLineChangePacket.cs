/*
 * Sends one slice of delta data, placed at a given offset within the delta that has the given ID.
 * SendOnLineChangePacket sizes the request from the slice length and runs the base Execute. On an
 * exception it records a status, logs the error and rethrows, and Dispose runs in every case.
 * BuildBodyForNet writes a fixed byte, the ID, the slice length, the offset and then the raw
 * bytes. ReadBodyFromNet reads back the ID, length and offset, and these replace the values that
 * were sent.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpOnLineChangePacket: EtcpMessageProc
	{
		private const byte ISA_RQ_DWNMDF_DLT_PKT		= 32;
		/// <summary>
		/// Part of requestSize for each packet, added before the slice length.
		/// </summary>
		public  const byte ETCP_OLC_PKT_OVERHEAD_SIZE	= 12;

		private byte reservedByte;
		private ushort deltaID;
		private uint deltaPacketOffset;
		private uint deltaPacketSize;
		private byte[] deltaPacketData;

		public EtcpOnLineChangePacket() : base()
		{
			requestCode = ISA_RQ_DWNMDF_DLT_PKT;
			reservedByte = 0;
			deltaID = 0;
			deltaPacketSize = 0;
			deltaPacketOffset = 0;
		}

		public bool SendOnLineChangePacket(NetworkStream theNetStream, BinaryReader br, 
					ushort theDeltaID, uint theDeltaPacketOffset, byte[] theDeltaPacketData, ushort notificationID)
		{
			try
			{	
				bool success = true;
				deltaID = theDeltaID;
				deltaPacketData = theDeltaPacketData;
				// Taken from the array, so a null array throws here and lands in the general
				// handler with a system-exception status.
				deltaPacketSize = (uint)theDeltaPacketData.Length;
				deltaPacketOffset = theDeltaPacketOffset;
				// Example: a 100-byte slice gives 12 + 8 + 1 + 100 = 121, which is the 111 body
				// bytes written below plus the 10 that each request size in these classes carries
				// beyond its body.
				requestSize = ETCP_OLC_PKT_OVERHEAD_SIZE;
				requestSize += 8; // common header
				requestSize++;
				requestSize += deltaPacketSize;

				success = this.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException e)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendOnLineChangePacket : Timeout ", e);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendOnLineChangePacket : Exception ", e);
				throw;
			}
			finally
			{
				this.Dispose();
			}
		}

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(deltaID);
            else
                bw.Write(deltaID);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(deltaPacketSize);
            else
                bw.Write(deltaPacketSize);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(deltaPacketOffset);
            else
                bw.Write(deltaPacketOffset);

            // The raw bytes follow the length field computed from the same array, so the two
            // always agree.
            bw.Write(deltaPacketData);
        }
        
		/// <summary>
		/// Reads 10 answer bytes; unlike the request body, there is no leading fixed byte here.
		/// </summary>
		public override void ReadBodyFromNet(BinaryReader br)
		{
			if (BitConverter.IsLittleEndian)
				deltaID = br.ReadLittleEndianUInt16();
			else
				deltaID = br.ReadUInt16();

			if (BitConverter.IsLittleEndian)
				deltaPacketSize = br.ReadLittleEndianUInt32();
			else
				deltaPacketSize = br.ReadUInt32();

			if (BitConverter.IsLittleEndian)
				deltaPacketOffset = br.ReadLittleEndianUInt32();
			else
				deltaPacketOffset = br.ReadUInt32();
		}
	}
}
