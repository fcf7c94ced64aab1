/*
 * Maps a TaskTypes value to a new main task for that operation. The task is wrapped in
 * RmdExecutableTaskDecorator, so failures reach callers as CCWException. Each call builds fresh
 * instances.
 */
using SELDALOR.RunModeDownload.TaskImpl;

namespace SELDALOR.RunModeDownload
{
    internal static class RmdExecutableTaskFactory
    {
        internal static IRmdExecutableTask GetExecutableTask(TaskTypes type)
        {
            // This stays null for any TaskTypes value that none of the checks below match.
            IRmdExecutableTask executableTask = null;

            // The checks are independent, and each returns as soon as its type matches.
            if (type == TaskTypes.EnterRmdMode)
            {
                executableTask = new RmdExecutableTaskDecorator(new EnterRmdModeMainTask());
                return executableTask;
            }

            if (TaskTypes.ExitRmdMode == type)
            {
                executableTask = new RmdExecutableTaskDecorator(new ExitRmdModeMainTask());
                return executableTask;
            }

            if (TaskTypes.EnterTestLogic == type)
            {
                executableTask = new RmdExecutableTaskDecorator(new EnterTestLogicMainTask());
                return executableTask;
            }

            if (TaskTypes.ExitTestLogic == type)
            {
                executableTask = new RmdExecutableTaskDecorator(new ExitTestLogicModeMainTask());
                return executableTask;
            }

            if (TaskTypes.CleanRmdMode == type)
            {
                executableTask = new RmdExecutableTaskDecorator(new CleanRmdModeMainTask());
                return executableTask;
            }

            if (TaskTypes.DownloadAction == type)
            {
                executableTask = new RmdExecutableTaskDecorator(new DownloadActionMainTask());
                return executableTask;
            }

            // Reached only when no type matched, so the result is null and callers must handle
            // that.
            return executableTask;
        }
    }
}
