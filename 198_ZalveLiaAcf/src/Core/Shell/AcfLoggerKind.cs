namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Log Kind
    /// </summary>
    public enum AcfLoggerKind
    {
        /// <summary>
        /// Debug log type
        /// </summary>
        Debug = 0,

        /// <summary>
        /// Info log type
        /// </summary>
        Info = 1,

        /// <summary>
        /// Warn log type
        /// </summary>
        Warn = 2,

        /// <summary>
        /// Error log type
        /// </summary>
        Error = 3,

        /// <summary>
        /// Fatal log type
        /// </summary>
        Fatal = 4
    }
}
