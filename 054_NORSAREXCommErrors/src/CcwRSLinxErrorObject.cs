using System;

namespace NORSAREX.CommErrors
{
    /// <summary>
    /// RSLinx Failure Object
    /// </summary>
    [Serializable]
    public class CcwRSLinxErrorObject : LcErrorObjectBase
    {
        /// <summary>Initializes a new instance of the <see cref="CcwRSLinxErrorObject"/> class.</summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMsg">The error message.</param>
        public CcwRSLinxErrorObject(long errorCode, string errorMsg) : base(errorCode, errorMsg)
        {
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Same lowercase hex as the base class, with labelled fields; IsResponseFailed stays
            // false for this variant.
            return string.Format("ErrorCode: 0x{0:x8}, Message: {1}", this.ErrorCode, this.Message);
        }
    }
}
