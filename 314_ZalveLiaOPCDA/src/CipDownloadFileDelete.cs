using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download File Delete Message
    /// </summary>
    internal class CipDownloadFileDelete : CipMessageProc
    {
        /// <summary>
        /// Cip Download File Delete Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_FIL_DEL = 60;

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
        public CipDownloadFileDelete(string theFileName)
        {
            //Request Header Informations
            requestCode = ISA_RQ_DWN_FIL_DEL;
            requestSize = 10U; //size of the message header
            // 10 header bytes + 31 name bytes + reserved byte + terminating zero = 43.
            requestSize += MAX_FILE_NAME + 1U + 1U; // + file name + 1 reserved byte + null character

            reservedByte = 0x00;

            // The name is not checked here; a null name throws when the body is built.
            fileName = theFileName;
        }

        /// <summary>
        /// Send Download File Delete Message
        /// </summary>
        /// <param name="theNetStream">NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadFileDelete(NetworkStream theNetStream, System.IO.BinaryReader br, ushort notificationID)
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

                Form1.OPCLog.Error("SendDownloadFileDelete : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadFileDelete : Exception ", ex);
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

            //We want exactly MAX length in, padded with spaces
            fileName = fileName.PadRight(MAX_FILE_NAME);

            //write it
            char[] chars = fileName.ToCharArray();
            // BinaryWriter encodes the characters with its own encoding, so these are 31 bytes
            // only when every character takes one byte.
            bw.Write(chars);

            // The zero byte follows the 31-character field, so the name always fits in 32 bytes.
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
