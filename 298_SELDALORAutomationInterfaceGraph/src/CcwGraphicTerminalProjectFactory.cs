using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using SELDALOR.AutomationInterface.GraphicTerminal.Catalog;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Logger;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Exceptions;
using SELDALOR.AutomationInterface.Types.Interfaces;
using System.Linq;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// Handle the create and load of Graphic Terminal project.
    /// </summary>
    [Export(typeof(ICcwProjectFactory))]
    internal class CcwGraphicTerminalProjectFactory : ICcwProjectFactory
    {
        #region Definition
        /// <summary>
        /// Definition of Library.pvc file name.
        /// </summary>
        private const string Library = "Library.pvc";
        /// <summary>
        /// Definition Graphic Terminal file name.
        /// </summary>
        private const string ProjFileName = @"PVc Project.acfproj";
        /// <summary>
        /// PV800 default application name.
        /// </summary>
        private const string Pv800AppName = @"PV800_App1";
        /// <summary>
        /// PVC default application name.
        /// </summary>
        private const string PvcAppName = @"PVcApplication1";
        /// <summary>
        /// Definition project folder name.
        /// </summary>
        private const string FolderName = "PVc Project";
        /// <summary>
        /// Definition the Graphic Terminal project name.
        /// </summary>
        private const string PvcProjectName = "PVc Project";
        #endregion

        #region Method

        /// <summary>
        /// Open CCW project file.
        /// </summary>
        public CcwProjectBase OpenCcwProject(ICcwSolution solution, string projectName, string projectPath, Guid projectGuid)
        {
            // Only the fixed folder name is handled, case-insensitive; other projects return null
            // so another factory can take them.
            if (!string.Equals(projectName, FolderName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var acfFile = Path.Combine(solution.SolutionPath, projectPath);
            // Library.pvc is expected beside the project file; a missing library file makes
            // OpenText throw.
            var libraryFile = Path.Combine(Path.GetDirectoryName(acfFile) ?? string.Empty, Library);
            if (!File.Exists(acfFile))
            {
                Logger.ErrorFormat("Graphic terminal project file does not exist at {0}.", acfFile);
                throw new FileNotFoundException("Graphic terminal project file does not exist", acfFile);
            }
            string[] libraryInformation;
            using ( StreamReader sr = File.OpenText(libraryFile) )
            {
                String lineString = sr.ReadToEnd();
                // Library.pvc holds "appName;catalogId;projectPath", the format written by
                // CreateLibrary.
                libraryInformation = lineString.Split( new char[] { ';' });
            }
            if (libraryInformation.Length < 3)
            {
                Logger.Error("Parse Graphic terminal catalogId encounter errors!");
                throw new InvalidDataException("Parse Graphic terminal catalogId encounter errors!");
            }
            // Only a CRLF is removed from the path field; the open call trims other surrounding
            // whitespace.
            libraryInformation[2] = libraryInformation[2].Replace("\r\n", string.Empty);
            var graphicTerminalData =
                    new PvcCatalogProvider().GetGraphicTerminalCatalogDetails().FirstOrDefault(
                        d => string.Equals(((IDeviceData)d).CatalogId, libraryInformation[1], StringComparison.OrdinalIgnoreCase));
            if (graphicTerminalData == null)
            {
                Logger.Error("Graphic terminal data is null!");
                throw new CatalogNotFoundException("Graphic terminal data is null");
            }
            var graphicTerminalProject = new CcwGraphicTerminalProject(solution, graphicTerminalData, projectGuid)
            {
                ProjectName = PvcProjectName,
                ProjectFolderName = FolderName,
                ProjectFileName = ProjFileName,
            };
            // The open result is ignored, so the project is returned even when the application
            // failed to open.
            graphicTerminalProject.OpenGraphicTerminalApplication(libraryInformation[0], libraryInformation[2]);

            return graphicTerminalProject;
        }

        #region logger
        private static IAILogger m_Logger;
        /// <summary>
        /// Logger
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IAILogger Logger { get { return m_Logger ?? (m_Logger = AILogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); } }
        #endregion

        /// <summary>
        /// Creates new CCW project.
        /// </summary>
        /// <param name="solution">The solution.It's a temporary solution that will be set to the project level variable.</param>
        /// <param name="deviceData">The graphic terminal data.</param>
        /// <param name="projectGuid">The graphic terminal project GUID.</param>
        /// <exception cref="System.InvalidOperationException">Only one Graphic Terminal project is allowed in solution.</exception>
        public CcwProjectBase CreateCcwProject(ICcwSolution solution, IDeviceData deviceData, Guid projectGuid)
        {
            // Devices that are not graphic terminals return null so another factory can handle
            // them.
            IGraphicTerminalData graphicTerminalData = deviceData as IGraphicTerminalData;
            if (graphicTerminalData == null)
            {
                return null;
            }

            // A solution can hold at most one graphic terminal project.
            if (solution.GetGraphicTerminalProject() != null)
            {
                throw new InvalidOperationException("Only one Graphic Terminal project is allowed in solution.");
            }

            var graphicTerminalProject = new CcwGraphicTerminalProject(solution, graphicTerminalData, projectGuid)
            {
                ProjectName = PvcProjectName,
                ProjectFolderName = FolderName,
                ProjectFileName = ProjFileName,
            };

            string projectPath = GetProjectPath(solution.SolutionPath);

            if (!Directory.Exists(projectPath))
            {
                Directory.CreateDirectory(projectPath);
            }

            // The library and project files are written before the application, since opening
            // later reads them.
            CreateLibrary(graphicTerminalData, projectPath);
            CreateProjectFile(projectGuid, projectPath);

            var appName = GetAppName(graphicTerminalData);

            // The create result is ignored, so the project is returned even when the application
            // was not created.
            graphicTerminalProject.CreateGraphicTerminalApplication(projectPath, appName);

            return graphicTerminalProject;
        }

        /// <summary>
        /// Get Project file path.
        /// </summary>
        /// <param name="solutionPath">The solution path.</param>
        private static string GetProjectPath(string solutionPath)
        {
            return Path.Combine(solutionPath, FolderName);
        }

        /// <summary>
        /// Create Library.pvc file in project folder.
        /// </summary>
        /// <param name="graphicTerminalData">The graphic terminal data.</param>
        /// <param name="projectPath">The project path.</param>
        private static void CreateLibrary(IGraphicTerminalData graphicTerminalData, string projectPath)
        {
            string libraryName = Path.Combine(projectPath, Library);
            if (File.Exists(libraryName))
            {
                // An existing library file is replaced rather than appended to.
                File.Delete(libraryName);
            }

            var libFileInfo = new System.IO.FileInfo(libraryName);
            using (var libraryStream = libFileInfo.CreateText())
            {
                string appName = GetAppName(graphicTerminalData);
                // Example content: "PV800_App1;<catalog id>;<project folder>". Fields are split on
                // ';', so a ';' in the path breaks parsing.
                string content = string.Format(@"{0};{1};{2}", appName, ((IDeviceData)graphicTerminalData).CatalogId, projectPath);
                libraryStream.Write(content);
            }
        }

        /// <summary>
        /// Get the default Application by graphicTerminal typeName.
        /// </summary>
        /// <param name="graphicTerminalData">The graphic terminal data.</param>
        /// <exception cref="System.ArgumentException">Failed to get Graphic terminal type name.</exception>
        private static string GetAppName(IGraphicTerminalData graphicTerminalData)
        {
            // Only the PV800 and PVC series are supported; any other series throws.
            switch (graphicTerminalData.Series)
            {
                case GraphicTerminalSeries.Series_2711R:
                    return Pv800AppName;
                case GraphicTerminalSeries.Series_2711C:
                    return PvcAppName;
                default:
                    throw new ArgumentException("Failed to get Graphic terminal type name.");
            }
        }

        /// <summary>
        /// Create project file(.acfproj)in project folder.
        /// </summary>
        /// <param name="projectGuid">The project GUID.</param>
        /// <param name="projectPath">The project path.</param>
        private static void CreateProjectFile(Guid projectGuid, string projectPath)
        {
            //Create acfproj file
            string filename = Path.Combine(projectPath, ProjFileName);

            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            // Written as UTF-8 with WriteLine, so the file ends with a line break.
            using (var sw = new StreamWriter(filename, false, Encoding.UTF8))
            {
                string fileContent = CreateProjectFileContent(projectGuid);
                sw.WriteLine(fileContent);
            }
        }

        /// <summary>
        /// Create project file content.
        /// </summary>
        /// <param name="projectGuid">The project GUID.</param>
        private static string CreateProjectFileContent(Guid projectGuid)
        {
            string strProjectGuid = projectGuid.ToString();
            // The template reads the GUID from its Session under the key "ProjectGuid".
            var content = new PvcProjectTemplate { Session = new Dictionary<string, object> { { @"ProjectGuid", strProjectGuid } } };
            // Initialize must run before TransformText so the template picks up the Session
            // values.
            content.Initialize();
            string contentStr = content.TransformText();

            return contentStr;
        }

        #endregion
    }
}
