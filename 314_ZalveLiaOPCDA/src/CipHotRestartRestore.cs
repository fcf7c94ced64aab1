/*
 * Sends a hot-restart restore request carrying one safe or unsafe flag and stores the 4-byte error
 * information from the reply. SendHotRestartRestore sets the flag from its argument and clears
 * errorInfo. It then calls the inherited SendMessage with 15000 and disposes the object in its
 * finally block. BuildBodyForNet writes the flag and ReadBodyFromNet reads errorInfo.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal class CipHotRestartRestore : CipMessageProc
    {
        private const byte ISA_RQ_HOT_REALIZE = 0x31; // CIP request code

        #region ISA_Q_HOT_REALIZE (size = 1)
        /// <summary>
        /// Defaults to true, but each SendHotRestartRestore call replaces it with its own argument.
        /// </summary>
        private bool safeRestore;
        #endregion ISA_Q_HOT_REALIZE (size = 1)

        #region ISA_A_HOT_REALIZE (size = 4)
        private UInt32 errorInfo;
        #endregion ISA_A_HOT_REALIZE (size = 4)


        #region SETTERS and GETTERS
        public bool SafeRestore
        {
            get { return safeRestore; }
            set { safeRestore = value; }
        }

        public UInt32 ErrorInfo
        {
            get { return errorInfo; }
        }
        #endregion SETTERS and GETTERS

        public CipHotRestartRestore()
        {
            requestCode = ISA_RQ_HOT_REALIZE;
            // 10 plus the one byte that BinaryWriter uses to write a bool.
            requestSize = 11;
            safeRestore = true;
        }

        public bool SendHotRestartRestore(NetworkStream theNetStream, BinaryReader br, bool theSafeFlag, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                safeRestore = theSafeFlag;
                // Zeroed so ErrorInfo reads 0 when the exchange fails before a reply is parsed.
                errorInfo = 0;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // Exceptions are logged with a status and rethrown, so the caller must still
                // handle them.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartRestore : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartRestore : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            /// ISA_Q_HOT_REALIZE attributes
            bw.Write(safeRestore);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The only reply content is a 4-byte value, read according to the host's byte order.
            if (BitConverter.IsLittleEndian)
                errorInfo = br.ReadLittleEndianUInt32();
            else
                errorInfo = br.ReadUInt32();
        }

    }
}
