using System;
using System.Text;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using TORLELIX.Vsx.Globalization;

    [Serializable]
    /// <summary>
    /// The STRING version I CIP data type
    /// </summary>
    public class CIPString : CIPStringBase
    {
        /// <summary>
        /// Constructor function for STRING
        /// </summary>
        public CIPString(object parent)
            : base(parent)
        {
            Enc = Encoding.ASCII;
        }

        /// <summary>
        /// Get the Length field bytes array.
        /// </summary>
        /// <value>The Length field bytes array.</value>
        protected override byte[] LengthBytes
        {
            get
            {
                // A two-byte count. Lengths above 65535 wrap around when cast.
                ushort len = (ushort)Length;
                return BitConverter.GetBytes(len);
            }
            set
            {
                ushort bufferLen = BitConverter.ToUInt16(value, 0);
                Value = new string(' ', bufferLen);
            }
        }

        /// <summary>
        /// Get the Length of value of this CIPString.
        /// </summary>
        protected override int Length
        {
            get
            {
                return Value.Length;
            }
        }
    }
}
