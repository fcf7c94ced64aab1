using System;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// the types of values used in the Product live parameter instance set.
    /// </summary>
    /// <remarks>MMDV: Minimum, Maximum, Default, Value </remarks>
    [CLSCompliant(false)]
    public enum MMDVType
    {
        /// <summary>
        /// indicates this is the default value
        /// </summary>
        Default,
        /// <summary>
        /// indicates this is the minimum value, must be checked when writing
        /// </summary>
        Minimum,
        /// <summary>
        /// indicates this is the maximum value, must be checked when writing
        /// </summary>
        Maximum,
        /// <summary>
        /// indicates the instance value, the normal value.
        /// </summary>
        Value
    }
}
