/*
 * Sends request code 121 with one password, cut to at most 8 characters and encoded by
 * EncryptPassword8. The answer body is not read, so the result comes only from SendMessage and the
 * status fields.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	class CipPasswordCheck : CipMessageProc
	{
		private const byte ISA_RQ_CONFPASSWD_CHECK = 121;
        private const byte MAX_PWD_NAME = 8;
        
        private byte[] passwordEncrypted;

		public CipPasswordCheck() 
		{
			requestCode = ISA_RQ_CONFPASSWD_CHECK;
			// 10 plus 8 body bytes for the encoded password.
			requestSize = 18;
        }
		
		public bool SendPasswordCheck(NetworkStream theNetStream, BinaryReader br, string thePwd, ushort notificationID)
		{
			try
			{
                bool res = true;

                // Same 8-character cut as CipPasswordChange: "abcdefghij" is sent as "abcdefgh". A
                // null string throws into the general catch.
                if (thePwd.Length > MAX_PWD_NAME)
                    thePwd = thePwd.Remove(MAX_PWD_NAME);

                char[] tmp = thePwd.ToCharArray();
                passwordEncrypted = EncryptPassword8(tmp);
				res = SendMessage(theNetStream, br, notificationID, 15000);
				return res;
			}
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendPasswordCheck : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendPasswordCheck : Exception ", e);
                throw;
            }
			finally
			{
				Dispose();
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
