namespace JALROTIX.PVcCommonLibrary
{
    /// <summary>
    /// Result codes that the panel tools compare against: the communication driver's Connect and
    /// OpenConnection return COMM_ERROR_SUCCESS (0) on success, shell calls S_OK (0).
    /// </summary>
    public static class NativeMethods
    {
        public const int COMM_ERROR_SUCCESS = 0;

        public const int S_OK = 0;
    }

    /// <summary>
    /// The terminal's own error code for "no error", as the password service answers it.
    /// </summary>
    public static class CIPConstants
    {
        public const int kErrNone = 0;
    }
}
