using System;
using System.Text;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using TORLELIX.Vsx.Globalization;

    [Serializable]
    /// <summary>
    /// The SHORt_STRING CIP data type
    /// </summary>
    public class CIPShortString : CIPStringBase
    {
        /// <summary>
        /// Constructor function for SHORt_STRING
        /// </summary>
        public CIPShortString(object parent)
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
                // The cast to byte keeps only the low 8 bits: a length of 300 is written as 44.
                byte[] lenBytes = new byte[] { (byte)Length };
                return lenBytes;
            }
            set
            {
                byte bufferLen = value[0];
                // A one-byte count gives at most 255 characters.
                Value = new string(' ', bufferLen);
            }
        }

        /// <summary>
        /// Get the Length of value of this CIPShortString.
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
