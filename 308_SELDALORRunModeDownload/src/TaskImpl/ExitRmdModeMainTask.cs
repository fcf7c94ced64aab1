/*
 * Main task whose subtasks set the run-mode-change mode to none and then fire the mode-changed
 * event; its list is the same as CleanRmdModeMainTask's.
 */
using System.Collections.Generic;
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ExitRmdModeMainTask : AbstractMainTask
    {
        // constructors
        internal ExitRmdModeMainTask() : base()
        {
            Initialize();
        }

        // concrete implementation
        internal override IList<IRmdExecutableTask> GetSubtasks()
        {
            var subtasks = new List<IRmdExecutableTask>();
            subtasks.Add(new ChangeRmdModeToNoneSubtask());
            subtasks.Add(new FireRmdModeChangeEventSubtask());
            return subtasks;
        }
    }
}
