/*
 * Writes the progress and summary of a controller change conversion to the shell's output window
 * through one static Instance, created once. A run starts with WriteHeaderToOutputWindowPane,
 * which zeroes the counters. Warning and error messages sent through WriteToOutputWindowPane are
 * then counted as they are written, OutputConversionResult reports those counts, and
 * SetProjectCount records project totals. WriteFooterToOutputWindowPane closes the run: it reports
 * where the source project was saved, writes the success and failure totals with a dated log path,
 * and updates the status bar. The counters and source path live on the instance, so all calls
 * share them until the next header resets them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Helper class to generate the Micro800 Controller Change output on CCW Output window
    /// </summary>
    public class ControllerChangeOutput
    {
        /// <summary>
        /// Static Controller Change Output instance
        /// </summary>
        public static ControllerChangeOutput Instance { get; private set; }

        /// <summary>
        /// Project totals stored by SetProjectCount and written in the footer's result line.
        /// </summary>
        private int ProjectSuccessCount { get; set; }
        private int ProjectFailedCount { get; set; }
        /// <summary>
        /// Counts of Warning and Error messages seen by WriteToOutputWindowPane since the last
        /// header. ErrorCount also moves one project from success to failure in SetProjectCount.
        /// </summary>
        private int WarningCount { get; set; }
        private int ErrorCount { get; set; }

        /// <summary>
        /// Folder or file of the source project. LogSourceProjectSaveMessage may replace a folder
        /// with the first .ccwsln file inside it.
        /// </summary>
        private string SourceProjectPath { get; set; }

        /// <summary>
        /// Used to wrap the source path in double quotes in the save message.
        /// </summary>
        const string quote = "\"";

        static ControllerChangeOutput()
        {
            // Runs once when the type is first used, so every caller of Instance shares the same
            // counters and source path.
            Instance = new ControllerChangeOutput();
        }

        /// <summary>
        /// Iterate through the Output list and write them into CCW output window
        /// </summary>
        /// <param name="ProjectName"></param>

        public void WriteHeaderToOutputWindowPane(String ProjectName)
        {
            // The counters restart here, so the error and warning totals cover only messages
            // written after this header.
            ResetCount();

            List<OutputMessage> messages = new List<OutputMessage>()
            {
                new OutputMessage(String.Format(PresentationAndUIRes.ControllerChangeLogNewProjectName,ProjectName)+ Environment.NewLine, MessageType.Information)
            };

            // Passes true for clearWindow; this is the only call in the class that does so.
            WriteToOutputWindowPane(messages, true, String.Empty);
        }

        /// <summary>
        /// Each project conversion completion
        /// </summary>
        public void OutputConversionResult()
        {
            // Reports the counts gathered since the header, error count first. For example, after
            // two Error messages and one Warning the format receives "2" and "1".
            List<OutputMessage> messages = new List<OutputMessage>()
                {
                    new OutputMessage(Environment.NewLine+String.Format(PresentationAndUIRes.ControllerChangeLogImportResult, ErrorCount.ToString(), WarningCount.ToString())+ Environment.NewLine, MessageType.Information),                    
                };
            WriteToOutputWindowPane(messages, false, String.Empty);
        }
        /// <summary>
        /// Output window end
        /// </summary>
        public void WriteFooterToOutputWindowPane()
        {
            List<OutputMessage> messages = new List<OutputMessage>()
                {
                    new OutputMessage(Environment.NewLine + PresentationAndUIRes.ControllerChangeLogEndOfConversionMessage + Environment.NewLine, MessageType.Information),
                };

            WriteToOutputWindowPane(messages, false, String.Empty);

            // The footer order is the save-location message, then the totals and log path, then
            // the status bar text.
            LogSourceProjectSaveMessage();

            SaveOutputData();

            StatusBarUtility.OutputToStatusBar(PresentationAndUIRes.ControllerChangeLogSuccessStatus);
        }
        /// <summary>
        /// Source Project Path
        /// </summary>
        /// <param name="ProjectPath"></param>
        public void SetSourceProjectPath(string ProjectPath)
        {
            SourceProjectPath = ProjectPath;
        }
        /// <summary>
        /// Project count
        /// </summary>
        public void SetProjectCount(int ProjectSuccessCount, int ProjectFailedCount)
        {
            // The totals are taken as given. If any Error message was written since the header,
            // one project, and only one, is moved from success to failure. For example, 3
            // successes and 0 failures with ErrorCount 2 are stored as 2 and 1.
            this.ProjectSuccessCount = ProjectSuccessCount;
            this.ProjectFailedCount = ProjectFailedCount;
            if (ErrorCount > 0)
            {
                this.ProjectFailedCount++;
                this.ProjectSuccessCount--;
            }
        }
        /// <summary>
        /// Populate Warnings
        /// </summary>
        /// <param name="Warnings"></param>
        public void PopulateWarningList(List<OutputMessage> Warnings)
        {
            // Warnings go through the same path as other messages, so each item typed Warning
            // raises WarningCount and each item typed Error raises ErrorCount.
            WriteToOutputWindowPane(Warnings, false, String.Empty);
        }

        /// <summary>
        /// Write to CCW output window pane
        /// </summary>
        /// <param name="Messages"></param>
        /// <param name="clearWindow"></param>
        /// <param name="LogFilePath"></param>
        public void WriteToOutputWindowPane(IEnumerable<OutputMessage> Messages, bool clearWindow, string LogFilePath)
        {
            // Without the shell utilities service nothing is written and nothing is counted, so
            // those messages are also left out of the totals.
            if (GetShellUtilities() != null)
            {
                foreach (var outputMsg in Messages)
                {
                    MessageType type = outputMsg.GetMessageType();
                    // Error, Warning and Text messages get a newline appended through SetMessage.
                    // Information messages are passed on unchanged.
                    switch (type)
                    {
                        case MessageType.Error:
                            ErrorCount++;
                            outputMsg.SetMessage(outputMsg.GetMessage() + Environment.NewLine);
                            break;
                        case MessageType.Warning:
                            WarningCount++;
                            outputMsg.SetMessage(outputMsg.GetMessage() + Environment.NewLine);
                            break;
                        case MessageType.Text:
                            outputMsg.SetMessage(outputMsg.GetMessage() + Environment.NewLine);
                            break;
                    }
                }
                // The whole batch is handed on with the conversion label after the counts are
                // updated. LogFilePath is empty for every batch except the footer's summary.
                Micro800Utility.GenerateOutput(PresentationAndUIRes.ControllerChangeProjectConversionLabel, Messages, clearWindow, LogFilePath, true);
            }
        }

        void LogSourceProjectSaveMessage()
        {
            // When the stored path is not an existing file, it is treated as a folder and replaced
            // by the first .ccwsln file found there. If none is found, the folder path is reported
            // as it is.
            if (!File.Exists(SourceProjectPath))
            {
                var slnFile = Directory.GetFiles(SourceProjectPath, "*.ccwsln");
                if (slnFile != null && slnFile.Length > 0)
                {
                    SourceProjectPath = slnFile[0];
                }
            }

            List<OutputMessage> messages = new List<OutputMessage>()
            {
                new OutputMessage(Environment.NewLine+PresentationAndUIRes.ControllerChangeLogProjectFileSaveMessage+Environment.NewLine+ quote+SourceProjectPath+quote + Environment.NewLine, MessageType.Information)
            };
            WriteToOutputWindowPane(messages, false, String.Empty);
        }

        /// <summary>
        /// Called only from the header, so the totals span a single project's log.
        /// </summary>
        void ResetCount()
        {
            ProjectFailedCount = 0;
            ProjectSuccessCount = 0;
            WarningCount = 0;
            ErrorCount = 0;
        }
        ICCWShellUtilities GetShellUtilities()
        {
            // Looks up the shell utilities service from the singleton provider. The cast yields
            // null if the service is absent or of another type.
            return CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
        }

        void SaveOutputData()
        {
            string filePath = Micro800Utility.Micro800ProjectPath;
            //remove file
            filePath = Directory.GetParent(filePath).Parent.FullName;
            DateTime date = DateTime.Now;
            // The file name carries the current date in invariant year-month-day form, so runs on
            // the same day produce the same name.
            filePath = Path.Combine(filePath, "Conversion" + "-" + date.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + ".txt");

            var Messages = new List<OutputMessage>();
            Messages.Add(new OutputMessage(Environment.NewLine + PresentationAndUIRes.ControllerChangeLogFileMessage + Environment.NewLine + filePath, MessageType.Information));
            // The success and failure totals come from SetProjectCount and include its error
            // adjustment.
            Messages.Add(new OutputMessage(Environment.NewLine + string.Format(PresentationAndUIRes.ControllerChangeLogResultMessage, ProjectSuccessCount, ProjectFailedCount), MessageType.Information));
            Messages.Add(new OutputMessage(Environment.NewLine + string.Empty, MessageType.Information));
            // This is the only batch that passes a log file path.
            WriteToOutputWindowPane(Messages, false, filePath);


        }

    }
}
