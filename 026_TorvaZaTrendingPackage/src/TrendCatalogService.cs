// Ignore Spelling: env Micro Testcomplete Trens Trenddoc IAC Uc Misc func zip vstemplate cstr UDC Guid FBD templatepath lp Templates

namespace TorvaZa.TrendingPackage
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using SELDALOR.CatalogService;
    using SELDALOR.DeviceManager;
    using LORLEVEX.Comm;
    using LORLEVEX.Utilities;
    using EnvDTE;
    using ZalveLia.Acf.Core.Authoring;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using LORLEVEX.Utilities.WPF;
    using TorvaZa.TrendingPackage.Extensions;
    using TorvaZa.TrendingPackage.Helpers;
    using Trending.Lanretec;

    /// <summary>
    /// Implements the Trending catalog service.
    /// </summary>
    internal class TrendCatalogService : IHelpAbout, ITrendCatalog
    {
        /// <summary>
        /// Defines counter to number Cam projects
        /// </summary>
        private static int camProjectCount = 1;

        /// <summary>
        /// Initializes a collection to store help about information.
        /// </summary>
        private List<IHelpAboutInformation> helpAboutInformationList = new List<IHelpAboutInformation>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendCatalogService"/> class for a given service.
        /// </summary>
        public TrendCatalogService()
        {
            this.SetHelpAboutInfo();
        }

        /// <summary>
        /// Returns a path to the default project the user.
        /// </summary>
        private static string DefaultNewProjectFolder
        {
            get
            {
                var newDefaultFolder = string.Empty;
                // The key is opened read-only so the user's stored default project location is
                // never changed here.
                using (var regKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings)) // Do not ReadWrite to avoid changing it
                {
                    newDefaultFolder = (string)regKey.GetValue("DefaultNewProjectLocation");
                    // When the user has no default project location set, new solutions go to a CCW
                    // folder under the personal documents folder.
                    if (string.IsNullOrEmpty(newDefaultFolder))
                    {
                        // Use the default location :<personal folder>\CCW for backward compatibility with existing projects
                        newDefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        newDefaultFolder = newDefaultFolder + @"\CCW";
                    }
                }

                return newDefaultFolder;
            }
        }

        /// <summary>
        /// Catalog item to provide CAM specific information to the config wizard.
        /// </summary>
        /// <returns>The type of the trend CAM project.</returns>
        public Type CamType
        {
            get
            {
                return typeof(TrendingLib);
            }
        }

        /// <summary>
        /// Triggers adding trend catalog item.
        /// Creates trend project if it does not already exist.
        /// Adds any saved trend nodes.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)", Justification = "Temp")]
        public void CreateTrend()
        {
            IAcfSolution solution = VSPackageHelper.GetSolution();
            if (solution == null)
            {
                return;
            }
            else if (!solution.AnyCamProjectOfType("Micro800CamLibrary") && !solution.GetProject<IdfCamLibrary>().AnyDeviceNodes())
            {
                BasicMessageHelper.ShowMessageBox(new ImageStringMessage(Resources.NoDevicesInProjectHeader, Resources.NoDevicesInProjectMessage, MessageInputButtonData.GetOk()) { Image = SystemIcons.Error.ToBitmap() });
                return;
            }

            var trendCatalogItem = new TrendCatalogItem("Trending", "Trend", Resources.Trend, null, this.CamType, null);
            IAcfProject trendProject = null;

            // A new project is made only when no project in the solution has a TrendingLib as its
            // CAM project; if creation returns null, nothing further is done.
            if (!this.TrendProjectExists())
            {
                trendProject = this.CreateCamProject(trendCatalogItem, solution);
                if (trendProject == null)
                {
                    return;
                }
            }

            // The project is looked up by its TrendingLib CAM project, so a newly
            // created project and one already in the solution are found the same way.
            foreach (IAcfProject project in solution.Projects)
            {
                if (project.CamProject?.GetType() == typeof(TrendingLib))
                {
                    trendProject = project;
                    break;
                }
            }

            if (trendProject != null)
            {
                var trendTreeNode = trendProject.FindTreeNode(trendProject.CamProject);

                if (trendTreeNode != null)
                {
                    // This re-checks the solution after a possible creation, so a trend is added
                    // only once a TrendingLib project is present.
                    if (this.TrendProjectExists())
                    {
                        // The counter is static, so it keeps counting across every instance of
                        // this service for the life of the process.
                        camProjectCount = camProjectCount + 1;
                        this.AddTrendNodes(trendTreeNode, trendCatalogItem);
                        var trendProjectInExplorer = trendTreeNode.GetTrendProject();
                        if (trendProjectInExplorer != null)
                        {
                            // Marking the project dirty makes the newly added trend node part of
                            // the next save.
                            trendProjectInExplorer.IsDirty = true;
                        }
                    }
                }
            }
        }

        public void SetHelpAboutInfo()
        {
            // The version is read from the file version resource of the assembly holding
            // TrendDriveNode, so the About box shows that file's product version rather than the
            // assembly version.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(typeof(TrendDriveNode)).Location);
            Version version = new Version(
                fvi.ProductMajorPart, fvi.ProductMinorPart, fvi.ProductBuildPart, fvi.ProductPrivatePart);
            HelpAboutInformation component = new HelpAboutInformation("Trending", "TorvaZa, Inc.", version, null);
            helpAboutInformationList.Add(component);
        }

        public IEnumerable<IHelpAboutInformation> GetHelpAboutInformation()
        {
            return this.helpAboutInformationList;
        }

        /// <summary>
        /// Creates a unique directory name of how the solution will be stored
        /// For example the directory will be named Project1.cat if Project1.cat already exist
        /// the directory will be named Project2.cat and so for.
        /// </summary>
        /// <returns>A string containing the project Name.</returns>
        private static string CreateSolutionDirectory()
        {
            var solutionNamePath = DefaultNewProjectFolder;
            var directoryNumber = 1;
            var projectNameWithoutSpace = string.Empty;
            var projectName = string.Empty;

            // Tries Project1, Project2 and so on under the default folder until a name is free,
            // then creates it; the loop ends only once a directory is created.
            while (true)
            {
                projectNameWithoutSpace = string.Empty;
                projectName = "Project" + directoryNumber.ToString(CultureInfo.InvariantCulture);

                if (!string.IsNullOrEmpty(solutionNamePath) && !string.IsNullOrEmpty(projectName))
                {
                    projectNameWithoutSpace = Path.Combine(solutionNamePath, projectName);
                }

                // If the default folder were empty, the path stays empty and directory creation
                // throws rather than looping.
                if (!Directory.Exists(projectNameWithoutSpace))
                {
                    Directory.CreateDirectory(projectNameWithoutSpace);
                    break;
                }

                directoryNumber++;
            }

            return projectNameWithoutSpace;
        }

        /// <summary>
        /// Adds a new trend node to the project tree node.
        /// </summary>
        /// <param name="projectTreeNode">Root tree node of trend project.</param>
        /// <param name="catalogItem">Catalog item containing trend information.</param>
        private void AddTrendNodes(IAcfTreeNode projectTreeNode, IDeviceCatalogItem catalogItem)
        {
            var trendNodeType = new TorvaZa.TrendingPackage.Nodes.TrendNodeType();
            trendNodeType.AddTrend(projectTreeNode, catalogItem.Name);
        }

        /// <summary>
        /// Create 1 Trending project
        /// </summary>
        /// <param name="item">Selected trend to add to project</param>
        /// <param name="solution">The parent solution for the project.</param>
        /// <returns>Newly created project.</returns>
        private IAcfProject CreateCamProject(IDeviceCatalogItem item, IAcfSolution solution)
        {
            if (item == null || solution == null)
            {
                return null;
            }

            var dte = (DTE)Package.GetGlobalService(typeof(DTE));
            if (dte == null)
            {
                return null;
            }

            // With no solution object, the project is created in a freshly numbered directory;
            // with a closed solution, a new solution is made first so the project has a parent.
            if (dte.Solution == null)
            {
                this.CreateNewProject(null);
            }
            else
            {
                if (!dte.Solution.IsOpen)
                {
                    this.MakeNewSolution();
                }

                if (!this.TrendProjectExists())
                {
                    var solutionPath = dte.Solution.FullName;
                    if (string.IsNullOrEmpty(solutionPath))
                    {
                        // An unsaved solution has no full name, so its Path property is used to
                        // find the directory instead.
                        solutionPath = dte.Solution.Properties.Item("Path").Value.ToString();
                    }

                    var fullPath = new FileInfo(solutionPath);
                    this.CreateNewProject(fullPath);
                }
            }

            // Returns the first project whose CAM project has the catalog item's CAM type, or null
            // when creation did not produce one.
            foreach (var project in solution.Projects)
            {
                if (project.CamProject?.GetType() == item.CamType)
                {
                    return project;
                }
            }

            return null;
        }

        /// <summary>
        /// Is there a Trend project already created
        /// </summary>
        /// <returns>Are there any trends</returns>
        private bool TrendProjectExists()
        {
            // Any project whose CAM project is exactly TrendingLib counts; derived types do not.
            return VSPackageHelper.GetSolution().Projects.Select(p => p.CamProject).Any(p => p.GetType() == typeof(TrendingLib));
        }

        /// <summary>
        /// Create a new Trending project folder and infrastructure
        /// </summary>
        /// <param name="solutionFileInfo">Optional file info.</param>
        /// <returns>Did the project creation happen?</returns>
        private bool CreateNewProject(FileInfo solutionFileInfo)
        {
            string solutionPath = string.Empty;
            if (solutionFileInfo == null)
            {
                solutionPath = TrendCatalogService.CreateSolutionDirectory();
            }
            else
            {
                solutionPath = solutionFileInfo.Directory.FullName;
            }

            string projectPath = this.CreateProjectFolder(solutionPath);

            var dte = Package.GetGlobalService(typeof(DTE)) as DTE;
            Solution solution = dte.Solution;

            // Get the path of the executing assembly.
            string assemblyFullPath = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            // The template root is three directory levels above this assembly's module file.
            string projectRootFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(assemblyFullPath)));

            string cstrTemplatepath = string.Empty;

            cstrTemplatepath = Path.Combine(projectRootFolder, "Templates\\ProjectTemplatesCache\\TorvaZa\\EmptyTrendProject.zip\\Project.vstemplate");     
            // The project is always named Trend_Cam, which is the name other code searches for.
            solution.AddFromTemplate(cstrTemplatepath, projectPath, "Trend_Cam", false);

            return true;
        }

        /// <summary>
        /// Create and add a new solution to ccw
        /// </summary>
        private void MakeNewSolution()
        {
            IVsSolution solutionService = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            var solutionPath = TrendCatalogService.CreateSolutionDirectory();
            var solutionName = Path.GetFileName(solutionPath);
            solutionService.CreateSolution(solutionPath, solutionName, 0u);
        }

        /// <summary>
        /// Create a folder for the project
        /// </summary>
        /// <param name="solutionPath">The solution path.</param>
        /// <returns>Full path to the newly created folder.</returns>
        private string CreateProjectFolder(string solutionPath)
        {
            // Create drive folder if it does not exist
            string driveFolderPath = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", solutionPath, "Trend");
            string uniqueFilePath = driveFolderPath;
            var folderNumber = 1;
            while (Directory.Exists(uniqueFilePath))
            {
                // An existing folder is never reused: Trend, then Trend.1, Trend.2 and so on are
                // tried until one is free.
                uniqueFilePath = driveFolderPath + "." + folderNumber;
                folderNumber++;
            }

            Directory.CreateDirectory(uniqueFilePath);
            return uniqueFilePath;
        }
    }
}
