namespace TorvaZa.Client.Services.Query
{
    /// <summary>
    /// Node Sorting Order
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        /// No sorting.
        /// </summary>
        None,

        /// <summary>
        /// Ascending sorting (A-Z).
        /// </summary>
        Ascending,

        /// <summary>
        /// Descending sorting (Z-A).
        /// </summary>
        Descending
    }
}
