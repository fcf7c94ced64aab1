namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 4M/E commands. 
    /// </summary>
    public class Command_PF4ME : Command_PF4
    {
        #region Public Properties Statics

        /// <summary>
        /// Returns the integer value of the "MOP_Increment" control bit.
        /// </summary>
        public static int MOP_Increment
        {
            get
            {
                // Bit 7, which PF4 leaves unused.
                return 0x0080;
            }
        }

        /// <summary>
        /// Returns the integer value of the "MOP_Decrement" control bit.
        /// </summary>
        public static int MOP_Decrement
        {
            get
            {
                // Bit 15, the highest bit of the 16-bit command word.
                return 0x8000;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the integer value of the "MOP_Increment" control bit.
        /// </summary>
        public int MOP_Increment_
        {
            get
            {
                // The instance wrapper returns the static value.
                return MOP_Increment;
            }
        }

        /// <summary>
        /// Returns the integer value of the "MOP_Decrement" control bit.
        /// </summary>
        public int MOP_Decrement_
        {
            get
            {
                return MOP_Decrement;
            }
        }

        #endregion
    }
}
