using System;
using System.Text;


namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define base safety parameter data type.
    /// </summary>
    public abstract class SafetyParams
    {

        /// <summary>
        /// Represent the parameter count.
        /// </summary>
        protected ushort ParamsCount { get; private set; }

        #region Member variables

        /// <summary>
        /// Represent the parameter buffer.
        /// </summary>
        protected byte[] parameters_;

        /// <summary>
        /// Get parameters value.
        /// </summary>
        public byte[] Parameters
        {
            // Returns the live buffer, so writes through the array change this object without the
            // length check being applied.
            get { return parameters_; }
            set
            {
                // CheckBuffer either returns true or throws, so an assignment with the wrong
                // length never silently leaves the old buffer in place.
                if (CheckBuffer(value))
                {
                    // Keeps the caller's array by reference rather than copying it.
                    parameters_ = value;
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor. 
        /// </summary>
        public SafetyParams(ushort paramCount)
        {
            // Count 0 throws, so every instance owns a non-empty buffer; the width is fixed for
            // the object's lifetime.
            ParamsCount = paramCount;
            if (paramCount > 0)
            {
                parameters_ = new byte[paramCount];
            }
            else
                throw new ArgumentException("The parameter count cannot be 0.");
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="safetyParams">The safety params.</param>
        protected SafetyParams(SafetyParams safetyParams) : this(safetyParams.ParamsCount)
        {
            // Copies the source bytes, so a clone does not share its buffer with the original.
            Buffer.BlockCopy(safetyParams.Parameters, 0, Parameters, 0, ParamsCount);
        }
        #endregion

        /// <summary>
        /// Check whether the buffer is invalid or not.
        /// </summary>
        /// <param name="buffer">the buffer.</param>
        /// <returns> validation result.</returns>
        protected bool CheckBuffer(byte[] buffer)
        {
            // Null throws ArgumentNullException, and a wrong length throws ArgumentException; the
            // method never returns false.
            if (buffer == null) throw new ArgumentNullException("buffer");
            if (buffer.Length != ParamsCount)
            {
                string errorMessage = string.Format("The passed in buffer length is {0} " +
                                                    "which should be {1}.",
                                                    buffer.Length.ToString(),
                                                    ParamsCount.ToString());
                throw new ArgumentException(errorMessage);
            }
            return true;
        }

        /// <summary>
        /// Get formatted string after overiding ToString method.
        /// </summary>
        /// <returns>build information of currrent object.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // Prints the raw buffer order, which for the six- and four-parameter types runs from
            // the highest parameter down to Param0.
            builder.AppendFormat("Parameters count is '{0}' -", ParamsCount);
            foreach (byte parameter in Parameters)
            {
                builder.AppendFormat(" {0}", parameter);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Abstract methd for to clone a object. 
        /// </summary>
        public abstract SafetyParams Clone();

    }


    /// <summary>
    /// Used for device manager's input part.
    /// </summary>
    public class IOParams : SafetyParams
    {

        /// <summary>
        /// Represent the parameter count value;
        /// </summary>
        public static ushort ParametersCount = 2;

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public IOParams() : this(0, 0) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">SMF Type.</param>
        /// <param name="param">SMF Sub-Params.</param>
        public IOParams(byte type, byte param)
            : base(ParametersCount)
        {
            // Byte 0 is the type and byte 1 is the sub-parameter; the default constructor gives 0,
            // 0.
            Type = type;
            Parameter = param;
        }

        /// <summary>
        /// The copy has the same length and contents but a separate buffer.
        /// </summary>
        protected IOParams(IOParams ioParams) : base(ioParams) { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get or set the safety function type.
        /// </summary>
        public byte Type
        {
            get { return Parameters[0]; }
            set { Parameters[0] = value; }
        }

        /// <summary>
        /// Sub-Param for safety function;
        /// </summary>
        public byte Parameter
        {
            get { return Parameters[1]; }
            set { Parameters[1] = value; }
        }

        /// <summary>
        /// Create ahallow copy object for self clone. 
        /// </summary>
        /// <returns> The new IOParams object. </returns>
        public override SafetyParams Clone()
        {
            return new IOParams(this);
        }
        #endregion
    }

    /// <summary>
    /// Define function block's params.
    /// </summary>
    public class SafetyFunctionParams : SafetyParams
    {
        /// <summary>
        /// Constructor with parameter;
        /// </summary>
        /// <param name="paramsCount">The funcion block params' counted,different type may be different</param>
        public SafetyFunctionParams(ushort paramsCount)
            : base(paramsCount)
        {
        }

        protected SafetyFunctionParams(SafetyFunctionParams sfParams) : base(sfParams) { }

        /// <summary>
        /// Define parameter type.
        /// </summary>
        public byte Type
        {
            // Byte 0 is always the type, for every width.
            get { return Parameters[0]; }
            set { Parameters[0] = value; }
        }

        /// <summary>
        /// Create ahallow copy object for self clone. 
        /// </summary>
        /// <returns> The new SafetyFunctionParams object. </returns>
        public override SafetyParams Clone()
        {
            return new SafetyFunctionParams(this);
        }
    }

    /// <summary>
    /// SFPL2 with six parameters;
    /// </summary>
    public class SixParamsType : SafetyFunctionParams
    {
        /// <summary>
        /// Represent the parameter count value;
        /// </summary>
        public static ushort ParametersCount = 6;


        /// <summary>
        /// Constructor.
        /// </summary>
        public SixParamsType() : base(ParametersCount) { }

        protected SixParamsType(SixParamsType sfParams) : base(sfParams) { }

        /// <summary>
        /// Create ahallow copy object for self clone. 
        /// </summary>
        /// <returns> The new SixParamsType object.</returns>
        public override SafetyParams Clone()
        {
            // Each subclass overrides Clone so the copy keeps its runtime type.
            return new SixParamsType(this);
        }

        /// <summary>
        /// Get or set value for parameter4.
        /// </summary>
        public byte Param4
        { get { return Parameters[1]; } set { Parameters[1] = value; } }

        /// <summary>
        /// Get or set value for parameter3.
        /// </summary>
        public byte Param3
        { get { return Parameters[2]; } set { Parameters[2] = value; } }

        /// <summary>
        /// Get or set value for parameter2.
        /// </summary>
        public byte Param2
        { get { return Parameters[3]; } set { Parameters[3] = value; } }

        /// <summary>
        /// Get or set value for parameter1.
        /// </summary>
        public byte Param1
        { get { return Parameters[4]; } set { Parameters[4] = value; } }

        /// <summary>
        /// Get or set value for parameter0.
        /// </summary>
        public byte Param0
        { get { return Parameters[5]; } set { Parameters[5] = value; } }
    }

    /// <summary>
    /// Param object for safety function paramter LLB.
    /// </summary>
    public class LLBParams : SixParamsType
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LLBParams() { }

        /// <summary>
        /// Inherits six bytes with the same reversed parameter layout.
        /// </summary>
        protected LLBParams(LLBParams param) : base(param) { }
        #endregion

        /// <summary>
        /// Create ahallow copy object for self clone. 
        /// </summary>
        /// <returns> The new LLBParams object.</returns>
        public override SafetyParams Clone()
        {
            return new LLBParams(this);
        }
    }

    /// <summary>
    /// Holds flags that mirror UniqueIdMapData but without the target id.
    /// </summary>
    public class LogicFBStyleStruct
    {
        public byte UniqueId { get; set; }
        public bool IsNested { get; set; }
        public bool IsInputInverted { get; set; }
        public bool IsOutputInverted { get; set; }

    }
}
