namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// The quality of a monitored value.
    /// </summary>
    public enum AcfMonitoringValueQuality
    {
        Good,
        QUALITY_GOOD,
        QUALITY_BAD_NOT_CONNECTED,
        Unauthorized,
        Bad,
    }
}
