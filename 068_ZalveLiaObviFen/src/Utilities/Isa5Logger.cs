using System;
using log4net;

namespace ZalveLia.ObviFen.Utilities
{
    /// <summary>
    /// Static class for ZalveLia Log4Net logs
    /// </summary>
    public static class Isa5Logger
    {
        /// <summary>
        /// The logger name is the full type name, so log4net configuration must target that name.
        /// </summary>
        static Isa5Logger()
        {
            // init the variable used to access this class logger
            Logger = LogManager.GetLogger(typeof (Isa5Logger).FullName);
        }

        /// <summary>
        /// Gets the logger of this class
        /// </summary>
        public static ILog Logger { get; private set; }

        /// <summary>
        /// Logs an error with the provided message and the stack trace of the code that caused the error
        /// </summary>
        public static void AssertAndLogError(string errorMessage)
        {
            // Skipping frame 1 drops AssertAndLogError itself so the trace starts at the caller;
            // true asks for file and line info where symbols exist.
            Logger.Error(errorMessage + Environment.NewLine + new System.Diagnostics.StackTrace(1, true));
        }
    }
}
