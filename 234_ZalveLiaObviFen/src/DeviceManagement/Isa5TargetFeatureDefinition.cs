namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Enumerates all possible targeter features.
    /// </summary>
    public enum Isa5TargetFeatureDefinition
    {
        /// <summary>
        /// Represents the 'password' feature.
        /// </summary>
        PASSWORD = 1,

        /// <summary>
        /// Represents the 'opt. code' feature.
        /// </summary>
        OPTCODE,

        /// <summary>
        /// Represents the 'binding' feature.
        /// </summary>
        BINDING,

        /// <summary>
        /// Represents the 'multi resources' feature.
        /// </summary>
        MULTIRESOURCES,

        /// <summary>
        /// Represents the 'online' feature.
        /// </summary>
        ONLINE,

        /// <summary>
        /// Represents the 'retain' feature.
        /// </summary>
        RETAIN,

        /// <summary>
        /// Represents the 'microcyc time' feature.
        /// </summary>
        MICROCYCTIME,

        /// <summary>
        /// Represents the 'interrupt' feature.
        /// </summary>
        INTRPT,

        /// <summary>
        /// Represents the 'arinprf' feature.
        /// </summary>
        ARINPRF,

        /// <summary>
        /// Represents the 'bigpou' feature.
        /// </summary>
        BIGPOUS,

        /// <summary>
        /// Represents the 'network instruction' feature.
        /// </summary>
        NETWORKINST,

        /// <summary>
        /// Represents the 'sfc prio' feature.
        /// </summary>
        SFCPRIO,

        /// <summary>
        /// Represents the compexsubvarconnectedtoiochan' feature.
        /// </summary>
        COMPLEXSUBVARCONNECTEDTOIOCHAN

    }
}
