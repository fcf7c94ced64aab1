/*
 * Holds a fixed-size byte block for a CIP data type. The byte array is allocated lazily at
 * BuffSize bytes, SetBuffer copies Length bytes in from a caller buffer, and GetBuffer copies them
 * back out. Both GetBuffer and Validate compare the declared BuffSize against the base class
 * Length: GetBuffer throws on a mismatch, while Validate only logs it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    public class CIPStaticDataBlock : CIPDataBlockBase
    {

        #region data member

        /// <summary>
        /// logger member
        /// </summary>
        private static GSRLogger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Loads the specified logger.
                if (logger_ == null)
                {
                    // The logger is created on first use and cached in the static field for every
                    // later call.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #endregion data member

        #region constructor

        public CIPStaticDataBlock(object parent)
            : base(parent)
        {
        }

        #endregion constructor

        #region Public properties

        /// <summary>
        /// property class to access data
        /// </summary>
        protected override byte[] DataBlock
        {
            get
            {
                // The array gets the BuffSize in force at first access; setting BuffSize later
                // does not reallocate it.
                if (dataBlock_ == null)
                {
                    dataBlock_ = new byte[BuffSize];
                }

                return dataBlock_;
            }
        }




        #endregion Public properties

        #region Public methods

        #region override functions


        /// <summary>
        /// This function returns the buffer
        /// </summary>
        /// <returns>Buffer of complete DataBlockElementBase</returns>
        public override byte[] GetBuffer()
        {
            // A read is refused when the declared size and Length differ, e.g. BuffSize 8 with
            // Length 6 throws instead of returning 6 bytes.
            if (Length != BuffSize)
            {
                throw new Exception(string.Format("Buffer size is {0}, but data block length is {1}.", BuffSize, Length));
            }

            try
            {
                byte[] buffer = new byte[Length];
                Buffer.BlockCopy(DataBlock, 0, buffer, 0, (int)Length);
                return buffer;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// This function set buffer
        /// </summary>
        /// <param name="buf"></param>
        public override void SetBuffer(byte[] buf)
        {
            try
            {
                // The source may be longer than the block: with Length 4 and a 10-byte buf, only
                // bytes 0 to 3 are copied and the rest is ignored; a shorter buf throws.
                if (buf.Length < Length)
                {
                    throw new Exception(string.Format("Buffer size is {0}, but data block of {1} is {2}.", buf.Length, FullName, Length));
                }
                Buffer.BlockCopy(buf, 0, DataBlock, 0, (int)Length);
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Data type({0}): convert buffer to string exception:{1}.", FullName, ex.Message);
                // The exception is logged at debug level and rethrown unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// This property returns the buffer size of the data block attribute
        /// </summary>
        public override int BuffSize
        {
            get
            {
                return buffSize_;
            }
            set
            {
                buffSize_ = value;
            }
        }


        public override string Validate()
        {

            string strRet= base.Validate();

            string strMsg = GetDisplayName(this);
            // An error from the base validation is returned first, before the size check runs.
            if (!string.IsNullOrEmpty(strRet))
            {
                return strRet;
            }




            // A size mismatch is only logged; the method still returns null, which callers see as
            // no error.
            if (Length != BuffSize)
            {
                string message = string.Format("Buffer size of Data block {0} is {1}, but actual value is {2}.", strMsg, BuffSize, Length);
                Logger.Error(message);
            }

            return null;
        }

        #endregion override functions

        #endregion Public methods

    }
}
