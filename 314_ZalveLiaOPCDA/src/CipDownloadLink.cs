using System;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Cip Download Link Message
    /// </summary>
    internal class CipDownloadLink : CipMessageProc
    {
        /// <summary>
        /// Cip Download Link Message Code
        /// </summary>
        private const byte ISA_RQ_DWN_LINK = 23;

        /// <summary>
        /// Save the CODE
        /// </summary>
        private const uint ISA_SPC_RESCODE_SAVE = 1U;

        /// <summary>
        /// Save the MODIFY
        /// </summary>
        private const uint ISA_SPC_RESMDF_SAVE = 2U;

        /// <summary>
        /// Save the SYMBOLS
        /// </summary>
        private const uint ISA_SPC_RESSYM_SAVE = 4U;

        /// <summary>
        /// Save ALL files
        /// </summary>
        private const uint ISA_SPC_RESALLSAVE = 3U;

        /// <summary>
        /// Save Options
        /// </summary>
        private uint saveOptions;

        /// <summary>
        /// Save Options
        /// </summary>
        public uint SaveOptions
        {
            // Any value is accepted; the constants in this class are bit flags.
            get { return saveOptions; }
            set { saveOptions = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CipDownloadLink()
        {
            requestCode = ISA_RQ_DWN_LINK;
            // 10 header bytes plus the 4-byte save options.
            requestSize = 10U + 4U; //size of this message to send

            // The default saves only the code (flag 1); 3 is 1 | 2, code and modify.
            saveOptions = ISA_SPC_RESCODE_SAVE; //The Code
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="saveOpt">Save Options</param>
        public CipDownloadLink(uint saveOpt)
        {
            requestCode = ISA_RQ_DWN_LINK;
            requestSize = 10U + 4U; //size of this message to send

            // Passed through unchecked, so combinations of the flag values are allowed.
            saveOptions = saveOpt;
        }

        /// <summary>
        /// Send Download Link Message
        /// </summary>
        /// <param name="theNetStream"> NetworkStream</param>
        /// <param name="br">BinaryReader</param>
        /// <param name="notificationID">Notification ID</param>
        /// <returns>True if success; False: Else</returns>
        public bool SendDownloadLink(NetworkStream theNetStream, System.IO.BinaryReader br, ushort notificationID)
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
                // An IOException is recorded as a timeout before logging and rethrowing.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;

                Form1.OPCLog.Error("SendDownloadLink : Timeout ", ioex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;

                Form1.OPCLog.Error("SendDownloadLink : Exception ", ex);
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
            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // The whole body is the 4-byte options value.
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, saveOptions);
            }
            else
            {
                bw.Write(saveOptions);
            }
        }

        /// <summary>
        /// Read Body From Net
        /// </summary>
        /// <param name="br">Binary Reader</param>
        public override void ReadBodyFromNet(System.IO.BinaryReader br)
        {
            //take care when little endian calculator => use extension here
            if (BitConverter.IsLittleEndian)
            {
                // The reply overwrites SaveOptions with the value the controller returns.
                SaveOptions = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            }
            else
            {
                SaveOptions = br.ReadUInt32();
            }
        }

        #region Nested Classe(s)/Struct(s)

        #endregion

    }
}
