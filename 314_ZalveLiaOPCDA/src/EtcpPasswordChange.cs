/*
 * Sends a password change. Both passwords are cut to 8 characters and passed through the base
 * EncryptPassword8, then written old first and new second. An exception sets a status, is logged
 * and is rethrown, and Dispose runs whether or not the send succeeds.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
	internal class EtcpPasswordChange: EtcpMessageProc
	{
		private const byte ISA_RQ_CONFPASSWD_CHANGE	= 122;
		private const byte MAX_PWD_NAME				= 8;

		private byte[] newPasswordEncrypted;
		private byte[] oldPasswordEncrypted;

		public EtcpPasswordChange() : base()
		{
			requestCode = ISA_RQ_CONFPASSWD_CHANGE;
			// 26 leaves 16 body bytes beyond the 10 that each request size in these classes
			// carries, which is room for two 8-byte encrypted blocks.
			requestSize = 26;
		}

		public bool SendPasswordChange(NetworkStream theNetStream, BinaryReader br, string theNewPwd, string theOldPwd, ushort notificationID)
		{
			try
			{	
				bool success = true;

				// Longer strings are cut to their first 8 characters, and shorter ones go to
				// EncryptPassword8 as they are. A null string throws here and is reported as a
				// system exception.
				if (theNewPwd.Length > 8)
					theNewPwd = theNewPwd.Remove(8);

				if (theOldPwd.Length > 8)
					theOldPwd = theOldPwd.Remove(8);

				char[] thePwdToEncrypt = theNewPwd.ToCharArray();
				newPasswordEncrypted = base.EncryptPassword8(thePwdToEncrypt);

				thePwdToEncrypt = theOldPwd.ToCharArray();
				oldPasswordEncrypted = base.EncryptPassword8(thePwdToEncrypt);

				success = this.Execute(theNetStream, br, notificationID);
				return success;
			}
			catch(System.IO.IOException e)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
				Form1.OPCLog.Error("SendPasswordChange : Timeout ", e);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendPasswordChange : Exception ", e);
				throw;
			}
			finally
			{
				this.Dispose();
			}
		}

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The old password goes first on the wire, the reverse of the parameter order.
            bw.Write(oldPasswordEncrypted);
            bw.Write(newPasswordEncrypted);
        }

		public override void ReadBodyFromNet(BinaryReader br)
		{
		}
	}
}
