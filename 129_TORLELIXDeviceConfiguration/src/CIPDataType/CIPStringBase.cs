using System;
using System.Reflection;
using System.Text;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using System.Diagnostics;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// Wire layout: a length prefix, whose width the subclass defines, followed immediately by the
    /// encoded characters with no terminator.
    /// </summary>
    [Serializable]
    /// <summary>
    /// The base class of STRING series
    /// </summary>
    public abstract class CIPStringBase : CIPDataType
    {
        private static Logger logger_;

        System.Type valueType_;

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
        /// Constructor function for STRING
        /// </summary>
        public CIPStringBase(object parent)
            : base(parent)
        {
            Enc = Encoding.ASCII;
        }

        /// <summary>
        /// get or set the minimize length defintion of this CIP Data Type
        /// </summary>
        public uint MinLength { get; set; }

        /// <summary>
        /// get or set the maximium length defintion of this CIP Data Type
        /// </summary>
        public uint MaxLength { get; set; }

        /// <summary>
        /// get or set the string encoding type of this CIP data type
        /// </summary>
        public Encoding Enc { get; set; }

        /// <summary>
        /// Gets the real value of this CIP Data type
        /// </summary>
        public override object RealValue
        {
            get
            {
                return this.Value;
            }
        }

        /// <summary>
        /// Get the Length field bytes array.
        /// </summary>
        /// <value>The Length field bytes array.</value>
        protected abstract byte[] LengthBytes
        {
            get;
            set;
        }


        /// <summary>
        /// Get the length of value of this data type.
        /// </summary>
        protected abstract int Length { get; }

        /// <summary>
        /// get the CIP serialization buffer
        /// </summary>
        public override byte[] GetBuffer()
        {
            // Length is measured in characters but compared with the byte limits; the message
            // lists the maximum first.
            if (Length > MaxLength || Length < MinLength)
            {
                throw new Exception(string.Format("Buffer size of string is {0} not in range ({1}, {2}).", Length, MaxLength, MinLength));
            }

            try
            {
                // For multi-byte encodings the byte count can differ from Length, which the prefix
                // is built from.
                int strSize = Enc.GetByteCount(Value);
                strSize += LengthBytes.Length;

                byte[] strBytes = Enc.GetBytes(Value);
                byte[] cipBytes = new byte[strSize];


                Buffer.BlockCopy(LengthBytes, 0, cipBytes, 0, LengthBytes.Length);
                Buffer.BlockCopy(strBytes, 0, cipBytes, LengthBytes.Length, strBytes.Length);
                return cipBytes;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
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
                // The setter replaces Value with the right number of spaces; that placeholder's
                // byte count then decides how many bytes are copied.
                LengthBytes = buf;
                int strBufferSize = Enc.GetByteCount(Value);
                byte[] strBytes = new byte[strBufferSize];
                Buffer.BlockCopy(buf, LengthBytes.Length, strBytes, 0, strBufferSize);
                char[] trimChar = { '\0' };
                // Trailing NUL characters are removed, so any padding the device sends is dropped.
                Value = Enc.GetString(strBytes).TrimEnd(trimChar);
            }
            catch(Exception ex)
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
                // Worked out fresh on every read, so any value given to the setter does not last.
                buffSize_ = LengthBytes.Length + Enc.GetByteCount(Value);
                return buffSize_;
            }
            set
            {
                buffSize_ = value;
            }
        }

        /// <summary>
        /// Get or set the value type of this data type
        /// </summary>
        public override Type ValueType
        {
            get
            {
                if (valueType_ == null)
                {
                    valueType_ = typeof(string);
                }

                return valueType_;
            }
            set
            {
                valueType_ = value;
            }
        }

        /// <summary>
        /// Validate the value of this data type.
        /// </summary>
        /// <returns>If value is validated successfully, return null, otherwise return error message.</returns>
        public override string Validate()
        {
            string strErr = base.Validate();
            string strName = GetDisplayName(this);

            if (!string.IsNullOrEmpty(strErr))
            {
                return strErr;
            }
            // An empty value is accepted only when MinLength is zero; if so, the range check below
            // is skipped.
            if (String.IsNullOrEmpty(Value))
            {
                if (MinLength > 0)
                {
                    return string.Format(ConfigValidatorRes.StringCannotBeEmpty, strName, MinLength);
                }
                else
                {
                    return null;
                }
            }

            if (Length < MinLength || Length > MaxLength)
            {
                return string.Format(ConfigValidatorRes.StringLengthNotValid,
                    strName, MinLength.ToString(), MaxLength.ToString(), Length.ToString());
            }
           

            return null;
        }

    }
}
