namespace ZalveLia.DotNet.Log
{
    using log4net;

    /// <summary>
    /// The library's logger: one log4net logger, named after this class, so a log4net
    /// configuration sets its level and appenders under "ZalveLia.DotNet.Log.Log".
    /// </summary>
    public static class Log
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Log));

        public static ILog GetLogger()
        {
            return Logger;
        }
    }
}
