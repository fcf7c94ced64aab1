/*
 * Sends the restore request, which has no body, and ignores any reply body. On failure it records
 * a timeout or system-exception status, logs and rethrows, and it disposes the instance on every
 * exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceRestore : CipMessageProc
    {
        const byte ISA_RQ_CTL_RESRESTORE = 0x1B;


        public CipResourceRestore()
            : base()
        {
            this.requestCode = CipResourceRestore.ISA_RQ_CTL_RESRESTORE;
            // requestSize is the header alone, which matches the empty BuildBodyForNet.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH;
        }


        /// <summary>
        /// Returns the result of SendMessage, which is given 15000 as its last argument.
        /// </summary>
        public Boolean SendResourceRestore(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceRestore : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceRestore : Exception ", eX);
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
        }


        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}
