namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// A single validation error with its position.
    /// </summary>
    public sealed class ValidationError
    {
        /// <summary>
        /// Row
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Column
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Error message
        /// </summary>
        public string Message { get; set; }
    }
}
