/*
 * Opens and creates the single safety project of a CCW solution. Opening unpacks the persist
 * archive next to the project file and reads the catalog number and firmware major version from
 * its manifest. It then matches them against entries from GsrCatalogProvider. Creating writes an
 * empty library file, a persist file taken from an embedded template archive for the chosen
 * version, and a project file rendered from GsrProjectTemplate with the project GUID. Both paths
 * return null when the name or the device data is not for a safety project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml;
using SELDALOR.AutomationInterface.Logger;
using SELDALOR.AutomationInterface.Safety.Catalog;
using SELDALOR.AutomationInterface.Safety.Types;
using SELDALOR.AutomationInterface.Safety.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Exceptions;
using SELDALOR.AutomationInterface.Types.Interfaces;

namespace SELDALOR.AutomationInterface.Safety
{
    [Export(typeof(ICcwProjectFactory))]
    class CcwSafetyProjectFactory : ICcwProjectFactory
    {
        private const string Library = "Library.gsr";
        private const string PersistFile = "persist.gsrx";
        private const string ProjFileName = "440C_CR30.acfproj";
        private const string PersistFileTemplate = "GsrPersist.zip";
        private const string FolderName = "Safety Components";
        private const string GsrProjectName = "440C_CR30";

        /// <summary>
        /// Created on first use and shared by all instances.
        /// </summary>
        private static IAILogger _logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IAILogger Logger
        {
            get { return _logger ?? (_logger = AILogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        public CcwProjectBase OpenCcwProject(ICcwSolution solution, string projectName, string projectPath, Guid projectGuid)
        {
            // The name match ignores case; any other project name gives null rather than an
            // exception.
            if (!string.Equals(projectName, GsrProjectName, StringComparison.OrdinalIgnoreCase)) return null;
                    
            var ccwSafetyFile = Path.Combine(solution.SolutionPath, projectPath);
            // persist.gsrx is expected in the same folder as the project file.
            var persistFile = Path.Combine(Path.GetDirectoryName(ccwSafetyFile) ?? string.Empty, PersistFile);

            if (!File.Exists(ccwSafetyFile))
            {
                Logger.ErrorFormat("Safety project file does not exist at {0}.", ccwSafetyFile);
                throw new FileNotFoundException("Safety project file does not exist!", ccwSafetyFile);
            }
            try
            {
                // Each open extracts into a new, randomly named folder, so files left by an
                // earlier extraction never collide.
                var tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                ZipFile.ExtractToDirectory(persistFile, tempFolder);
                var manifestFile = Path.Combine(tempFolder, "Manifest.xml");
                if (!File.Exists(manifestFile))
                {
                    Logger.Error("Safety project manifest file does not exist!");
                    throw new FileNotFoundException("Safety project manifest file does not exist!", manifestFile);

                }

                var manifestDoc = new XmlDocument();
                // With no resolver, loading the manifest does not fetch external DTDs or entities.
                manifestDoc.XmlResolver = null;
                manifestDoc.Load(manifestFile);

                // Only the first CatalogNumber and GsrFWVersion elements are read.
                var catalogId = manifestDoc.GetElementsByTagName("CatalogNumber").Item(0).InnerText;
                var versionString = manifestDoc.GetElementsByTagName("GsrFWVersion").Item(0).InnerText;
                // For example, firmware "7.1.0" gives "7", which selects the catalog entry for
                // version 7.
                var projectVersionstrings = versionString.Split('.'); //Get the first part version of the string

                // An entry must match both the major version and the catalog id, ignoring case; a
                // catalog without that version gives null.
                var safetyData =
                    new GsrCatalogProvider().GetSafetyCatalogDetails()
                        .OrderByDescending(d => d.CcwVersion)
                        .FirstOrDefault(
                            d =>
                                d.CcwVersion == Convert.ToInt16(projectVersionstrings[0]) &&
                                string.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase));

                if (safetyData != null)
                {
                    return new CcwSafetyProject(solution, safetyData, projectGuid)
                    {
                        ProjectFileName = ProjFileName,
                        ProjectFolderName = FolderName,
                        ProjectName = GsrProjectName
                    };
                }
                else
                {
                    // An unknown version or catalog id fails the open instead of producing a
                    // project without data.
                    Logger.Error("Safety project data is null.");
                    throw new CatalogNotFoundException("Safety project data is null.");
                }
            }
            catch (Exception e)
            {
                // Failures inside the block are logged by message and rethrown with their original
                // stack.
                Logger.Error(e.Message);
                throw;
            }
        }

        public CcwProjectBase CreateCcwProject(ICcwSolution solution, IDeviceData safetyDeviceData, Guid projectGuid)
        {
            var safetyData = safetyDeviceData as ISafetyData;
            // Device data that is not safety data gives null rather than an exception.
            if (safetyData == null) return null;

            // A solution may hold at most one safety project.
            if (solution.GetSafetyProject() != null)
                throw new InvalidOperationException("Only one Safety project is allowed in solution.");

            var safetyProject = new CcwSafetyProject(solution, safetyData, projectGuid);
            safetyProject.ProjectFileName = ProjFileName;
            safetyProject.ProjectFolderName = FolderName;
            safetyProject.ProjectName = GsrProjectName;

            // Files go into the "Safety Components" folder under the solution path, which is
            // created if absent.
            var projectPath = GetProjectPath(solution.SolutionPath);
            if (!Directory.Exists(projectPath)) Directory.CreateDirectory(projectPath);

            // Existing library and project files are replaced, and a matching persist file
            // overwrites the old one.
            CreateLibrary(projectPath);
            CreatePersistFile(projectPath, safetyData.CcwVersion);
            CreateProjectFile(projectGuid, projectPath);

            return safetyProject;
        }

        private static string GetProjectPath(string solutionPath)
        {
            return Path.Combine(solutionPath, FolderName);
        }

        /// <summary>
        /// Leaves a zero-length Library.gsr, deleting any previous one first.
        /// </summary>
        private static void CreateLibrary(string projectPath)
        {
            var libFile = Path.Combine(projectPath, Library);
            if (File.Exists(libFile))
                File.Delete(libFile);

            File.Create(libFile).Dispose();
        }

        private void CreatePersistFile(string projectPath, int projectVersion)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The name is built from the class namespace, giving
            // SELDALOR.AutomationInterface.Safety.Resources.GsrPersist.zip.
            var resource = string.Format("{0}.{1}.{2}", GetType().Namespace, "Resources", PersistFileTemplate);
            var stream = assembly.GetManifestResourceStream(resource);
            // If the resource is missing, no persist file is written and no error is raised.
            if (stream == null)
                return;

            using (var archive = new ZipArchive(stream))
            {
                // Picks the entry whose name ends in "gsrx" plus the version, for example "gsrx8"
                // for version 8; if none matches, nothing is written.
                foreach (var entry in archive.Entries.Where(entry => entry.FullName.EndsWith("gsrx" + projectVersion, StringComparison.OrdinalIgnoreCase)))
                {
                    // ExtractToFile with overwrite replaces persist.gsrx if it already exists in the
                    // folder.
                    entry.ExtractToFile(Path.Combine(projectPath, PersistFile), true);
                    // Only the first matching entry is extracted.
                    break;
                }
            }
        }

        private static void CreateProjectFile(Guid projectGuid, string projectPath)
        {
            var projectFile = Path.Combine(projectPath, ProjFileName);
            if (File.Exists(projectFile))
                File.Delete(projectFile);

            // Writes the rendered XML as UTF-8 followed by a line break.
            using (var writer = new StreamWriter(projectFile, false, System.Text.Encoding.UTF8))
            {
                var fileContent = CreateProjectFileContent(projectGuid);
                writer.WriteLine(fileContent);
            }
        }

        private static string CreateProjectFileContent(Guid projectGuid)
        {
            // The default format gives hyphenated digits without braces; the template adds the
            // braces.
            var guidStr = projectGuid.ToString();
            var template = new GsrProjectTemplate
            {
                Session = new Dictionary<string, object> { { "ProjectGuid", guidStr } }
            };

            // Initialize must run before TransformText so that the GUID is taken from Session.
            template.Initialize();
            return template.TransformText();
        }
    }
}
