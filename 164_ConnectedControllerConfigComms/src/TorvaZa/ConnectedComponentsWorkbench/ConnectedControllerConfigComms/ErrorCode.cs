namespace TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms
{
    /// <summary>
    /// Results of CIPConnectionWrapper.SendCIPServiceCode2: the reply's general status, 0 for
    /// success. A service that runs on in the controller (a backup, a restore) answers pending
    /// until it is done (no file gives that status's number: a vendor-specific one is taken).
    /// </summary>
    public static class ErrorCode
    {
        public const int RA_SUCCESS = 0;
        public const int RA_CIP_SERVICE_ACK_SUCCESS = 0;
        public const int RA_CIP_SERVICE_ACK_OP_PENDING = 0xD0;
    }
}
