namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Representing logical function block type with 4 parameters
    /// </summary>
    public class FourParamsType : SafetyFunctionParams
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public FourParamsType() : base(ParametersCount)
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="type"></param>
        protected FourParamsType(FourParamsType type) : base(type)
        {
        }

        /// <summary>
        /// Parameters Count
        /// </summary>
        public static ushort ParametersCount = 4;

        /// <summary>
        /// Creates a deep copy of SafetyParams instance.
        /// </summary>
        /// <returns></returns>
        public override SafetyParams Clone()
        {
            // Returns a FourParamsType even when called on a subclass that does not override
            // Clone, so every subclass must override it to keep its own type.
            return new FourParamsType(this);
        }

        /// <summary>
        /// Function Block specific property accessor
        /// </summary>
        public byte Param2
        {
            get
            {
                // Param2 maps to Parameters[1], Param1 to [2] and Param0 to [3], so the index runs
                // opposite to the name. Parameters[0] is not reached through these accessors.
                return Parameters[1];
            }
            set
            {
                Parameters[1] = value;
            }
        }

        /// <summary>
        /// Function Block specific property accessor
        /// </summary>
        public byte Param1
        {
            get
            {
                // Index 2 holds Param1, between Param2 at 1 and Param0 at 3.
                return Parameters[2];
            }
            set
            {
                Parameters[2] = value;
            }
        }

        /// <summary>
        /// Function Block specific property accessor
        /// </summary>
        public byte Param0
        {
            get
            {
                // Param0 is the last of the four bytes, at index 3.
                return Parameters[3];
            }
            set
            {
                Parameters[3] = value;
            }
        }
    }
}
