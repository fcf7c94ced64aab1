using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download File Init Message
    /// </summary>
    internal class CipDownloadFileInit : CipMessageProc
    {
        /// <summary>
        /// Cip Download File Init Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_FIL_INIT = 58;

        /// <summary>
        /// Max size file name
        /// </summary>
        private const byte MAX_FILE_NAME = 31;

        /// <summary>
        /// Reserved byte
        /// </summary>
        private readonly byte reservedByte;

        private string fileName;

        /// <summary>
        /// File Name
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theFileName">File Name</param>
        public CipDownloadFileInit(string theFileName)
        {
            //Request Header Informations
            requestCode = ISA_RQ_DWN_FIL_INIT;
            requestSize = 10U; //size of the message header
            // 10 header bytes + 31 name bytes + reserved byte + terminating zero = 43.
            requestSize += MAX_FILE_NAME + 1U + 1U; // + file name + 1 reserved byte + null character

            reservedByte = 0x00;

            // A null name throws only later, when the body is built.
            fileName = theFileName;
        }

        /// <summary>
        /// Send Download File Init Message
        /// </summary>
        /// <param name="theNetStream">NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadFileInit(NetworkStream theNetStream, System.IO.BinaryReader br, ushort notificationID)
        {
            try
            {
                bool retValue = true;

                //send the message
                retValue = SendMessage(theNetStream, br, notificationID, 15000);

                return retValue;
            }
            catch (System.IO.IOException ioex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadFileInit : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadFileInit : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Build Body For Net
        /// </summary>
        /// <param name="bw">Binary Writer</param>
        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            //write the file name
            bw.Write(reservedByte); //my reserved one...

            //truncate if nescessary
            if (fileName.Length > MAX_FILE_NAME)
            {
                // Keeps only the first 31 characters.
                fileName = fileName.Remove(MAX_FILE_NAME);
            }

            //We want exactly MAX legth in
            char[] blanks = new char[MAX_FILE_NAME - fileName.Length]; //number of spaces
            // A new char array holds '\0' characters, so the name is padded with NULs, not spaces:
            // "abc" gets 28 of them.
            string allBlanks = new string(blanks);
            // fileName itself is replaced, so FileName returns the padded value after a send.
            fileName = fileName + allBlanks;

            //write it
            char[] chars = fileName.ToCharArray();
            bw.Write(chars);

            // The zero byte follows the 31-character field.
            bw.Write((byte)0x00); //terminate it
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }

        #region Nested Classe(s)/Struct(s)

        #endregion

    }
}
