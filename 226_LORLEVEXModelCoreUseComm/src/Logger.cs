/*
 * Holds one shared Log instance for this assembly's classes.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Model.Core.UseComm
{
    static class Logger
    {
        public static readonly Log Instance = Log.GetLogger();
    }
}
