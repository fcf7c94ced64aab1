/*
 * Asks the target for its two transfer buffer sizes, one per direction, and keeps them for the
 * caller. The request has no body, so its size is just 10. SendGetIxlBufferSize zeroes both sizes,
 * calls the inherited SendMessage with 15000, and disposes the object in its finally block.
 * ReadBodyFromNet then fills the two values that the getters return.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    internal class CipGetIxlBufferSize : CipMessageProc
    {
        // CIP ISA_RQ_TGT_GETIXLBUFSZ 0x7B //used to know the ixl to server buffer size
        private const byte ISA_RQ_TGT_GETIXLBUFSZ = 0x7B; // CIP request code for TGT component

        #region ISA_Q_TGT_GETIXLBUFSZ (no in)
        #endregion

        #region 
        /// <summary>
        /// Left at 0 unless a reply has been parsed, so 0 means no value was received.
        /// </summary>
        private UInt32 clientToServerBufferSize = 0;
        private UInt32 serverToClientBufferSize = 0;
        #endregion

        #region GETTERS and SETTERS

        public UInt32 ClientToServerBufferSize
        {
            get { return clientToServerBufferSize; }
        }

        public UInt32 ServerToClientBufferSize
        {
            get { return serverToClientBufferSize; }
        }

        #endregion GETTERS and SETTERS

        public CipGetIxlBufferSize()
        {
            requestCode = ISA_RQ_TGT_GETIXLBUFSZ;

            // 10 with no body bytes, the same total as other requests that carry no attributes.
            requestSize = 10;
            clientToServerBufferSize = 0;
            serverToClientBufferSize = 0;
        }

        public bool SendGetIxlBufferSize(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // Reset before each send so a failed exchange does not leave sizes from an earlier
                // reply.
                clientToServerBufferSize = 0;
                serverToClientBufferSize = 0;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // An IOException becomes a timeout status and anything else a system-exception
                // status. Both are logged and rethrown.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetIxlBufferSize : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetIxlBufferSize : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // just header
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The reply carries two 4-byte values in this order: client-to-server size, then
            // server-to-client size. The read method depends on the host's byte order.
            if (BitConverter.IsLittleEndian)
                clientToServerBufferSize = br.ReadLittleEndianUInt32();
            else
                clientToServerBufferSize = br.ReadUInt32();

            if (BitConverter.IsLittleEndian)
                serverToClientBufferSize = br.ReadLittleEndianUInt32();
            else
                serverToClientBufferSize = br.ReadUInt32();
        }

    }
}
