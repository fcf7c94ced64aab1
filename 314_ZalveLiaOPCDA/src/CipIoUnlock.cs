/*
 * Asks the controller to unlock the I/O at a 4-byte target virtual address, mirroring the lock
 * request with a different request code. SendIoUnlock records the address, calls the inherited
 * SendMessage with 15000, and disposes the object in its finally block. The body is a zero byte
 * plus the address, and the reply has nothing to parse.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal class CipIoUnlock : CipMessageProc
    {
        private const byte ISA_RQ_IO_UNLOCK = 0x24; // CIP request code
        /// <summary>
        /// QUESTION_SIZE has the same value, 15, that the constructor assigns to requestSize.
        /// </summary>
        private const byte QUESTION_SIZE = 15;
        private const byte ANSWER_SIZE = 11;

        #region ISA_Q_IO_UNLOCK in (fix size = 15 bytes long)
        private readonly byte reservedByte;
        private UInt32 ioVA;                  // target virtual address to unlock
        #endregion

        public CipIoUnlock()
        {
            requestCode = ISA_RQ_IO_UNLOCK;
            // 10 plus one reserved byte and the 4-byte address.
            requestSize = 15;

            reservedByte = 0;
        }

        public bool SendIoUnlock(NetworkStream theNetStream, BinaryReader br, UInt32 theVA, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // The address is kept in a field because BuildBodyForNet takes only the writer.
                ioVA = theVA;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // Failures set etcpStatus to a timeout or system-exception value, are logged, and
                // are rethrown.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendIoUnlock : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendIoUnlock : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            /// ISA_Q_IO_UNLOCK attributs
            bw.Write(reservedByte);

            // The byte order of the host decides which write method emits the 4-byte address.
            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt32(ioVA);
            else
                bw.Write(ioVA);
        }

        public override void ReadBodyFromNet(BinaryReader br)
        {
            // no attributes to read
        }
    }
}
