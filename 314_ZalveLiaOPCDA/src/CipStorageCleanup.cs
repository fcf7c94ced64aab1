/*
 * Sends the cleanup request, whose body is a single zero byte, and ignores any reply body. On
 * failure it records a timeout or system-exception status, logs and rethrows, and it disposes the
 * instance on every exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipStorageCleanup : CipMessageProc
    {
        const byte ISA_RQ_CMG_CLEANUP = 0x5A;

        readonly byte reservedByte;


        public CipStorageCleanup()
            : base()
        {
            this.requestCode = ISA_RQ_CMG_CLEANUP;
            // The header plus the one reserved byte that BuildBodyForNet writes.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 1;
            this.reservedByte = 0;
        }


        public Boolean SendStorageCleanup(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendStorageCleanup : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendStorageCleanup : Exception ", eX);
                throw;
            }
            finally
            {
                this.Dispose();
            }

            return retCheck;
        }


        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(this.reservedByte);
        }


        /// <summary>
        /// The reply body is not parsed, so a caller sees only the result of SendMessage and
        /// etcpStatus.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}
