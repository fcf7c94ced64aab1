namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Represents different ranges.
    /// </summary>
    public enum Bounds
    {
        /// <summary>
        /// Used to pick one end of a range.
        /// </summary>
        Min = 0,
        Max = 1
    }
}
