using System;
using ixmeRex.Utility;
using telvoTor.Utility;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// Class used to encompass the general status fields of an IXMS64Net product
    /// </summary>
    public class IXMSGeneralObjectStatus
    {
        #region private
        private byte[] rawData;				//Raw data of the object

        private bool configValid;			// Indicate the if the configuration is valid, not being used.
        private bool zalveLiaTagDBValid;		// I/O Scanner has correct ZalveLia Tag Database file
        private bool isOwned;				// I/O Scanner is owned (being configured) currently by a Net-Tool for Scanner Client
        private UInt16 configCRC;			// CRC of configuration information
        #endregion
        /// <summary>
        /// Get or set the raw data of the object.
        /// </summary>
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }
        /// <summary>
        /// EtherNet/IP Adapter indicates the validity of its configuration - not used
        /// </summary>
        public bool ConfigValid { get { return this.configValid; } set { this.configValid = value; } }
        /// <summary>
        /// Get or set the ZalveLiaTagDB valid, must have one.
        /// </summary>
        public bool ZalveLiaTagDBValid { get { return this.zalveLiaTagDBValid; } set { this.zalveLiaTagDBValid = value; } }
        /// <summary>
        /// Indicates that the IXMS product is being configured.
        /// </summary>
        public bool IsOwned { get { return this.isOwned; } set { this.isOwned = value; } }
        /// <summary>
        /// Get or set the Calculated CRC of the configuration.
        /// </summary>
        public UInt16 ConfigCRC { get { return this.configCRC; } set { this.configCRC = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public IXMSGeneralObjectStatus()
        {
            this.configValid = false;
            this.zalveLiaTagDBValid = false;
            this.isOwned = false;
            this.configCRC = 0;
        }

        /// <summary>
        /// Decodes the raw data buffer into our display buffers.
        /// </summary>
        public bool Decode()
        {
            // A null RawData throws. The check needs 8 bytes, though only the first 4 are read
            // here.
            if (this.rawData.Length < 8)
            {
                return false;
            }
            int offset = 0;

            // The status word is a bit field. Bit 0 is configuration valid, bit 1 is tag database
            // valid, and bit 2 is owned. For example 0x0006 sets the tag database and owned flags
            // but not configuration valid.
            UInt16 status = BitConverter.ToUInt16(rawData, offset);
            offset += 2;
            this.configValid = NumberHelper.CheckBitValue(status, 0);
            this.zalveLiaTagDBValid = NumberHelper.CheckBitValue(status, 1);
            this.isOwned = NumberHelper.CheckBitValue(status, 2);
            /*status bits 3 (Sync. Ext Fault), 4 (Local Fault), 5 (Remote Fault),
              6 (Not Async Cmd Accpetence), 7 (COMMAND ERROR), and 8 (HALT) are being
              processed by IXMS Scanner Client.*/

            this.configCRC = BitConverter.ToUInt16(rawData, offset);
            offset += 2;
            return true;
        }
    }
}
