using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// This class contains the implementation details of the ISA_RQ_DWN_POU_ALLOC command.
    /// </summary>
    internal class EtcpDownloadPouAlloc : EtcpMessageProc 
    {
        /// <summary>
        /// Sent with no body, so requestSize is header only.
        /// </summary>
        private const byte ISA_RQ_DWN_POU_ALLOC = 18;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpDownloadPouAlloc()
        {
            this.requestCode = ISA_RQ_DWN_POU_ALLOC;
            // Header-only request of 10 bytes.
            this.requestSize = 10;	
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendDownloadPouAlloc(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
                bRetVal = this.Execute(theNetStream, br, notificationID);
                
                return bRetVal;

            }
            catch (System.IO.IOException ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadPouAlloc : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadPouAlloc : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }	
        }
        
        /// <summary>
        /// The body will be wrote in a stream.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // There is no body in this implementation
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {	
            // There is no body in this implementation
        }
    }
}
