namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the output configuration params.
    /// </summary>
    public class OutputConfigParams : SafetyParams
    {
        /// <summary>
        /// Represent the parameter count value;
        /// </summary>
        public static ushort ParametersCount = 4;
        #region constructors
        /// <summary>
        /// Define class OutputConfigParams.
        /// </summary>
        public OutputConfigParams()
            : base(ParametersCount)
        { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="ocParams">OutputConfigParams objec.</param>
        protected OutputConfigParams(OutputConfigParams ocParams) : base(ocParams) { }
        #endregion

        #region properties
        /// <summary>
        /// Get or set parameter3.
        /// </summary>
        public byte Param3
        {
            // The buffer is stored in reverse, so Param3 is byte 0 and Param0 is byte 3, matching
            // the order the device expects.
            get { return Parameters[0]; }
            set { Parameters[0] = value; }
        }

        /// <summary>
        /// Get or set parameter2.
        /// </summary>
        public byte Param2
        {
            get { return Parameters[1]; }
            set { Parameters[1] = value; }
        }

        /// <summary>
        /// Get or set parameter1.
        /// </summary>
        public byte Param1
        {
            get { return Parameters[2]; }
            set { Parameters[2] = value; }
        }

        /// <summary>
        /// Get or set parameter0.
        /// </summary>
        public byte Param0
        {
            get { return Parameters[3]; }
            set { Parameters[3] = value; }
        }
        #endregion

        #region public method
        /// <summary>
        /// Create shallow copy object.
        /// </summary>
        /// <returns> The cloned object. </returns>
        public override SafetyParams Clone()
        {
            return new OutputConfigParams(this);
        }

        #endregion
    }
}
