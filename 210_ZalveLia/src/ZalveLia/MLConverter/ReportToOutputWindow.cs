/*
 * An MSBuild logger that writes conversion progress to the IAcfOutput window. Initialize resolves
 * that service through InitParams, which throws if it is missing, then subscribes handlers for
 * project start and finish, messages, warnings, errors and custom events; Shutdown detaches them
 * all. Project start prints a banner and the source and destination details. Errors and warnings
 * are printed with an optional file-line-column prefix and counted. Project finish prints a
 * summary containing those counts.
 */
using ZalveLia.Acf.Core.Shell;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;
using Microsoft.Build.Framework;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Register this class as an MSBuild logger for displaying conversion output messages in the VisualStudio Output window.
    /// </summary>
    public class ReportToOutputWindow : MlConverterLogger
    {
        /// <summary>
        /// Set only in InitParams. The handlers use it without a null check, so Initialize must run
        /// before any event arrives.
        /// </summary>
        private IAcfOutput _outputWindow;
        /// <summary>
        /// These counters start at zero with the instance and are never reset, so they add up over
        /// every project this logger sees.
        /// </summary>
        private int _warningsCount;
        private int _errorsCount;

        /// <summary>
        /// Call this method to initialize the OutputWindowLogger.
        /// </summary>
        /// <param name="eventSource"></param>
        public override void Initialize(IEventSource eventSource)
        {
            // Base initialization comes first, because the subscriptions below go through
            // EventSource.
            base.Initialize(eventSource);

            // Prep the collection of errors for this project.
            this.InitParams();

            // These messages will be placed in the output window.
            EventSource.ProjectStarted += EventSourceProjectStarted;
            EventSource.ProjectFinished += EventSourceProjectFinished;

            // For other types of events, override other On methods found in the base class.
            EventSource.MessageRaised += EventSourceMessageRaised;
            EventSource.WarningRaised += EventSourceWarningRaised;
            EventSource.ErrorRaised += EventSourceErrorRaised;

            // Catch the custom events raised during the conversion.
            EventSource.CustomEventRaised += EventSourceCustomEventRaised;
        }

        /// <summary>
        /// Call this method to shutdown the OutputWindowLogger.
        /// </summary>
        public override void Shutdown()
        {
            if (EventSource != null)
            {
                EventSource.ProjectStarted -= EventSourceProjectStarted;
                EventSource.ProjectFinished -= EventSourceProjectFinished;
                EventSource.MessageRaised -= EventSourceMessageRaised;
                EventSource.WarningRaised -= EventSourceWarningRaised;
                EventSource.ErrorRaised -= EventSourceErrorRaised;
                EventSource.CustomEventRaised -= EventSourceCustomEventRaised;
            }
            base.Shutdown();
        }

        /// <summary>
        /// Resolves the output window service, failing fast with InvalidOperationException if
        /// either the provider or the service is missing.
        /// </summary>
        private void InitParams()
        {
            IServiceProvider serviceProvider = Singleton<ServiceProviderContainer>.Instance.ServiceProvider;
            if (serviceProvider == null)
                throw new InvalidOperationException("ServiceProviderContainer is not initialized.");
            _outputWindow = serviceProvider.GetService(typeof(IAcfOutput)) as IAcfOutput;
            if (_outputWindow == null)
                throw new InvalidOperationException(@"IAcfOutput service is unavailable.");
        }

        private void EventSourceErrorRaised(object sender, BuildErrorEventArgs e)
        {
            string location;
            // The location is left out only when the file is null or empty and both line and
            // column are 0. If the file is empty but the line is 5, a location is still printed.
            if (string.IsNullOrEmpty(e.File) && e.LineNumber == 0 && e.ColumnNumber == 0)
            {
                location = string.Empty;
            }
            else
            {
                string filename = MlConverterLogger.GetFileNameOrPouName(e.File);
                // The formatted location gets a trailing space so it stays separate from the label
                // that follows.
                location = string.Format(UIResources.OutputWindowErrorLocation, filename, e.LineNumber, e.ColumnNumber) + @" ";
            }

            // Printed as location, error label, a space, then the message.
            _outputWindow.PrintToOutputWindow(location + UIResources.OutputWindowError + @" " + e.Message);
            ++_errorsCount;
        }

        private void EventSourceWarningRaised(object sender, BuildWarningEventArgs e)
        {
            // Warnings share the same location logic as errors through PrintToOutputWindow,
            // labeled with the warning text.
            this.PrintToOutputWindow(UIResources.OutputWindowWarning, e);
            ++_warningsCount;
        }

        /// <summary>
        /// Prints one line as location, label, a space and the message. Messages pass an empty
        /// label, so their line is just the location followed by the text.
        /// </summary>
        private void PrintToOutputWindow(string warningMsg, BuildWarningEventArgs e)
        {
            string location;
            if (string.IsNullOrEmpty(e.File) && e.LineNumber == 0 && e.ColumnNumber == 0)
            {
                location = string.Empty;
            }
            else
            {
                string filename = MlConverterLogger.GetFileNameOrPouName(e.File);
                location = string.Format(UIResources.OutputWindowErrorLocation, filename, e.LineNumber, e.ColumnNumber) + @" ";
            }

            _outputWindow.PrintToOutputWindow(location + warningMsg + @" " + e.Message);
        }

        /// <summary>
        /// Uses the same verbosity filter as the error-list logger: High at Minimal, Normal at
        /// Normal, Low at Detailed.
        /// </summary>
        private void EventSourceMessageRaised(object sender, BuildMessageEventArgs e)
        {
            // BuildMessageEventArgs adds Importance to BuildEventArgs.
            // Let's take account of the verbosity setting we've been passed in deciding whether to log the message.
            if ((e.Importance == MessageImportance.High    &&    IsVerbosityAtLeast(LoggerVerbosity.Minimal))
             || (e.Importance == MessageImportance.Normal  &&    IsVerbosityAtLeast(LoggerVerbosity.Normal))
             || (e.Importance == MessageImportance.Low     &&    IsVerbosityAtLeast(LoggerVerbosity.Detailed)))
            {
                // Check if there are wanring messages.
                if (e is BuildMessageEventArgsWithFileLineColumn) // when there are wanring messages, ML MsBuild translator will call this method
                {
                    // The wrapped arguments are BuildWarningEventArgs, since the print overload
                    // takes that type. They are printed with no label and are not added to
                    // _warningsCount.
                    var be = (e as BuildMessageEventArgsWithFileLineColumn).EventArgs;
                    this.PrintToOutputWindow(string.Empty, be);
                }
                else
                {
                    // Plain messages are printed as they are, with no location.
                    _outputWindow.PrintToOutputWindow(e.Message);
                }
            }
        }

        private void EventSourceProjectStarted(object sender, ProjectStartedEventArgs e)
        {
            // The project message is framed on both sides by the start prefix.
            _outputWindow.PrintToOutputWindow(UIResources.OutputWindowStartPrefix + @" " + e.Message + @" " + UIResources.OutputWindowStartPrefix, true);
            _outputWindow.PrintToOutputWindow(ConversionReportDecorate.Source + @": ");

            // Properties supplied as string-to-string pairs, such as those from ConstructProperties,
            // or as dictionary entries are listed.
            IEnumerable properties = e.Properties;
            // Properties may be null, in which case no source lines are printed. Only values are
            // listed, never keys, and items of any other type are skipped; a two-entry
            // ConstructProperties result gives two indented lines.
            if (properties != null)
            {
                foreach (object item in properties)
                {
                    if (item is KeyValuePair<string, string>)
                        _outputWindow.PrintToOutputWindow(@"  " + ((KeyValuePair<string, string>)item).Value);
                    else if (item is DictionaryEntry)
                        _outputWindow.PrintToOutputWindow(@"  " + ((DictionaryEntry)item).Value);
                }
            }

            _outputWindow.PrintToOutputWindow(ConversionReportDecorate.Destination + @":");
            // The destination section shows the catalog id as the build's target names, followed
            // by the project file.
            _outputWindow.PrintToOutputWindow(ConversionReportDecorate.CatalogId + @": " + e.TargetNames);
            _outputWindow.PrintToOutputWindow(ConversionReportDecorate.Project + @": " + e.ProjectFile);
        }

        private void EventSourceProjectFinished(object sender, ProjectFinishedEventArgs e)
        {
            // On success the summary is formatted with the error count first, then the warning
            // count. On failure the event's own message is shown and the counts are omitted.
            string finishsg = e.Succeeded ? string.Format(ConversionReportResource.ConversionEndSuccess, _errorsCount, _warningsCount) : e.Message;
            _outputWindow.PrintToOutputWindow(UIResources.OutputWindowEndPrefix + @" " + finishsg + @" " + UIResources.OutputWindowEndPrefix, true, true);
        }

        private void EventSourceCustomEventRaised(object sender, CustomBuildEventArgs e)
        {
            // Custom events are printed verbatim and do not change either counter.
            _outputWindow.PrintToOutputWindow(e.Message);
        }
    }
}
