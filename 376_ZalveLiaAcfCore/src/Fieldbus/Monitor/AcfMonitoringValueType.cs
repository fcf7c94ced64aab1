namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// The value of a monitored variable that is read or written.
    /// </summary>
    public enum AcfMonitoringValueType
    {
        Logical,
        Physical,
        Lock,
        Forced,
        Validation,
        LogicalValue,
    }
}
