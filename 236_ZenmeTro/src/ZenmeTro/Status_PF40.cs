using System;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 40 status.
    /// </summary>
    public class Status_PF40 : Status_PF4
    {
        #region Constructors

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF40"/> object.
        /// </summary>
        protected Status_PF40()
        {
        }

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF40"/> object.
        /// </summary>
        protected Status_PF40(int nStatus)
            : base(nStatus)
        {
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Returns the integer status word value.
        /// </summary>
        public static implicit operator Int32(Status_PF40 status)
        {
            // Needed so that conversions produce this type; the base operators would yield
            // Status_PF4.
            return status.m_nStatus;
        }

        /// <summary>
        /// Returns an instance of the <see cref="Status_PF40"/> object.
        /// </summary>
        public static implicit operator Status_PF40(Int32 nStatus)
        {
            // Each conversion creates a new instance.
            return new Status_PF40(nStatus);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Tests the status for the DI_3 status bit.
        /// </summary>
        public bool Dig_In_3_Sts
        {
            get
            {
                // Bit 14, a bit the PF4 base class leaves undecoded.
                return ((m_nStatus & 0x4000) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the DI_4 status bit.
        /// </summary>
        public bool Dig_In_4_Sts
        {
            get
            {
                // Bit 15. The stored word is a full int, so this tests 0x8000 and does not test
                // the sign.
                return ((m_nStatus & 0x8000) != 0);
            }
        }

        #endregion
    }
}
