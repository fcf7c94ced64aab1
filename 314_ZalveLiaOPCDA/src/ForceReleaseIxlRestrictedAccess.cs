/*
 * Asks the peer to force the release of the restricted access, sending one reserved body byte and
 * using the reply's answer code as the only result. SendForceReleaseIxlRestAccess runs the
 * inherited Execute. On failure it records a timeout or system-exception status in etcpStatus,
 * logs and rethrows, and it always calls Dispose.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal class ForceReleaseIxlRestrictedAccess : EtcpMessageProc
    {
        private const byte ISA_RQ_REST_ACC_FORCE_RELEASE = 0x80;
        private const int ISA_IXL_REST_ACC_IDENT_LEN = 65; /* OPCSERVER_CCS2_65_CAR */
        private const byte ISA_RC_RESTRICTED_ACCESS_DENIED = 0x8f;

        private byte reservedByte;

        public ForceReleaseIxlRestrictedAccess()
        {
            requestCode = ISA_RQ_REST_ACC_FORCE_RELEASE;
            // One byte smaller than the fault-reset frame, matching its single body byte against
            // that request's two.
            requestSize = 11;
            reservedByte = 0;
        }

        public bool SendForceReleaseIxlRestAccess(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool retVal = true;
                retVal = Execute(theNetStream, br, notificationID);
                return retVal;
            }
            catch (IOException e)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendForceReleaseIxlRestAccess : Timeout ", e);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendForceReleaseIxlRestAccess : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
        }

        /// <summary>
        /// No body bytes are read; answer code 0x8f is logged as a refusal and any other code is
        /// logged as success.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (answerCode == ISA_RC_RESTRICTED_ACCESS_DENIED)
            {
                Form1.OPCLog.Error("Unable to Force the release of IXL access.");
                return;
            }
            Form1.OPCLog.Info("*************************************** SUCCESSFULLY FORCED THE RELEASED OF IXL RESTRICTED ACCESS****************************************");
        }
    }
}
