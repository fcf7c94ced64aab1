using System;
using System.Collections.Generic;

using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.CIP
{
    /// <summary>
    /// Get all replay framgment
    /// </summary>
    public class CIPGetAllReply
    {
        /// <summary>
        /// Gets or sets the rsp get attrs.
        /// </summary>
        /// <value>The rsp get attrs.</value>
        public Dictionary<UInt16, ICIPDataType> RspGetAttrs { get; set; }
    }

    /// <summary>
    /// Classic Byte Array Manipulation
    /// </summary>
    public class ByteArrayUtil
    {
        /// <summary>
        /// Gets the value as bytes.
        /// </summary>
        /// <param name="orgArr">The org arr.</param>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        public static byte[] GetValueAsBytes(byte[] orgArr, int start, int length)
        {
            // start + length must stay inside orgArr, or Array.Copy throws. A length of 0 returns
            // an empty array.
            var retArr = new byte[length];
            Array.Copy(orgArr, start, retArr, 0, length);

            return retArr;
        }
    }
}
