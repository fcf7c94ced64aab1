namespace LORLEVEX.Comm.EtherNetIP
{
    using LORLEVEX.Utilities.Logging;

    /// <summary>
    /// Class for logger of EtherNetIP
    /// </summary>
    internal static class Logger
    {
        /// <summary>
        /// Represents the logger instance
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
