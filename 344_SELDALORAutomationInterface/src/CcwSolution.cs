using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using SELDALOR.AutomationInterface.CcwSolutionUtilities;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.AutomationInterface.CcwSolutionUtilities.T4Templates;
using SELDALOR.AutomationInterface.Utilities;
using SELDALOR.AutomationInterface.Logger;
using System;
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Types.Exceptions;
using log4net;

namespace SELDALOR.AutomationInterface
{
    using SELDALOR.AutomationInterface.Types;
    using SELDALOR.AutomationInterface.Types.DeviceInfo;

    /// <summary>
    /// Class to deal with the ccw solution file
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    internal class CcwSolution : ICcwSolution, IDisposable
    {
        #region Singletonish behavior & constructors

        private static IAILogger _logger;
        private bool _isClosed;

        private static IAILogger Logger
        {
            get { return _logger ?? (_logger = AILogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }


        /// <remarks>This is provided primarily for serialization/deserialization</remarks>
        internal CcwSolution()
        {
            _isClosed = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CcwSolution"/> class for an empty solution.
        /// </summary>
        /// <param name="solutionName">Name of the solution</param>
        /// <param name="solutionFolderPath">Path of solution folder</param>
        /// <param name="deviceCatalogProvider">The catalog provider for the contained devices</param>
        /// <param name="ccwProjectFactories">class which can create CCW projects</param>
        internal CcwSolution(string solutionName, string solutionFolderPath, IDeviceCatalogProvider deviceCatalogProvider, ICollection<ICcwProjectFactory> ccwProjectFactories)
            : this()
        {
            // Acquire the lock first, so that a solution already open elsewhere fails before any
            // state is set.
            LockExclusive(new FileInfo(Path.Combine(solutionFolderPath, solutionName)));
            _guidProvider = new GuidProvider();
            _ccwProjectFactories = ccwProjectFactories;

            DeviceCatalogProvider = deviceCatalogProvider;
            SolutionName = solutionName;
            SolutionPath = Path.Combine(solutionFolderPath, solutionName);
            Projects = new List<CcwProjectBase>();
        }

        private void LockExclusive(FileInfo fileInfo)
        {
            if (fileInfo.Directory == null)
                return;

            // Example: for solution folder C:\S\Plant the token is C:\S\Plant\UserAccess.CCW.tmp.
            var tokenPath = Path.Combine(fileInfo.FullName, "UserAccess.CCW.tmp");
            var tmpPath = Path.Combine(fileInfo.FullName, "~UserAccess~.CCW.tmp");
            try
            {
                if (File.Exists(tmpPath))
                {
                    // Opening the legacy tmp file with FileShare.None throws if another holder has
                    // it open. That failure is reported as "open by another process".
                    File.Open(tmpPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None).Close();
                }
                if (_lockingToken == null)
                {
                    // CreateNew fails if a token already exists, so only one holder at a time.
                    // DeleteOnClose removes the token even if the process closes the handle
                    // without calling Unlock.
                    _lockingToken = new FileStream(tokenPath, FileMode.CreateNew, FileAccess.Write,
                        FileShare.Read | FileShare.Delete, 1, FileOptions.DeleteOnClose);
                }
            }
            catch (IOException exception)
            {
                Logger.Error(exception.Message +
                                          Environment.NewLine + "Stack Trace:" + exception.StackTrace);
                throw new IOException("Solution is currently open by another process", exception);
            }
            catch (UnauthorizedAccessException exception)
            {
                Logger.Error(exception.Message +
                                          Environment.NewLine + "Stack Trace:" + exception.StackTrace);
                throw new IOException("Solution is currently open by another process", exception);
            }
        }

        #endregion

        #region Implementation of IDisposable

        #region Dispose implementation from msdn

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            // Dispose managed and unmanaged resources
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> if called by consumer; otherwise, <c>false</c>.</param>
        /// <remarks>If called by consumer, close the solution. Else, do nothing.</remarks>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (_disposed)
                return;

            // If disposing equals true, dispose all managed 
            // and unmanaged resources.
            if (disposing)
                Close();

            // Note disposing has been done.
            _disposed = true;
        }

        #endregion

        #endregion

        private FileStream _lockingToken;
        private readonly ICollection<ICcwProjectFactory> _ccwProjectFactories;

        private void Unlock()
        {
            if (_lockingToken == null)
                return;
            try
            {
                var path = _lockingToken.Name;
                // The name is read before Close, because the stream must still be open to report
                // it.
                _lockingToken.Close();
                if (File.Exists(path))
                    File.Delete(path);
                // Left non-null if the delete throws, so a later Unlock tries again.
                _lockingToken = null;
            }
            catch (IOException exception)
            {
                Logger.Error(exception.Message +
                                          Environment.NewLine + "Stack Trace:" + exception.StackTrace);

            }
            catch (UnauthorizedAccessException exception)
            {
                Logger.Error(exception.Message +
                                          Environment.NewLine + "Stack Trace:" + exception.StackTrace);
            }
        }

        /// <summary>
        /// Saves this solution project and all its sub projects
        /// </summary>
        public void Save()
        {
            foreach (var ccwProject in Projects)
            {
                try
                {
                    ccwProject.Save();
                }
                catch (Exception exception)
                {
                    Logger.ErrorFormat("Failed to save project {0}. \nReason: {1}", ccwProject, exception.Message);
                    throw;
                }
            }

            // Only the no-project case writes the solution file here. With projects, the file is
            // already rewritten by CreateCcwProject.
            if (Projects.Any()) return;
            //save solution file
            CreateSolutionFile();
        }

        /// <summary>
        /// Occurs when [closing].
        /// </summary>
        public event EventHandler Closing;

        /// <summary>
        /// Closes loaded solution and releases file lock
        /// </summary>
        public void Close()
        {
            if (!_isClosed)
            {
                // Save happens before Closing is raised and before the lock is released, so no
                // other process can open the folder mid-save. If Save throws, the solution stays
                // open and locked.
                Save();
                if (Closing != null)
                    Closing(this, EventArgs.Empty);
                _isClosed = true;
                Unlock();
            }
        }

        /// <summary>
        /// true --> Dispose (this<see cref="System.IDisposable" />) has already been called.
        /// </summary>
        private bool _disposed;

        #region Creator / Loader implementation

        /// <summary>
        /// Creates a new CCW project for a device.
        /// </summary>
        /// <param name="catalogData">Device details</param>
        /// <returns>New device object</returns>
        public CcwProjectBase CreateCcwProject(IDeviceData catalogData)
        {
            if (catalogData == null)
            {
                throw new ArgumentNullException("catalogData", "Device details can not be null");
            }

            if (string.IsNullOrEmpty(catalogData.CatalogId))
            {
                throw new ArgumentException("Provide valid Device details to create Ccw Project");
            }

            var ccwProject =
                this._ccwProjectFactories.Select(factory => factory.CreateCcwProject(this, catalogData, this.GuidProvider.GetGuid())).FirstOrDefault(project => project != null);
            if (ccwProject == null)
            {
                throw new ArgumentException("Device data is of unsupported type", "catalogData");
            }

            Logger.DebugFormat("New project created for {0}", catalogData.CatalogId);
            // don't allow one kind of project to be added more than once
            if (Projects.All(x => x.GetType() != ccwProject.GetType()))
            {
                Projects.Add(ccwProject);
                Logger.DebugFormat("Project added to the solution for {0}", ccwProject.ProjectGuid);
            }
            CreateSolutionFile();
            return ccwProject;
        }

        /// <summary>
        /// Gets the name of CCW solution
        /// </summary>
        public string SolutionName { get; private set; }

        /// <summary>
        /// Solution path
        /// </summary>
        public string SolutionPath { get; private set; }

        #endregion

        #region Composition for Solution implementation

        private readonly IGuidProvider _guidProvider;

        /// <summary>
        /// Gets the guid provider.
        /// </summary>
        /// <value>The guid provider.</value>
        private IGuidProvider GuidProvider
        {
            get { return _guidProvider; }
        }

        /// <summary>
        /// Gets the projects in the solution
        /// </summary>
        public IList<CcwProjectBase> Projects { get; private set; }

        /// <summary>
        /// Gets the device catalog provider.
        /// </summary>
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public IDeviceCatalogProvider DeviceCatalogProvider { get; private set; }

        /// <summary>
        /// Opens the project in the context of the specified [of type] solution file.
        /// </summary>
        /// <param name="projectData">The project data.</param>
        /// <remarks> There must only be one project in the solution file for the requested [device] type 
        /// else the further project is not added</remarks>
        private void OpenProject(SolutionProjectData projectData)
        {
            var ccwProject =
                  this._ccwProjectFactories.Select(factory => factory.OpenCcwProject(this, projectData.ProjectName, projectData.ProjectFolder, new Guid(projectData.ProjectGuid))).FirstOrDefault(project => project != null);

            if (ccwProject == null)
            {
                throw new NotSupportedException("Project not supported by automation interface: " + projectData.ProjectName);
            }

            // don't allow one kind of project to be added more than once
            if (Projects.Any(x => x.GetType() == ccwProject.GetType()))
            {
                Logger.ErrorFormat("Open project tried for same device type more than once.");
                return;
            }
            Projects.Add(ccwProject);
            Logger.DebugFormat("Open Project successful for project id : {0}", ccwProject.ProjectGuid);
        }

        /// <summary>
        /// Validate the project is okay for opening
        /// </summary>
        /// <param name="projectData">the project data</param>
        private void ValidateProject(SolutionProjectData projectData)
        {
            // ProjectFolder is combined directly as a file path under the solution folder and must
            // name the project file.
            var deviceProjectPath = Path.Combine(SolutionPath, projectData.ProjectFolder);
            if (!File.Exists(deviceProjectPath))
            {
                throw new FileNotFoundException("Project file not found", deviceProjectPath);
            }

            var xDoc = new XmlDocument();
            xDoc.Load(deviceProjectPath);
            var nodeList = xDoc.GetElementsByTagName("ProjectGuid");
            var projectGuidNode = nodeList.Item(0);
            if (projectGuidNode == null)
            {
                throw new InvalidDataException("ProjectGuid not found in " + deviceProjectPath);
            }

            // The GUID comparison is case-insensitive.
            if (!projectGuidNode.InnerText.Equals(projectData.ProjectGuid, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("ProjectGuid does not match solution file for " + deviceProjectPath);
            }
        }

        /// <summary>
        /// Opens the projects.
        /// </summary>
        /// <param name="projectDataDictionary">The project data dictionary.</param>
        /// <exception cref="OpenProjectFailedException"></exception>
        internal void OpenProjects(IDictionary<string, SolutionProjectData> projectDataDictionary, bool strict)
        {
            var exceptions = new List<Exception>();
            // Each project is attempted independently, so one bad project does not stop the
            // others. In non-strict mode, failures are silently dropped.
            foreach (var projectPath in projectDataDictionary)
            {
                try
                {
                    ValidateProject(projectPath.Value);
                    OpenProject(projectPath.Value);
                }
                catch (Exception exception)
                {
                    exceptions.Add(exception);
                }
            }

            if (strict && exceptions.Count > 0)
                throw new OpenProjectFailedException("One or more projects cannot be opened.", exceptions);
        }

        /// <summary>
        /// Creates the solution file.
        /// </summary>
        private void CreateSolutionFile()
        {
            // Deleting the solution file if exists because issue was found with solution file name change
            var solutionPath = Path.Combine(SolutionPath, SolutionName + ".ccwsln");

            // Deleting before writing avoids stale content. If the write then fails, no solution
            // file is left on disk.
            if (File.Exists(solutionPath))
            {
                File.Delete(solutionPath);
            }

            using (var writer = new StreamWriter(solutionPath))
            {
                var solutionContent = CreateSolutionFileContent();
                writer.WriteLine(solutionContent);
            }
        }

        /// <summary>
        /// Creates the solution file content.
        /// </summary>
        /// <returns></returns>
        private string CreateSolutionFileContent()
        {
            var ccwVersion = Utility.GetCcwVersion();
            var solutionGenerator = new CcwSolutionTemplate(Projects, ccwVersion);
            return solutionGenerator.TransformText();
        }

        #endregion
    }
}
