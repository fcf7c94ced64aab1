using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// parameters class for SOF Function
    /// <para>Byte sequence:</para>
    /// <para>Type</para>
    /// <para>Param0</para>
    /// <para>Param1</para>
    /// <para>Param2</para>
    /// </summary>
    public class SOFParams : FourParamsType
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public SOFParams()
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="param"></param>
        protected SOFParams(SOFParams param)
            : base(param)
        {
        }

        /// <summary>
        /// Creates a deep copy of SafetyParams instance.
        /// </summary>
        /// <returns></returns>
        public override SafetyParams Clone()
        {
            // Returning an SOFParams keeps the runtime type, so callers that cast the clone back
            // to SOFParams keep working.
            return new SOFParams(this);
        }
    }
}
