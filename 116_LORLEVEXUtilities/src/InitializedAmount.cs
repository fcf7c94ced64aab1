namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Arbitrary levels of initialization which are NOT distributed application API.
    /// </summary>
    public enum InitializedAmount : uint
    {
        /// <summary>
        /// The stages are ordered by value, and Disposed is last and final.
        /// </summary>
        Unstarted = 0, // Don't call start until you're ready
        InProgress, // Doesn't completely block on PreInitialize nor works with Reset
        Failed, // Throws if you try to PreInitialize
        Succeeded, // Throws if you try to PreInitialize
        Disposed, // Cannot progress after this.

        // The names that the model layer uses for the same states.
        None = Unstarted,
        Uninitialized = Unstarted,
        InitializedFailed = Failed,
        InitializedSucceeded = Succeeded,
    }
}
