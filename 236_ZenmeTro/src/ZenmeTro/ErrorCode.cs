namespace ZenmeTro
{
    /// <summary>Return codes of the DeviceAccess calls.</summary>
    public static class ErrorCode
    {
        /// <summary>The call succeeded (every other code is a failure).</summary>
        public const int NO_ERROR = 0;
    }
}
