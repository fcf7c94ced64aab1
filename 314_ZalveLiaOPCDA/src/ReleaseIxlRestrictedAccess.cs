/*
 * Sends the request that releases restricted IXL access and reports whether the release succeeded.
 * The EtcpMessageProc base runs the exchange itself, and this class supplies the request code, the
 * size and a one-byte body. On the reply, it only logs whether the answer code was the
 * access-denied code.
 */
using System;
using System.Net.Sockets;
using System.IO;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    internal class ReleaseIxlRestrictedAccess : EtcpMessageProc
    {
        #region Construction

        public ReleaseIxlRestrictedAccess()
        {
            // This message sends ISA_RQ_REST_ACC_RELEASE

            requestCode = ISA_RQ_REST_ACC_RELEASE;
            // The size totals 8 plus three single bytes, 11 in all.
            requestSize = 8;
            requestSize += sizeof(byte);
            requestSize += sizeof(byte);
            requestSize += sizeof(byte);
            reservedByte = 0x00;
        }

        #endregion

        #region Constants

        private const byte ISA_RQ_REST_ACC_RELEASE = 0x7E;
        private const int ISA_IXL_REST_ACC_IDENT_LEN = 65;
        private const byte ISA_RC_RESTRICTED_ACCESS_DENIED = 0x8F;

        #endregion

        // Private Fields
        private byte reservedByte;

        #region Sending/Receiving Methods

        public bool SendReleaseIxlRestAccess(NetworkStream theNetStream, System.IO.BinaryReader br, ushort notificationID)
        {
            try
            {
                bool ret = true;

                ret = Execute(theNetStream, br, notificationID);

                //If the client was behind the retctl, we will get xcd31
                //We have released our restrictive IXL connection, so this is ok.

                if (!ret && this.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    // Unlike OnLineChangeAgreement, the status and RetCheck keep the failure
                    // values set by Execute; only the return value becomes true.
                    return true;
                }

                return ret;
            }
            catch (System.IO.IOException ioe)
            {
                // An IOException is classed as a timeout and anything else as a system exception;
                // each is logged and rethrown after the Dispose in the finally block runs.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendReleaseIxlRestAccess : Timeout ", ioe);

                throw;
            }
            catch (Exception exc)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendReleaseIxlRestAccess : Exception ", exc);

                throw;
            }
            finally
            {
                Dispose();
            }
        }
        #endregion

        #region ITransferContentsFromNet Members

        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // The body carries only the reserved byte, which is always zero as set in the
            // constructor.
            bw.Write(reservedByte);
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            // Nothing is read from br here; the outcome is only logged and does not change the
            // value SendReleaseIxlRestAccess returns.
            if (this.answerCode == ISA_RC_RESTRICTED_ACCESS_DENIED)
            {
                Form1.OPCLog.Error("Unable to release IXL access.");
            }
            else
            {
                Form1.OPCLog.Debug("*** SUCCESSFULLY RELEASED IXL RESTRICTED ACCESS ***");
            }
        }

        #endregion
    }
}
