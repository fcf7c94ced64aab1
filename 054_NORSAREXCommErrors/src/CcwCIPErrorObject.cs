using System;
using System.Collections.Generic;

namespace NORSAREX.CommErrors
{
    /// <summary>
    /// Contains information for CIP Response Code Blocks
    /// </summary>
    [Serializable]
    public class CcwCIPErrorObject : LcErrorObjectBase
    {
        /// <summary>Gets or sets the additional status.</summary>
        /// <value>The additional status.</value>
        private List<byte> AdditionalStatus { get; set; }

        /// <summary>Initializes a new instance of the <see cref="CcwCIPErrorObject"/> class.</summary>
        /// <param name="generalStatus">The general status.</param>
        /// <param name="message">The message.</param>
        /// <param name="additionalStatus">The additional status.</param>
        public CcwCIPErrorObject(byte generalStatus, string message, byte[] additionalStatus) : base(generalStatus, message)
        {
            // The list is always created, even for a null array, so ToString never sees a null
            // AdditionalStatus and never prints "<empty>".
            this.AdditionalStatus = new List<byte>();
            if (additionalStatus != null)
            {
                // The bytes are copied into the list, so later changes to the caller's array do
                // not show up in this object.
                this.AdditionalStatus.AddRange(additionalStatus);
            }
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            string str = "<empty>";
            if (this.AdditionalStatus != null)
            {
                // BitConverter joins bytes as uppercase pairs split by dashes, so {0x01, 0xFF}
                // prints "01-FF"; an empty list prints an empty string.
                str = BitConverter.ToString(this.AdditionalStatus.ToArray());
            }
            // Uppercase X8 here, unlike the base class, so general status 0x1E prints as
            // "0x0000001E".
            return string.Format("ErrorCode: 0x{0:X8}, Message: {1}, AddtionalStatus: {2}", this.ErrorCode, this.Message, str);
        }
    }
}
