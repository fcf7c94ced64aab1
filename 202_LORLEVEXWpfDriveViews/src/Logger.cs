/*
 * Holds one shared Log, fetched once from Log.GetLogger, for this assembly.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.WpfDriveViews
{
    internal static class Logger
    {
        /// <summary>
        /// Log object
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
