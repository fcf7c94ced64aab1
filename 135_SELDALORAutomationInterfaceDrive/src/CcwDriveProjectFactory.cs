using SELDALOR.AutomationInterface.Drive.Catalog;
using SELDALOR.AutomationInterface.Drive.Types;
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Drive.Utilities;
using SELDALOR.AutomationInterface.Logger;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Exceptions;
using SELDALOR.AutomationInterface.Types.Interfaces;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using INode = LORLEVEX.Model.Core.INode;

namespace SELDALOR.AutomationInterface.Drive
{
    [Export(typeof (ICcwProjectFactory))]
    class CcwDriveProjectFactory : ICcwProjectFactory
    {

        private const string ProjFileName = "UDCProject.acfproj";
        private const string LibraryFileName = "Library.idf";
        private const string UdcFilesExtension = ".iuux";
        private const string FolderName = "UDCProject";
        private const string UdcProjectName = "IDF Project";
        private static AILogger logger;

        public CcwProjectBase OpenCcwProject(ICcwSolution solution, string projectName, string projectPath, Guid projectGuid)
        {
            if (!string.Equals(projectName, UdcProjectName, StringComparison.OrdinalIgnoreCase)) return null;
            var fullPath = Path.Combine(solution.SolutionPath, projectPath);
            var projectRootDirectoryPath = Path.GetDirectoryName(fullPath) ?? string.Empty;
            ValidateProjectFile(fullPath);
            var udcFiles = ValidateLibraryAndGetDeviceFilesPath(projectRootDirectoryPath);

            var faultyDriveList = new List<string>();
            var driveList = new List<IDriveData>();
            var catalogItems = new UdcCatalogProvider().GetDriveCatalogDetails().ToList();
            foreach (var udcFile in udcFiles)
            {
                var iuxmlResponse = new IuuxImport().Import(udcFile.FullName, node => { });
                if (!iuxmlResponse.Result.IsSuccess())
                {
                    throw new FileLoadException(
                        "Failed to read Project file for " + iuxmlResponse.Data.Name + " Reason :" +
                        iuxmlResponse.Result.Message, udcFile.FullName);
                }

                var id = iuxmlResponse.Data.Name;
                
                var driveData = catalogItems.FirstOrDefault(x => string.Equals(x.CatalogId, id, StringComparison.OrdinalIgnoreCase));
                if(driveData!=null)
                    driveList.Add(driveData);
                else   
                    faultyDriveList.Add(id);
            }
            
            if (faultyDriveList.Any())
                Logger.Warn("Invalid drive catalog found : " + string.Join(",", faultyDriveList));

            if (driveList.Any())
                return new CcwDriveProject(solution, projectGuid, driveList)
                {
                    ProjectName = UdcProjectName, ProjectFolderName = FolderName, ProjectFileName = ProjFileName,
                };

            Logger.Error("Drive catalog data is null.");
            throw new CatalogNotFoundException("Drive catalog data is null.");
        }

