using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{

    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using System.Diagnostics;
    using TORLELIX.Vsx.Globalization;
    using TORLELIX.ModelInterface.Common;

    /// <summary>
    /// The data lives in dataBlock_ as raw bytes rather than as text, so the string-based Value
    /// members are replaced by ones that throw.
    /// </summary>
    [Serializable]
    /// <summary>
    /// The base class of dynamic length data block
    /// </summary>
    public abstract class CIPDataBlockBase : CIPDataType
    {
        /// <summary>
        /// data block of CIPDataBlock
        /// </summary>
        protected byte[] dataBlock_;


        /// <summary>
        /// Null until first read, when ValueType defaults it to byte[].
        /// </summary>
        System.Type valueType_;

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
        /// Construcor of CIPDataBlock
        /// </summary>
        public CIPDataBlockBase(object parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Get or set the minimum length of data block
        /// </summary>
        public uint MinLength { get; set; }

        /// <summary>
        /// Get or set the maximum length of data block
        /// </summary>
        public uint MaxLength { get; set; }

        /// <summary>
        /// Gets the length of value of this data type
        /// </summary>
        protected uint Length
        {
            get
            {
                if (DataBlock != null)
                {
                    // DataBlock is abstract, and reading it may create the block, as
                    // CIPDynamicDataBlock does.
                    return (uint)DataBlock.Length;
                }

                return 0;
            }
        }


        /// <summary>
        /// Get the actual data block.
        /// </summary>
        protected abstract byte[] DataBlock { get; }

        /// <summary>
        /// Get the real value of this data type.
        /// </summary>
        public override object RealValue
        {
            get
            {
                string str = string.Format("The real value of Data type {0} is not implemented.", FullName);
                Logger.Debug(str);
                // A raw byte block has no typed value to offer, so this always throws.
                throw new NotImplementedException(str);
            }
        }

        /// <summary>
        /// Get or set the value type of this data type.
        /// </summary>
        public override Type ValueType
        {
            get
            {
                if (valueType_ == null)
                {
                    valueType_ = typeof(byte[]);
                }

                return valueType_;
            }
            set
            {
                valueType_ = value;
            }
        }

        /// <summary>
        /// Set string value into this data type.
        /// The subclass of this class must not use this function.
        /// </summary>
        /// <param name="value">string value that will be set into this data type.</param>
        /// <returns>If set value successfully, return true.</returns>
        public override bool SetValue(string value)
        {
            // Any write to Value ends up here and throws, so subclasses must use SetBuffer or
            // dataBlock_ directly.
            string str = string.Format("The SetValue of Data type {0} is not implemented.", FullName);
            Logger.Debug(str);
            throw new NotImplementedException(str);
        }

        /// <summary>
        /// Get string value from this data type.
        /// The subclass of this class must not use this function.
        /// </summary>
        /// <returns>Return the string value of this data type.</returns>
        public override string GetValue()
        {
            // Because GetValue throws, reading Value throws too, which includes
            // CIPDataType.Compare and CIPDataType.Serialize. Those two are overridden below for
            // that reason.
            string str = string.Format("The GetValue of Data type {0} is not implemented.", FullName);
            Logger.Debug(str);
            throw new NotImplementedException(str);
        }

        /// <summary>
        /// Set the default value for this data type.
        /// The default value should be hex string format: "DEADBEEF".
        /// </summary>
        public override void SetDefaultValue()
        {
            if (string.IsNullOrWhiteSpace(DefaultValue))
            {
                // no default value, do nothing.
                return;
            }

            // DefaultValue is hex text, so "DEADBEEF" becomes 4 bytes. These bytes are given to
            // SetBuffer, so they must be laid out exactly as a device buffer, including any length
            // prefix the subclass expects.
            byte[] bts = ConvertUtil.ToBytes(DefaultValue);            
            if (bts != null)
            {
                SetBuffer(bts);
            }
            else
            {
                // Write error log event.
                string str = string.Format("Can't convert default value to bytes array. DefaultValue :{0}", DefaultValue);
                Logger.Error(str);
            }
        }

        /// <summary>
        /// Serialize the information into ISerializable interface.
        /// </summary>
        public override void Serialize(SerializationInfo info)
        {
            if (info == null)
            {
                return;
            }

            // This stores the field directly instead of DataBlock, so a block that was never
            // created is stored as null.
            info.AddValue(this.FullName, dataBlock_, typeof(byte[]));
        }

        /// <summary>
        /// Deserialize the information from the serialized info.
        /// </summary>
        public override void Deserialize(SerializationInfo info)
        {
            dataBlock_ = info.GetValue(this.FullName, typeof(byte[])) as byte[];
        }

        /// <summary>
        /// Compare this object with another one.
        /// </summary>
        public override bool Compare(ICIPElement obj)
        {
            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            CIPDataBlockBase rhs = obj as CIPDataBlockBase;

           // Compares FullName and the byte contents; base.Compare is skipped because it would
           // read Value, which throws.
           return rhs != null &&
                  this.FullName.EqualsOrdinal(obj.FullName) &&
                  ConvertUtil.ArrayCompare(DataBlock, rhs.DataBlock);
        }

        /// <summary>
        /// Validate the value of this data type.
        /// </summary>
        /// <returns>If value is validated successfully, return null, otherwise return error message.</returns>
        public override string Validate()
        {
            string strErr = base.Validate();
            if (!string.IsNullOrEmpty(strErr))
            {
                return strErr;
            }

            return null;
        }
    }
}
