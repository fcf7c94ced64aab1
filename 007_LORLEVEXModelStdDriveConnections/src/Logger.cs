/*
 * Holds one shared logger instance, created once, for this namespace's classes.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Model.StdDrive.Connections
{
    static class Logger
    {
        public static readonly LORLEVEX.Utilities.Logging.Log Instance = LORLEVEX.Utilities.Logging.Log.GetLogger();
    }
}
