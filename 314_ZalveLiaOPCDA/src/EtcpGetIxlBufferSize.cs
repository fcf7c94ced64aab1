/*
 * Sends a request with no body and reads back two 4-byte buffer sizes, one for each direction
 * between client and server. SendGetIxlBufferSize zeroes both values before handing the stream,
 * reader and notification ID to the inherited Execute. That way the properties show only what this
 * call's answer sets. Dispose runs in finally after every send.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    internal class EtcpGetIxlBufferSize : EtcpMessageProc
    {
        private const byte ISA_RQ_TGT_GETIXLBUFSZ = 123;
        private uint clientToServerBufferSize;
        private uint serverToClientBufferSize;

        public uint ClientToServerBufferSize
        {
            get
            {
                return this.clientToServerBufferSize;
            }
        }

        public uint ServerToClientBufferSize
        {
            get
            {
                return this.serverToClientBufferSize;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpGetIxlBufferSize()
        {
            this.requestCode = ISA_RQ_TGT_GETIXLBUFSZ;
            // 10 is the whole request, since BuildBodyForNet adds no bytes.
            this.requestSize = 10;
            this.clientToServerBufferSize = 0;
            this.serverToClientBufferSize = 0;	
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendGetIxlBufferSize(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
                this.clientToServerBufferSize = 0;
                this.serverToClientBufferSize = 0;
                
                bRetVal = this.Execute(theNetStream, br, notificationID);
                
                return bRetVal;
            }
            catch (System.IO.IOException ex)
            {
                // Any IOException is recorded as Etcp_Err_TimeOut, logged and rethrown. Other
                // exceptions get Etcp_Err_SystemException instead.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetIxlBufferSize : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetIxlBufferSize : Exception ", ex);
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
            // There is no body in this message.
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The client-to-server size comes first, then the server-to-client size. Swapping
            // these reads would swap the two properties.
            if (System.BitConverter.IsLittleEndian)
            {
                this.clientToServerBufferSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.clientToServerBufferSize = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                this.serverToClientBufferSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.serverToClientBufferSize = br.ReadUInt32();
            }
        }
    }
}
