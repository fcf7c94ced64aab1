using LORLEVEX.Model.Core;

namespace Trending.Lanretec
{
    /// <summary>
    /// Internal parameter value object which holds the scaled value of the parameter
    /// </summary>
    public class ParameterValue
    {
        /// <summary>
        /// Holds the changing value whose Data.String is the formatted scaled reading.
        /// </summary>
        public IChangingData ScaledValue { get; set; }
    }
}
