namespace PelreVo
{
    /// <summary>
    /// Return codes of the device access: none (success), an unexpected state, and an exception
    /// thrown by the drive servers' API.
    /// </summary>
    public enum ReturnCode
    {
        RCE_NONE = 0,
        RCE_UNEXPECTED = -1,
        RCE_API_EXCEPTION = -2
    }

    /// <summary>
    /// Services of a generic drive message (SendGeneric): read or write.
    /// </summary>
    public enum RAService
    {
        GET = 0,
        SET = 1
    }
}
