using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// Internal Logging class for this module only.
    /// </summary>
    internal static class Logger
    {
        /// <summary>
        /// The instance of the module logger
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
