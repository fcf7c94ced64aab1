namespace SELDALOR.DeviceManager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms;
    using EnvDTE;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using SELDALOR.CatalogService;
    using SELDALOR.ShellInterop;
    using LORLEVEX.Comm;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.UseComm;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using LORLEVEX.Utilities.WPF;
    using ZalveLiaAcfSolutionTreeV1 = global::ZalveLia.Acf.Core.Authoring.IAcfSolution;
    using ZalveLiaAcfSolutionTreeV1Provider = global::ZalveLia.Acf.Core.Authoring.IAcfProjectCollectionProvider;
    using ZalveLiaAcfSolutionTreeV1Project = global::ZalveLia.Acf.Core.Authoring.IAcfProject;
    using ZalveLiaAcfTreeNode = global::ZalveLia.Acf.Core.Authoring.IAcfTreeNode;

    /// <summary>
    /// Catalog Provider implementation.
    /// </summary>
    [Guid("0A5F790F-0CB5-4f88-B012-1C3E0F01C6DB")]
    public class UdcCatalogService : IDeviceCatalog2, IDeviceCatalog, IDeviceCatalogDragEvents, IHelpAbout
    {
        #region fields
        /// <summary>
        /// Thread Invoker instance used to assist customary CCW callbacks.
        /// </summary>
        private IThreadInvoker m_mainInvoker = ThreadInvoker.Current;

        /// <summary>
        /// The last set of catalog data provided via the IDeviceCatalog interface.
        /// </summary>
        private List<IDeviceCatalogItem> m_lastProvidedData;

        /// <summary>
        /// List of observers to notify when the catalog updates.
        /// </summary>
        private WeakEvent<EventArgs> m_catalogUpdated = new WeakEvent<EventArgs>();
        #endregion fields

        #region Constructors
        /// <summary>
        /// Subscribes to a static event, so every instance stays reachable from DatabasesV2 and
        /// keeps receiving updates for the life of the process, because the handler is never
        /// removed.
        /// </summary>
        public UdcCatalogService()
        {
            DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
        }

        /// <summary>
        /// Runs once per AppDomain, before the first instance is created or any static member is
        /// used, so the host identity is set before any catalog call reaches the model.
        /// </summary>
        static UdcCatalogService()
        {
            // This is the best way to read the assembly version
            // https://docs.microsoft.com/en-us/dotnet/api/system.reflection.assembly.getname?view=netframework-4.8
            // https://docs.microsoft.com/en-us/archive/blogs/jmstall/getting-version-information-from-an-assembly
            // To convert the value to a numeric version:
            // https://stackoverflow.com/questions/36621429/parse-version-to-major-minor-and-build
            string fileVersion = typeof(UdcCatalogService).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
            Version version = Version.Parse(fileVersion);

            UdcHost.HostId = new HostId(HostType.DrivesCCW, version);
        }
        #endregion Constructors

        #region IDeviceCatalog methods

        /// <summary>
        /// Handles the catalog changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
        {
            // Locking on this serializes overlapping DatabasesUpdated callbacks for this instance.
            // Any outside code that locks the same object also contends with it.
            lock (this)
            {
                // see if this is an update that we actually care about or should we ignore it.
                List<IDeviceCatalogItem> newState = GetCatalogDataFromDataModel();
                // Starts as changed, so a first update arriving before GetCatalogItems has run,
                // with no snapshot to compare, always notifies.
                bool changed = true;

                // A different count is treated as a change without comparing names. With equal
                // counts, only the names are compared position by position.
                if ((!newState.IsNull())
                    && (!m_lastProvidedData.IsNull())
                    && (m_lastProvidedData.Count == newState.Count))
                {
                    changed = false;

                    // check if the only difference is the order of them.
                    // This happens frequently as database work is done lazily and tends to
                    // access the ContainedDeviceDescription first, then the drive and then
                    // the A4B files.
                    for (int index = 0; index < m_lastProvidedData.Count; ++index)
                    {
                        // Only names are compared, so an item whose image, classification or
                        // descriptions changed but whose name stayed the same does not raise
                        // CatalogUpdated.
                        if (m_lastProvidedData[index].Name != newState[index].Name)
                        {
                            // different!
                            changed = true;
                            break;
                        }
                    }
                }

                // The stored snapshot is not replaced here. It changes only when a consumer calls
                // GetCatalogItems again, so later updates keep comparing against what that
                // consumer was last given.
                if (!changed)
                {
                    // no change ... all names are the same.
                    return;
                }

                // different so do the update

                // update our view of the catalog data to re-notify the consumer
                // update our views
                m_catalogUpdated.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets the catalog items.
        /// </summary>
        /// <returns>A list of catalog device items.</returns>
        public List<IDeviceCatalogItem> GetCatalogItems()
        {
            // Stores the list handed out, which becomes the baseline that
            // DatabasesV2_DatabasesUpdated compares against.
            m_lastProvidedData = GetCatalogDataFromDataModel();

            return m_lastProvidedData;
        }

        /// <summary>
        /// Gets the catalog data from data model.
        /// </summary>
        /// <returns>Catalog data from data model}</returns>
        private List<IDeviceCatalogItem> GetCatalogDataFromDataModel()
        {
            List<IDeviceCatalogItem> items = new List<IDeviceCatalogItem>();

            // Any exception while enumerating is swallowed and a partial list is returned, holding
            // whatever items were added before the failure. An empty list means either no devices
            // or an early failure.
            try
            {
                IList<INewDeviceData> availableDevices = ObjectCatalog.Default.GetAllNewDevices();

                foreach (INewDeviceData availableDevice in availableDevices)
                {
                    // Every item is tagged with IdfCamLibrary as its CAM type. The create methods
                    // reject items carrying any other type.
                    items.Add(new DeviceCatalogItem(availableDevice.Classification, availableDevice.Name, availableDevice.Image, availableDevice.AdditionalDescriptionDictionary, availableDevice.DescriptionDictionary, availableDevice.KeywordDictionary, availableDevice, typeof(IdfCamLibrary)));
                }
            }
            catch
            {
                // Intentionally swallowed
            }

            return items;
        }

        /// <summary>
        /// Creates the specified device in the CAM model using the specified item in the catalog.
        /// </summary>
        /// <param name="catalogItem">The catalog item the provider created from</param>
        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem)
        {
            // Rejects items built by other catalog providers. CamType must match exactly, and a
            // derived type is not accepted.
            if (catalogItem.CamType != typeof(IdfCamLibrary))
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("UdcCatalogService.CreateFromCatalogItem was passed an invalid item.  The CAM types did not match.");
                }

                Result commonError = new Result("UdcCatalogService.CreateFromCatalogItem - display generic error to user", Resources.ErrIdfCatalog, Resources.ErrInvalidCatalogItem);
                // RightAlign and RtlReading are applied only when the current UI culture reads
                // right to left. Otherwise no options are passed.
                System.Windows.Forms.MessageBox.Show(commonError.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading : 0);
                return;
            }

            // Get the first IdfCamLibrary project if there is one ... otherwise create one.
            String errorText = string.Empty;
            // May create a solution and a project as a side effect. When it returns null,
            // errorText can still be empty, which is why there is a fallback message below.
            ZalveLiaAcfSolutionTreeV1Project acfProject = GetProjectToUse(catalogItem.CamType, out errorText);

            if (acfProject.IsNull())
            {
                Result commonError;

                // An empty errorText means the failure was not explained, so the generic
                // ErrProject text is shown instead.
                if (errorText != string.Empty)
                {
                    commonError = new Result("UdcCatalogService.CreateFromCatalogItem - failed to find or create a project", Resources.ErrIdfCatalog, errorText);
                }
                else
                {
                    commonError = new Result("UdcCatalogService.CreateFromCatalogItem - fail to create project w/out error", Resources.ErrIdfCatalog, Resources.ErrProject);
                }

                System.Windows.Forms.MessageBox.Show(commonError.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading : 0);
                return;
            }

            // Get the catalog project tree node
            ZalveLiaAcfTreeNode acfCatalogTreeNode = acfProject.FindTreeNode(acfProject.CamProject);

            RADeviceNodeType radtUdcType = new RADeviceNodeType();
            // The node type is given the invoker captured when the service was constructed, so its
            // callbacks are marshalled to that thread.
            radtUdcType.SetThreadInvoker(m_mainInvoker);

            // We don't care when it is done, fire and forget.
#pragma warning disable VSTHRD110
            var catalogAddTask = radtUdcType.AddOfflineViaCatalog(acfCatalogTreeNode, catalogItem.CatalogItemData);
#pragma warning restore VSTHRD110 // Observe result of async calls
        }

        /// <summary>
        /// Determines whether the device in the CAM can be created from the specified device and information.
        /// </summary>
        /// <param name="connection">Existing communication connection to a device</param>
        /// <returns>A value indicating whether the communication response produces a device that can be created</returns>
        public bool CanCreateFromCommResponse(CommConnection connection)
        {
            // If the caller passes an invalid CommConnection then it cannot be used
            if (connection.IsNull())
            {
                // A null connection is answered without consulting CommNodeCreator.
                return false;
            }

            // Use our code to see if this response can be used to create an online device in our CAM. 
            CommNodeCreator commNodeCreator = new CommNodeCreator();
            // The 'as' cast gives null when the connection does not implement IConnection, and
            // that null is passed on to CanCreateNode.
            var createNodeResponse = commNodeCreator.CanCreateNode(connection as IConnection);

            return createNodeResponse.Data;
        }

        /// <summary>
        /// Creates a device in the CAM from the specified device and information.
        /// </summary>
        /// <param name="connection">Existing communication connection to a device</param>
        public void CreateFromCommResponse(CommConnection connection)
        {
            // Get the first IdfCamLibrary project if there is one ... otherwise create one.
            String errorText = string.Empty;
            // Communication responses always target the IdfCamLibrary project type, because no
            // catalog item is available to supply the type.
            ZalveLiaAcfSolutionTreeV1Project acfProject = GetProjectToUse(typeof(IdfCamLibrary), out errorText);

            if (acfProject.IsNull())
            {
                Result commonError;

                if (errorText != string.Empty)
                {
                    commonError = new Result("UdcCatalogService.CreateFromCommResponse - failed to find or create a project", Resources.ErrConnection, errorText);
                }
                else
                {
                    commonError = new Result("UdcCatalogService.CreateFromCommResponse - failed to create project w/out error", Resources.ErrConnection, Resources.ErrProject);
                }

                var errorMessage = new ErrorMessage(commonError);
                BasicMessageHelper.ShowMessageBox(errorMessage);
                return;
            }

            // Get the catalog project tree node
            ZalveLiaAcfTreeNode acfCatalogTreeNode = acfProject.FindTreeNode(acfProject.CamProject);

            // Work-around first real use (UI-wise) of Device Manager API
            RADeviceNodeType node = new RADeviceNodeType();
            node.SetThreadInvoker(m_mainInvoker);

            // We don't care when it is done, fire and forget.
#pragma warning disable VSTHRD110
            var connectionTask = node.AddOnlineViaCommResponse(acfCatalogTreeNode, connection);
#pragma warning restore VSTHRD110 // Observe result of async calls
        }

        /// <summary>
        /// Creates a device in the CAM from the specified device and information.
        /// </summary>
        /// <param name="o">Existing object</param>
        /// <param name="type">Type of the object</param>
        public void CreateFromObject(object o, Type type)
        {
            // Can we create from the specified object
            if (type != typeof(IdfCamLibrary))
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("UdcCatalogService.CreateFromObject was passed an invalid type.  The CAM types did not match.");
                }

                var commonError = new Result("UdcCatalogService.CreateFromObject - display generic error to user", Resources.ErrIdfCatalog, Resources.ErrInvalidCatalogItem);
                System.Windows.Forms.MessageBox.Show(commonError.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading : 0);
                return;
            }

            // Determine what data we have
            Stream importableStream = null;
            bool useFileImport = false;

            // A FileInfo takes the file import path. Any other object must be a Stream, or it is
            // rejected with an error.
            FileInfo offlineFile = o as FileInfo;

            if (offlineFile != null)
            {
                useFileImport = true;
            }
            else
            {
                importableStream = o as Stream;

                if (importableStream.IsNull())
                {
                    if(Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error("UdcCatalogService.CreateFromObject was passed an invalid data object.  The object is not a Stream.");
                    }

                    var commonError = new Result("UdcCatalogService.CreateFromObject - display generic error to user3", Resources.ErrIdfCatalog, Resources.ErrInvalidOjectData);
                    System.Windows.Forms.MessageBox.Show(commonError.Message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading : 0);
                    return;
                }
            }

            // Get the first IdfCamLibrary project if there is one ... otherwise create one.
            String errorText = string.Empty;
            // The object is validated before the project lookup, so invalid data never causes a
            // solution or project to be created.
            ZalveLiaAcfSolutionTreeV1Project acfProject = GetProjectToUse(type, out errorText);

            if (acfProject.IsNull())
            {
                Result commonError;

                if (errorText != string.Empty)
                {
                    commonError = new Result("UdcCatalogService.CreateFromObject - failed to find or create a project", Resources.ErrIdfCatalog, errorText);
                }
                else
                {
                    commonError = new Result("UdcCatalogService.CreateFromObject - failed to find or create a project2", Resources.ErrIdfCatalog, Resources.ErrProject);
                }

                var errorMessage = new ErrorMessage(commonError);
                BasicMessageHelper.ShowMessageBox(errorMessage);
                return;
            }

            // Get the catalog project tree node
            ZalveLiaAcfTreeNode acfCatalogTreeNode = acfProject.FindTreeNode(acfProject.CamProject);

            // Work-around first real use (UI-wise) of Device Manager API
            RADeviceNodeType node = new RADeviceNodeType();
            node.SetThreadInvoker(m_mainInvoker);

            if (useFileImport)
            {
                // This import is called and returned from directly. Only the stream path below
                // keeps its task.
                node.AddOfflineViaFileImport(acfCatalogTreeNode, offlineFile.FullName);
                return;
            }

            // We don't care when it is done, fire and forget.
            var fileTask = node.CopyOfflineViaStream(acfCatalogTreeNode, importableStream);
        }
        #endregion IDeviceCatalog methods

        /// <summary>
        /// The CAM type that this catalog provides devices for
        /// </summary>
        /// <value>The IdfCamLibrary type</value>
        public Type CamType
        {
            // Fixed value. The create methods accept only items and types equal to it.
            get
            {
                return typeof(IdfCamLibrary);
            }
        }

        #region IDeviceCatalogDragEvents methods

        /// <summary>
        /// A drag event started
        /// </summary>
        public void BeginDragEventRaised(ItemDragEventArgs e)
        {
        }

        /// <summary>
        /// A drag event ended
        /// </summary>
        public void EndDragEventRaised(ItemDragEventArgs e)
        {
        }

        /// <summary>
        /// An item in the catalog tree view has been selected
        /// </summary>
        public void ItemAfterSelectEventRaised(TreeViewEventArgs e)
        {
        }
        #endregion IDeviceCatalogDragEvents methods

        #region Private utility functions

        /// <summary>
        /// Find a supported project from all the solutions projects or create one
        /// </summary>
        /// <param name="camType">The type of project we are looking for</param>
        /// <param name="errorText">String which receives error strings if we couldn't create the project</param>
        /// <returns>A project</returns>
        private ZalveLiaAcfSolutionTreeV1Project GetProjectToUse(Type camType, out String errorText)
        {
            // Hm, sometime errorText is not changed (empty string still).
            errorText = string.Empty;

            // Look for a viable project
            // Get the solution ...
            object voidIcantSeeRegisteredServices = Package.GetGlobalService(typeof(ZalveLiaAcfSolutionTreeV1));
            // A null global service or one of another type both end up here as null, and the
            // method returns null with errorText left empty.
            ZalveLiaAcfSolutionTreeV1 acfProvidedSolution = voidIcantSeeRegisteredServices as ZalveLiaAcfSolutionTreeV1;

            if (acfProvidedSolution.IsNull())
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("UdcCatalogService.GetProjectToUse could not get the IAcfSolution");
                }

                return null;
            }

            // Assumes the solution service also implements the project collection provider. If it
            // does not, the cast throws and the exception propagates to the caller, because this
            // line is outside the try.
            IList<ZalveLiaAcfSolutionTreeV1Project> projects = ((ZalveLiaAcfSolutionTreeV1Provider)acfProvidedSolution).Projects;

            foreach (ZalveLiaAcfSolutionTreeV1Project project in projects)
            {
                // Matches on the exact runtime type of CamProject, so a subclass of camType does
                // not match.
                if (project.CamProject?.GetType() == camType)
                {
                    // we found one so use it
                    return project;
                }
            }

            // Create one
            try
            {
                // Hack to workaround lack of available solutions and projects.
                DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                // Project creation is tried with a null path, meaning the default location, and
                // execution then continues into the checks below.
                if (dte.Solution == null)
                {
                    CreateNewProject(null, out errorText);
                }

                // If no solution is open, open a solution.
                if (!dte.Solution.IsOpen)
                {
                    // MakeNewSolution swallows its own exceptions, so the solution may still be
                    // closed afterwards. The FullName read below may then throw into the catch.
                    MakeNewSolution();
                }

                // FullName is only supported when the file is saved, otherwise it throws an
                // exception when there's not yet an associated filename
                string fullName = dte.Solution.FullName;
                // An unsaved solution reports an empty FullName, so its Path property is used
                // instead.
                if (string.IsNullOrEmpty(fullName))
                {
                    // Path is supported even if a file is unsaved
                    string unsavedPath = dte.Solution.Properties.Item("Path").Value.ToString();
                    fullName = unsavedPath;
                }

                // Only the directory of this path is used, as the folder the new project goes in.
                FileInfo slnFileInfo = new FileInfo(fullName);

                CreateNewProject(slnFileInfo, out errorText);
            }
            catch
            {
                // Any failure on the solution path falls back to creating the project under a new
                // numbered folder in the default location.
                CreateNewProject(null, out errorText);
            }

            // Take two
            projects = ((ZalveLiaAcfSolutionTreeV1Provider)acfProvidedSolution).Projects;

            // Hm, rescan for good project and return it
            foreach (ZalveLiaAcfSolutionTreeV1Project project in projects)
            {
                if (project.CamProject?.GetType() == camType)
                {
                    // we found one so use it
                    return project;
                }
            }

            // Unexpected condidition, caller should signal error to user
            if (Logger.Instance.IsErrorEnabled)
            {
                Logger.Instance.Error("UdcCatalogService.GetProjectToUse completed without successfully finding or creating a project");
            }

            // Also reached when a project was created but its CamProject type is not camType.
            return null;
        }

        /// <summary>
        /// Create a new Intelligent Device Framework CCW project.
        /// </summary>
        /// <param name="solutionFileInfo">
        /// Fully qualified drive, path, and file name of the containing Visual Studio solution;
        /// optional null pointer will trigger alternate solution path discovery.
        /// </param>
        /// <param name="errorText">Receives error text if the project could not be created</param>
        /// <returns>true on success, or false</returns>
        private bool CreateNewProject(FileInfo solutionFileInfo, out String errorText)
        {
            errorText = String.Empty;

            try
            {
                string solutionPath, solutionName;

                if (solutionFileInfo == null)
                {
                    string root;

                    // If no solution is open, emualate the workflow for VC#.NET
                    using (Microsoft.Win32.RegistryKey userRootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                    {
                        // When the registry has no value, the fallback is Documents\CCW.
                        string location = (string)userRootKey.GetValue("DefaultNewProjectLocation");

                        if (string.IsNullOrEmpty(location))
                        {
                            // Use phony ProjectLocation from VSRegistry
                            location = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CCW";
                        }

                        root = location;
                    }

                    // generate a either unique path name under catalog folder
                    int i = 1;
                    // Probes Project1, Project2 and so on, and creates the first folder that does
                    // not exist yet. For example, when Project1 and Project2 already exist,
                    // Project3 is created. The loop exits only by creating a folder or by an
                    // exception.
                    do
                    {
                        solutionPath = string.Empty;
                        solutionName = "Project" + i.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        if ((solutionPath != null) && (solutionName != null))
                        {
                            solutionPath = Path.Combine(root, solutionName);
                        }
                        else
                        {
                            if (Logger.Instance.IsErrorEnabled)
                            {
                                Logger.Instance.Error("UdcCatalogService.CreateNewProject: Error with solution Path or solution Name");
                            }

                            errorText = Resources.ErrSolutionPath;
                            return false;
                        }

                        if (!(Directory.Exists(solutionPath)))
                        {
                            Directory.CreateDirectory(solutionPath);
                            break;
                        }

                        ++i;
                    }
                    while (true);
                }
                else
                {
                    // Directory is the folder holding the solution file.
                    solutionPath = solutionFileInfo.Directory.FullName;
                }

                // Create the devices subfolder under the solution folder
                string subfolderPath = solutionPath + "\\UDC Devices";

                if (!Directory.Exists(subfolderPath))
                {
                    Directory.CreateDirectory(subfolderPath);
                }

                EnvDTE.DTE dte = Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;

                // Now attempt to create the UDC project from the UDC project template
                string unzippedPkgPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));

                string udcProjectTemplateFilePath = String.Empty;
                string udcProjectName = String.Empty;

                udcProjectTemplateFilePath = Path.Combine(unzippedPkgPath, "Templates\\ProjectTemplatesCache\\Fenlevio Automation\\EmptyIdfProject.zip\\Project.vstemplate");

                FileInfo fileInfo = new FileInfo(udcProjectTemplateFilePath);

                // A missing template gives a specific error text instead of a failure inside
                // AddFromTemplate.
                if (!fileInfo.Exists)
                {
                    errorText = Resources.ErrNoTemplate;
                    return false;
                }

                // destination project name
                udcProjectName = "UDCProject";

                // The final false means the project is added to the current solution, not to a new
                // one. This needs dte and its Solution to be present.
                dte.Solution.AddFromTemplate(udcProjectTemplateFilePath, subfolderPath, udcProjectName, false);
            }
            catch (System.SystemException e)
            {
                string debugMsg = "UdcCatalogService.CreateNewProject: Exception during solution/project creation";

                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error(debugMsg, e);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Create a new solution in the default project location
        /// </summary>
        private void MakeNewSolution()
        {
            try
            {
                // Get the VS default save location for projects ...
                string root;
                using (Microsoft.Win32.RegistryKey userRootKey = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings))
                {
                    string location = (string)userRootKey.GetValue("DefaultNewProjectLocation");

                    if (string.IsNullOrEmpty(location))
                    {
                        // Use phony ProjectLocation from VSRegistry
                        location = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CCW";
                    }

                    root = location;
                }

                // generate a either unique path name
                string solutionPath;
                string solutionName;

                int i = 1;
                do
                {
                    solutionPath = string.Empty;
                    solutionName = "Project" + i.ToString(System.Globalization.CultureInfo.InvariantCulture);

                    if ((solutionPath != null) && (solutionName != null))
                    {
                        // The numbered names contain no invalid characters, so this replacement
                        // has no effect on them.
                        char[] invalidPathNameCharacters = System.IO.Path.GetInvalidFileNameChars();

                        foreach (char invalidPathNameCharacter in invalidPathNameCharacters)
                        {
                            solutionName = solutionName.Replace(invalidPathNameCharacter.ToString(), "_");
                        }

                        solutionPath = Path.Combine(root, solutionName);
                    }
                    else
                    {
                        if (Logger.Instance.IsErrorEnabled)
                        {
                            Logger.Instance.Error("UdcCatalogService.CreateNewProject: Error with solution Path or solution Name");
                        }
                    }

                    // Probes Project1, Project2 and so on, like CreateNewProject, and creates the
                    // first folder that does not exist.
                    if (!(Directory.Exists(solutionPath)))
                    {
                        Directory.CreateDirectory(solutionPath);
                        break;
                    }

                    ++i;
                }
                while (true);

                // The solution is created only when access is granted. If it is refused, the empty
                // folder just created is left behind.
                if (Permission.RequestSlnAccess(Path.Combine(solutionPath, solutionName)))
                {
                    var visualStudioSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                    // The HRESULT from CreateSolution is captured but never checked.
                    int createSolutionResult = visualStudioSolution.CreateSolution(solutionPath, solutionName, 0);
                }
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("UdcCatalogService.CreateNewProject: Exception: ", e);
                }
            }
        }
        #endregion Private utility functions

        #region IWeakEventSource<TEventArgs> Members

        /// <summary>
        /// An event that clients can use to be notified whenever the elements of the list change.
        /// </summary>
        public event EventHandler<EventArgs> CatalogUpdated
        {
            add
            {
                m_catalogUpdated.Add(value);
            }

            remove
            {
                m_catalogUpdated.Remove(value);
            }
        }

        #endregion

        #region IDeviceCatalog2 Members

        /// <summary>
        /// Drag enter event handler
        /// </summary>
        /// <param name="clipboardData">Clip board data</param>        
        /// <returns>True if able to create device from clipboard data</returns>
        public bool CanUseClipboardData(System.Windows.Forms.IDataObject clipboardData)
        {
            try
            {
                // Any exception, including GetData returning null and the GetType call that
                // follows, is reported as not usable.
                string[] formats = clipboardData.GetFormats();
                List<string> formatList = new List<string>(formats);

                // Data that offers an EnhancedMetafile format is rejected before its formats are
                // inspected.
                if (formatList.Contains("EnhancedMetafile"))
                {
                    return false;
                }

                object testObject;

                foreach (string format in formats)
                {
                    testObject = clipboardData.GetData(format);

                    // Matches the exact RADeviceDataBox type only. Its derived types are not
                    // accepted.
                    if (testObject.GetType() == typeof(RADeviceDataBox))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Set clip board data
        /// </summary>
        /// <param name="clipboardData">Clip board data</param>        
        public void SetClipboardData(System.Windows.Forms.IDataObject clipboardData)
        {
            try
            {
                string[] formats = clipboardData.GetFormats();
                object validFormat;

                foreach (string format in formats)
                {
                    validFormat = clipboardData.GetData(format);

                    // A device is created for every format that yields a RADeviceDataBox, so data
                    // offering it under several formats can add more than one device.
                    if (validFormat.GetType() == typeof(RADeviceDataBox))
                    {
                        RADeviceDataBox dropIdfObject = validFormat as RADeviceDataBox;
                        // Wraps the node bytes without copying them. The stream goes to
                        // CopyOfflineViaStream through CreateFromObject.
                        MemoryStream instance = new MemoryStream(dropIdfObject.IDFNodeData);

                        CreateFromObject(instance, typeof(IdfCamLibrary));
                    }
                }
            }
            catch (Exception error)
            {
                // Logged at Debug level without an IsDebugEnabled check, which differs from the
                // other log calls in this class.
                Logger.Instance.Debug("SetClipboardData encountered an unhandled exception", error);
            }
        }

        #endregion

        #region IHelpAbout Members

        public IEnumerable<IHelpAboutInformation> GetHelpAboutInformation()
        {
            List<IHelpAboutInformation> helpInfo = new List<IHelpAboutInformation>();

            // Get Core Udc help info
            HelpAboutInformation udcInfo = GetHelpInfo("Unified Device Configuration", Assembly.GetAssembly(typeof(Result)).Location, null);
            // Wizards and DeviceLogix entries are attached beneath this entry, not added to the
            // returned list.
            helpInfo.Add(udcInfo);

            // Get Wizard help info
            string driveApi = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\TorvaZa\Common\Wizards\" + "RADrvAPI.dll";

            // Looks only under the 32-bit Program Files folder, so the Wizards entry is skipped
            // when the file is absent there.
            if (File.Exists(driveApi))
            {
                udcInfo.Add(GetHelpInfo("Wizards", driveApi, null));
            }

            // Get DeviceLogix version
            AddDlxHelpInfo(udcInfo);

            return helpInfo;
        }

        private HelpAboutInformation GetHelpInfo(string name, string filepath, Uri uri)
        {
            FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(filepath);

            // Built from the product version fields, not the file version fields.
            return new HelpAboutInformation(name, verInfo.LegalCopyright, new Version(verInfo.ProductMajorPart, verInfo.ProductMinorPart, verInfo.ProductBuildPart, verInfo.ProductPrivatePart), uri);
        }

        private void AddDlxHelpInfo(HelpAboutInformation udc)
        {
            string commonFilesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), "Fenlevio\\DeviceLogix");

            try
            {
                // A missing folder throws here, the exception is logged, and no DeviceLogix entry
                // is added.
                string[] files = Directory.GetFiles(commonFilesPath, "*.dll");
                Version maxVersion = new Version();
                string maxCopyright = String.Empty;
                bool found = false;
                FileVersionInfo info = null;
                Version fileVersion = null;

                foreach (string filepath in files)
                {
                    info = FileVersionInfo.GetVersionInfo(filepath);

                    fileVersion = new Version(info.ProductMajorPart, info.ProductMinorPart, info.ProductBuildPart, info.ProductPrivatePart);

                    if (fileVersion > maxVersion)
                    {
                        maxVersion = fileVersion;
                        maxCopyright = info.LegalCopyright;
                        found = true;
                    }
                }

                if (found)
                {
                    udc.Add(new HelpAboutInformation("DeviceLogix Configuration Tool", maxCopyright, maxVersion, null));
                }
            }
            catch (Exception error)
            {
                Logger.Instance.Debug("An exception occurred while obtaining the DeviceLogix help about information", error);
            }
        }
        #endregion
    }
}
