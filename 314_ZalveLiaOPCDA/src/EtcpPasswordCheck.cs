/*
 * Sends one password for checking. It is cut to 8 characters, encrypted with the base
 * EncryptPassword8 and written as the whole body. An exception sets a status, is logged and is
 * rethrown, and Dispose runs in every case.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpPasswordCheck: EtcpMessageProc
	{
		private const byte ISA_RQ_CONFPASSWD_CHECK	= 121;
		private const byte MAX_PWD_NAME				= 8;

		private byte[] passwordEncrypted;

		public EtcpPasswordCheck() : base()
		{
			requestCode = ISA_RQ_CONFPASSWD_CHECK;
			// 18 leaves 8 body bytes beyond the 10 that each request size in these classes
			// carries, which is room for one 8-byte encrypted block.
			requestSize = 18;
		}

		public bool SendPasswordCheck(NetworkStream theNetStream, BinaryReader br, string thePwd, ushort notificationID)
		{
			try
			{	
				bool success = true;
				char[] thePwdToEncrypt;

				// Example: "password1" (9 characters) is sent as "password".
				if (thePwd.Length > 8)
					thePwd = thePwd.Remove(8);

				thePwdToEncrypt = thePwd.ToCharArray();
				passwordEncrypted = base.EncryptPassword8(thePwdToEncrypt);
				success = this.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException e)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendPasswordCheck : Timeout ", e);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendPasswordCheck : Exception ", e);
				throw;
			}
			finally
			{
				this.Dispose();
			}
		}

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(passwordEncrypted);
        }

		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}
