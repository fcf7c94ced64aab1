using System;
using System.Runtime.InteropServices;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using TORLELIX.Vsx.Globalization;

    [Serializable]
    /// <summary>
    /// The dynamic length data block whose length field has a configurable type
    /// </summary>
    public class CIPDyncDataBlockWithDyncSize : CIPDynamicDataBlock
    {
        /// <summary>
        /// Constructor function for the dynamic length data block
        /// </summary>
        public CIPDyncDataBlockWithDyncSize(Type lengthBytesSizeType, Type lengthBytesValueType, object parent)
            : base(parent)
        {
            LengthBytesSizeType = lengthBytesSizeType;
            LengthBytesValueType = lengthBytesValueType;
        }

        /// <summary>
        /// Get the length type of bytes length representation.
        /// </summary>
        /// <value>The length type of bytes length representation.</value>
        public Type LengthBytesSizeType { get; private set; }
        /// <summary>
        /// Get the value of the bytes length representation.
        /// </summary>
        /// <value>The value type of bytes length representation.</value>
        public Type LengthBytesValueType { get; private set; }

        /// <summary>
        /// Get the Length field bytes array.
        /// </summary>
        /// <value>The Length field bytes array.</value>
        protected override byte[] LengthBytes
        {
            get
            {
                // This length field counts elements of LengthBytesSizeType, not bytes. For
                // example, 8 bytes with a UInt16 element type gives 4. The result is then written
                // in the width of LengthBytesSizeType, which LengthBytesValueType caps.
                long bufferLen = (long)Length / Marshal.SizeOf(LengthBytesSizeType);
                object lenTemp = Convert.ChangeType(bufferLen, LengthBytesSizeType);
                return ConvertUtil.ToBytes(lenTemp, Marshal.SizeOf(LengthBytesValueType));
            }
            set
            {
                // The count is read with LengthBytesSizeType and multiplied by its size, matching
                // the getter.
                object bufferLen = ConvertUtil.ToType(value, LengthBytesSizeType);
                long length = (long)Convert.ChangeType(bufferLen, typeof(long));
                int elementSize = Marshal.SizeOf(LengthBytesSizeType);
                // The check divides the whole buffer, length prefix included, by the element size.
                if (length < 0 || length > value.Length / elementSize)
                {
                    throw new ArgumentOutOfRangeException("value", string.Format("The data block length {0} exceeds the buffer size {1}.", length, value.Length));
                }

                dataBlock_ = new byte[length * elementSize];
            }
        }
    }
}
