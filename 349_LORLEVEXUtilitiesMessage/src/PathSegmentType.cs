namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// Values below will be stored in data files. Do not change existing values!
    /// </summary>
    public enum PathSegmentType : int
    {
        /// <summary>
        /// These values are persisted, so existing members must keep their numbers.
        /// </summary>
        Dpi = 0,
        Network = 1,
        SI = 2,
    }
}
