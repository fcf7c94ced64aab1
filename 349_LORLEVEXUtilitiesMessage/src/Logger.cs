using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// This class is a wrapper around a logging interface as a means to provide a static logger object throughout this 
    /// namespace and for the classes that use namespace.
    /// </summary>
    internal static class Logger
    {
        /// <summary>
        /// A static reference to the static logger for this class to use
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
