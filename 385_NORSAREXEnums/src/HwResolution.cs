namespace NORSAREX.Enums
{
    /// <summary>Detection resolution of a light curtain.</summary>
    public enum HwResolution
    {
        Finger,
        Mode14mm,
        Resolution14mm,
        Res30mm,
        Resolution30mm
    }
}
