namespace LORLEVEX.Model.StdDrive.Node
{
    using Utilities;

    /// <summary>
    /// Description of a compare failure.
    /// </summary>
    public enum CompareAttribute
    {
        /// <summary>
        /// A major/minor mismatch occurred.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "Compare_Type")]
        Type,

        /// <summary>
        /// A revision mismatch occurred.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "Compare_Revision")]
        Revision,

        /// <summary>
        /// A rating mismatch occurred.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "Compare_Rating")]
        Rating
    }
}
