/*
 * Asks the controller to initialise a file, sending its name in a fixed 31-character field
 * followed by a zero byte. The constructor stores the name and fixes requestSize. BuildBodyForNet
 * cuts or pads the name before writing it, and no reply body is read. Errors are logged and
 * rethrown, and Dispose runs on every exit.
 */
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
    internal class EtcpDownloadFileInit : EtcpMessageProc
    {
        private const byte ISA_RQ_DWN_FIL_INIT = 58;
        /// <summary>
        /// Fixed width of the name field in characters.
        /// </summary>
        private const byte MAX_FILE_NAME = 31;     // "filename.ext"    in 8.3 format.

        private byte reservedByte;
        private String fileName;

        /// <summary>
        /// Property to get last answer so as to know which name
        /// had the initialized file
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

        public EtcpDownloadFileInit(String theFileName)
            : base()
        {
            this.requestCode = ISA_RQ_DWN_FIL_INIT;
            // The size does not depend on the name, because BuildBodyForNet always pads or cuts it
            // to MAX_FILE_NAME.
            this.requestSize = ETCP_HEADER_SIZE + 3 + MAX_FILE_NAME + 1;
            this.reservedByte = 0x00;  // reserved byte
            this.fileName = theFileName;
        }

        public bool SendDownloadFileInit(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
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
                Form1.OPCLog.Error("SendDownloadFileInit : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadFileInit : Exception ", e);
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
            // Names longer than 31 characters are cut to 31; a null name throws here.
            if (fileName.Length > MAX_FILE_NAME)
                fileName = fileName.Remove(MAX_FILE_NAME); //clamp input string
            
                // new char[n] is zero-filled, so the name is padded with NUL characters, not
                // spaces. For example, an 8-character name gets 23 of them.
                char[] blanks = new char[MAX_FILE_NAME - fileName.Length];
                String strBlanks = new String(blanks);
                // This changes fileName itself, so FileName returns the padded form after a send.
                fileName += strBlanks;
                

            char[] fileNameChars = fileName.ToCharArray();
            
            // The characters go through the writer's encoding, so the field is 31 bytes only when
            // each character encodes to one byte.
            bw.Write(fileNameChars);
            // A terminating zero byte follows the fixed field.
            bw.Write((byte)0);      //last byte to 0
        }

        /// <summary>
        /// No reply body to read.
        /// </summary>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
        }



    }
}
