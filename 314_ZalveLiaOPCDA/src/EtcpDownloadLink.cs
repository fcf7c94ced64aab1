/*
 * Sends request code 23 with a 32-bit save-options value and reads a 32-bit value back into
 * SaveOptions. The parameterless constructor selects only the RESCODE flag, while the other
 * constructor takes any value. BuildBodyForNet writes the options alone, and the request size is
 * fixed at 14. Errors are logged as timeout or system exception and rethrown, and Dispose runs on
 * every exit.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

namespace ZalveLia.OPC.DA
{
  /// <summary>
    /// class for managing download link redundancy ETCP 
    /// </summary>
    internal class EtcpDownloadLink : EtcpMessageProc
    {
        private const byte ISA_RQ_DWN_LINK = 23;
        /// <summary>
        /// Bit flags that can be ORed together.
        /// </summary>
        private const uint ISA_SPC_RESCODE_SAVE   = 0x0001;   // Save the RESCODE section
        private const uint ISA_SPC_RESMDF_SAVE    = 0x0002;   // Save the RESMDF section
        private const uint ISA_SPC_RESSYM_SAVE    = 0x0004;    // Save the RESSYM section
        /// <summary>
        /// 0x0003 is RESCODE | RESMDF; RESSYM (0x0004) is not included.
        /// </summary>
        private const uint ISA_SPC_RESALLSAVE     = 0x0003;    // Save the all 2 sections
        private uint saveOptions;

        public uint SaveOptions
        {
            get { return saveOptions; }
            set { saveOptions = value; }
        }
        
        public EtcpDownloadLink()
            : base()
        {
            this.requestCode = ISA_RQ_DWN_LINK;
            this.requestSize = 14;
            // Default is the RESCODE flag only.
            this.saveOptions = ISA_SPC_RESCODE_SAVE;
        }
        /// <summary>
        /// Class constructor for a download link with customized options
        /// </summary>
        /// <param name="saveOpt"></param>
        public EtcpDownloadLink(uint saveOpt)
            : base()
        {
            this.requestCode = ISA_RQ_DWN_LINK;
            this.requestSize = 14;
            // Taken as given, with no check against the defined flags.
            this.saveOptions = saveOpt;
        }
        /// <summary>
        /// Function to call to sen a download link.
        /// </summary>
        /// <param name="theNetStream"></param>
        /// <param name="br"></param>
        /// <param name="notificationID"></param>
        /// <returns></returns>
        public bool SendDownloadLink(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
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
                Form1.OPCLog.Error("SendDownloadLink : Timeout ", e);
                throw;

            }
            catch (Exception e)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendDownloadLink : Exception " , e);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }



        public override void BuildBodyForNet(System.IO.BinaryWriter bw)
        {
            // The body is the 32-bit options value alone; host byte order picks the writer method.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(saveOptions);
            }
            else
            {
                bw.Write(saveOptions);
            }
        }

        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                // The reply's 32-bit value replaces SaveOptions, so after the exchange the
                // property shows what came back rather than what was sent.
                SaveOptions = br.ReadLittleEndianUInt32();
            }
            else
            {
                SaveOptions = br.ReadUInt32();
            }

        }


    }
}
