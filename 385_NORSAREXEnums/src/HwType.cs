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

        /// <summary>The type letters of the 450L catalog numbers ("450L-E4FL0300YD").</summary>
        B = Standard,
        E = Enhanced,
        EMDType = Enhanced
    }
}
