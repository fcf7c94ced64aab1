/*
 * Sends a hot-restart save request naming the save with a string of up to 255 characters; there is
 * no reply body. SendHotRestartSave stores the name, rejects names longer than 255 characters,
 * derives requestSize from the name length, calls the inherited SendMessage with 15000, and
 * disposes the object in its finally block. BuildBodyForNet serialises the name between a length
 * byte and a terminating zero.
 */
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// used for CIP connections
    /// </summary>
    internal class CipHotRestartSave : CipMessageProc
    {
        private const byte ISA_RQ_HOT_SAVE = 0x32;  // CIP request code

        #region ISA_Q_HOT_SAVE (size is equal to dsaName.length + 1)
        private readonly byte reservedByte;
        private String dsaName;
        private byte dsaNameSize;
        #endregion ISA_Q_HOT_SAVE 

        public CipHotRestartSave()
        {
            requestCode = ISA_RQ_HOT_SAVE;
            reservedByte = 0;
            dsaNameSize = 0;
        }

        /// <summary>
        /// Template Method : 
        ///  - root class builds the header 
        ///  - build body 
        ///  - send 
        ///  - receive answer 
        /// </summary>
        public bool SendHotRestartSave(NetworkStream theNetStream, BinaryReader br, String theDsaName, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // The name is assigned before the length check, so a rejected name still replaces
                // dsaName. A null name throws on the check and goes through the general catch.
                dsaName = theDsaName;

                // Names longer than 255 characters cannot be encoded in the size byte and cause a
                // false return without sending.
                if (dsaName.Length > 255)
                {
                    return false;
                }

                dsaNameSize = (byte)theDsaName.Length;

                // The steps add up to name length + 13. An empty name gives 13: 10 plus the
                // reserved byte, the zero length byte and the terminating zero.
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
                // The two catch blocks differ only in the status recorded; both log and rethrow.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendHotRestartSave : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendHotRestartSave : Exception ", ex);
                throw;
            }
            finally
            {
                // Dispose runs on the early false return as well as after sending.
                Dispose();
            }
        }


        public override void BuildBodyForNet(BinaryWriter bw)
        {
            /// ISA_Q_HOT_SAVE attributs
            bw.Write(reservedByte);
            bw.Write(dsaNameSize);

            char[] mess = dsaName.ToCharArray(); 
            bw.Write(mess);
            // The trailing zero byte closes the name written just above.
            bw.Write(reservedByte);
        }

        /// <summary>
        /// no attributes to read
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}
