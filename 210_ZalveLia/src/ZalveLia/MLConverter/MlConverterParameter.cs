using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CsvHelper;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Set of parameter for the MICROLOGIX Converter.
    /// </summary>
    public class MlConverterParameter : IMlConverterParameter
    {
        /// <summary>
        /// Only the first NumCharToRead characters of the source file are tested against this
        /// pattern, so it must fit within 14 characters; "START Bul.176" plus one digit from 1 to 6
        /// is exactly 14.
        /// </summary>
        private static readonly Regex SupportedControllerType = new Regex(@"^START Bul.176[1-6]");
        public const string Bul1761 = "Bul.1761";
        /// <summary>
        /// Must stay equal to the length of the text the SupportedControllerType pattern needs to
        /// see; a larger value makes files shorter than it fail the check.
        /// </summary>
        public const int NumCharToRead = 14;

        /// <summary>
        /// Instantiates a set of MICROLOGIX converter parameter.
        /// </summary>
        public MlConverterParameter(
            string destinationProjectDirectory,
            string slcSourceProjectFilePath,
            string easSourceProjectAddressDescriptionsFilePath,
            string eicSourceProjectInstructionCommentsFilePath,
            string erpSourceProjectRungDescriptionFilePath,
            string esgSourceProjectSymbolGroupsFilePath,
            string targetCatalogId,
            bool optionConcatenate,
            Encoding sourceProjectCommentsEncoding,
            bool convertDataFilesToSimpleDataTypeVariables,
            bool cleanUpTemporaryFiles,
            int showNumberOfExpectedTokens,
            string conversionReportDirectoryPath,
            string instructionMappingFilePath,
            string ccwProductVersion,
            bool importAllUdfbIntoConvertedProject = false,
            bool generateReportResourceUsage = false)
        {
            DestinationProjectDirectory = destinationProjectDirectory;
            SlcSourceProjectFilePath = slcSourceProjectFilePath;
            EasSourceProjectAddressDescriptionsFilePath = easSourceProjectAddressDescriptionsFilePath;
            EicSourceProjectInstructionCommentsFilePath = eicSourceProjectInstructionCommentsFilePath;
            ErpSourceProjectRungDescriptionFilePath = erpSourceProjectRungDescriptionFilePath;
            EsgSourceProjectSymbolGroupsFilePath = esgSourceProjectSymbolGroupsFilePath;
            TargetCatalogId = targetCatalogId;
            OptionConcatenate = optionConcatenate;
            SourceProjectCommentsEncoding = sourceProjectCommentsEncoding;
            ConvertDataFilesToSimpleDataTypeVariables = convertDataFilesToSimpleDataTypeVariables;
            CleanUpTemporaryFiles = cleanUpTemporaryFiles;
            ShowNumberOfExpectedTokens = showNumberOfExpectedTokens;
            ConversionReportDirectoryPath = conversionReportDirectoryPath;
            InstructionMappingFilePath = instructionMappingFilePath;
            CcwProductVersion = ccwProductVersion;
            ImportAllUdfbIntoConvertedProject = importAllUdfbIntoConvertedProject;
            GenerateReportResourceUsage = generateReportResourceUsage;
        }

        /// <summary>
        /// The path of the directory where the destination ZalveLia project will be created at.
        /// </summary>
        public string DestinationProjectDirectory { get; private set; }
        /// <summary>
        /// The file path of the source convertible project.
        /// </summary>
        public string SlcSourceProjectFilePath { get; private set; }
        /// <summary>
        /// The file path of the Export Address Descriptions.
        /// </summary>
        public string EasSourceProjectAddressDescriptionsFilePath { get; private set; }
        /// <summary>
        /// The file path of the Export Instruction Comments.
        /// </summary>
        public string EicSourceProjectInstructionCommentsFilePath { get; private set; }
        /// <summary>
        /// The file path of the Export Ladder Comments.
        /// </summary>
        public string ErpSourceProjectRungDescriptionFilePath { get; private set; }
        /// <summary>
        /// The file path of the Export Symbol Groups.
        /// </summary>
        public string EsgSourceProjectSymbolGroupsFilePath { get; private set; }
        /// <summary>
        /// The Catalog File Indentifier (CFI) of the binary file to be generated.
        /// </summary>
        public string TargetCatalogId { get; private set; }
        /// <summary>
        /// Indicates whether converted IL rungs are concatenated together.
        /// </summary>
        public bool OptionConcatenate { get; private set; }
        /// <summary>
        /// The character encoding used for the comment source project.
        /// </summary>
        public Encoding SourceProjectCommentsEncoding { get; private set; }
        /// <summary>
        /// Indicates whether converted Data Files are imported as Simple Data Type variables.
        /// </summary>
        public bool ConvertDataFilesToSimpleDataTypeVariables { get; private set; }
        /// <summary>
        /// Indicates whether temporary files are cleaned up.
        /// </summary>
        public bool CleanUpTemporaryFiles { get; private set; }
        /// <summary>
        /// Indicates the maximum number of expected tokens in the error message.
        /// </summary>
        public int ShowNumberOfExpectedTokens { get; private set; }
        /// <summary>
        /// The path of the directory of the conversion report.
        /// </summary>
        public string ConversionReportDirectoryPath { get; private set; }
        /// <summary>
        /// The CCW product version.
        /// </summary>
        public string CcwProductVersion { get; private set; }

        /// <summary>
        /// Validates the source content.
        /// </summary>
        /// <returns>A sequence of validation result.</returns>
        public IEnumerable<ValidationResult> Validate()
        {
            // Validates the values held by this instance, passed through the interface.
            return Validate(this);
        }

        /// <summary>
        /// Indicates whether UDFBs that are present in the source project should be imported into the converted one.
        /// </summary>
        public bool ImportAllUdfbIntoConvertedProject { get; private set; }
        /// <summary>
        /// Indicates whether report resource should be generated.
        /// </summary>
        public bool GenerateReportResourceUsage { get; set; }
        /// <summary>
        /// Indicates instruction mapping file.
        /// </summary>
        public string InstructionMappingFilePath { get; private set; }

        /// <summary>
        /// Runs every check and collects all failures instead of stopping at the first one, so the
        /// caller can show each faulty field at once; each result names the property that failed.
        /// </summary>
        private IEnumerable<ValidationResult> Validate(IMlConverterParameter parameters)
        {
            var result = new List<ValidationResult>();
            string errorMessage = ValidateSlcSourceProjectFilePath(parameters.SlcSourceProjectFilePath);
            if (errorMessage != null)
            {
                result.Add(new ValidationResult(errorMessage, new List<string> {"SlcSourceProjectFilePath"}));
            }
            try
            {
                new Version(parameters.CcwProductVersion);
            }
            catch (Exception e)
            {
                // Only parse failures become validation results; any other exception still
                // propagates to the caller.
                if (e is ArgumentException || e is FormatException || e is OverflowException)
                {
                    errorMessage = string.Format("CcwProductVersion '{0}' is invalid: {1}", parameters.CcwProductVersion, e.Message);
                    result.Add(new ValidationResult(errorMessage, new List<string> { "CcwProductVersion" }));
                }
                else
                {
                    throw;
                }
            }
            errorMessage = ValidateInstructionMappingFilePath(parameters.InstructionMappingFilePath);
            if (errorMessage != null)
            {
                result.Add(new ValidationResult(errorMessage, new List<string> { "InstructionMappingFilePath" }));
            }
            else
            {
                // The mapping file is loaded only when it can be opened, so a missing file yields
                // one error rather than two.
                try
                {
                    var instructionMapping = Mapping.InstructionMapping.Load(parameters.InstructionMappingFilePath);
                    foreach (var i in instructionMapping.MicroLogix)
                    {
                        // Every MicroLogix rule must have a conversion for the current product
                        // version; the first rule without one stops the loop and turns into a
                        // single error.
                        if (i.MatchInstructionConversionBasedOnCCWVersion(parameters.CcwProductVersion) == null)
                        {
                            throw new InvalidDataException(string.Format(ConversionReportResource.XmlRuleMissingCurrentCCWProductVersion, parameters.CcwProductVersion));
                        }
                    }
                }
                catch (InvalidDataException e)
                {
                    errorMessage = e.Message;
                    result.Add(new ValidationResult(errorMessage, new List<string> { "InstructionMappingFilePath" }));
                }
            }
            // The second argument is the field count each record of that export must have: 13 for
            // address descriptions, 7 for instruction comments, 3 for rung descriptions and 2 for
            // symbol groups.
            errorMessage = ValidateCommentFilePathAndFieldsCount(EasSourceProjectAddressDescriptionsFilePath,
                13, SourceProjectCommentsEncoding);
            if (errorMessage != null)
            {
                result.Add(new ValidationResult(errorMessage,
                    new List<string> { "EasSourceProjectAddressDescriptionsFilePath" }));
            }
            errorMessage = ValidateCommentFilePathAndFieldsCount(EicSourceProjectInstructionCommentsFilePath,
                7, SourceProjectCommentsEncoding);
            if (errorMessage != null)
            {
                result.Add(new ValidationResult(errorMessage,
                    new List<string> { "EicSourceProjectInstructionCommentsFilePath" }));
            }
            errorMessage = ValidateCommentFilePathAndFieldsCount(ErpSourceProjectRungDescriptionFilePath,
                3, SourceProjectCommentsEncoding);
            if (errorMessage != null)
            {
                result.Add(new ValidationResult(errorMessage,
                    new List<string> { "ErpSourceProjectRungDescriptionFilePath" }));
            }
            errorMessage = ValidateCommentFilePathAndFieldsCount(EsgSourceProjectSymbolGroupsFilePath,
                2, SourceProjectCommentsEncoding);
            if (errorMessage != null)
            {
                result.Add(new ValidationResult(errorMessage,
                    new List<string> { "EsgSourceProjectSymbolGroupsFilePath" }));
            }
            return result;
        }

        /// <summary>
        /// Validates whether the specified file path points to an existing MICROLOGIX File.
        /// </summary>
        /// <param name="slcSourceProjectFilePath">The path to validate.</param>
        /// <returns>
        /// An error message describing the error; null if there is no error.
        /// </returns>
        public static string ValidateSlcSourceProjectFilePath(string slcSourceProjectFilePath)
        {
            // The file's first characters are read only when it can be opened, so an unreadable
            // file reports the open error instead of an unsupported-controller message.
            return GetErrorOnCanReadFile(slcSourceProjectFilePath) ??
                   IsTargetSupported(slcSourceProjectFilePath);
        }

        private string ValidateInstructionMappingFilePath(string instructionMappingFilePath)
        {
            return GetErrorOnCanReadFile(instructionMappingFilePath);
        }

        /// <summary>
        /// Validates the content of the Export Address Descriptions in the specified encoding.
        /// </summary>
        /// <param name="easSourceProjectAddressDescriptionsFilePath">The Export Address Descriptions file path.</param>
        /// <param name="encoding">The character encoding of the file.</param>
        /// <returns>
        /// An error message describing the error; null if there is no error.
        /// </returns>
        public static string ValidateEasSourceProjectAddressDescriptionsFilePath(
            string easSourceProjectAddressDescriptionsFilePath, Encoding encoding)
        {
            return ValidateCommentFilePathAndFieldsCount(easSourceProjectAddressDescriptionsFilePath, 13, encoding);
        }

        /// <summary>
        /// Validates the content of the Export Instruction Comments in the specified encoding.
        /// </summary>
        /// <param name="eicSourceProjectInstructionCommentsFilePath">The Export Instruction Comments file path.</param>
        /// <param name="encoding">The character encoding of the file.</param>
        /// <returns>
        /// An error message describing the error; null if there is no error.
        /// </returns>
        public static string ValidateEicSourceProjectInstructionCommentsFilePath(
            string eicSourceProjectInstructionCommentsFilePath, Encoding encoding)
        {
            return ValidateCommentFilePathAndFieldsCount(eicSourceProjectInstructionCommentsFilePath, 7, encoding);
        }

        /// <summary>
        /// Validates the content of the Export Ladder Comments in the specified encoding.
        /// </summary>
        /// <param name="erpSourceProjectRungDescriptionFilePath">The Export Ladder Comments file path.</param>
        /// <param name="encoding">The character encoding of the file.</param>
        /// <returns>
        /// An error message describing the error; null if there is no error.
        /// </returns>
        public static string ValidateErpSourceProjectRungDescriptionFilePath(
            string erpSourceProjectRungDescriptionFilePath, Encoding encoding)
        {
            return ValidateCommentFilePathAndFieldsCount(erpSourceProjectRungDescriptionFilePath, 3, encoding);
        }

        /// <summary>
        /// Validates the content of the Export Symbol Groups in the specified encoding.
        /// </summary>
        /// <param name="esgSourceProjectRungDescriptionFilePath">The Export Symbol Groups file path.</param>
        /// <param name="encoding">The character encoding of the file.</param>
        /// <returns>
        /// An error message describing the error; null if there is no error.
        /// </returns>
        public static string ValidateEsgSourceProjectRungDescriptionFilePath(
            string esgSourceProjectRungDescriptionFilePath, Encoding encoding)
        {
            return ValidateCommentFilePathAndFieldsCount(esgSourceProjectRungDescriptionFilePath, 2, encoding);
        }

        /// <summary>
        /// A null path means the comment file was not supplied and counts as valid. Otherwise the
        /// file must be readable and every non-blank record must hold exactly expectedFieldCount
        /// fields; the first bad record ends the check.
        /// </summary>
        private static string ValidateCommentFilePathAndFieldsCount(string fullFilePath, int expectedFieldCount,
            Encoding encoding)
        {
            if (fullFilePath == null)
            {
                return null;
            }

            string errorMessage = GetErrorOnCanReadFile(fullFilePath);

            if (string.IsNullOrEmpty(errorMessage))
            {
                using (var streamReader = new StreamReader(fullFilePath, encoding))
                {
                    // Points to the original reader unless a repair step replaces it with an
                    // in-memory copy.
                    StreamReader fixedStreamReader = streamReader;
                    try
                    {
                        // The file type is chosen only by its extension, compared without regard
                        // to case.
                        if (IsErpFile(fullFilePath))
                        {
                            fixedStreamReader = FixErpFileNewLineIssue(streamReader);
                        }
                        if (IsEasFile(fullFilePath))
                        {
                            fixedStreamReader = FixEasFileIssue(streamReader);
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while repairing an ERP or EAS file is reported with one
                        // general message instead of the exception text.
                        return ConversionReportResource.FailToValidateErpOrEasFile;
                    }
                    using (var csv = new CsvReader(fixedStreamReader))
                    {
                        ConfigureReadingCsvFile(csv);
                        try
                        {
                            while (csv.Read())
                            {
                                if (csv.CurrentRecord.LongCount() != expectedFieldCount)
                                {
                                    // Thrown here so that a wrong field count and CSV parse errors
                                    // share the same message built below.
                                    throw new CsvBadDataException();
                                }
                            }
                        }
                        catch (CsvBadDataException)
                        {
                            string fileName = Path.GetFileName(fullFilePath);
                            // The row reported is the parser's row where reading stopped, together
                            // with the expected field count.
                            errorMessage = string.Format(ConversionReportResource.BadCSVFieldCountInCommentFile, fileName, csv.Parser.Row, expectedFieldCount);
                        }
                    }
                }
            }
            return errorMessage;
        }

        private static bool IsErpFile(string fullFilePath)
        {
            return fullFilePath.EndsWith("ERP", true, null);
        }

        private static bool IsEasFile(string fullFilePath)
        {
            return fullFilePath.EndsWith("EAS", true, null);
        }

        /// <summary>
        /// Joins a rung description that was split across lines: when the previous line ends with a
        /// quote and the next line starts with one but is not a new record like "x","...", the
        /// closing quote and line break are kept inside the field and the leading quote of the next
        /// line is dropped. An empty input yields an empty reader.
        /// </summary>
        public static StreamReader FixErpFileNewLineIssue(StreamReader stream)
        {
            var fixStringStream = new StringBuilder();
            string previousLine = stream.ReadLine();
            if (previousLine != null)
            {
                string currentLine = stream.ReadLine();
                fixStringStream = fixStringStream.Append(previousLine);
                var r = new Regex(@"""(.*)"","".*");
                while (currentLine != null)
                {
                    if (previousLine.EndsWith(@"""") && currentLine.StartsWith(@"""") && !r.IsMatch(currentLine))
                    {
                        // Example: a line ending in "abc" followed by a line "def" becomes abc"
                        // and a line break and def", so the broken field stays one quoted value.
                        fixStringStream = fixStringStream.Append("\"" + "\r\n" + currentLine.Substring(1, currentLine.Length - 1));
                    }
                    else
                    {
                        fixStringStream = fixStringStream.Append("\r\n" + currentLine);
                    }

                    previousLine = currentLine;
                    currentLine = stream.ReadLine();
                }
            }
            return ConvertStringToStreamReader(fixStringStream.ToString());
        }

        /// <summary>
        /// Keeps only lines holding an even number of double quotes, so lines with an unbalanced
        /// quote are dropped instead of breaking the CSV parse.
        /// </summary>
        public static StreamReader FixEasFileIssue(StreamReader stream)
        {
            var fixStringStream = new StringBuilder();
            for (string line = stream.ReadLine(); line != null; line = stream.ReadLine())
            {
                if ((line.Length - line.Replace(@"""", string.Empty).Length) % 2 == 0)
                {
                    // No line break goes before the first kept line, so the result never begins
                    // with an empty line.
                    fixStringStream = fixStringStream.ToString().Length == 0 ? fixStringStream.Append(line) : fixStringStream.Append("\r\n" + line);
                }
            }
            return ConvertStringToStreamReader(fixStringStream.ToString());
        }

        private static StreamReader ConvertStringToStreamReader(string str)
        {
            // Converted as ASCII, so any non-ASCII character in the repaired text becomes '?',
            // whatever encoding the original file was read with.
            Byte[] byteArray = Encoding.ASCII.GetBytes(str);
            var memStream = new MemoryStream(byteArray);
            return new StreamReader(memStream);
        }

        /// <summary>
        /// The exports have no header row; a record whose column count differs from the first one
        /// raises a CSV error, and blank lines are skipped.
        /// </summary>
        public static void ConfigureReadingCsvFile(CsvReader csv)
        {
            csv.Configuration.HasHeaderRecord = false;
            csv.Configuration.DetectColumnCountChanges = true;
            csv.Configuration.IgnoreBlankLines = true;
        }

        private static string IsTargetSupported(string slcSourceProjectFilePath)
        {
            string errorMessage = null;
            bool isMatch = false;
            using (var stream = new StreamReader(slcSourceProjectFilePath))
            {
                // One more slot than is read, so the string built from it carries a trailing '\0';
                // the pattern is anchored only at the start, so this still matches.
                var output = new char[NumCharToRead + 1];
                const int index = 0;
                // A file shorter than NumCharToRead characters is reported as unsupported.
                if (stream.Read(output, index, NumCharToRead) == NumCharToRead)
                {
                    var firstLine = new string(output);
                    isMatch = SupportedControllerType.IsMatch(firstLine);
                }
            }
            if (!isMatch)
            {
                errorMessage = string.Format(
                    ConversionReportResource.MlNotSupported, slcSourceProjectFilePath) + Environment.NewLine +
                    UIResources.ML100;
            }
            return errorMessage;
        }

        /// <summary>
        /// Opens and closes the file right away only to prove it can be read. Returns null on
        /// success and the exception message for the usual path and access errors; other exceptions
        /// are rethrown.
        /// </summary>
        private static string GetErrorOnCanReadFile(string path)
        {
            string errorMessage = null;
            try
            {
                using (File.OpenRead(path))
                {
                }
            }
            catch (Exception e)
            {
                if (e is ArgumentException || e is IOException
                    || e is UnauthorizedAccessException || e is NotSupportedException)
                {
                    errorMessage = e.Message;
                }
                else
                {
                    throw;
                }
            }

            return errorMessage;
        }
    }
}
