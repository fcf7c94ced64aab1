/*
 * Sends the hot-restart backup request, which has no body and no reply attributes.
 * SendHotRestartBackup only calls the inherited SendMessage with 15000 and disposes the object in
 * its finally block. Both body overrides are empty.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal class CipHotRestartBackup : CipMessageProc
    {
        private const byte ISA_RQ_HOT_BACKUP = 0x2F; // CIP request code

        #region ISA_Q_HOT_BACKUP
        // no attributes available
        #endregion  ISA_Q_HOT_BACKUP

        #region ISA_A_HOT_BACKUP
        // no attributes available

        #endregion ISA_A_HOT_BACKUP

        public CipHotRestartBackup()
        {
            requestCode = ISA_RQ_HOT_BACKUP;
            // 10 bytes with no body, matching the other attribute-less requests.
            requestSize = 10;
        }

        public bool SendHotRestartBackup(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;
                // The boolean from SendMessage is the only outcome a caller gets; no reply fields
                // are stored.
                toReturn = SendMessage(theNetStream, br, notificationID, 15000);
                return toReturn;
            }
            catch (IOException ex)
            {
                // An IOException is recorded as a timeout and logged, then rethrown to the caller.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartBackup : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartBackup : Exception ", ex);
                throw;
            }
            finally
            {
                // Runs even when SendMessage throws, so the instance is not reused after one call.
                Dispose();
            }
        }

        // no attributes to build

        public override void BuildBodyForNet(BinaryWriter bw)
        {

        }

        // no attributes to read
        public override void ReadBodyFromNet(BinaryReader br)
        {

        }

    }
}
