/*
 * An MSBuild logger that turns build errors, warnings and messages into ReferenceDataErrorTask
 * entries in a shared error-list task provider. Initialize clears the provider's earlier tasks and
 * subscribes the handlers, and Shutdown detaches them. Each error or warning adds one task, and a
 * message adds one only when its importance passes the verbosity check. Only an error sets
 * _showErrorWndAtTheEnd, which the project-finished handler reads to show the error list and bring
 * it to the front.
 */
using System;
using Microsoft.Build.Framework;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Register this class as an MSBuild logger for displaying conversion output messages in the VisualStudio Errors List window.
    /// </summary>
    public class ReportToErrorWindow : MlConverterLogger
    {
        /// <summary>
        /// Reset in Initialize and set by any error. It is not cleared after use, so every later
        /// ProjectFinished in the same session also shows the list.
        /// </summary>
        private bool _showErrorWndAtTheEnd;

        /// <summary>
        /// Call this method to initialize the OutputWindowLogger.
        /// </summary>
        /// <param name="eventSource"></param>
        public override void Initialize(IEventSource eventSource)
        {
            // The handlers below attach to EventSource rather than to the eventSource parameter.
            base.Initialize(eventSource);

            // The flag is reset here and the old tasks are cleared next, so results from an
            // earlier run neither stay in the list nor force it open.
            this._showErrorWndAtTheEnd = false;

            ((TaskProvider)Singleton<ErrorListHelper>.Instance.ErrorListProvider).Tasks.Clear();

            // For other types of events, override other On methods found in the base class.
            EventSource.MessageRaised += EventSourceMessageRaised;
            EventSource.WarningRaised += EventSourceWarningRaised;
            EventSource.ErrorRaised += EventSourceErrorRaised;
            EventSource.ProjectFinished += EventSourceProjectFinished;
        }

        /// <summary>
        /// Call this method to shutdown the OutputWindowLogger.
        /// </summary>
        public override void Shutdown()
        {
            // EventSource can be null, for example when Initialize never ran, so unsubscribing is
            // skipped in that case.
            if (this.EventSource != null)
            {
                EventSource.MessageRaised -= EventSourceMessageRaised;
                EventSource.WarningRaised -= EventSourceWarningRaised;
                EventSource.ErrorRaised -= EventSourceErrorRaised;
                EventSource.ProjectFinished -= EventSourceProjectFinished;
            }

            base.Shutdown();
        }

        /// <summary>
        /// Marks the run as failed for the end-of-project display, then queues an Error task
        /// carrying the message, file, line and column.
        /// </summary>
        private void EventSourceErrorRaised(object sender, BuildErrorEventArgs e)
        {
            this._showErrorWndAtTheEnd = true;
            // Building a ReferenceDataErrorTask runs its Init. Init looks up the project hierarchy
            // through the solution service and throws if that service is unavailable.
            ReferenceDataErrorTask errorTask = new ReferenceDataErrorTask
            {
                ErrorCategory = TaskErrorCategory.Error,
                Text     = e.Message,
                Line     = e.LineNumber,
                Column   = e.ColumnNumber,
                Document = e.File
            };

            ((TaskProvider)Singleton<ErrorListHelper>.Instance.ErrorListProvider).Tasks.Add(errorTask);
        }

        /// <summary>
        /// Same as the error handler but with the Warning category. It leaves the flag alone, so
        /// warnings alone never pop up the error list.
        /// </summary>
        private void EventSourceWarningRaised(object sender, BuildWarningEventArgs e)
        {
            ReferenceDataErrorTask errorTask = new ReferenceDataErrorTask
            {
                ErrorCategory = TaskErrorCategory.Warning,
                Text     = e.Message,
                Line     = e.LineNumber,
                Column   = e.ColumnNumber,
                Document = e.File
            };
            ((TaskProvider)Singleton<ErrorListHelper>.Instance.ErrorListProvider).Tasks.Add(errorTask);
        }

        /// <summary>
        /// High importance passes at Minimal verbosity or above, Normal at Normal, and Low only at
        /// Detailed. For example, at Normal verbosity a Low message is dropped.
        /// </summary>
        private void EventSourceMessageRaised(object sender, BuildMessageEventArgs e)
        {
            // BuildMessageEventArgs adds Importance to BuildEventArgs.
            // Let's take account of the verbosity setting we've been passed in deciding whether to log the message.
            if ((e.Importance == MessageImportance.High    &&    IsVerbosityAtLeast(LoggerVerbosity.Minimal))
             || (e.Importance == MessageImportance.Normal  &&    IsVerbosityAtLeast(LoggerVerbosity.Normal))
             || (e.Importance == MessageImportance.Low     &&    IsVerbosityAtLeast(LoggerVerbosity.Detailed)))
            {
                ReferenceDataErrorTask errorTask;
                // Messages wrapped with file, line and column take their location from the wrapped
                // arguments. Plain messages get only their text, so they have no document to
                // navigate to.
                if (e is BuildMessageEventArgsWithFileLineColumn)
                {
                    var be = (e as BuildMessageEventArgsWithFileLineColumn).EventArgs;
                    errorTask = new ReferenceDataErrorTask
                    {
                        ErrorCategory = TaskErrorCategory.Message,
                        Text     = be.Message,
                        Line     = be.LineNumber,
                        Column   = be.ColumnNumber,
                        Document = be.File
                    };
                }
                else
                {
                    errorTask = new ReferenceDataErrorTask
                    {
                        ErrorCategory = TaskErrorCategory.Message,
                        Text = e.Message
                    };
                }
                ((TaskProvider)(Singleton<ErrorListHelper>.Instance.ErrorListProvider)).Tasks.Add(errorTask);
            }
        }

        /// <summary>
        /// Shows the error list only if an error was logged since Initialize.
        /// </summary>
        private void EventSourceProjectFinished(object sender, ProjectFinishedEventArgs e)
        {
            if (this._showErrorWndAtTheEnd)
            {
                // A COMException while showing the window is swallowed, so a display failure does
                // not disturb the build's logging.
                try
                {
                    ((TaskProvider)(Singleton<ErrorListHelper>.Instance.ErrorListProvider)).Show();

                    Singleton<ErrorListHelper>.Instance.ErrorListProvider.BringToFront();

                    // optional way to bring the errors into view
                    Singleton<ErrorListHelper>.Instance.ErrorListProvider.ForceShowErrors();
                }
                catch (COMException)
                {
                }
            }
        }
    }
}
