using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Logger for this project.
    /// </summary>
    static class Logger
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by this project.
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
