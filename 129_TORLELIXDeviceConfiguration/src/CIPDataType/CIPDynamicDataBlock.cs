using System;
using System.Reflection;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using System.Diagnostics;
    using TORLELIX.Vsx.Globalization;

    [Serializable]
    /// <summary>
    /// The CIP type DYN_DATA_BLOCK, dynamic length data block
    /// </summary>
    public class CIPDynamicDataBlock : CIPDataBlockBase
    {
        private static Logger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Logger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Constructor function for DYN_DATA_BLOCK
        /// </summary>
        public CIPDynamicDataBlock(object parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Get the Length field bytes array.
        /// </summary>
        /// <value>The Length field bytes array.</value>
        protected virtual byte[] LengthBytes
        {
            get
            {
                // The prefix is 4 bytes, little-endian on the usual platforms, holding the block
                // length in bytes.
                uint len = (uint)Length;
                return BitConverter.GetBytes(len);
            }
            set
            {
                // Only the length is read and a zeroed block of that size is created here;
                // SetBuffer copies the bytes in afterwards.
                uint bufferLen = BitConverter.ToUInt32(value, 0);
                // The declared length must fit in the bytes that follow the 4-byte prefix. For
                // example, a 10-byte buffer allows at most 6.
                if (bufferLen > value.Length - sizeof(uint))
                {
                    throw new ArgumentOutOfRangeException("value", string.Format("The data block length {0} exceeds the buffer size {1}.", bufferLen, value.Length));
                }

                dataBlock_ = new byte[bufferLen];
            }
        }
        
        /// <summary>
        /// Gets the actual data block.
        /// </summary>        
        protected override byte[] DataBlock
        {
            get
            {
                if (dataBlock_ == null)
                {
                    // An unset block is filled with MinLength zero bytes, so a new instance
                    // reports Length equal to MinLength.
                    dataBlock_ = new byte[MinLength];
                }

                return dataBlock_;
            }
        }

        /// <summary>
        /// get the CIP serialization buffer
        /// </summary>
        public override byte[] GetBuffer()
        {
            if (Length > MaxLength || Length < MinLength)
            {
                // This message lists the maximum before the minimum.
                throw new Exception(string.Format("Buffer size of data block is {0} not in range ({1}, {2}).", Length, MaxLength, MinLength));
            }

            try
            {
                uint bufferLength = Length;
                // The total is the prefix plus the data. For example, a 6-byte block gives 4 + 6 =
                // 10 bytes.
                bufferLength += (uint)LengthBytes.Length;
                byte[] strBytes = new byte[bufferLength];
                Buffer.BlockCopy(LengthBytes, 0, strBytes, 0, LengthBytes.Length);
                Buffer.BlockCopy(DataBlock, 0, strBytes, LengthBytes.Length, (int)Length);
                return strBytes;
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Data type({0}): construct buffer failed:{1}.", FullName, ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Set buffer value, this function is used when communication
        /// </summary>
        /// <param name="buf">the bytes buffer</param>
        public override void SetBuffer(byte[] buf)
        {
            try
            {
                // Setting LengthBytes must happen first: it reads the prefix and allocates
                // DataBlock to the right size, and the following copy uses that size.
                LengthBytes = buf;
                Buffer.BlockCopy(buf, LengthBytes.Length, DataBlock, 0, DataBlock.Length);
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Data type({0}): convert buffer to string exception:{1}.", FullName, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Get or set the buffer size of this data type
        /// </summary>
        public override int BuffSize
        {
            get
            {
                // Worked out fresh on every read from the prefix and the current block, so any
                // value given to the setter is overwritten on the next read.
                buffSize_ = LengthBytes.Length + (int)Length;
                return buffSize_;
            }
            set
            {
                buffSize_ = value;
            }
        }

        /// <summary>
        /// Validate the value of this data type.
        /// </summary>
        /// <returns>If value is validated successfully, return null, otherwise return error message.</returns>
        public override string Validate()
        {
            string strErr = base.Validate();
            string strDisplayName = GetDisplayName(this);
            if (!string.IsNullOrEmpty(strErr))
            {
                return strErr;
            }

            // An out-of-range length is logged and its message is returned.
            if (Length < MinLength || Length > MaxLength)
            {
                string err = string.Format("Range for data block of {0} is ({1}, {2}), but actual value is {3}.",
                            strDisplayName, MinLength.ToString(), MaxLength.ToString(), Length.ToString());

                Logger.Error(err);
                return err;
            }

            return null;
        }
    }
}
