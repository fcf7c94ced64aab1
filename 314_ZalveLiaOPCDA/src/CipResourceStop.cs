/*
 * Sends the stop request, a header with no body in either direction. On failure it records a
 * timeout or system-exception status, logs and rethrows, and it disposes the instance on every
 * exit.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceStop : CipMessageProc
    {
        const byte ISA_RQ_CTL_RESSTOP = 0x19;


        public CipResourceStop()
            : base()
        {
            this.requestCode = CipResourceStop.ISA_RQ_CTL_RESSTOP;
            // requestSize is the header alone, which matches the empty BuildBodyForNet.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH;
        }


        /// <summary>
        /// Returns the result of SendMessage, which is given 15000 as its last argument.
        /// </summary>
        public Boolean SendResourceStop(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceStop : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceStop : Exception ", eX);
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
