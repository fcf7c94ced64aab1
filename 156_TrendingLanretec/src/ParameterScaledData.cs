namespace Trending.Lanretec
{
    /// <summary>
    /// Internal scaled data class
    /// </summary>
    class ParameterScaledData
    {
        /// <summary>
        /// Bounds are kept as text and parsed when needed; a missing or unparsable value makes the
        /// axis fall back to the default range.
        /// </summary>
        public string Maximum { get; set; }
        public string Minimum { get; set; }
    }
}
