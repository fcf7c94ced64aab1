namespace LORLEVEX.OperationComponents
{
    using LORLEVEX.Utilities.Logging;

    /// <summary>
    /// Shared log instance for this assembly.
    /// </summary>
    internal static class Logger
    {
        /// <summary>
        /// A Instance of the Log.
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
