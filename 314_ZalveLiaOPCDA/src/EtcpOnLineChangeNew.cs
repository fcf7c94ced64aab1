/*
 * Opens an online-change delta transfer. The request names the delta type and its total size, and
 * the answer supplies the values read through DeltaID and MaxPacketSize. SendOnLineChangeNew
 * stores the request fields and runs the base Execute; on an exception it sets a status, logs the
 * error and rethrows, and Dispose runs in every case. When ReadBodyFromNet runs, it overwrites
 * DeltaType and DeltaSize with the answer's copies.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpOnLineChangeNew: EtcpMessageProc
	{
		private const byte ISA_RQ_DWNMDF_DLT_NEW		= 31;
		/// <summary>
		/// Public values for the delta type byte; no code in this class checks the byte against
		/// them.
		/// </summary>
		public  const byte ISA_MDF_DLTTYP_POU		= 1;
		public  const byte ISA_MDF_DLTTYP_CST		= 2;
		public  const byte ISA_MDF_DLTTYP_CNF		= 3;
		public  const byte ISA_MDF_DLTTYP_UPD		= 4;

		private byte reservedByte;
		private byte deltaType;
		private uint deltaSize;	
		private uint maxPacketSize;
		private ushort deltaID;

		public byte DeltaType
		{
			get { return deltaType; }
			set { deltaType = value; }
		}

		public uint DeltaSize
		{
			get { return deltaSize; }
			set { deltaSize = value; }
		}

		public ushort DeltaID
		{
			get { return deltaID; }
		}

		public uint MaxPacketSize
		{
			get { return maxPacketSize; }
		}

		public EtcpOnLineChangeNew() : base()
		{
			requestCode = ISA_RQ_DWNMDF_DLT_NEW;
			// 6 body bytes plus the same 10 that each request size in these classes carries.
			requestSize = 16;
			reservedByte = 0;
			deltaSize = 0;
			maxPacketSize = 0;
		}

		public bool SendOnLineChangeNew(NetworkStream theNetStream, BinaryReader br,
			byte theDeltaTypeToDownload, uint theDeltaSizeToDownload, ushort notificationID)
		{
			try
			{	
				bool success = true;
				// Cleared before sending, so an exchange that ends before the answer's packet-size
				// field is read leaves MaxPacketSize at zero and not at an earlier answer's value.
				maxPacketSize = 0;
				deltaType = theDeltaTypeToDownload;
				deltaSize = theDeltaSizeToDownload;
				success = this.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException e)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendOnLineChangeNew : Timeout ", e);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendOnLineChangeNew : Exception ", e);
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
            bw.Write(deltaType);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(deltaSize);
            else
                bw.Write(deltaSize);
        }
        
		/// <summary>
		/// Reads 12 answer bytes in this order: two single bytes, the delta size, the maximum
		/// packet size and a 16-bit delta ID. deltaID is not reset before a send, so it keeps its
		/// previous value until an answer supplies a new one.
		/// </summary>
		public override void ReadBodyFromNet(BinaryReader br)
		{
			reservedByte = br.ReadByte();
			deltaType = br.ReadByte();

			if (BitConverter.IsLittleEndian)
				deltaSize = br.ReadLittleEndianUInt32();
			else
				deltaSize = br.ReadUInt32();

			if (BitConverter.IsLittleEndian)
				maxPacketSize = br.ReadLittleEndianUInt32();
			else
				maxPacketSize = br.ReadUInt32();

			if (BitConverter.IsLittleEndian)
				deltaID = br.ReadLittleEndianUInt16();
			else
				deltaID = br.ReadUInt16();
		}
	}
}
