/*
 * Main task whose subtasks leave test-logic mode and then fire the mode-changed event, which
 * carries the mode read after that change.
 */
using System.Collections.Generic;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ExitTestLogicModeMainTask : AbstractMainTask
    {
        // constructors
        internal ExitTestLogicModeMainTask() : base()
        {
            Initialize();
        }

        // concrete implementation
        internal override IList<IRmdExecutableTask> GetSubtasks()
        {
            var subtasks = new List<IRmdExecutableTask>();
            subtasks.Add(new ChangeTestLogicModeToEditModeSubtask());
            subtasks.Add(new FireRmdModeChangeEventSubtask());
            return subtasks;
        }
    }
}
