namespace LORLEVEX.OperationComponents
{
    /// <summary>
    ///     The kinds of conflicts that can be reported.
    /// </summary>
    public enum ConflictType
    {
        /// <summary>
        ///     All conflicts.
        /// </summary>
        AllConflicts = 0,

        /// <summary>
        ///     Changed items.
        /// </summary>
        Changed = 1,

        /// <summary>
        ///     Incompatible items.
        /// </summary>
        Incompatible = 2,

        /// <summary>
        ///     Broken items.
        /// </summary>
        Broken = 3,

        /// <summary>
        ///     Duplicate items.
        /// </summary>
        Duplicate = 4,

        /// <summary>
        ///     Corrupted non-volatile storage.
        /// </summary>
        NvsCorruption = 5
    }
}
