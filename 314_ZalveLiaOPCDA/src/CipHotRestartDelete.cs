/*
 * Asks the controller to delete a hot-restart save identified by a name up to 255 characters long.
 * SendHotRestartDelete checks the name length, stores the name and its size, and computes
 * requestSize from that length. It then calls the inherited SendMessage with 15000 and disposes
 * the object in its finally block. BuildBodyForNet writes the reserved byte, the length byte, the
 * characters and a trailing zero. No reply attributes are read.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal class CipHotRestartDelete : CipMessageProc
    {
        private const byte ISA_RQ_HOT_DELETE = 0x34; // CIP request code

        #region ISA_Q_HOT_LOAD (size is equal to dsaName.length + 1)
        private readonly byte reservedByte;
        private String dsaName;
        private byte dsaNameSize;
        #endregion ISA_Q_HOT_LOAD 

        public CipHotRestartDelete()
        {
            requestCode = ISA_RQ_HOT_DELETE;
            reservedByte = 0;
            dsaNameSize = 0;
        }

        public bool SendHotRestartDelete(NetworkStream theNetStream, BinaryReader br, String theDsaName, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // The length has to fit in the single size byte. Longer names return false without
                // sending, and a null name throws and is handled by the general catch.
                if (theDsaName.Length > 255)
                {
                    return false;
                }

                dsaNameSize = (byte)theDsaName.Length;
                dsaName = theDsaName;

                // The increments sum to name length + 13. For the 4-character name "ABCD" that is
                // 8+1+1+1+4+1+1 = 17: 10 plus the reserved byte, size byte, 4 characters and
                // terminating zero.
                requestSize = 8;    // header size 
                requestSize++;      // one byte for reservedByte
                requestSize++;      // one byte for dsaNameSize
                requestSize++;
                requestSize += (UInt32)dsaName.Length;    // add dsaName.length
                requestSize++;      // add 0 terminates string
                requestSize++;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // Both failure paths set etcpStatus, log and rethrow.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartDelete : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartDelete : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw) 
        {
            /// ISA_Q_HOT_LOAD attributs
            bw.Write(reservedByte);
            bw.Write(dsaNameSize);

            char[] mess = dsaName.ToCharArray(); 
            bw.Write(mess);
            // The reserved zero byte is written again after the characters to terminate the
            // string.
            bw.Write(reservedByte);
        }

        // no attributes to read
        public override void ReadBodyFromNet(BinaryReader br) 
        {

        }

    }
}
