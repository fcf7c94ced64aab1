/*
 * Parses the body of the device's answer to a connect request as two 32-bit values read in
 * sequence, and exposes only the second one as DialogVersion. BuildBodyForNet writes nothing, so
 * the class is used only for reading.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA {
    /// <summary>
    /// Parses the answer from the device Cip Connect command
    /// </summary>
    internal class CipConnectAnswerFrame : ICipBodySerialization {
        /// <summary>
        /// Holds the first word of the answer; nothing reads it, but it must be consumed so that
        /// the version comes from the right offset.
        /// </summary>
        private uint nullDword = 0;
        private uint dialogVersion = 0;

        public uint DialogVersion {
            get {
                return dialogVersion;
            }
        }

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CipConnectAnswerFrame"/> class.
        /// </summary>
        public CipConnectAnswerFrame() {
        }

        #endregion

        #region Public Methods

        /*!
         * \brief Extract the class in the network format.
         * \param bw : Binary writer that receives the body fields of the frame.
         */
                public void BuildBodyForNet(BinaryWriter bw) {
            // No implementation for this class
        }
        /*!
         * \brief Big endian
         * \param br : Binary reader that provides the body fields of the frame.
         */
        public void ReadBodyFromNet(BinaryReader br) {
            if (BitConverter.IsLittleEndian) {
                nullDword = br.ReadLittleEndianUInt32();
            }
            else {
                nullDword = br.ReadUInt32();
            }
            // Read strictly after the first word, so the body is 8 bytes in total.
            if (BitConverter.IsLittleEndian) {
                dialogVersion = br.ReadLittleEndianUInt32();
            }
            else {
                dialogVersion = br.ReadUInt32();
            }
        }

        #endregion
    }
}
