namespace LORLEVEX.Utilities.WPF
{
    public enum ValidationOptions
    {
        /// <summary>
        /// Keeps the same numbers as ValidationOptionsExtended, so values can convert by number.
        /// </summary>
        OnChange = 0,
        OnApply = 1,
        /// <summary>
        /// Used for initial binding.  All properties use this.
        /// </summary>
        Full = 2
    }

    /// <summary>
    /// Adds Current (3) after the shared values 0 to 2.
    /// </summary>
    public enum ValidationOptionsExtended
    {
        OnChange = 0,
        OnApply = 1,
        /// <summary>
        /// Used for initial binding.  All properties use this.
        /// </summary>
        Full = 2,
        /// <summary>
        /// Used when validation must happen even though we are on a different tab.
        /// </summary>
        Current = 3
    }
}
