namespace NORSAREX.Enums
{
    /// <summary>Detection resolution of a light curtain.</summary>
    public enum HwResolution
    {
        Finger,
        Mode14mm,
        Res30mm = 3,

        /// <summary>The 450L resolutions; the value is the resolution in mm.</summary>
        Resolution14mm = 14,
        Resolution30mm = 30,

        /// <summary>The resolution letters of the 450L catalog numbers (finger, hand).</summary>
        F = Resolution14mm,
        H = Resolution30mm
    }
}
