/*
 * Requests the target's system description: a name, a 2-byte version and an operating-system
 * string. SendGetSystemInfo blanks the three values, calls the inherited SendMessage with 15000,
 * and disposes the object in its finally block. BuildBodyForNet sends four zero bytes.
 * ReadBodyFromNet parses a fixed layout of 15-character text fields separated by single bytes that
 * are discarded.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    internal class CipGetSystemInfo : CipMessageProc
    {
        private const byte ISA_RQ_CMG_GET_SYSTEM_INFO = 0x6F; // CIP request code
        private const byte ANSWER_NAME_SIZE = 15;


        #region ISA_Q_CMG_GET_SYSTEM_INFO_NBCON out
        /// <summary>
        /// Used as the zero filler when building the request. While parsing, it also receives the
        /// padding bytes that are skipped.
        /// </summary>
        byte reservedByte;
        #endregion ISA_Q_CMG_GET_SYSTEM_INFO_NBCON out

        #region ISA_A_CMG_GET_SYSTEM_INFO_NBCON in (size = variable)
        private String targetName;
        private UInt16 targetVersion;
        private String targetOS;
        #endregion ISA_A_CMG_GET_SYSTEM_INFO_NBCON in (size = variable)

        #region GETTERS and SETTERS

        public String TargetName
        {
            get { return targetName; }
        }
        public String TargetOS
        {
            get { return targetOS; }
        }
        public UInt16 TargetVersion
        {
            get { return targetVersion; }
        }
        #endregion GETTERS and SETTERS

        public CipGetSystemInfo()
        {
            requestCode = ISA_RQ_CMG_GET_SYSTEM_INFO;

            // 10 plus the four zero body bytes.
            requestSize = 14;
            reservedByte = 0;

            targetName = "";
            targetVersion = 0;
            targetOS = "";
        }

        public bool SendGetSystemInfo(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // Reset to empty values so a failed exchange returns blanks rather than a previous
                // target's data.
                targetName = "";
                targetVersion = 0;
                targetOS = "";

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // Both catch blocks log under this method's name and rethrow. They differ only in
                // the etcpStatus they set.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetSystemInfo : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetSystemInfo : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // ISA_Q_CMG_GET_SYSTEM_INFO_NBCON attributs
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The first two reply bytes are read and discarded before the name.
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();

            // The name is read as a fixed 15-character field, so any padding in it is kept in the
            // string.
            char[] mess = new char[15];
            mess = br.ReadChars(mess.Length);
            string tempStr = new string(mess);
            targetName = tempStr;

            // A separator byte sits between the name and the version.
            reservedByte = br.ReadByte();

            if (BitConverter.IsLittleEndian)
                targetVersion = br.ReadLittleEndianUInt16();
            else
                targetVersion = br.ReadUInt16();

            // The OS field reuses the length of the array returned by the first read, which is 15
            // unless the stream ended early.
            mess = br.ReadChars(mess.Length);
            string tempStr2 = new string(mess);
            targetOS = tempStr2;

            // A final trailing byte is consumed after the OS string.
            reservedByte = br.ReadByte();
        }
    }
}
