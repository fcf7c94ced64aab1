using System;
using System.Text;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using TORLELIX.Utility;
    using Logger = TORLELIX.Logger.GSRLogger;
    using TORLELIX.Vsx.Globalization;

    [Serializable]
    /// <summary>
    /// class of CIP STRING II data type
    /// </summary>
    public class CIPString2 : CIPStringBase
    {
        /// <summary>
        /// Constructor function for STRING
        /// </summary>
        public CIPString2(object parent)
            : base(parent)
        {
            // UTF-16, so each character takes two bytes on the wire, while the prefix counts
            // characters.
            Enc = Encoding.Unicode;
        }

        /// <summary>
        /// Get the Length field bytes array.
        /// </summary>
        /// <value>The Length field bytes array.</value>
        protected override byte[] LengthBytes
        {
            get
            {
                ushort len = (ushort)Length;
                return BitConverter.GetBytes(len);
            }
            set
            {
                ushort bufferLen = BitConverter.ToUInt16(value, 0);
                // This count is in characters, so the placeholder's byte count is double the
                // number in the prefix.
                Value = new string(' ', bufferLen);
            }
        }

        /// <summary>
        /// Get the Length of value of this CIPString2.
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
