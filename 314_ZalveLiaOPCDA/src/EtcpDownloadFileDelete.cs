using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// class for managing download link redundancy ETCP 
    /// </summary>
    internal class EtcpDownloadFileDelete : EtcpMessageProc
    {
        /// <summary>
        /// Request code for deleting a file on the controller by name.
        /// </summary>
        private const byte ISA_RQ_DWN_FIL_DEL = 60;
        /// <summary>
        /// The name is sent in a fixed 31-character field followed by a terminating zero.
        /// </summary>
        private const byte MAX_FILE_NAME = 31;     // "filename.ext"    in 8.3 format.

        private byte reservedByte;
        private String fileName;

        /// <summary>
        /// Property to get last answer so as to know which name
        /// had the deleted file
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                fileName = value;
            }
        }
        
        /// <summary>
        /// The name is kept as given here and is clamped and padded only when the body is built.
        /// </summary>
        public EtcpDownloadFileDelete(String theFileName)
            : base()
        {
            this.requestCode = ISA_RQ_DWN_FIL_DEL;
            this.requestSize = ETCP_HEADER_SIZE + 3 + MAX_FILE_NAME + 1;
            this.reservedByte = 0x00;  // reserved byte
            this.fileName = theFileName;
        }

        /// <summary>
        /// Use this function to send a Delete file
        /// </summary>
        /// <param name="theNetStream"></param>
        /// <param name="br"></param>
        /// <param name="notificationID"></param>
        /// <returns>true if transmission OK </returns>
        public bool SendDownloadFileDelete(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool retValue = true;


                retValue = Execute(theNetStream, br, notificationID);

                return retValue;
            }
            catch (System.IO.IOException e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendDownloadFileDelete : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadFileDelete : Exception ", e);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }



        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            bw.Write(reservedByte); //RESERVED byte
            // Longer names are cut at 31 characters; for example, a 40-character name loses its
            // last 9.
            if (fileName.Length > MAX_FILE_NAME)
                fileName = fileName.Remove(MAX_FILE_NAME); //clamp input string
            // Padded with spaces, so the field always holds exactly 31 characters. FileName
            // returns the padded value after a send.
            fileName = fileName.PadRight(MAX_FILE_NAME); //pad with blanks to the full length

            char[] fileNameChars = fileName.ToCharArray();
            // The characters are written through the writer's encoding, followed by a terminating
            // zero byte.
            bw.Write(fileNameChars);
            bw.Write((byte)0);      //last 0 to indicate the end of the string
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }



    }
}
