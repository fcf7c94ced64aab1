/*
 * Sends request code 22 with no body in either direction, so only the header travels. The request
 * size is fixed at 10. Errors are logged as timeout or system exception and rethrown, and Dispose
 * runs on every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// class for managing download link redundancy ETCP 
    /// </summary>
    internal class EtcpDownloadAbort : EtcpMessageProc
    {
        private const byte ISA_RQ_DWN_ABORT = 22;

        public EtcpDownloadAbort()
            : base()
        {
            this.requestCode = ISA_RQ_DWN_ABORT;
            this.requestSize = 10;
        }

        public bool SendDownloadAbort(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool retValue = true;



                // Both body methods are empty, so the exchange consists of the header alone.
                retValue = Execute(theNetStream, br, notificationID);

                return retValue;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadAbort : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadAbort : Exception " , e);
                throw;
            }
            finally
            {
                // Runs after success and failure alike.
                this.Dispose();
            }
        }



        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            ;
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            ;

        }


    }
}
