using System;

namespace NORSAREX.Enums
{
    /// <summary>
    /// Resolution reduction a blanking zone causes. The types of neighbouring zones are OR-ed
    /// together, so the combined members are the unions of the single ones; a zone in pure mode
    /// adds nothing.
    /// </summary>
    [Flags]
    public enum BlankingReducedResolutionEnum
    {
        NoBlanking = 0,
        PureMode = 0,
        Fixed = 1,
        FixedWithFixed = 2,
        FixedZoneMuting = 4,
        FixedZoneMutingWith2I1 = 8,
        FixedZoneMutingWith2I2 = 16,
        DualZoneMuting = 32,
        ReducedResolutionModeType1 = 64,
        ReducedResolutionModeType2 = 128,
        ReducedResolutionModeType3 = 256,
        FixedWithMutingWith2I1 = 512,
        FixedWithMutingWith2I2 = 1024,
        DualZoneMutingOsso = 2048,
        DualZoneMutingErc = 4096,
        DualZoneMutingOssoSwitching = 8192,
        DualZoneMutingErcSwitching = 16384,
        DualZoneMutingERCB2 = 32768,
        FixedWithFixedZoneMuting = FixedWithFixed | FixedZoneMuting,
        ReducedResolutionModeType1WithFixed = ReducedResolutionModeType1 | FixedWithFixed,
        ReducedResolutionModeType1WithoutFixed = ReducedResolutionModeType1 | Fixed,
        DualZoneMutingFixed = DualZoneMuting | FixedWithFixed,
        DualZoneMutingReducedResolutionModeType2 = DualZoneMuting | ReducedResolutionModeType2,
        DualZoneMutingOssoWithFixed = DualZoneMutingOsso | FixedWithFixed,
        DualZoneMutingOssoWithRrm2 = DualZoneMutingOsso | ReducedResolutionModeType2,
        DualZoneMutingOssoSwitchingWithFixed = DualZoneMutingOssoSwitching | FixedWithFixed,
        DualZoneMutingOssoSwitchingWithRrm2 = DualZoneMutingOssoSwitching | ReducedResolutionModeType2,
        DualZoneMutingErcWithFixed = DualZoneMutingErc | FixedWithFixed,
        DualZoneMutingErcWithRrm2 = DualZoneMutingErc | ReducedResolutionModeType2,
        DualZoneMutingErcSwitchingWithFixed = DualZoneMutingErcSwitching | FixedWithFixed,
        DualZoneMutingErcSwitchingWithRrm2 = DualZoneMutingErcSwitching | ReducedResolutionModeType2
    }
}
