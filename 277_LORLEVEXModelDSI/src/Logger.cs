/*
 * Holds the one shared Log instance used across this namespace.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Model.DSI
{
    static class Logger
    {
        public static readonly Log Instance = Log.GetLogger();
    }
}
