using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Collects validation and runtime errors for the Visual Studio error list pane.
    /// </summary>
    public interface IErrorTaskService
    {
        /// <summary>
        /// Show error pane window.
        /// </summary>
        void ShowErrorPane();     
        /// <summary>
        /// Clear all error list
        /// </summary>
        /// <param name="isAll">
        /// true: clear all error list
        /// false: clear error list identified by param sender
        /// </param>
        void ClearErrors(bool isAll);
        /// <summary>
        /// Add single error into error pane list.
        /// </summary>
        /// <param name="task"></param>
        void AddErrorTask(ErrorTask task, bool isShownInVs = true);

        /// <summary>
        /// Get error task list.
        /// </summary>
        List<ErrorTask> ErrorTasks { get; }
        /// <summary>
        /// Raised when the user navigates from an error entry to its source.
        /// </summary>
        event EventHandler<EventArgs> ErrorNavigation;
    }
}
