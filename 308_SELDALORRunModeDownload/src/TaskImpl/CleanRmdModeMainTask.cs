/*
 * Main task whose subtasks set the run-mode-change mode to none and then fire the mode-changed
 * event. The event subtask reads the mode when it executes, so it is listed after the change. The
 * list matches ExitRmdModeMainTask's.
 */
using System.Collections.Generic;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class CleanRmdModeMainTask : AbstractMainTask
    {
        // constructor
        internal CleanRmdModeMainTask() : base()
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
