using CsvHelper;
using ZalveLia.MLConverter.Globalization;
using Microsoft.Build.Framework;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// MSBuild logger that writes the conversion's errors, warnings and messages to the CSV file
    /// named by <see cref="Microsoft.Build.Utilities.Logger.Parameters"/> (ConversionReport.csv), one row
    /// each in the order raised, with the columns of <see cref="ConversionReportDecorate"/>.
    /// </summary>
    public class ConversionReport : MlConverterLogger
    {
        private readonly List<string[]> _rows = new List<string[]>();

        public override void Initialize(IEventSource eventSource)
        {
            base.Initialize(eventSource);
            _rows.Clear();
            EventSource.ErrorRaised += EventSourceErrorRaised;
            EventSource.WarningRaised += EventSourceWarningRaised;
            EventSource.MessageRaised += EventSourceMessageRaised;
        }

        /// <summary>
        /// Writes the report, then detaches from the event source.
        /// </summary>
        public override void Shutdown()
        {
            if (EventSource != null)
            {
                EventSource.ErrorRaised -= EventSourceErrorRaised;
                EventSource.WarningRaised -= EventSourceWarningRaised;
                EventSource.MessageRaised -= EventSourceMessageRaised;
                if (!string.IsNullOrEmpty(Parameters))
                {
                    WriteReport(Parameters);
                }
            }
            base.Shutdown();
        }

        /// <summary>
        /// Writes a report of the given events alone (a failure found before the converter runs):
        /// the project-started entry and each error, warning and message, in order.
        /// </summary>
        public void ConversionError(IEnumerable<BuildEventArgs> events)
        {
            _rows.Clear();
            foreach (var e in events)
            {
                if (e is BuildErrorEventArgs)
                {
                    EventSourceErrorRaised(this, (BuildErrorEventArgs)e);
                }
                else if (e is BuildWarningEventArgs)
                {
                    EventSourceWarningRaised(this, (BuildWarningEventArgs)e);
                }
                else
                {
                    AddRow(ConversionReportDecorate.Message, string.Empty, 0, 0, e.Message);
                }
            }
            WriteReport(Parameters);
        }

        private void WriteReport(string path)
        {
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            using (var writer = new StreamWriter(path, false))
            {
                var csv = new CsvWriter(writer);
                foreach (var header in new[] { ConversionReportDecorate.Order, ConversionReportDecorate.Category, ConversionReportDecorate.Program,
                    ConversionReportDecorate.Line, ConversionReportDecorate.Column, ConversionReportDecorate.Description })
                {
                    csv.WriteField(header);
                }
                csv.NextRecord();
                for (int i = 0; i < _rows.Count; i++)
                {
                    csv.WriteField(i + 1);
                    foreach (var field in _rows[i])
                    {
                        csv.WriteField(field);
                    }
                    csv.NextRecord();
                }
            }
        }

        private void AddRow(string category, string file, int line, int column, string message)
        {
            // A row stays on one line of the file, as in the resource report.
            var description = string.Join(" ", Regex.Split(message ?? string.Empty, @"(?:\r\n|\n|\r)"));
            _rows.Add(new[] { category, GetFileNameOrPouName(file ?? string.Empty), line.ToString(), column.ToString(), description });
        }

        private void EventSourceErrorRaised(object sender, BuildErrorEventArgs e)
        {
            AddRow(ConversionReportDecorate.Error, e.File, e.LineNumber, e.ColumnNumber, e.Message);
        }

        private void EventSourceWarningRaised(object sender, BuildWarningEventArgs e)
        {
            AddRow(ConversionReportDecorate.Warning, e.File, e.LineNumber, e.ColumnNumber, e.Message);
        }

        private void EventSourceMessageRaised(object sender, BuildMessageEventArgs e)
        {
            // The same verbosity filter as the output and error windows.
            if ((e.Importance == MessageImportance.High && IsVerbosityAtLeast(LoggerVerbosity.Minimal))
             || (e.Importance == MessageImportance.Normal && IsVerbosityAtLeast(LoggerVerbosity.Normal))
             || (e.Importance == MessageImportance.Low && IsVerbosityAtLeast(LoggerVerbosity.Detailed)))
            {
                var located = (e as BuildMessageEventArgsWithFileLineColumn)?.EventArgs;
                if (located != null)
                {
                    AddRow(ConversionReportDecorate.Message, located.File, located.LineNumber, located.ColumnNumber, located.Message);
                }
                else
                {
                    AddRow(ConversionReportDecorate.Message, string.Empty, 0, 0, e.Message);
                }
            }
        }
    }
}
