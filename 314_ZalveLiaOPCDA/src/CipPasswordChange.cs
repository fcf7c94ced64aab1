/*
 * Sends request code 122 with the old and new passwords. Each is cut to at most 8 characters and
 * passed through EncryptPassword8 from the base class, and the old one is written first. No answer
 * body is read.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	class CipPasswordChange : CipMessageProc
	{
		private const byte ISA_RQ_CONFPASSWD_CHANGE = 122;
		private const byte MAX_PWD_NAME = 8;

        private byte[] newPasswordEncrypted;
        private byte[] oldPasswordEncrypted;

		public CipPasswordChange() 
		{
            requestCode = ISA_RQ_CONFPASSWD_CHANGE;
            // 10 plus 16 body bytes, which is room for two 8-byte encoded passwords.
            requestSize = 26;
        }
		
		public bool SendPasswordChange(NetworkStream theNetStream, BinaryReader br, string theNewPwd, string theOldPwd, ushort notificationID)
		{
			try
			{
				bool res = true;

				// Remove(8) keeps the first 8 characters, so "abcdefghij" becomes "abcdefgh";
				// shorter strings pass unchanged. A null string throws, and the general catch logs
				// it and rethrows.
				if (theNewPwd.Length > MAX_PWD_NAME)
                    theNewPwd = theNewPwd.Remove(MAX_PWD_NAME);
                if (theOldPwd.Length > MAX_PWD_NAME)
                    theOldPwd = theOldPwd.Remove(MAX_PWD_NAME);

                char[] tmpNew = theNewPwd.ToCharArray();
                newPasswordEncrypted = EncryptPassword8(tmpNew);

                char[] tmpOld = theOldPwd.ToCharArray();
                oldPasswordEncrypted = EncryptPassword8(tmpOld);

				res = SendMessage(theNetStream, br, notificationID, 15000);
				return res;
			}
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendPasswordChange : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendPasswordChange : Exception ", e);
                throw;
            }
			finally
			{
				Dispose();
			}
		}

		public override void BuildBodyForNet(BinaryWriter bw)
		{
			// The old password goes first, although the method takes the new one first.
			bw.Write(oldPasswordEncrypted);
			bw.Write(newPasswordEncrypted);
		}

		public override void ReadBodyFromNet(BinaryReader br)
        {
        }

	}
}
