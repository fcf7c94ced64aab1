using System;
using EnvDTE;
using EnvDTE80;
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
        /// Opens the Error List window with its errors and warnings shown or hidden. Outside the
        /// shell nothing is opened.
        /// </summary>
        public static void BringUpErrorListWindow(bool showErrors, bool showWarnings)
        {
            DTE2 dte = Package.GetGlobalService(typeof(DTE)) as DTE2;
            if (dte == null)
                return;

            ErrorList errorList = dte.ToolWindows.ErrorList;
            errorList.ShowErrors = showErrors;
            errorList.ShowWarnings = showWarnings;
            errorList.Parent.Activate();
        }

        /// <summary>
        /// Removes every message the provider has put in the Error List.
        /// </summary>
        public static void ClearError(ErrorListProvider provider)
        {
            if (provider != null)
                provider.Tasks.Clear();
        }

        /// <summary>The number of errors the Error List shows; 0 outside the shell.</summary>
        public static int GetBuildErrorNumber()
        {
            return CountErrorItems(vsBuildErrorLevel.vsBuildErrorLevelHigh);
        }

        /// <summary>The number of warnings the Error List shows; 0 outside the shell.</summary>
        public static int GetBuildWarningNumber()
        {
            return CountErrorItems(vsBuildErrorLevel.vsBuildErrorLevelMedium);
        }

        private static int CountErrorItems(vsBuildErrorLevel level)
        {
            DTE2 dte = Package.GetGlobalService(typeof(DTE)) as DTE2;
            if (dte == null)
                return 0;

            ErrorItems items = dte.ToolWindows.ErrorList.ErrorItems;
            int count = 0;
            for (int i = 1; i <= items.Count; i++)
            {
                if (items.Item(i).ErrorLevel == level)
                    count++;
            }
            return count;
        }
    }
}
