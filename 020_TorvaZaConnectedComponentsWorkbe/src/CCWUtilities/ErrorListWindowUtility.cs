using System;
using Microsoft.VisualStudio.Shell;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// This class provides utility methods that put messages in the Error List window
    /// through a package's error list provider.
    /// </summary>
    public static class ErrorListWindowUtility
    {
        /// <summary>
        /// Adds a message of the given category to the provider's tasks and shows the Error List.
        /// </summary>
        public static void AddError(ErrorListProvider provider, TaskErrorCategory errorCategory, TaskCategory category, string message)
        {
            if (provider == null || string.IsNullOrEmpty(message))
                return;

            var task = new ErrorTask
            {
                ErrorCategory = errorCategory,
                Category = category,
                Text = message
            };
            provider.Tasks.Add(task);
            provider.Show();
        }

        /// <summary>
        /// Removes every message the provider has put in the Error List.
        /// </summary>
        public static void ClearError(ErrorListProvider provider)
        {
            if (provider != null)
                provider.Tasks.Clear();
        }
    }
}
