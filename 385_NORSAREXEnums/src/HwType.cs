namespace NORSAREX.Enums
{
    /// <summary>Hardware family of a light-curtain device.</summary>
    public enum HwType
    {
        Standard,
        Enhanced,
        Flexi,
        LightCurtain,
        MutedLightCurtain,
        Scanner,
        MLC,
        SIMPLEX,
        M4,
        B,
        EMDType
    }
}
