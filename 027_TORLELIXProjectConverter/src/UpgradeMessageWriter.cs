/*
 * Sends upgrade messages to the error task list and the general output pane. The list overload
 * clears the existing error tasks, writes each message through the single-message overload, then
 * shows the error pane. Each message becomes an error task and an output line with its category's
 * localized prefix, and GetTaskErrorCategory supplies both the task category and the prefix.
 */
using System.Collections.Generic;
using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using System;
using Microsoft.VisualStudio.Shell;

namespace TORLELIX.ProjectConverter
{
    public static class UpgradeMessageWriter
    {
        private static GSRLogger logger_;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        private static IErrorTaskService ErrorTaskService
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IErrorTaskService)) as IErrorTaskService; }
        }

        /// <summary>
        /// Errors are cleared even for a null list, so passing null just empties the error list
        /// without showing the pane.
        /// </summary>
        public static void Write(IEnumerable<UpgradeMessage> msgList)
        {
            ErrorTaskService.ClearErrors(true);

            if (msgList == null)
            {
                return;
            }

            foreach (var msg in msgList)
            {
                Write(msg);
            }

            ErrorTaskService.ShowErrorPane();
        }

        /// <summary>
        /// Null entries are skipped, so a list that contains nulls still writes its other messages.
        /// </summary>
        public static void Write(UpgradeMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            AddErrorTask(msg);
            WriteMessageInOutputWindow(msg);
        }

        private static void AddErrorTask(UpgradeMessage msg)
        {
            string categoryPrefix;
            TaskErrorCategory errorCategory = GetTaskErrorCategory(msg.Category, out categoryPrefix);
            ErrorTaskService.AddErrorTask(new GSRErrorTask { ErrorCategory = errorCategory, Text = msg.Text }, true);
        }

        private static void WriteMessageInOutputWindow(UpgradeMessage msg)
        {
            string categoryPrefix;
            // Called only for the prefix; the returned task category is not needed for the output
            // line.
            GetTaskErrorCategory(msg.Category, out categoryPrefix);
            string progMsg = string.Format("{0} {1}", categoryPrefix, msg.Text);
            ShellUtils.ShowMessageInGeneralPane(progMsg);
        }

        /// <summary>
        /// Error maps to Error, Warning to Warning and Information to Message. Any other value,
        /// such as an out-of-range cast, is logged and raises ArgumentException.
        /// </summary>
        private static TaskErrorCategory GetTaskErrorCategory(MessageCategory msgCategory, out string categoryPrefix)
        {
            switch (msgCategory)
            {
                case MessageCategory.Error:
                    categoryPrefix = ProjectConvertRes.ErrorMsgPrefix;
                    return TaskErrorCategory.Error;

                case MessageCategory.Warning:
                    categoryPrefix = ProjectConvertRes.WarningMsgPrefix;
                    return TaskErrorCategory.Warning;

                case MessageCategory.Information:
                    categoryPrefix = ProjectConvertRes.InformationMsgPrefix;
                    return TaskErrorCategory.Message;

                default:
                    string errorInfo = string.Format("The message category is not supported: {0}", msgCategory);
                    Logger.Error(errorInfo);
                    throw new ArgumentException(errorInfo);
            }
        }
    }
}
