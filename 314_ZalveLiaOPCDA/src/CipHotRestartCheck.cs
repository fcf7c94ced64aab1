/*
 * Sends a hot-restart check at one of three levels and keeps the 4-byte error information from the
 * reply. SendHotRestartCheck stores and validates the level, clears errorInfo, calls the inherited
 * SendMessage with 15000, and disposes the object in its finally block. BuildBodyForNet writes the
 * level as a single byte and ReadBodyFromNet reads errorInfo.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal class CipHotRestartCheck : CipMessageProc
    {
        private const byte ISA_RQ_HOT_CHECK = 0x30; // CIP request code

        #region ISA_Q_HOT_CHECK (size = 1)
        public const byte ISA_HOTCHK_COMP_LOW = 0;
        public const byte ISA_HOTCHK_COMP_MID = 1;
        public const byte ISA_HOTCHK_COMP_HIGH = 2;

        /// <summary>
        /// Written as the one-byte request body. SendHotRestartCheck overwrites it with its
        /// argument, so setting CheckLevel beforehand has no effect on the request sent.
        /// </summary>
        private byte checkLevel;
        #endregion ISA_Q_HOT_CHECK (size = 1)

        #region ISA_A_HOT_CHECK (size = 4)
        private UInt32 errorInfo;
        # endregion ISA_A_HOT_CHECK (size = 4)

        #region SETTERS and GETTERS
        public byte CheckLevel
        {
            get { return checkLevel; }
            set { checkLevel = value; }
        }

        public UInt32 ErrorInfo
        {
            get { return errorInfo; }
        }
        #endregion SETTERS and GETTERS

        public CipHotRestartCheck()
        {
            requestCode = ISA_RQ_HOT_CHECK;
            // 10 plus the single level byte.
            requestSize = 11;
            checkLevel = ISA_HOTCHK_COMP_LOW;
        }

        public bool SendHotRestartCheck(NetworkStream theNetStream, BinaryReader br, byte theCheckLevel, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // The level is stored before validation, so a rejected level still remains in
                // checkLevel afterwards.
                checkLevel = theCheckLevel;

                // Only the values 0, 1 and 2 are accepted. Any other level returns false without
                // sending, though Dispose still runs in the finally block.
                if ((checkLevel != ISA_HOTCHK_COMP_LOW) && (checkLevel != ISA_HOTCHK_COMP_MID) && (checkLevel != ISA_HOTCHK_COMP_HIGH))
                {
                    return false;
                }

                // Cleared before sending so ErrorInfo reads 0 if no reply is parsed.
                errorInfo = 0;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // Failures are logged and rethrown, with the timeout case marked separately in
                // etcpStatus.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartCheck : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartCheck : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            /// ISA_Q_HOT_CHECK attributs
            bw.Write(checkLevel);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The reply body is exactly one 4-byte value.
            if (BitConverter.IsLittleEndian)
                errorInfo = br.ReadLittleEndianUInt32();
            else
                errorInfo = br.ReadUInt32();
        }
    }
}
