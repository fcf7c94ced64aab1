namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 4 commands.
    /// </summary>
    public class Command_PF4 : ICommand
    {
        #region Public Properties Statics

        /// <summary>
        /// Returns the integer value of the "Stop" control bit.
        /// </summary>
        public static int Stop
        {
            get
            {
                // Bit 0. Command values are bit masks meant to be ORed together. PF4 leaves
                // 0x0040, 0x0080 and 0x8000 undefined, and the PF4M/E class gives 0x0080 and
                // 0x8000 to MOP.
                return 0x0001;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Start" control bit.
        /// </summary>
        public static int Start
        {
            get
            {
                return 0x0002;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Jog" control bit.
        /// </summary>
        public static int Jog
        {
            get
            {
                return 0x0004;
            }
        }

        /// <summary>
        /// Returns the integer value of the "ClearFault" control bit.
        /// </summary>
        public static int ClearFault
        {
            get
            {
                return 0x0008;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Forward" control bit.
        /// </summary>
        public static int Forward
        {
            get
            {
                return 0x0010;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Reverse" control bit.
        /// </summary>
        public static int Reverse
        {
            get
            {
                // Forward is 0x0010 and Reverse is 0x0020, so setting both gives 0x0030.
                return 0x0020;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Accel_1" control bit.
        /// </summary>
        public static int Accel_1
        {
            get
            {
                // Bits 8 to 11 select the accel and decel rates. For example, Accel_1 | Decel_1 =
                // 0x0500.
                return 0x0100;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Accel_2" control bit.
        /// </summary>
        public static int Accel_2
        {
            get
            {
                return 0x0200;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Decel_1" control bit.
        /// </summary>
        public static int Decel_1
        {
            get
            {
                return 0x0400;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Decel_2" control bit.
        /// </summary>
        public static int Decel_2
        {
            get
            {
                return 0x0800;
            }
        }

        /// <summary>
        /// Returns the integer value of the "SpdRef_ID_0" control bit.
        /// </summary>
        public static int SpdRef_ID_0
        {
            get
            {
                // Bits 12 to 14 together form a three-bit speed reference selector. For example,
                // ID_0 | ID_2 = 0x5000.
                return 0x001000;
            }
        }

        /// <summary>
        /// Returns the integer value of the "SpdRef_ID_1" control bit.
        /// </summary>
        public static int SpdRef_ID_1
        {
            get
            {
                return 0x002000;
            }
        }

        /// <summary>
        /// Returns the integer value of the "SpdRef_ID_2" control bit.
        /// </summary>
        public static int SpdRef_ID_2
        {
            get
            {
                return 0x004000;
            }
        }

        /// <summary>
        /// Returns the integer value of "No Command".
        /// </summary>
        public static int None
        {
            get
            {
                // Zero sets no bits, so sending it clears every command bit.
                return 0;
            }
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Returns the integer value of the "Stop" control bit.
        /// </summary>
        public int Stop_
        {
            get
            {
                // The instance members only return the static values, so commands can be reached
                // through ICommand. A change to a static value therefore changes its wrapper too.
                return Stop;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Start" control bit.
        /// </summary>
        public int Start_
        {
            get
            {
                return Start;
            }
        }


        /// <summary>
        /// Returns the integer value of the "Jog" control bit.
        /// </summary>
        public int Jog_
        {
            get
            {
                return Jog;
            }
        }

        /// <summary>
        /// Returns the integer value of the "ClearFault" control bit.
        /// </summary>
        public int ClearFault_
        {
            get
            {
                return ClearFault;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Forward" control bit.
        /// </summary>
        public int Forward_
        {
            get
            {
                return Forward;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Reverse" control bit.
        /// </summary>
        public int Reverse_
        {
            get
            {
                return Reverse;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Accel_1" control bit.
        /// </summary>
        public int Accel_1_
        {
            get
            {
                return Accel_1;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Accel_2" control bit.
        /// </summary>
        public int Accel_2_
        {
            get
            {
                return Accel_2;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Decel_1" control bit.
        /// </summary>
        public int Decel_1_
        {
            get
            {
                return Decel_1;
            }
        }

        /// <summary>
        /// Returns the integer value of the "Decel_2" control bit.
        /// </summary>
        public int Decel_2_
        {
            get
            {
                return Decel_2;
            }
        }

        /// <summary>
        /// Returns the integer value of the "SpdRef_ID_0" control bit.
        /// </summary>
        public int SpdRef_ID_0_
        {
            get
            {
                return SpdRef_ID_0;
            }
        }

        /// <summary>
        /// Returns the integer value of the "SpdRef_ID_1" control bit.
        /// </summary>
        public int SpdRef_ID_1_ 
        {
            get
            {
                return SpdRef_ID_1;
            }
        }

        /// <summary>
        /// Returns the integer value of the "SpdRef_ID_2" control bit.
        /// </summary>
        public int SpdRef_ID_2_
        {
            get
            {
                return SpdRef_ID_2;
            }
        }

        /// <summary>
        /// Returns the integer value of "No Command".
        /// </summary>
        public int None_ 
        {
            get
            {
                return None;
            }
        }

        #endregion
    }
}
