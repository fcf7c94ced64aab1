/*
 * Sends a request with a resource number and reads no answer body. SendRemoveResource stores the
 * number and runs the base Execute. On an exception it records a status, logs the error and
 * rethrows, and Dispose runs in every case.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpRemoveResource : EtcpMessageProc 
	{
		private const byte ISA_RQ_CMG_RES_REMOVE	= 85;

		private byte retCode;
		private ushort resourceNumber;

		public EtcpRemoveResource() : base()
		{
			requestCode = ISA_RQ_CMG_RES_REMOVE;
			// 13 is the 3 body bytes (one zero byte and the 16-bit resource number) plus the 10
			// that each request size in these classes carries.
			requestSize = 13;
			retCode = 0;
		}

		public bool SendRemoveResource(NetworkStream theNetStream, BinaryReader br, ushort resNumber, ushort notificationID)
		{
			try
			{	
				bool success = true;
				resourceNumber = resNumber;
				success = base.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException x)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendRemoveResource : Timeout ", x);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendRemoveResource : Exception ", e);
				throw;
			}
			finally
			{
				this.Dispose();
			}
		}



        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // retCode is always 0 here and is written as the leading fixed byte.
            bw.Write(retCode);
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceNumber);
            else
                bw.Write(resourceNumber);
        }
        
		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}
