using ZalveLia.MLConverter;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Provide parameters for caller to set.
    /// </summary>
    public class ParameterProvider
    {
        /// <summary>
        /// Must be set before any variable outside O, I, S, U and Q is asked for its simple data
        /// type flag.
        /// </summary>
        public IMlConverterParameter Parameter { get; set; }
    }
}
