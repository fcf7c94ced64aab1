/*
 * Main task with a single subtask, which starts an ordinary download only when run-mode-change is
 * not available.
 */
using System.Collections.Generic;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class DownloadActionMainTask : AbstractMainTask
    {
        // constructor
        internal DownloadActionMainTask() : base()
        {
            Initialize();
        }

        // concrete implementation
        internal override IList<IRmdExecutableTask> GetSubtasks()
        {
            var subtasks = new List<IRmdExecutableTask>();
            subtasks.Add(new ExecuteDownloadActionSubtask());
            return subtasks;
        }
    }
}