        private static void ValidateProjectFile(string projectFilePath)
        {
            if (File.Exists(projectFilePath)) return;
            Logger.ErrorFormat("Drive project file does not exist at {0}.", projectFilePath);
            throw new FileNotFoundException("Drive project file does not exist.", projectFilePath);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Reviewed. Suppression is OK here.")]
        private static IEnumerable<FileInfo> ValidateLibraryAndGetDeviceFilesPath(string projectRootDirectory)
        {
            string libraryFilePath = Path.Combine(projectRootDirectory, LibraryFileName);
            IList<FileInfo> returnValue = new List<FileInfo>();
            if (!File.Exists(libraryFilePath))
            {
                Logger.ErrorFormat("Drive library file does not exist at {0}.", libraryFilePath);
                throw new FileNotFoundException("Drive library file does not exist.", libraryFilePath);
            }

            foreach (var result in File.ReadAllLines(libraryFilePath))
            {
                string deviceFileName;
                if (result.EndsWith(UdcFilesExtension))
                {
                    deviceFileName = result;
                }
                else if (!string.IsNullOrEmpty(result))
                {
                    Logger.Error("Parse Drive project file encounter error.");
                    throw new InvalidDataException("Parse Drive project file encounter error.");
                }
                else
                {
                    Logger.WarnFormat("Empty entry found in drive library file {0}.", libraryFilePath);
                    continue;
                }

                var deviceUdcPath = new FileInfo(Path.Combine(projectRootDirectory, deviceFileName));
                if (!deviceUdcPath.Exists)
                {
                    Logger.ErrorFormat("Invalid device entry - {0} found in Library at {1}.", deviceFileName,
                        libraryFilePath);
                    continue;
                }
                returnValue.Add(deviceUdcPath);
            }
            return returnValue;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static AILogger Logger
        {
            get
            {
                return logger ?? (logger = AILogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        public CcwProjectBase CreateCcwProject(ICcwSolution solution, IDeviceData driveDeviceData, Guid projectGuid)
        {
            var deviceData = driveDeviceData as IDriveData;
            if (deviceData == null) return null;
            var ccwDriveProjectExist = solution.GetDriveProject() != null;

            CcwDriveProject currentCcwDriveProject = (CcwDriveProject) solution.GetDriveProject() ??
                                                     new CcwDriveProject(solution, projectGuid, deviceData)
                                                     {
                                                         ProjectName = UdcProjectName,
                                                         ProjectFolderName = FolderName,
                                                         ProjectFileName = ProjFileName
                                                     };
            var solutionPath = GetProjectFolderPath(solution.SolutionPath);
            if (!ccwDriveProjectExist)
            {
                Directory.CreateDirectory(solutionPath);
                FileFolderOperations.CreateProjectFile(Path.Combine(solutionPath, ProjFileName),
                    CreateProjectFileContent(projectGuid));
            }
            else
            {
                currentCcwDriveProject.AddDriveToProject(deviceData);
            }
            CreateUdcProjectFromCatalog(currentCcwDriveProject, deviceData, solutionPath);
            return currentCcwDriveProject;
        }

        static string GetProjectFolderPath(string solutionPath)
        {
            return Path.Combine(solutionPath, FolderName);
        }

        private static void CreateUdcProjectFromCatalog(CcwDriveProject currentCcwDriveProject, IDriveData driveData, string projectFolderPath)
        {
            var nodeData = ((DriveData)driveData).CatalogItem;
            Response<INode> nodeResponse = nodeData.CreateMe(node => { });
            if (!nodeResponse.Result.IsSuccess())
            {
                throw new Exception("Failed to create Project file for " + nodeResponse.Data.Name + " Reason :" +
                                    nodeResponse.Result.Message);
            }
            var id = nodeResponse.Data.Name;
            int instanceCount;
            currentCcwDriveProject.DriveNamingDictionary.TryGetValue(id, out instanceCount);
            SaveNode(nodeResponse.Data, Path.Combine(projectFolderPath, id + "_" + instanceCount + UdcFilesExtension));
            FileFolderOperations.WriteToUdcLibraryFile(Path.Combine(projectFolderPath, LibraryFileName), id + "_" + instanceCount + UdcFilesExtension);
        }

        private static void SaveNode(INode node, string path)
        {
            new IuuxExport().Export(node.PrimaryModule, FileCompatibility.Node, path);
            node.ApplicationName = Path.GetFileNameWithoutExtension(path);
        }

        static string CreateProjectFileContent(Guid projectGuid)
        {
            var projectGuidText = projectGuid.ToString();
            var template = new UdcProjectTemplate()
            { Session = new Dictionary<string, object> { { "ProjectGuid", projectGuidText } } };
            template.Initialize();
            return template.TransformText();
        }
    }

    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "12.0.0.0")]
    public class UdcProjectTemplate : UdcProjectTemplateBase
    {
        #region Fields
        private string _ProjectGuidField;
        #endregion
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write(@"<?xml version=""1.0"" encoding=""utf-8""?>
<Project DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup>
    <Configuration Condition="" '$(Configuration)' == '' "">Debug</Configuration>
    <SchemaVersion>2.0</SchemaVersion>
    <ProjectGuid>{");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ProjectGuid));
            this.Write(@"}</ProjectGuid>
    <OutputType>Exe</OutputType>
    <RootNamespace>MyRootNamespace</RootNamespace>
    <AssemblyName>MyAssemblyName</AssemblyName>
    <EnableUnmanagedDebugging>false</EnableUnmanagedDebugging>
    <CAMProjectFile>Library.idf</CAMProjectFile>
    <UniqueProjectId>{");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ProjectGuid));
            this.Write(@"}</UniqueProjectId>
  </PropertyGroup>
  <PropertyGroup Condition="" '$(Configuration)' == 'Online' "">
    <OutputPath>bin\Online\</OutputPath>
  </PropertyGroup>
  <Import Project=""$(DevEnvDir)\PackagesToLoad\Targets\ZalveLia.ZalveLia5.targets"" />
  <Import Project=""$(DevEnvDir)\PackagesToLoad\Targets\ZalveLia.CCW.targets"" />
</Project>");
            return this.GenerationEnvironment.ToString();
        }

        private string ProjectGuid
        {
            get
            {
                return this._ProjectGuidField;
            }
        }

        /// <summary>
        /// Initialize the template
        /// </summary>
        public virtual void Initialize()
        {
            if ((this.Errors.HasErrors == false))
            {
                bool ProjectGuidValueAcquired = false;
                if (this.Session.ContainsKey("ProjectGuid"))
                {
                    this._ProjectGuidField = ((string)(this.Session["ProjectGuid"]));
                    ProjectGuidValueAcquired = true;
                }
                if ((ProjectGuidValueAcquired == false))
                {
                    object data = global::System.Runtime.Remoting.Messaging.CallContext.LogicalGetData("ProjectGuid");
                    if ((data != null))
                    {
                        this._ProjectGuidField = ((string)(data));
                    }
                }
            }
        }
    }
}
