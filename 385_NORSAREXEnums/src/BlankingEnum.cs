namespace NORSAREX.Enums
{
    /// <summary>Blanking and zone-muting modes of a light curtain.</summary>
    public enum BlankingEnum
    {
        None,
        NoBlanking,
        Blanking,
        Fixed,
        FixedBlanking,
        TeachBlanking,
        TeachFixedBlanking,
        Floating,
        ReduceResolution,
        Reduced,
        ReducedResolutionModeType2,
        Single,
        Double,
        Cascaded,
        FixedZoneMuting,
        DualZoneMuting,
        FixedWithZoneMutingWith2I1,
        FixedWithZoneMutingWith2I2,

        /// <summary>The zone types by the number the configuration file holds (type of blanking in zone).</summary>
        Type0 = 0,
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
        Type4 = 4,
        Type5 = 5,
        Type6 = 6,
        Type7 = 7
    }
}
