using System;
using System.Text.RegularExpressions;
using ZalveLia.MLConverter.Globalization;
using Microsoft.Build.Framework;
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using System.Resources;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using System.Linq;
using ZalveLia.Setup;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Collects usage records from build events during the run and writes both CSV reports only in
    /// Shutdown; nothing reaches disk before then.
    /// </summary>
    public class ResourceReport: MlConverterLogger
    {
        /// <summary>
        /// Not readonly but still mutated in Shutdown: the mapping-version column is appended, so a
        /// second Shutdown on the same instance would add it twice.
        /// </summary>
        private List<string> _usageFileCsvHeaders = new List<string> { "Category", "Resource", "Message", "File", "Line", "Column" };
        private readonly List<string> _summaryFileCsvHeaders = new List<string> { "Category", "Name", "NumberOfUse", "Value", "Example" };

        /// <summary>
        /// Filled in Shutdown from the previous summary file, resource strings, mapping rule
        /// messages and this run's usages, then cleared after writing.
        /// </summary>
        private readonly List<SummaryRecordOfResourceReport> summaryRecords = new List<SummaryRecordOfResourceReport>();
        private readonly List<ReportUsageOfResource> usageRecords = new List<ReportUsageOfResource>();
        private const string FilenameUsage = "ResourceUsage.csv";
        private const string FilenameSummary = "ResourceSummary.csv";

        public override void Initialize(IEventSource eventSource)
        {
            base.Initialize(eventSource);
            // Attach a ProjectStarted event handler. Can be used to be inform that the build
            // process has start
            EventSource.ProjectStarted += EventSourceProjectStarted;

            EventSource.ProjectFinished += EventSourceProjectFinished;

            // Attach a MessageRaised event handler. The sender will be e.g. the Copy task or
            // the CSC task (the compiler taks). This may be used to log what files are used
            // and created. Also, target tasks output events in this fashion.
            EventSource.MessageRaised += EventSourceMessageRaised;

            EventSource.WarningRaised += EventSourceWarningRaised;

            // Attach a ErrorRaised event handler. The sender will be e.g. the Copy tasks or the
            // CSC task (the compiler task). This may be used by a logger to inform about compile
            // errors or file copying errors
            EventSource.ErrorRaised += EventSourceErrorRaised;


            // Attach a MessageRaised event handler. The sender will have the type CustomBuildEventArgs,
            // More specifically the Exec task will send events of this type. The type defines three
            // new properties: TaskName, ProjectFile and CommandLine. Exec also writes to the
            // normal message channel, so expect duplicate outputs if you handle both events
            EventSource.CustomEventRaised += EventSourceCustomEventRaised;   
        }

        /// <summary>
        /// Wraps the known StreamWriter construction failures in LoggerException so MSBuild reports
        /// them as logger failures; any other exception is rethrown unchanged.
        /// </summary>
        private StreamWriter OpenFileForAppend(string fullPathName, bool append = true)
        {
            try
            {
                return new StreamWriter(fullPathName, append);
            }
            catch (Exception ex)
            {
                if (ex is UnauthorizedAccessException
                    || ex is ArgumentNullException
                    || ex is PathTooLongException
                    || ex is DirectoryNotFoundException
                    || ex is NotSupportedException
                    || ex is ArgumentException
                    || ex is System.Security.SecurityException
                    || ex is IOException)
                {
                    // regenerate LoggerException with message
                    throw new LoggerException("Failed to create log file: " + ex.Message);
                }

                // unexpected failure
                throw;
            }
        }

        // Handler called for an error event raised by any of the tasks   
        private void EventSourceErrorRaised(object sender, BuildErrorEventArgs e)
        {
            var reportUsageOfResource = new ReportUsageOfResource("Error", e.SenderName, e.Message, e.File, e.LineNumber, e.ColumnNumber);
            usageRecords.Add(reportUsageOfResource);
        }

        // Handler for the WarningRaised event   
        private void EventSourceWarningRaised(object sender, BuildWarningEventArgs e)
        {
            var reportUsageOfResource = new ReportUsageOfResource("Warning", e.SenderName, e.Message, e.File, e.LineNumber, e.ColumnNumber);
            usageRecords.Add(reportUsageOfResource);
        }

        /// <summary>
        /// Messages from the target task carry their own file, line and column in wrapped
        /// EventArgs; engine messages get an empty file and 0/0.
        /// </summary>
        private void EventSourceMessageRaised(object sender, BuildMessageEventArgs e)
        {
            // normal build messages in order to be able to filter them more easily.
            if (e is BuildMessageEventArgsWithFileLineColumn)
            {
                // this is a message from our target task.
                var args = (e as BuildMessageEventArgsWithFileLineColumn).EventArgs;

                ReportUsageOfResource reportUsageOfResource = new ReportUsageOfResource("Informative", args.SenderName, args.Message, args.File, args.LineNumber, args.ColumnNumber);
                usageRecords.Add(reportUsageOfResource);
            }
            else // a normal message from the engine
            {
                ReportUsageOfResource reportUsageOfResource = new ReportUsageOfResource("Informative", e.SenderName, e.Message, string.Empty, 0, 0);

                usageRecords.Add(reportUsageOfResource);
            }
        }

        private void EventSourceProjectStarted(object sender, ProjectStartedEventArgs e)
        {
            RecordResourceForUsageAndSummary(e);
        }

        /// <summary>
        /// The file column is the source project file name, not the file in the event, so Start and
        /// End rows point at the converted project.
        /// </summary>
        private void RecordResourceForUsageAndSummary(ProjectStartedEventArgs e)
        {
            var reportUsageOfResource = new ReportUsageOfResource("Start", e.Message, e.Message, Path.GetFileName(Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath), 0, 0);
            usageRecords.Add(reportUsageOfResource);
        }

        private void EventSourceProjectFinished(object sender, ProjectFinishedEventArgs e)
        {
            var reportUsageOfResource = new ReportUsageOfResource("End", e.Message, e.Message, Path.GetFileName(Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath), 0, 0);
            usageRecords.Add(reportUsageOfResource);
        }

        private void EventSourceCustomEventRaised(object sender, CustomBuildEventArgs e)
        {
        }

        //  Shutdown() is guaranteed to be called by MSBuild at the end of the build, after all
        //  events have been raised.
        public override void Shutdown()
        {
            var fileNames = new List<string>();
            // Both reports live in ZalveLia.Setup.Log.LogPath; Shutdown assumes that directory exists, otherwise
            // OpenFileForAppend throws LoggerException.
            var convSummaryFile = Path.Combine(ZalveLia.Setup.Log.LogPath, FilenameSummary);
            var convUsageFileName = Path.Combine(ZalveLia.Setup.Log.LogPath, FilenameUsage);

            var listTuple = new List<Tuple<string, List<string>>>();
            // The last header column holds the mapping version, e.g. "mappingVersion=3";
            // IsMappingFileVersionMatch later compares that field to decide whether old content is
            // kept.
            _usageFileCsvHeaders.Add(FabricateHeaderName(Singleton<Mapping.Mapping>.Instance.MappingVersion));
            var tu = new Tuple<string, List<string>>(convUsageFileName, _usageFileCsvHeaders);
            listTuple.Add(tu);
            _summaryFileCsvHeaders.Add(FabricateHeaderName(Singleton<Mapping.Mapping>.Instance.MappingVersion));
            var ts = new Tuple<string, List<string>>(convSummaryFile, _summaryFileCsvHeaders);
            listTuple.Add(ts);

            foreach (var tuple in listTuple)
            {
                // File.Copy below does not overwrite, so an existing .old archive must be deleted
                // first or the copy would throw.
                if (File.Exists(Path.ChangeExtension(tuple.Item1, "old")))
                {
                    fileNames.Add(Path.GetFileName(Path.ChangeExtension(tuple.Item1, "old")));
                    FileSystemUtils.DeleteFiles(ZalveLia.Setup.Log.LogPath, fileNames, true, null, null, false);
                    fileNames.Clear();
                }
                // If the file does exist, archive it as a .old file
                if (File.Exists(tuple.Item1))
                {
                    // The archive is taken before the reset check, so the previous content
                    // survives even when the report is restarted.
                    File.Copy(tuple.Item1, Path.ChangeExtension(tuple.Item1, "old"));
                    // Restart the file when it was last written a day or more ago
                    var fileLastWrite = File.GetLastWriteTime(tuple.Item1);
                    var now = DateTime.Now;
                    var diffOfCreateTime = now.Subtract(fileLastWrite);

                    // Reset when last written at least 24 hours ago (e.g. 1.2 days) or when the
                    // stored mapping version differs from the current one.
                    if (1 <= diffOfCreateTime.TotalDays || !IsMappingFileVersionMatch(tuple.Item1))
                    {
                        CreateEmptyFile(tuple);
                    }
                }
                else
                {
                    CreateEmptyFile(tuple);
                }

            }

            // Loads the summary kept from earlier runs so that usage counts accumulate across
            // builds with the same mapping version.
            using (var fileStreamReader = new StreamReader(convSummaryFile))
            {
                using (var csvFileReader = new CsvReader(fileStreamReader))
                {
                    csvFileReader.Configuration.HasHeaderRecord = true;
                    // A row whose column count differs raises CsvBadDataException; reading then
                    // stops, keeping only the rows read so far.
                    csvFileReader.Configuration.DetectColumnCountChanges = true;
                    // Ignore empty lines
                    csvFileReader.Configuration.IgnoreBlankLines = true;

                    try
                    {
                        while (csvFileReader.Read())
                        {
                            var summaryRecordAlreadyExist = new SummaryRecordOfResourceReport(csvFileReader);
                            summaryRecords.Add(summaryRecordAlreadyExist);
                        }
                    }
                    catch (CsvBadDataException)
                    {
                        // Do nothing 
                        // If an exception happened this could mean the files as wrong structure
                    }
                }
            }

            // Always start build with an empty file
            var seekElementTuple =
                listTuple.Find(k => String.Compare(Path.GetFileName(k.Item1), FilenameSummary, StringComparison.InvariantCulture) == 0);
            // The summary file is truncated to its header here because its whole content is
            // rebuilt from summaryRecords and rewritten below.
            CreateEmptyFile(seekElementTuple);

            // Updated with Localizable strings
            foreach (System.Collections.DictionaryEntry resourceEntry
                in ConversionReportResource.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true))
            {
                // Get last word eof qualilfied BaseName
                string ns = ConversionReportResource.ResourceManager.BaseName.Split('.').ToList().LastOrDefault();

                string resourceNameFull = ns + "." + resourceEntry.Key;

                SummaryRecordOfResourceReport summaryRecordExist =
                    summaryRecords.Find(k => String.Compare(k.Name, resourceNameFull, StringComparison.InvariantCulture) == 0);
                if (summaryRecordExist != null)
                {
                    // An existing entry keeps its count and example; only the text is refreshed to
                    // the current UI culture value.
                    summaryRecordExist.Value = resourceEntry.Value.ToString();
                }
                else
                {
                    summaryRecords.Add(new SummaryRecordOfResourceReport(string.Empty, resourceNameFull, resourceEntry.Value.ToString(), string.Empty));
                }
            }

            // Compute summary line for MapConversionData
            var instructionMappingFilename = Path.GetFileName(Singleton<ParameterProvider>.Instance.Parameter.InstructionMappingFilePath);
            foreach (var mapConversionDataSet in Singleton<Mapping.Mapping>.Instance.MapConversionData)
            {
                foreach (var rule in mapConversionDataSet.Value.Rule)
                {
                    if (rule.Messages != null && rule.Messages.Length != 0)
                    {
                        int indexOfMessage = 0;
                        foreach (var message in rule.Messages)
                        {
                            // Rule messages have no key of their own, so the name is built from
                            // file, rule and position, e.g. "map.xml:Rule1:0" for the first
                            // message.
                            var summaryRecordName = instructionMappingFilename + ":" + rule.Name + ":" + indexOfMessage;
                            // we want for the summary only one entry for each resource, we have not to mentioned the usage.
                            SummaryRecordOfResourceReport summaryRecordExist = summaryRecords.Find(k => String.Compare(k.Name, summaryRecordName, StringComparison.InvariantCulture) == 0);
                            // Entries already present are left untouched so their accumulated
                            // counts remain.
                            if (summaryRecordExist == null)
                            {
                                summaryRecordExist = new SummaryRecordOfResourceReport("Warning", summaryRecordName, message.value, message.value);
                                summaryRecords.Add(summaryRecordExist);
                            }
                            indexOfMessage++;
                        }
                    }
                }
            }

            // The usage file is appended, so rows accumulate across builds until the daily or
            // version reset clears it.
            using (var fileStreamWriter = OpenFileForAppend(convUsageFileName, true))
            {
                var csvFileWriter = new CsvWriter(fileStreamWriter);
                foreach (var usage in usageRecords)
                {
                    SummaryRecordOfResourceReport summaryRecordExist =
                         summaryRecords.Find(k => String.Compare(k.Name, usage.ResourceNameFromSenderName, StringComparison.InvariantCulture) == 0);
                    if (summaryRecordExist == null)
                    {
                        // A usage with no known name gets its own entry; its name doubles as the
                        // value and the message becomes the example.
                        summaryRecordExist = new SummaryRecordOfResourceReport(usage.Category, usage.ResourceNameFromSenderName, usage.ResourceNameFromSenderName, usage.Message);
                        summaryRecordExist.NumberOfUsage++;
                        summaryRecords.Add(summaryRecordExist);
                    }
                    else
                    {
                        // The latest usage overwrites category and example, so the summary shows
                        // the last occurrence seen.
                        summaryRecordExist.Category = usage.Category;
                        summaryRecordExist.Example = usage.Message;
                        summaryRecordExist.NumberOfUsage++;
                    }

                    csvFileWriter.WriteField(usage.Category);
                    csvFileWriter.WriteField(usage.ResourceNameFromSenderName);

                    // Line breaks are joined with spaces so every record stays on one CSV line;
                    // "a\r\nb" becomes "a b".
                    var formattedMessage = string.Join(" ", Regex.Split(usage.Message, @"(?:\r\n|\n|\r)"));
                    csvFileWriter.WriteField(formattedMessage);
                    csvFileWriter.WriteField(usage.File);
                    csvFileWriter.WriteField(usage.Line);
                    csvFileWriter.WriteField(usage.Column);
                    // This allow the Excel document to expand the cells
                    csvFileWriter.WriteField(string.Empty);

                    csvFileWriter.NextRecord();
                }
                usageRecords.Clear();
            }
            // Update summary file with results from usage
            CreateEmptyFile(new Tuple<string, List<string>>(convSummaryFile, _summaryFileCsvHeaders));
            using (var fileStreamWriter = OpenFileForAppend(convSummaryFile))
            {
                var csvFileWriter = new CsvWriter(fileStreamWriter);
                // Sorted by Name so repeated runs produce a stable row order.
                foreach (var summaryRecord in summaryRecords.OrderBy(k => k.Name).ToList())
                {
                    csvFileWriter.WriteField(summaryRecord.Category);
                    csvFileWriter.WriteField(summaryRecord.Name);
                    csvFileWriter.WriteField(summaryRecord.NumberOfUsage);
                    var formattedMessage = string.Join(" ", Regex.Split(summaryRecord.Value, @"(?:\r\n|\n|\r)"));
                    csvFileWriter.WriteField(formattedMessage);
                    formattedMessage = string.Join(" ", Regex.Split(summaryRecord.Example, @"(?:\r\n|\n|\r)"));
                    csvFileWriter.WriteField(formattedMessage);
                    // This allow the Excel document to expand the cells
                    csvFileWriter.WriteField(string.Empty);

                    csvFileWriter.NextRecord();
                }
                summaryRecords.Clear();
            }

            // Handlers are detached so the same instance can be initialized again without
            // receiving events twice.
            if (EventSource != null)
            {
                // Un register all the events here to assure that Logger can be reused for 
                // sub builds.
                EventSource.ProjectStarted -= EventSourceProjectStarted;
                EventSource.ProjectFinished -= EventSourceProjectFinished;
                EventSource.MessageRaised -= EventSourceMessageRaised;
                EventSource.WarningRaised -= EventSourceWarningRaised;
                EventSource.ErrorRaised -= EventSourceErrorRaised;
                EventSource.CustomEventRaised -= EventSourceCustomEventRaised;
            }

            base.Shutdown();
        }

        private string FabricateHeaderName(string mappingVersion)
        {
            return String.Format("mappingVersion={0}", mappingVersion);
        }

        private bool IsMappingFileVersionMatch(string fullFilename)
        {
            using (var fileStreamReader = new StreamReader(fullFilename))
            {
                using (var csvFileReader = new CsvReader(fileStreamReader))
                {
                    // Read the header line as a plain record
                    csvFileReader.Configuration.HasHeaderRecord = false;
                    try
                    {
                        while (csvFileReader.Read())
                        {
                            // Only the first record, the header, is inspected; its last field must
                            // equal the current version string, ignoring case.
                            return String.Compare(csvFileReader.GetField(csvFileReader.CurrentRecord.Length - 1),
                                FabricateHeaderName(Singleton<Mapping.Mapping>.Instance.MappingVersion),
                                StringComparison.InvariantCultureIgnoreCase) == 0;
                        }
                    }
                    catch (CsvBadDataException)
                    {
                        // Do nothing 
                        // If an exception happened this could mean the files as wrong structure
                    }
                }
            }
            // Reached for an empty file or bad data, which counts as a version mismatch and so
            // forces a reset.
            return false;
        }

        /// <summary>
        /// Overwrites the file with only the header row, discarding any previous content.
        /// </summary>
        private void CreateEmptyFile(Tuple<string, List<string>> fileTuple)
        {
            using (var fileStreamWriter = OpenFileForAppend(fileTuple.Item1, false))
            {
                var csvFileWriter = new CsvWriter(fileStreamWriter);
                foreach (var header in fileTuple.Item2)
                {
                    csvFileWriter.WriteField(header);
                }
                csvFileWriter.NextRecord();
            }
        }

    }

    internal class SummaryRecordOfResourceReport
    {
        public string Category { get; set; }
        // Fully qualified name 
        public string Name { get; private set; }
        public string Value { get; set; }
        public string Example { get; set; }
        public UInt64 NumberOfUsage { get; set; }
        public SummaryRecordOfResourceReport(string category, string resourceName, string resourceValue, string exemple)
        {
            Category = category;
            Name = resourceName;
            Value = resourceValue;
            Example = exemple;
        }

        /// <summary>
        /// Expects the column order of _summaryFileCsvHeaders; a non-numeric count makes
        /// UInt64.Parse throw, which the CsvBadDataException handler does not catch.
        /// </summary>
        public SummaryRecordOfResourceReport(ICsvReaderRow currentRecord)
        {
            Category = currentRecord.GetField(0);
            Name = currentRecord.GetField(1);
            NumberOfUsage = UInt64.Parse(currentRecord.GetField(2));
            Value = currentRecord.GetField(3);
            Example = currentRecord.GetField(4);
        }
    }
}
