namespace LORLEVEX.Utilities.Logging
{
    /// <summary>
    /// Singleton class wrapping the static Log entity.
    /// Conceped to provide a singleton interface which complies better with the 
    /// object binding support,
    /// while maintaining the static benefit of not requiring to be instantiated. 
    /// </summary>
    internal static class Logger
    {
        /// <summary>
        /// Created when the class is first touched; GetLogger() runs here, so the logger is named
        /// after this assembly.
        /// </summary>
        public static readonly Log Instance = Log.GetLogger();
    }
}
