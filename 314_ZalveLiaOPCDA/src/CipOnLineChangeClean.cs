/*
 * Sends request code 33 with an empty body and reads nothing from the answer's body. Only the
 * base-class outcome tells the caller what happened: the boolean result and the status fields.
 * Failures set etcpStatus, are logged and are rethrown.
 */
using System;
using System.Net.Sockets;
using System.IO;
using log4net;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    class CipOnLineChangeClean : CipMessageProc
    {
        private const byte ISA_RQ_DWNMDF_CLEAN = 33;

        public CipOnLineChangeClean()
        {
            requestCode = ISA_RQ_DWNMDF_CLEAN;
            // 10 with no body bytes; every other request here uses 10 plus its body length.
            requestSize = 10;
        }

        public bool SendOnLineChangeClean(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool res = true;
                res = SendMessage(theNetStream, br, notificationID, 15000);
                return res;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendOnLineChangeClean : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendOnLineChangeClean : Exception ", e);
                throw;
            }
            finally
            {
                // Runs whether SendMessage returns or throws.
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }

		public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}
