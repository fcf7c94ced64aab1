namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Verification state as the view shows it.
    /// </summary>
    public enum VerifyImageStates
    {
        Offline,
        Verified,
        Unverified,
        // Online but the device's configuration is not verified (263's device graphic).
        Partialy
    }

    public enum eProcessorType : byte
    {
        /// <summary>
        /// Processor ids used to address safety files.
        /// </summary>
        Processor_A = 10,
        Processor_B = 11,
    }

    public enum eVerifiedStatus : byte
    {
        /// <summary>
        /// Status byte values; NotVerified is decimal 60, not hex.
        /// </summary>
        Verified    = 0xAA,
        NotVerified = 60,
    }
}
