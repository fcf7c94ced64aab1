namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// Represents the time units used for cadential time and advanced cadential time properties.
    /// </summary>
    public enum EnumCycleTimeUnits
    {
        /// <summary>
        /// Time unit in milliseconds.
        /// </summary>
        ms = 0x1,

        /// <summary>
        /// Time unit in microseconds.
        /// </summary>
        µs = 0x2,
    }
}
