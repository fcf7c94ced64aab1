using System;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 4M status.
    /// </summary>
    public class Status_PF4M : IStatus
    {
        /// <summary>
        /// The status word value.
        /// </summary>
        protected int m_nStatus;

        #region Constructors

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF4M"/> object.
        /// </summary>
        protected Status_PF4M()
        {
        }

        /// <summary>
        /// Gets an instance of the <see cref="Status_PF4M"/> object.
        /// </summary>
        protected Status_PF4M(int nStatus)
        {
            // The whole word is stored. This layout matches PF4 bit for bit, but bit 8 is exposed
            // as AtReference instead of AtSpeed.
            m_nStatus = nStatus;
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Returns the integer status word value.
        /// </summary>
        public static implicit operator Int32(Status_PF4M status)
        {
            // Gives back the stored word unchanged.
            return status.m_nStatus;
        }

        /// <summary>
        /// Returns an instance of the <see cref="Status_PF4M"/> object.
        /// </summary>
        public static implicit operator Status_PF4M(Int32 nStatus)
        {
            // Each conversion creates a new instance.
            return new Status_PF4M(nStatus);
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
        public bool AtReference
        {
            get
            {
                // Bit 8; the PF4 class names this same bit AtSpeed.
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
                // Bits 12 and 13 hold digital inputs 1 and 2.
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
