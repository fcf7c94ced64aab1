namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// Connection type field (bits 13 and 14) of the network connection parameters of a Forward
    /// Open, as the CIP specification numbers it.
    /// </summary>
    public enum NetworkConnectionType : byte
    {
        Null = 0,
        Multicast = 1,
        PointToPoint = 2,
        Reserved = 3
    }
}
