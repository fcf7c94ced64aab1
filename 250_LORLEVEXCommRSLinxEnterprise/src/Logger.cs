/*
 * Gives this assembly one shared Log, obtained once from Log.GetLogger.
 */
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
    static internal class Logger {
        #region Public Fields

        public static readonly Log Instance = Log.GetLogger();
        #endregion Public Fields
    }
}
