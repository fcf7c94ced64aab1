using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// CCWErrorTaskServiceProvider Class: Manages error list in VS shell.
    /// </summary>
    public class CCWErrorTaskServiceProvider : IErrorTaskService, IDisposable
    {
        /// <summary>
        /// Private TaskProvider Instance
        /// </summary>
        private ErrorListProvider taskProvider;

        /// <summary>
        /// Constructor : Custom Service provider
        /// </summary>
        /// <param name="sp"></param>
        public CCWErrorTaskServiceProvider(ServiceProvider sp)
        {
            taskProvider = new ErrorListProvider(sp);
        }

        /// <summary>
        /// AddErrorTask: Add Error to the error task list window
        /// </summary>
        /// <param name="error">Build error to add</param>
        /// <returns></returns>
        public int AddErrorTask(Micro800BuildError error)
        {
            // Line and column are set to 0 because the errors refer to a configuration page, not
            // to a text position.
            CCWErrorTask tasks = new CCWErrorTask()
            {
                Error = error,
                Text = error.Description,
                Document = error.Document,
                Line = 0,
                Column = 0
            };

            // Types other than Error, Warning and Message keep the task's default priority.
            switch (error.Type)
            {
                case CCWBuildErrorType.Error:
                    tasks.Priority = TaskPriority.High;
                    break;
                case CCWBuildErrorType.Warning:
                    tasks.Priority = TaskPriority.Normal;
                    break;
                case CCWBuildErrorType.Message:
                    tasks.Priority = TaskPriority.Low;
                    break;
            }
            tasks.Category = TaskCategory.BuildCompile;
            tasks.FeatureCategory = error.FeatureCategory;
            tasks.HierarchyItem = null;
            // A new handler is attached to each task, so choosing an entry in the error list calls
            // OnErrorNavigation with that task as sender.
            tasks.Navigate += new EventHandler(OnErrorNavigation);
            // The cast relies on CCWBuildErrorType values matching TaskErrorCategory by number.
            tasks.ErrorCategory = (TaskErrorCategory)error.Type;

            // The returned value is the position reported by the task collection's Add.
            return taskProvider.Tasks.Add(tasks);
        }

        /// <summary>
        /// Clear the collected tasks and update the task list
        /// </summary>
        public void Clear()
        {
            // This removes every task this provider added to the error list.
            taskProvider.Tasks.Clear();
        }

        /// <summary>
        /// Call back method: Triggers on navigation of error item and forwards it to the error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnErrorNavigation(object sender, EventArgs args)
        {
            // Tasks not created here, or created with no Error, are ignored.
            CCWErrorTask errorTask = sender as CCWErrorTask;
            if (errorTask != null && errorTask.Error != null)
            {
                errorTask.Error.OnNavigate();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize is called even though no finalizer is defined here, following the
            // standard dispose pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of IDisposable pattern
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The error list provider is released only on explicit disposal.
                taskProvider.Dispose();
            }
        }

        #endregion
    }
}
