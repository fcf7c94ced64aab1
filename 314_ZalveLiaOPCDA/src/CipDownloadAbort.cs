using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download Abort Messages
    /// </summary>
    internal class CipDownloadAbort : CipMessageProc
    {
        /// <summary>
        /// Cip Download Abort Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_ABORT = 22;

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDownloadAbort()
        {
            //Request Header Informations
            requestCode = ISA_RQ_DWN_ABORT;
            // Header only, 10 bytes; the body writer and reader are both empty.
            requestSize = 10U; //size of this message to send
        }

        /// <summary>
        /// Send Cip Download Abort Message
        /// </summary>
        /// <param name="theNetStream">NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadAbort(NetworkStream theNetStream, System.IO.BinaryReader br, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);
                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                // An IOException is recorded as a timeout before logging and rethrowing.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadAbort : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadAbort : Exception ", ex);
                throw;
            }
            finally
            {
                // Dispose runs whether the send returns or throws.
                Dispose();
            }
        }


        /// <summary>
        /// Build Body For Net
        /// </summary>
        /// <param name="bw">Binary Writer</param>
        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }

        #region Nested Classe(s)/Struct(s)

        #endregion
    }
}
