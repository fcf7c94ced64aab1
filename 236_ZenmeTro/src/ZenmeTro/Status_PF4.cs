using System;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 4 status.
    /// </summary>
    public class Status_PF4 : IStatus
    {
        /// <summary>
        /// The status word value.
        /// </summary>
        protected int m_nStatus;

        #region Constructors

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF4"/> object.
        /// </summary>
        protected Status_PF4()
        {
        }

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF4"/> object.
        /// </summary>
        protected Status_PF4(int nStatus)
        {
            // The whole word is stored. Bits 0 to 13 are decoded below, and higher bits are kept
            // but not read by this class.
            m_nStatus = nStatus;
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Returns the integer status word value.
        /// </summary>
        public static implicit operator Int32(Status_PF4 status)
        {
            // Gives back the exact word that was stored, so converting to the status class and
            // back is lossless.
            return status.m_nStatus;
        }

		/// <summary>
        /// Returns an instance of the <see cref="Status_PF4"/> object.
		/// </summary>
        public static implicit operator Status_PF4(Int32 nStatus)
        {
            // Each conversion creates a new instance; the status word is never changed in place.
            return new Status_PF4(nStatus);
        }

        #endregion

        #region IStatus Members

        /// <summary>
        /// Tests the status for the Ready status bit.
        /// </summary>
        public bool Ready
        {
            get
            {
                // Bit 0.
                return ((m_nStatus & 0x0001) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Running status bit.
        /// </summary>
        public bool Running
        {
            get
            {
                return ((m_nStatus & 0x0002) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the FWD status bit.
        /// </summary>
        public bool CommandedDir
        {
            get
            {
                // Bit 2 holds the commanded direction and bit 3 holds the actual direction. The
                // two can differ while the drive reverses.
                return ((m_nStatus & 0x0004) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the FWD_Actual status bit.
        /// </summary>
        public bool ActualDir
        {
            get
            {
                return ((m_nStatus & 0x0008) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Acceleration status bit.
        /// </summary>
        public bool Accelerating
        {
            get
            {
                return ((m_nStatus & 0x0010) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Decelerating status bit.
        /// </summary>
        public bool Decelerating
        {
            get
            {
                return ((m_nStatus & 0x0020) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Alarm status bit.
        /// </summary>
        public bool Alarm
        {
            get
            {
                return ((m_nStatus & 0x0040) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Faulted status bit.
        /// </summary>
        public bool Faulted
        {
            get
            {
                // Bit 7.
                return ((m_nStatus & 0x0080) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Reference_Met status bit.
        /// </summary>
        public bool AtSpeed
        {
            get
            {
                // Bit 8.
                return ((m_nStatus & 0x0100) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Comm_Ref status bit.
        /// </summary>
        public bool CommReference
        {
            get
            {
                return ((m_nStatus & 0x0200) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Comm_Ctrl status bit.
        /// </summary>
        public bool CommControl
        {
            get
            {
                return ((m_nStatus & 0x0400) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the Param_Locked status bit.
        /// </summary>
        public bool ParametersLocked
        {
            get
            {
                return ((m_nStatus & 0x0800) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the DI_1 status bit.
        /// </summary>
        public bool Dig_In_1_Sts
        {
            get
            {
                // Bits 12 and 13 hold digital inputs 1 and 2. The PF40 subclass adds inputs 3 and
                // 4 on bits 14 and 15.
                return ((m_nStatus & 0x1000) != 0);
            }
        }

        /// <summary>
        /// Tests the status for the DI_2 status bit.
        /// </summary>
        public bool Dig_In_2_Sts
        {
            get
            {
                return ((m_nStatus & 0x2000) != 0);
            }
        }

        #endregion
    }
}
