using System;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Splits a progress description into the full text and its first line. A description built by
    /// nested progress can hold several lines.
    /// </summary>
    public class TaskUpdateData
    {
        public double PercentDone { get; private set; }

        public string CurrentTask { get; private set; }

        public object UserToken { get; private set; }

        public string TopLevelTask { get; private set; }

        /// <summary>
        /// May have newlines in it from child progress
        /// </summary>
        public TaskUpdateData(string currentTask, double percentDone, object userToken)
        {
            CurrentTask = currentTask;
            PercentDone = percentDone;
            UserToken = userToken;

            // The search starts at index 1 (0 for an empty string), so currentTask must be non-null.
            // "Copying\r\nfile.dll" gives TopLevelTask "Copying".
            int index = currentTask.IndexOf(Environment.NewLine, Math.Min(1, currentTask.Length), StringComparison.Ordinal);

            if(index >= 0)
            {
                TopLevelTask = currentTask.Substring(0, index);
            }
            else
            {
                TopLevelTask = currentTask;
            }
        }
    }
}
