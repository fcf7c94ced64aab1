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
        COMPLEXSUBVARCONNECTEDTOIOCHAN,

        // Read by 068's variable access (a one-element array may take an array of another
        // length); matched by this name against the target's features.
        SegmentatedAAMArray,

        // Feature names 068's library and resources ask the target for (matched by name too).
        PassageByReferenceInputParams,
        Retentive,
        SfcTransitionPriorities,
        isa55_micro_cycle_time,
        isa55_optimized_tic_function,

        // The features 068's download checks and targets read; they are matched by these names
        // against the target's features, so each has its own value (the next free ones).
        ArInProf,
        BigPOUs,
        Intrpt,
        NetworkInstance,
        IsaExec,
        IsaGenplus,
        IsaSimPlus_PPC,
        IsaSimPlus_i86,
        Pow350,
        ResourceCapabilitiesNewArray,
        Selectabletime,
        SimulByRef,
        SnapshotConfig,
        // Features 068's import session and resource viewpoint ask the target for (matched by name).
        TargetResource,
        HandleMemoryForRetain
    }
}
