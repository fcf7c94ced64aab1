/*
 * Sends the start request, a header with no body in either direction. On failure it records a
 * timeout or system-exception status, logs and rethrows, and it disposes the instance on every
 * exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceStart : CipMessageProc
    {
        const byte ISA_RQ_CTL_RESSTART = 0x18;


        public CipResourceStart()
            : base()
        {
            this.requestCode = CipResourceStart.ISA_RQ_CTL_RESSTART;
            // requestSize is the header alone, which matches the empty BuildBodyForNet.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH;
        }


        /// <summary>
        /// Returns the result of SendMessage, which is given 15000 as its last argument.
        /// </summary>
        public Boolean SendResourceStart(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceStart : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceStart : Exception ", eX);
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
