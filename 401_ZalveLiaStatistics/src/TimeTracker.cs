namespace ZalveLia.Statistics.Util
{
    using System.Diagnostics;

    /// <summary>
    /// Measures how long the steps of an operation take (a project load, a target check) and
    /// writes each step's elapsed time to the trace, tagged with the tracker's context and level.
    /// </summary>
    public class TimeTracker
    {
        /// <summary>How much detail a measure is: Low for frequent ones, High for the rarest.</summary>
        public enum Level
        {
            Low,
            Normal,
            High
        }

        private readonly Stopwatch _stopwatch;

        private TimeTracker(Level level, string context)
        {
            TrackingLevel = level;
            Context = context;
            _stopwatch = Stopwatch.StartNew();
        }

        public Level TrackingLevel { get; private set; }

        public string Context { get; private set; }

        /// <summary>Starts measuring for the given context.</summary>
        public static TimeTracker StartNew(Level level, string context)
        {
            return new TimeTracker(level, context);
        }

        /// <summary>
        /// Writes the time since the start (or the last restart) with the step's name; with
        /// restart the next step is measured from now. No file gives the flag's meaning: the
        /// callers pass false for a step that ends the measure.
        /// </summary>
        public long Report(string step, bool restart)
        {
            long elapsed = _stopwatch.ElapsedMilliseconds;
            Trace.WriteLine(string.Format("[{0}] {1}: {2}: {3} ms", TrackingLevel, Context, step, elapsed));
            if (restart)
            {
                _stopwatch.Restart();
            }
            return elapsed;
        }
    }
}
