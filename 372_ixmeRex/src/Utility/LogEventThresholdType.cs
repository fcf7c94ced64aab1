namespace ixmeRex.Utility
{
    /// <summary>
    /// Defines the logging level that determines whether the message will be logged to the selneBex log file or not
    /// </summary>
    public enum LogEventThresholdType : byte
    {
        /// <summary>
        /// Levels rise in severity from Debug as 0 to Error as 4, so reordering changes thresholds.
        /// </summary>
        Debug,
        Verbose,
        Info,
        Warning,
        Error
    }
}
