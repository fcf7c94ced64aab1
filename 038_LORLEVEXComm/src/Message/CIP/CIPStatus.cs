namespace LORLEVEX.Comm.Message.CIP
{
    /// <summary>
    /// Status of a CIP response as the transport reports it (CIPResponse.Status): 0 when the
    /// request was carried and answered.
    /// </summary>
    public static class CIPStatus
    {
        public const int Success = 0;
    }

    /// <summary>
    /// CIP general status codes, as the file manager's calls return them: 0 is success.
    /// </summary>
    public static class CIPGeneralStatusCodes
    {
        public const int SUCCESS = 0;
    }
}
