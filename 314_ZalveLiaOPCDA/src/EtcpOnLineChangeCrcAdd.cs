/*
 * Sends one request that carries a 32-bit delta CRC and reads no answer body.
 * SendOnLineChangeCrcAdd stores the CRC and runs the base Execute. On an exception it records a
 * status, logs the error and rethrows. BuildBodyForNet writes two fixed bytes and then the CRC.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpOnLineChangeCrcAdd: EtcpMessageProc
	{
		private const byte ISA_RQ_DWNMDF_RDBCRCADD	= 46;
		private byte reservedByte1;
		private byte reservedByte2;
		private uint deltaCRC;

		public uint DeltaCRC
		{
			get { return deltaCRC; }
			set { deltaCRC = value; }
		}

		public EtcpOnLineChangeCrcAdd() : base()
		{
			requestCode = ISA_RQ_DWNMDF_RDBCRCADD;
			// 16 is the 6 body bytes written by BuildBodyForNet plus the 10 bytes that every
			// request size in these classes carries beyond its body.
			requestSize = 16;
			reservedByte1 = 0;
			// The second fixed byte is 1 while the first is 0; nothing in this class changes
			// either one.
			reservedByte2 = 1;
			deltaCRC = 0;
		}

		public bool SendOnLineChangeCrcAdd(NetworkStream theNetStream, BinaryReader br, uint theDeltaCRC, ushort notificationID)
		{
			try
			{	
				bool success = true;
				deltaCRC = theDeltaCRC;
				success = this.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException e)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendOnLineChangeCrcAdd : Timeout ", e);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendOnLineChangeCrcAdd : Exception ", e);
				throw;
			}
			finally
			{
				// Runs on success and on failure alike, after the status and the log entry are
				// set.
				this.Dispose();
			}
		}

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte1);
            bw.Write(reservedByte2);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(deltaCRC);
            else
                bw.Write(deltaCRC);
        }
        
		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}
