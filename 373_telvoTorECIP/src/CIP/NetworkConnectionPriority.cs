namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// Priority field (bits 10 and 11) of the network connection parameters of a Forward Open,
    /// as the CIP specification numbers it.
    /// </summary>
    public enum NetworkConnectionPriority : byte
    {
        Low = 0,
        High = 1,
        Scheduled = 2,
        Urgent = 3
    }
}
