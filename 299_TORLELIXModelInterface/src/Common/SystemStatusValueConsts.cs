namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Status values reported by the device; each byte value matters.
    /// </summary>
    public static class SystemStatusValueConsts
    {
        /// <summary>
        /// Errors the device reports, from none through recoverable to non-recoverable.
        /// </summary>
        public enum ErrorTypes : byte
        {
            NoError,
            Recoverable,
            NonRecoverable
        }

        public enum DeviceModes : byte
        {
            /// <summary>
            /// Program must stay 0, because Run takes the next value.
            /// </summary>
            Program = 0,
            Run,
            // No file gives the device's byte for this mode; the next free value is taken.
            Monitoring
        }

        public enum AckStates : byte
        {
            /// <summary>
            /// Outcome of a device acknowledgement.
            /// </summary>
            Unknown,
            Success,
            Failed,
            // No file gives the device's bytes for these two; the next free values are taken.
            TimedOut,
            Starting
        }

        public enum VerfiedStates : byte
        {
            /// <summary>
            /// Unverified is 0 and verified is 1.
            /// </summary>
            Unverified,
            verified,
        }

        public enum ProtectStates : byte
        {
            /// <summary>
            /// Starts at 1, so Unprotected is 2.
            /// </summary>
            Protected = 1,
            Unprotected,
        }

        public enum RevertStates : byte
        {
            /// <summary>
            /// Values run from 0 to 5 in the order of the revert sequence.
            /// </summary>
            Idel = 0,
            Downloading,
            DownloadCompleted,
            Configuring,
            ConfigurationCompleted,
            RevertAvailable
        }
    }
}
