/*
 * Reads a Visual Studio solution file line by line and collects each project entry into a
 * dictionary keyed by project name. Any line whose trimmed text starts with the format-version
 * prefix must parse as a version with a major number of at most 12, or parsing throws. If no such
 * line appears, the file is rejected after reading. Project lines that match the pattern become
 * SolutionProjectData entries, and other lines starting with "Project" are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace SELDALOR.AutomationInterface.CcwSolutionUtilities
{
    internal class SolutionFileParser : ISolutionFileParser
    {
        #region Constants

        /// <summary>
        /// The pattern is anchored to the untrimmed line and captures the four quoted fields. For
        /// example, `Project("{T}") = "App", "App\App.csproj", "{G}"` gives name App, path
        /// App\App.csproj and GUID {G}, with the braces kept.
        /// </summary>
        private const string SPattern = "^Project\\(\"(?<PROJECTTYPEGUID>.*)\"\\)\\s*=\\s*\"(?<PROJECTNAME>.*)\"\\s*,\\s*\"(?<RELATIVEPATH>.*)\"\\s*,\\s*\"(?<PROJECTGUID>.*)\"$";
        private const string FVersionStr = "Microsoft Visual Studio Solution File, Format Version ";
        /// <summary>
        /// "12.00" parses as major 12, so it is accepted, while 13 or higher throws
        /// NotSupportedException.
        /// </summary>
        private const int MaxFormatVersion = 12;

        #endregion

        #region Public Methods

        public IDictionary<string, SolutionProjectData> ParseSolution(string solutionFilePath)
        {
            IDictionary<string, SolutionProjectData> projectDescriptions = new Dictionary<string, SolutionProjectData>();
            bool hasVersionString = false;

            using (var fileStream = File.OpenRead(solutionFilePath))
            {
                using (var reader = new StreamReader(fileStream, System.Text.Encoding.Default))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().StartsWith(FVersionStr, StringComparison.Ordinal))
                        {
                            Version version;
                            if (!Version.TryParse(line.Substring(FVersionStr.Length), out version))
                            {
                                throw new InvalidDataException("Solution format version parse failed");
                            }
                            if (version.Major > MaxFormatVersion)
                            {
                                throw new NotSupportedException("Solution format version not supported");
                            }
                            // The flag only records that a valid version line was seen, so a
                            // repeated version line is checked again but does not fail.
                            hasVersionString = true;
                        }

                        // Trimmed lines such as ProjectSection(...) also pass this prefix test,
                        // but they fail the regex and add nothing.
                        if (line.Trim().StartsWith("Project", StringComparison.Ordinal))
                        {
                            var matcher = Regex.Match(line, SPattern);
                            if (matcher.Success)
                            {
                                // The ProjectFolder property receives the captured relative path
                                // field. Dictionary.Add throws on a duplicate project name, which
                                // aborts the whole parse.
                                projectDescriptions.Add(matcher.Groups["PROJECTNAME"].Value, new SolutionProjectData(matcher.Groups["RELATIVEPATH"].Value, matcher.Groups["PROJECTGUID"].Value, matcher.Groups["PROJECTNAME"].Value));
                            }
                        }
                    }
                }
            }

            // This check runs only after the whole file is read, so any projects already collected
            // are discarded.
            if (!hasVersionString)
            {
                throw new InvalidDataException("Unable to read solution file");
            }

            return projectDescriptions;
        }

        #endregion
    }

    /// <summary>
    /// Holds the three captured strings of one project line. They are set once in the constructor.
    /// </summary>
    internal class SolutionProjectData
    {
        #region Constructors

        internal SolutionProjectData(string projectProjectFolder, string projectProjectGuid, string projectName)
        {
            this.ProjectFolder = projectProjectFolder;
            this.ProjectGuid = projectProjectGuid;
            this.ProjectName = projectName;
        }

        #endregion

        #region Properties

        internal string ProjectFolder { get; private set; }
        internal string ProjectGuid { get; private set; }
        internal string ProjectName { get; private set; }

        #endregion
    }
}
