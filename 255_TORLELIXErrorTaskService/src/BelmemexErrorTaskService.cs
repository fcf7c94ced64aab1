using System;
using System.Collections.Generic;

using TORLELIX.ModelInterface;
using TORLELIX.Utility;

using Microsoft.VisualStudio.Shell;
// The served shell SDK names the error-list entry type TaskListItem.
using BelmemexTask = Microsoft.VisualStudio.Shell.TaskListItem;

namespace TORLELIX.ErrorTaskService
{
    public class BelmemexErrorTaskService : IErrorTaskService
    {
        private readonly List<ErrorTask> errorTasks_ = new List<ErrorTask>();

        public BelmemexErrorTaskService ()
        {
            ErrorTaskProvider = new ErrorListProvider(ShellUtils.GetServiceProvider());
        }

        /// <summary>
        /// Variable to hold the error list provider.
        /// </summary>
        private ErrorListProvider ErrorTaskProvider { get; set; }

        /// <summary>
        /// List of error tasks 
        /// </summary>
        public List<ErrorTask> ErrorTasks
        {
            get { return errorTasks_; }
        }

        /// <summary>
        /// Brings up the error list in visual studio
        /// </summary>
        public void ShowErrorPane()
        {
            this.ErrorTaskProvider.BringToFront();
        }

        /// <summary>
        /// Adds the specified task
        /// </summary>
        /// <param name="task">Task to add to tasklist</param>
        /// <param name="isShownInVs">If true, the task is also added to the error list</param>
        public void AddErrorTask(ErrorTask task, bool isShownInVs = true)
        {
            // A null task is ignored without an error.
            if (task == null)
            {
                return;
            }

            // Hook up the navigation event
            task.Navigate += OnErrorNavigating;
            this.errorTasks_.Add(task);

            // The task is tracked locally and its navigation hooked either way; only its
            // visibility in the IDE error list depends on this flag.
            if (isShownInVs)
            {
                // Add it to the error provider
                this.ErrorTaskProvider.Tasks.Add(task);
            }
        }

        /// <summary>
        /// Clears all the errors
        /// </summary>
        /// <param name="isAll">IsAll boolean, if true means clear local + all error pane items, otherwise clears local + only our error pane items</param>
        public void ClearErrors(bool isAll)
        {
            // The local list is cleared first, so it empties even when there is no provider to
            // clear.
            this.ErrorTasks.Clear();

            if (this.ErrorTaskProvider == null)
            {
                return;
            }

            if (isAll)
            {
                // Clears every entry in the error list, including ones this service did not add.
                this.ErrorTaskProvider.Tasks.Clear();
                return;
            }

            // Clear all of our tasks
            List<BelmemexTask> toRemove = new List<BelmemexTask>();
            foreach (var item in this.ErrorTaskProvider.Tasks)
            {
                BelmemexTask task = item as BelmemexTask;
                // Only tasks that also implement IErrorTask count as ours. Plain ErrorTask entries
                // from other sources stay in the error list.
                if (task != null && (item is IErrorTask))
                {
                    // We only remove our BELMEMEX error tasks
                    toRemove.Add(task);
                }
            }

            // Removal happens in a second pass because changing Tasks while enumerating it in the
            // loop above would break the enumeration.
            foreach (BelmemexTask task in toRemove)
            {
                this.ErrorTaskProvider.Tasks.Remove(task);
            }
        }

        #region Navigation Event

        /// <summary>
        /// Event cache list of error nav events 
        /// </summary>
        private EventHandler<EventArgs> errorNavigateEvent_;

        /// <summary>
        /// Error Navigation Event, raised when an error task is navigated to.
        /// </summary>
        public event EventHandler<EventArgs> ErrorNavigation
        {
            add
            {
                // Lock-free add: read the current delegate, build a combined one, and publish it
                // only if no other thread swapped the field meanwhile; otherwise retry with the
                // value just read.
                EventHandler<EventArgs> previous = errorNavigateEvent_;
                EventHandler<EventArgs> current;
                do
                {
                    current = previous;
                    EventHandler<EventArgs> newEvent = (EventHandler<EventArgs>)Delegate.Combine(current, value);
                    previous = System.Threading.Interlocked.CompareExchange(ref errorNavigateEvent_, newEvent, current);
                }
                while (previous != current);
            }
            remove
            {
                // Same compare-and-swap loop as add. Removing a handler that is not subscribed
                // leaves the list unchanged, so the loop ends on its first pass.
                EventHandler<EventArgs> previous = errorNavigateEvent_;
                EventHandler<EventArgs> current;
                do
                {
                    current = previous;
                    EventHandler<EventArgs> newEvent = (EventHandler<EventArgs>)Delegate.Remove(current, value);
                    previous = System.Threading.Interlocked.CompareExchange(ref errorNavigateEvent_, newEvent, current);
                }
                while (previous != current);
            }
        }

        /// <summary>
        /// Raises the error navigation event.
        /// </summary>
        private void OnErrorNavigating(object sender, EventArgs e)
        {
            // Invoke the event
            if (errorNavigateEvent_ != null)
            {
                // Subscribers always receive EventArgs.Empty, not the arguments the task raised,
                // while the navigated task is passed through as sender.
                errorNavigateEvent_(sender, EventArgs.Empty);
            }
        }

        #endregion
    }
}
