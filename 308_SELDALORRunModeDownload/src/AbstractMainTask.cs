/*
 * Runs a fixed list of subtasks in order. A subclass fills the list by calling Initialize, which
 * copies what GetSubtasks returns, and Execute then calls each subtask in list order.
 */
using System.Collections.Generic;

namespace SELDALOR.RunModeDownload
{
    abstract class AbstractMainTask : IRmdExecutableTask
    {
        private readonly List<IRmdExecutableTask> _subtasks = new List<IRmdExecutableTask>();

        internal AbstractMainTask()
        {
        }

        /// <summary>
        /// The subclass must call this, or Execute runs nothing. A null list from GetSubtasks is
        /// ignored.
        /// </summary>
        protected void Initialize()
        {
            var subs = this.GetSubtasks();
            if (subs != null)
            {
                _subtasks.AddRange(subs);
            }
        }

        internal abstract IList<IRmdExecutableTask> GetSubtasks();


        public  void Execute()
        {
            foreach (var task in _subtasks)
            {
                task.Execute();
            }
        }
    }
}
