using LORLEVEX.Utilities.Logging;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Class to encapsulate the application logger
    /// </summary>
    static class Logger
    {
        /// <summary>
        /// The instance of the logger.  It is a static variable and read only to ensure it's not switched out under the application
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
