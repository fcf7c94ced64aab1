/*
 * Main task whose subtasks enter test-logic mode and then fire the mode-changed event, listed
 * after the change so the event carries the mode just set.
 */
using System.Collections.Generic;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class EnterTestLogicMainTask : AbstractMainTask
    {
        // constructors
        internal EnterTestLogicMainTask() : base()
        {
            Initialize();
        }

        // concrete implementation
        internal override IList<IRmdExecutableTask> GetSubtasks()
        {
            var subtasks = new List<IRmdExecutableTask>();
            subtasks.Add(new ChangeTestLogicModeToInProcessSubtask());
            subtasks.Add(new FireRmdModeChangeEventSubtask());
            return subtasks;
        }
    }
}
