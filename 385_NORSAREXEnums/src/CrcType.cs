namespace NORSAREX.Enums
{
    /// <summary>When a configuration CRC is checked: always, or only until the first change.</summary>
    public enum CrcType
    {
        CRCAlways,
        CRCUntilFirstChange
    }
}
