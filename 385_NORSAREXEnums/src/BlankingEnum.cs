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
        FixedWithZoneMutingWith2I2
    }
}
