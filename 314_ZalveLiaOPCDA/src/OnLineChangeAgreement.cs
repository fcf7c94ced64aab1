/*
 * Sends the request with code 0x40 through the EtcpMessageProc base exchange and treats an
 * invalid-request answer as success. The request has no body, and the four-byte answer body is
 * read and discarded.
 */
using System;
using System.Net.Sockets;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    internal class OnLineChangeAgreement : EtcpMessageProc
    {
        #region Construction

        public OnLineChangeAgreement()
        {
            requestCode = ISA_RQ_DWNMDF_DLT_AGREEMENT;
            requestSize = 10;
        }

        #endregion

        #region Constants

        private const byte ISA_RQ_DWNMDF_DLT_AGREEMENT = 0x40;

        #endregion

        #region Sending/Receiving Methods

        public bool SendOnLineChangeAgreement(NetworkStream theNetStream, System.IO.BinaryReader br, ushort notificationID)
        {
            try
            {
                bool ret = true;

                ret = Execute(theNetStream, br, notificationID);

                // An invalid-request reply is rewritten to OK status and a successful return
                // check, so callers that inspect the properties also see success.
                if (!ret && this.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    etcpStatus = EtcpError.Etcp_Err_OK;
                    retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
                    ret = true;
                }

                return ret;
            }
            catch (System.IO.IOException ioe)
            {
                // An IOException is recorded as a timeout and any other exception as a system
                // exception; both are logged and then rethrown.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendOnLineChangeAgreement : Timeout ", ioe);

                throw;
            }
            catch (Exception exc)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendOnLineChangeAgreement : Exception ", exc);

                throw;
            }
            finally
            {
                // Runs on every path, including after an exception has been logged and rethrown.
                Dispose();
            }
        }
        #endregion

        #region ITransferContentsFromNet Members

        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // nothing to do here
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            // read out padding bytes
            br.ReadBytes(4);
        }

        #endregion
    }
}
