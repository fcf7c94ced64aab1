using System;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 4M/E status.
    /// </summary>
    public class Status_PF4ME : Status_PF4M
    {
        #region Constructors

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF4ME"/> object.
        /// </summary>
        protected Status_PF4ME()
        {
        }

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF4ME"/> object.
        /// </summary>
        protected Status_PF4ME(int nStatus)
            : base(nStatus)
        {
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Returns the integer status word value.
        /// </summary>
        public static implicit operator Int32(Status_PF4ME status)
        {
            // A separate pair of operators is needed so that conversions produce and accept this
            // type instead of Status_PF4M.
            return status.m_nStatus;
        }

        /// <summary>
        /// Returns an instance of the <see cref="Status_PF4ME"/> object.
        /// </summary>
        public static implicit operator Status_PF4ME(Int32 nStatus)
        {
            // Each conversion creates a new instance, with decoding inherited unchanged from
            // Status_PF4M.
            return new Status_PF4ME(nStatus);
        }

        #endregion

    }
}
