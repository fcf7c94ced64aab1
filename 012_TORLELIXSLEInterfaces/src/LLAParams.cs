using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// parameters class for LLA Function
    /// <para>Byte sequence:</para>
    /// <para>Type</para>
    /// <para>Param0</para>
    /// <para>Param1</para>
    /// <para>Param2</para>
    /// </summary>
    public class LLAParams : FourParamsType
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public LLAParams()
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="param"></param>
        protected LLAParams(LLAParams param) : base(param)
        {    
        }

        /// <summary>
        /// Creates a deep copy of SafetyParams instance.
        /// </summary>
        /// <returns></returns>
        public override SafetyParams Clone()
        {
            // Returning an LLAParams keeps the runtime type, so callers that cast the clone back
            // to LLAParams keep working.
            return new LLAParams(this);
        }
    }
}
