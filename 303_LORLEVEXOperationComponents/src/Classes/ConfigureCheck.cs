namespace LORLEVEX.OperationComponents.Classes
{
    /// <summary>
    /// This enumeration defines the possible downloadability states of an older product.
    /// Reset means reset individuals whereas Leave means leave individuals.
    /// </summary>
    public enum ConfigureCheck
    {
        /// <summary>
        /// User can cancel the Download Operation.
        /// </summary>
        Cancel = 0,
        /// <summary>
        /// The configured check is Reset so that configured older products will be
        /// reset before downloading project.
        /// </summary>
        Reset,
        /// <summary>
        /// The configured check is Retain so that configured older products will be left as is while project is downloaded.
        /// aka. they will not be upgraded or downgraded
        /// </summary>
        Retain,
    }
}
