namespace ZalveLia.Statistics.Util
{
    using System.Diagnostics;

    /// <summary>
    /// A record of a user action with the time it took (096's CommandsManager logs each command).
    /// </summary>
    public interface ICsvLogger
    {
        /// <summary>
        /// Writes one comma-separated record: the fields, then the milliseconds since the logger
        /// was started.
        /// </summary>
        void InsertRecordWithDeltaTime(string project, string element, string action);
    }

    /// <summary>
    /// Starts a logger measuring from now; its records go to the trace, as TimeTracker's do.
    /// </summary>
    public static class CsvLoggerFactory
    {
        public static ICsvLogger StartNew()
        {
            return new CsvLogger();
        }

        private class CsvLogger : ICsvLogger
        {
            private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

            public void InsertRecordWithDeltaTime(string project, string element, string action)
            {
                Trace.WriteLine(string.Join(",", project, element, action, _stopwatch.ElapsedMilliseconds));
            }
        }
    }
}
