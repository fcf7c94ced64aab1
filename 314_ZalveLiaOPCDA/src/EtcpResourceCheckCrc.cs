/*
 * Sends a 32-bit CRC value to the target and reads no answer body. SendResourceCheckCrc stores the
 * value and runs the base Execute. On an exception it records a status, logs the error and
 * rethrows, and Dispose runs in every case.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpResourceCheckCrc : EtcpMessageProc
	{
		private const byte ISA_RQ_RES_RDBCRCCHK		= 118;
		private const byte ISA_RC_BADRDBCRC			= 120;

		private byte reservedByte;
		private uint crcToCheck;

		public EtcpResourceCheckCrc() : base()
		{
			requestCode = ISA_RQ_RES_RDBCRCCHK;
			// 16 is the 6 body bytes (two zero bytes and the 32-bit CRC) plus the 10 that each
			// request size in these classes carries.
			requestSize = 16;
			reservedByte = 0;
		}

		public bool SendResourceCheckCrc(NetworkStream theNetStream, BinaryReader br, uint theCrcToCheck, ushort notificationID)
		{
			try
			{	
				bool success = true;
				crcToCheck = theCrcToCheck;
				success = this.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException x)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendResourceCheckCrc : Timeout ", x);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendResourceCheckCrc : Exception ", e);
				throw;
			}
			finally
			{
				this.Dispose();
			}
		}

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The same zero field fills both leading bytes.
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(crcToCheck);
            else
                bw.Write(crcToCheck);
        }
        
		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}
