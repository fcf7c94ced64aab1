/*
 * Main task whose subtasks enter run-mode-change mode, fire the mode-changed event with the mode
 * read after that change, and close a tool window found by a fixed GUID if one is open.
 */
using System.Collections.Generic;
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class EnterRmdModeMainTask : AbstractMainTask
    {
        // constructors
        internal EnterRmdModeMainTask() : base()
        {
            Initialize();
        }

        // concrete implementation
        internal override IList<IRmdExecutableTask> GetSubtasks()
        {
            var subtasks = new List<IRmdExecutableTask>();
            subtasks.Add(new ChangeRmdModeToInProcessSubtask());
            subtasks.Add(new FireRmdModeChangeEventSubtask());
            subtasks.Add(new CloseToolWindowSubTask());
            return subtasks;
        }
    }
}
