/*
 * Requests restricted access from the peer under an identity string and, when the peer refuses,
 * reads and logs the name of the current owner. The constructors fix the identity and compute
 * requestSize from its length. BuildBodyForNet sends the identity as a zero-terminated string.
 * SendGetIxlRestAccess runs the inherited Execute, reports one failing return check as success,
 * logs and rethrows failures with a status in etcpStatus, and always calls Dispose.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal class GetIxlRestrictedAccess : EtcpMessageProc
    {
        private const byte ISA_RQ_REST_ACC_REQ = 0x7d;
        private const int ISA_IXL_REST_ACC_IDENT_LEN = 65; /*OPCSERVER_CCS2_65_CAR */
        private const byte ISA_RC_RESTRICTED_ACCESS_DENIED = 0x8f;

        private const string DEFAULTIDENTNAME = "OPCServer";
        private string IdentName;	// Used to send string of 65 chars
        private string OwnerName;

        // alignment Byte
        private byte reservedByte;

        /// <summary>
        /// The default identity is the machine name followed by "_OPCServer".
        /// </summary>
        public GetIxlRestrictedAccess()
        {
            string currentMachineName = Environment.MachineName;
            IdentName = currentMachineName;
            IdentName += "_";
            IdentName += DEFAULTIDENTNAME;

            requestCode = ISA_RQ_REST_ACC_REQ;
            requestSize = 8; // 4 header + 2 (requestCode + answerCode) + 2(notificationId)
            requestSize++;
            requestSize++;
            // One byte is counted for each identity character plus its terminating zero, so a
            // 13-character identity gives 8 + 1 + 1 + 14 + 1 = 25.
            requestSize += (uint)(IdentName.Length) + 1;
            requestSize++;
            reservedByte = 0;
        }

        /// <summary>
        /// Uses the caller's identity as given; a null userName throws NullReferenceException when
        /// its Length is read.
        /// </summary>
        public GetIxlRestrictedAccess(string userName)
        {
            IdentName = userName;

            requestCode = ISA_RQ_REST_ACC_REQ;
            requestSize = 8; // 4 header + 2 (requestCode + answerCode) + 2(notificationId)
            requestSize++;
            requestSize++;
            requestSize += (uint)(userName.Length) + 1;
            requestSize++;
            reservedByte = 0;
        }

        public bool SendGetIxlRestAccess(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool retVal = true;
                retVal = Execute(theNetStream, br, notificationID);
                // A failed exchange whose return check is ISA_RC_BADRESNAME is still reported to
                // the caller as true.
                if (!retVal && (RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BADRESNAME))
                {
                    // return value not valid, but the function should not return bad result anyway.
                    return true;
                }
                return retVal;
            }
            catch (IOException e)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetIxlRestAccess: Timeout ", e);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetIxlRestAccess : Exception ", e);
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
            for (int i = 0; i < IdentName.Length; i++)
            {
                // Each char goes through the writer's encoding, after the reserved byte and before
                // the terminating zero.
                bw.Write(IdentName[i]);
            }
            bw.Write((byte)0);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Only a refusal carries a body: 65 characters holding the owner name, cut at the
            // first zero character.
            if ((int)retCheck == ISA_RC_RESTRICTED_ACCESS_DENIED)
            {
                var theIxlOwnerName = new char[ISA_IXL_REST_ACC_IDENT_LEN];
                theIxlOwnerName = br.ReadChars(ISA_IXL_REST_ACC_IDENT_LEN);
                OwnerName = "";
                for (int i = 0; i < theIxlOwnerName.Length; i++)
                {
                    if (theIxlOwnerName[i] == 0)
                        break;
                    OwnerName += (Convert.ToString(theIxlOwnerName[i]));
                }
                Form1.OPCLog.Error("Restricted Access is already owned by " + OwnerName);
                return;
            }
            // On success no body bytes are read.
            Form1.OPCLog.Info("*** SUCCESSFULLY GOT IXL RESTRICTED ACCESS UNDER ID:" + IdentName + " ***");
        }
    }
}
