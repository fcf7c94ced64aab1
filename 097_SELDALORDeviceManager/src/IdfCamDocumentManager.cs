/*
 * Exposes ".idf" files to the host as CAM project documents for device management.
 * IdfCamDocumentManager maps a file or moniker to a cached IdfCamLibrary, and loading that library
 * only records the file location. A save raises DocumentSaving and finds the solution project
 * whose CAM project is an IdfCamLibrary. It then checks that project's ProjectOwnedRADeviceNodes
 * for over-long paths and unsaved open device definitions, raises DocumentSaved, rewrites the .idf
 * file as a list of device ".iuux" file names and recomputes IsDirty from the device root nodes.
 * Most other members satisfy the interfaces with fresh empty collections, new objects or null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using EnvDTE;

using LORLEVEX.OperationComponents;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Framework.API;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.CatalogService;


using System.Drawing;

using Microsoft.VisualStudio.Shell;

namespace SELDALOR.DeviceManager
{
	#region IdfCamDocumentManager

	/// <summary>
	/// Document manager for modifying the CAM project for CCW
	/// </summary>
	[Guid("3A48EB7E-78F5-42f9-AB48-12BBC585AA7B")]
	public class IdfCamDocumentManager : AcfService, IAcfDocumentManager
	{
		/// <summary>
		/// Cache of libraries keyed by the file's FullName string exactly as given; 500 is only the
		/// initial capacity.
		/// </summary>
		Dictionary<string, IdfCamLibrary> m_libraries;
		/// <summary>
		/// Passed to every library this manager creates.
		/// </summary>
		IServiceProvider m_hostServiceProvider;
		
        /// <summary>
		/// Initializes a new instance of the <see cref="IdfCamDocumentManager"/> class.
		/// </summary>
		/// <param name="host">The host.</param>
		public IdfCamDocumentManager(IServiceProvider host)
			: base(host)
		{
			m_hostServiceProvider = host;
			m_libraries = new Dictionary<string,IdfCamLibrary>(500);
		}

		/// <summary>
		/// Returns the cached library for the file, or creates, loads and caches a new one. Because
		/// IdfCamLibrary.IsClosed returns false, an entry once created is reused for every later
		/// bind of the same path.
		/// </summary>
		private IdfCamLibrary GetProject(FileInfo file)
		{
			var key = file.FullName.ToLower(CultureInfo.CurrentCulture);
			IdfCamLibrary library = null;
			// TryGetValue leaves library null when the path is absent, which routes to the create
			// branch below.
			m_libraries.TryGetValue(file.FullName, out library);
			if (library == null || library.IsClosed)
			{
				library = new IdfCamLibrary(m_hostServiceProvider);
				library.Load(file);
				m_libraries[file.FullName] = library;
			}
			
			return library;
		}

		#region IAcfDocumentManager Members

		/// <summary>
		/// Binds the specified file.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <returns></returns>
		public IAcfDocument Bind(FileInfo file)
		{
			// Lowercasing makes ".IDF" and ".Idf" match the case below; any other extension,
			// including none, falls through to null.
			var extension = file.Extension.ToLower(CultureInfo.CurrentCulture);
			switch(extension)
			{
				case ".idf":
					return GetProject(file);
			}

			return null;
		}
		
		/// <summary>
		/// Synchronizes the specified document.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <returns></returns>
		public bool Synchronize(IAcfDocument document)
		{
			// Reports success for every document without doing any work.
			return true;
		}

		/// <summary>
		/// Binds the specified moniker.
		/// </summary>
		/// <param name="moniker">The moniker.</param>
		/// <returns></returns>
		public IAcfDocument Bind(string moniker)
		{
			// The moniker is treated as a file path and follows the same extension rule as
			// Bind(FileInfo).
			var file = new FileInfo(moniker);
			var extension = file.Extension.ToLower(CultureInfo.CurrentCulture);
			switch(extension)
			{
				case ".idf":
					return GetProject(file);
			}

			return null;
		}
		#endregion
	}
	#endregion

	#region IdfCamLibrary

	/// <summary>
	/// IAcfLibrary Implementation
	/// </summary>
	public class IdfCamLibrary : AcfSymbolicElement, IAcfCamProject, IAcfDocument, IDeviceCatalogCompatibility, ZalveLia.Acf.Control.Network.IAcfDeviceNodeCollectionProvider
	{
		#region fields

		/// <summary>
		/// Compared with '&gt;', so a path of exactly 259 characters passes and one of 260 fails.
		/// </summary>
		private const int m_FilePathMaxLength = 259;
  
		/// <summary>
		/// Host passed to the constructor; null when the parameterless constructor is used.
		/// </summary>
		private IServiceProvider m_serviceProvider;
		/// <summary>
		/// Assigned only by Load(FileInfo). Moniker, FileInfo, Save and GetFileSystemPath all read
		/// it, so Load must run first.
		/// </summary>
		private FileInfo m_fileInfo;
		private bool m_dirty;
		#endregion

		#region properties
		/// <summary>
		/// The library serves as its own document.
		/// </summary>
		public IAcfDocument Document
		{
			get { return this; }
		}
		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IdfCamLibrary"/> class.
		/// </summary>
		public IdfCamLibrary()
			: this(null)
		{
			// Only this parameterless constructor subscribes the change handlers that set IsDirty.
			// Instances built with the host constructor, as the document manager builds them, do
			// not get these handlers.
			ListChanged += new System.ComponentModel.ListChangedEventHandler(IdfCamLibrary_ListChanged);
			PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(IdfCamLibrary_PropertyChanged);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IdfCamLibrary"/> class.
		/// </summary>
		/// <param name="host">The host.</param>
		public IdfCamLibrary(IServiceProvider host)
		{
			m_serviceProvider = host;
		}
		#endregion

		#region IAcfCamProject members

		/// <summary>
		/// Returns a new empty dictionary on each get, so entries added by callers are not kept.
		/// </summary>
		public IDictionary<string, Type> LinkedDocumentExtensions
		{ 
            get
            {
                return new Dictionary<string, Type>();
            }
		}

		public IAcfBreakpointManager BreakpointManager
		{
			// Builds a new breakpoint manager over this library on each access.
			get { return new ZalveLia.Acf.DeviceManagement.AcfBreakpointManager(this); }
		}

		public IAcfPersistId DeserializeId(string stringId)
		{
			return null;
		}

		public IAcfOnlineSessionManager OnlineSessionManager
		{
			// Returns a new session manager on each access, so no session state is shared between
			// callers.
			get { return new AcfOnlineSessionManager(); }
		}
		#endregion
		#region IAcfLibrary Members

		public bool IsDirty
		{
            get
            {
                return m_dirty;
            }
            set
            {
                // Only an actual change raises the "IsDirty" notification, so assigning the same
                // value again stays silent.
                if (value != m_dirty)
                {
                    m_dirty = value;
                    NotifyPropertyChanged("IsDirty");
                }
            }
		}

        /// <summary>
        /// Only Load(FileInfo) is supported; both of these overloads throw.
        /// </summary>
        public void Load(string moniker)
        {
            throw new NotSupportedException();
        }

		public void Load()
		{
            throw new NotSupportedException();
		}

		public string Moniker
		{
			get
			{
				// Full path of the file given to Load(FileInfo).
				return m_fileInfo.FullName;
			}
			set
			{
				// The location can only be set through Load(FileInfo).
				throw new NotSupportedException();
			}
		}

        public void Close()
        {
            // Closing only clears the dirty flag. IsClosed still reports false afterwards, so the
            // document manager keeps reusing this instance.
            IsDirty = false;
        }
		#endregion

        #region IAcfDocument members

		public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;
		public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;

		public FileInfo FileInfo
		{
			get
			{
				return m_fileInfo;
			}
		}

		public bool IsClosed
		{
			get { return false; }
		}

		public void Load(FileInfo file)
		{
			// Only records the file; nothing is read from disk.
			LoadProject(file);
		}

		public void Save(string moniker)
		{
			throw new NotSupportedException();
		}

		public void Save()
		{
			// Saves back to the file given to Load.
			SaveProject(m_fileInfo, false);
		}

		public void SaveAs(FileInfo file)
		{
			var folder = System.IO.Directory.GetParent(file.FullName);
			// Renames the library to its parent folder's name when the two differ ignoring case.
			// For example, saving to "...\Plant\x.idf" leaves the name "plant" unchanged but turns
			// "Old" into "Plant".
			if (!folder.Name.Equals(Name, StringComparison.OrdinalIgnoreCase))
			{
				Name = folder.Name;
			}

			SaveProject(file, true);
		}
			
		#endregion
		#region IAcfCamProject Implementation

	
		public IAcfCollection<IAcfDeviceNode> DevicesNodes
		{
			get
			{
                return GetDeviceNodes();
			}
		}

        /// <summary>
        /// Builds the device node list live on each call. Among projects whose CAM project's
        /// runtime type is exactly IdfCamLibrary, the loop keeps the last one, and with none an
        /// empty collection is returned. Only direct children of that CAM project's tree node that
        /// are IAcfDeviceNode are included.
        /// </summary>
        private IAcfCollection<IAcfDeviceNode> GetDeviceNodes()
        {

            AcfCollection<IAcfDeviceNode> collection = new AcfCollection<IAcfDeviceNode>();

            object serviceObject = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IAcfSolution));
            IAcfSolution solution = serviceObject as IAcfSolution;

            IList<IAcfProject> projects = solution.Projects;
            IAcfProject lib = null;
            foreach (IAcfProject p in projects)
            {
                if (p.CamProject?.GetType() == typeof(IdfCamLibrary))
                    lib = p;
            }

            if (lib == null)
                return collection;

            IAcfTreeNode treeNode = lib.FindTreeNode(lib.CamProject);

            foreach (IAcfTreeNode node in treeNode.Nodes)
            {
                IAcfDeviceNode acfNode = node as IAcfDeviceNode;
                if (acfNode != null)
                    collection.Add(acfNode);
            }

            return collection;
        }

		public IAcfCollection<IAcfDeviceInfo> DeviceInfos
		{
			get
			{
				// A new empty collection on each get, so additions are not kept.
				return new AcfCollection<IAcfDeviceInfo>();
			}
		}

		#endregion
		#region IAcfConnectionCollectionProvider Members

		public IAcfCollection<IAcfConnection> Connections
		{
			get
			{
				return new AcfCollection<IAcfConnection>();
			}
		}

		/// <summary>
		/// The device node argument is not used; a new connection is returned.
		/// </summary>
		public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
		{
			return new AcfConnection();
		}

		#endregion

		#region IAcfConnectionInfoCollectionProvider Members

		public IAcfCollection<IAcfConnectionInfo> ConnectionInfos
		{
			get
			{
				return new AcfCollection<IAcfConnectionInfo>();
			}
		}

		#endregion

		#region IAcfNetworkCollectionProvider Members

		public IAcfNetwork CreateNetwork()
		{
			return new AcfNetwork();
		}

		public IAcfCollection<IAcfNetwork> Networks
		{
			get
			{
				return new AcfCollection<IAcfNetwork>();
			}
		}

		#endregion

		#region IAcfNetworkInfoCollectionProvider Members


		public IAcfCollection<IAcfNetworkInfo> NetworksInfos
		{
			get
			{
				return new AcfCollection<IAcfNetworkInfo>();
			}
		}

		#endregion

		#region IAcfConfigurationCollectionProvider members

		public IAcfCollection<IAcfConfiguration> Configurations
		{
			get
			{
				return GetConfigurations();
			}
		}

        /// <summary>
        /// Same scan as GetDeviceNodes, but it goes through GetProjectToUse, which takes the first
        /// matching project, and keeps children that are IAcfConfiguration.
        /// </summary>
        private IAcfCollection<IAcfConfiguration> GetConfigurations()
        {
            AcfCollection<IAcfConfiguration> collection = new AcfCollection<IAcfConfiguration>();

            IAcfProject lib = GetProjectToUse();
            if (lib == null)
                return collection;

            IAcfTreeNode treeNode = lib.FindTreeNode(lib.CamProject);

            foreach (IAcfTreeNode node in treeNode.Nodes)
            {
                IAcfConfiguration acfNode = node as IAcfConfiguration;
                if (acfNode != null)
                    collection.Add(acfNode);
            }

            return collection;
        }

		public IAcfConfiguration CreateConfiguration()
		{
			return null;
		}

		#endregion

		#region IAcfPortFactory

		public IAcfDistributionChannel CreateDistributionChannel(Stream stream, Guid productionLayout)
		{
			return null;
		}

		public IAcfEnvelope CreateEnvelope()
		{
            // Envelopes are RADeviceDataBox instances; CreateExportSession wraps whatever envelope
            // it is given.
            IAcfEnvelope env = new RADeviceDataBox();
			return env;
		}

		public IAcfEnvelopeConverter CreateEnvelopeConverter()
		{
			return null;
		}

		public IAcfExportSession CreateExportSession(IAcfEnvelope envelope)
		{
			return new RaDeviceExportSession(envelope);
		}

		public IAcfImportSession CreateImportSession(IAcfEnvelope envelope)
		{
		   return null;
		}

		#endregion
		
		#region Private members
		/// <summary>
		/// DocumentSaving is raised before the checks. A save refused by SaveAllowed therefore
		/// raises DocumentSaving but never DocumentSaved and leaves the file untouched, while an
		/// allowed save raises DocumentSaved before the manifest is written.
		/// </summary>
		private void SaveProject(FileInfo projectFile, bool isChangeFile)
		{
			if (projectFile == null)
			{
				// A null target is rejected before any event is raised.
				throw new InvalidOperationException("SaveProject(" + projectFile + ")");
			}

			NotifyLibrarySaving(projectFile);

			// Requires a solution project whose CAM project is an IdfCamLibrary; GetProjectToUse
			// returns null otherwise.
			var project = GetProjectToUse();
			var moduleExtension = project.GetModuleExtension(VSCT.GuidSeldaLorDeviceManagerPkg);
			var extension = moduleExtension.GetExtension(project); 

			// Stores an empty device list the first time, so later saves and UpdateDirtyState find
			// this same instance.
			if (!extension.ContainsKey(Resources.ProjectOwnedRADeviceNodes))
			{
                extension[Resources.ProjectOwnedRADeviceNodes] = new ProjectOwnedRADeviceNodes();
			}

            var projectOwnedRADeviceNodes = extension[Resources.ProjectOwnedRADeviceNodes] as ProjectOwnedRADeviceNodes;
			if(!SaveAllowed(projectOwnedRADeviceNodes))
			{
				return;
			}

			NotifyLibrarySaved();

			UpdateDeviceManifest(projectFile, projectOwnedRADeviceNodes);

			// Removes a file named Library2.idf in the project file's directory if one exists.
			var disposablefile = new FileInfo(projectFile.DirectoryName + "//Library2.idf");
			if (disposablefile.Exists)
			{
				disposablefile.Delete();
			}

			// Recomputes IsDirty from the device root nodes rather than simply clearing it.
			UpdateDirtyState();
		}

		private bool SaveAllowed(ProjectOwnedRADeviceNodes projectOwnedRADeviceNodes)
		{
			return DevicesCanSave(projectOwnedRADeviceNodes);
		}

		/// <summary>
		/// This function encapsulates a check that the full path of the file's name will not
		/// exceed the traditional Windows file path length limit of 259 characters.
		/// </summary>
		/// <param name="filePathFullName">The partially constructed name of the file that will eventually be saved.</param>
		/// <returns>True if the file path constructed so far is allowable and False otherwise.</returns>
		private bool FilePathLengthIsAcceptable(string filePathFullName)
		{
			var filePathLengthIsNoProblem = true;

			if (filePathFullName.Length > m_FilePathMaxLength)
			{
				var errMsg = new ImageStringMessage(Resources.ErrFilePathNameTooLongMessage_Header,
					String.Format(CultureInfo.CurrentCulture, Resources.ErrFilePathNameTooLongMessage, filePathFullName),
					MessageInputButtonData.GetOk())
				{ 
					Image = SystemIcons.Error.ToBitmap()
				};
				BasicMessageHelper.ShowMessageBox(errMsg);

				filePathLengthIsNoProblem = false;
			}

			return filePathLengthIsNoProblem;
		}

		/// <summary>
		/// Checks devices in list order. Once a check fails, the ternaries keep false without
		/// calling further checks, so only the first failing device shows a message. With devices
		/// A, B and C where B's path is too long, A passes, B shows the path message and C is never
		/// checked. An empty list allows the save.
		/// </summary>
		private bool DevicesCanSave(ProjectOwnedRADeviceNodes projectOwnedRADeviceNodes)
		{
			bool canSaveValue = true;
			foreach (RADeviceNodeInfo deviceNode in projectOwnedRADeviceNodes.RADeviceNodes)
			{
                // The ".iuux" suffix counts toward the length limit, and the dirty check runs only
                // if the path passed.
                canSaveValue = canSaveValue ? FilePathLengthIsAcceptable(deviceNode.FullFileNameNoExtension + ".iuux") : false;
                canSaveValue = canSaveValue ? DeviceNotDirty(deviceNode) : false;
			}

			return canSaveValue;
		}

		private bool DeviceNotDirty(RADeviceNodeInfo deviceNode)
		{
			var deviceNotDirty = true;
			// Fails only when the definition is open and has unsaved changes; a closed or clean
			// definition passes.
			if (deviceNode.IsDeviceDefinitionOpen && deviceNode.DeviceDefinitionNode.IsDirty)
			{
				deviceNotDirty = false;
				var errMsg = new ImageStringMessage(Resources.ErrSaveWithDeviceDefinitionOpen_Header, 
					String.Format(CultureInfo.CurrentCulture, Resources.ErrSaveWithDeviceDefinitionOpen, deviceNode.Name), 
					MessageInputButtonData.GetOk()) 
				{ 
					Image = SystemIcons.Error.ToBitmap() 
				};
				BasicMessageHelper.ShowMessageBox(errMsg);
			}

			return deviceNotDirty;
		}


		/// <summary>
		/// Overwrites the file with one line for each device whose root node exists, whose data
		/// initialisation succeeded and which is not temporary. Each line holds only the file name,
		/// so "...\Devices\Drive_1" becomes "Drive_1.iuux". Lines are collected before CreateText
		/// truncates the file, and exceptions propagate to the caller.
		/// </summary>
		internal void UpdateDeviceManifest(FileInfo projectFile, ProjectOwnedRADeviceNodes projectOwnedRADeviceNodes)
		{
			try
			{
                // collect the manifest lines before opening the file
                var lines = new List<string>();

                for (int i = 0; i < projectOwnedRADeviceNodes.RADeviceNodes.Count; i++)
                {
                    var currentNode = projectOwnedRADeviceNodes.RADeviceNodes[i].RootNode;
                    var currentNodeInfo = projectOwnedRADeviceNodes.RADeviceNodes[i];

                    // The cast to IModuleNode is applied to every non-null root node.
                    if (currentNode.IsNotNull() && ((IModuleNode)currentNode).DataInitResult.Result.IsSuccess() && !currentNodeInfo.IsTemporaryDevice)
                    {
                        /* This will return the node name with ".iuux" extension */
                        string fileExt = Path.GetFileName(currentNodeInfo.FullFileNameNoExtension + ".iuux");
                        lines.Add(fileExt);
                    }
                }

                //open the file, write the lines and close the stream
                using (StreamWriter writer = projectFile.CreateText())
                {
                    foreach (var line in lines)
                    {
                        writer.WriteLine(line);
                    }
                }
			}
			catch(Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Drops every line exactly equal to fileToRemove, using case-sensitive comparison, and
		/// keeps the rest in order. Any exception, such as a missing file, is swallowed and leaves
		/// the file as it was.
		/// </summary>
		internal void RemoveDeviceFromManifest(FileInfo projectFile, string fileToRemove)
		{
			try
			{
				string[] theFile = File.ReadAllLines(projectFile.FullName);
                var linesToKeep = from line in theFile where line.Equals(fileToRemove) == false select line;
                File.WriteAllLines(projectFile.FullName, linesToKeep);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// IsDirty becomes true if any device's root node is dirty, and false otherwise, including
		/// when there are no devices. With no matching project the method returns early and IsDirty
		/// keeps its value.
		/// </summary>
		internal void UpdateDirtyState()
		{
			var dirty = false;

			var project = GetProjectToUse();

			if(project.IsNull())
			{
				return;
			}
            
            var moduleExtension = project.GetModuleExtension(VSCT.GuidSeldaLorDeviceManagerPkg);
            var extension = moduleExtension.GetExtension(project);

            if (!extension.ContainsKey(Resources.ProjectOwnedRADeviceNodes))
            {
                extension[Resources.ProjectOwnedRADeviceNodes] = new ProjectOwnedRADeviceNodes();
            }

            var projectOwnedRADeviceNodes = extension[Resources.ProjectOwnedRADeviceNodes] as ProjectOwnedRADeviceNodes;

            foreach (var deviceNode in projectOwnedRADeviceNodes.RADeviceNodes)
			{
				// Null root nodes are skipped, and the first dirty one ends the scan.
				if (deviceNode.RootNode.IsNotNull() && deviceNode.RootNode.IsDirty)
				{
					dirty = true;
					break;
				}
			}

			IsDirty = dirty;
		}

		private void NotifyLibrarySaving(FileInfo fileInfo)
		{
            if (DocumentSaving != null)
            {
                DocumentSaving(this, new AcfDocumentSavingEventArgs(fileInfo.FullName));
            }
		}
		
		private void NotifyLibrarySaved()
		{
            if (DocumentSaved != null)
            {
                DocumentSaved(this, new AcfDocumentSavedEventArgs());
            }
		}
	
		private void LoadProject(FileInfo projectFile)
		{
			m_fileInfo = projectFile;
		}
		
		#endregion

		#region AcfLibrary methods

		void IdfCamLibrary_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			IsDirty = true;
		}

		void IdfCamLibrary_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			IsDirty = true;
		}
		
		#endregion

		#region protected methods
		/// <summary>
		/// Returns the first solution project whose CAM project's runtime type is exactly
		/// IdfCamLibrary, or null if there is none.
		/// </summary>
		private IAcfProject GetProjectToUse()
		{
			object serviceObject = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IAcfSolution));
			IAcfSolution solution = serviceObject as IAcfSolution;
			
			IList<IAcfProject> projects = solution.Projects;

			foreach (IAcfProject p in projects)
			{
				if (p.CamProject?.GetType() == typeof(IdfCamLibrary))
					return p;
			}
			
			return null;
		}
		
		/// <summary>
		/// For Storage, places the file in a folder named after the library, beside the file's
		/// current folder. "...\A\B\lib.idf" with Name "Lib" gives "...\A\Lib\lib.idf". Any other
		/// binding kind returns the loaded file unchanged.
		/// </summary>
		private FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
		{

			if (bindingKind == AcfFileSystemBindingKind.Storage)
			{
				// build the path inside a folder named after the library
				string pathName = Path.Combine(FileInfo.Directory.Parent.FullName, base.Name);
				pathName = Path.Combine(pathName, FileInfo.Name);
				return new FileInfo(pathName);
			}
			return FileInfo;
		}

		#endregion

		#region not implemented members

		/// <summary>
		/// A rename through the base class has no effect here.
		/// </summary>
		protected override void SetNameCore(string newName)
		{
			
		}


		protected override string GetNameCore()
		{
			return string.Empty;
		}
		#endregion
	
		#region IDebugger Implementation

		public void OnBeforeDebugLaunch()
		{
			//not required now
		}
		#endregion
		
		#region IAcfCamProject Members

		public IAcfId CamId
		{
			get
            {
				// Same identifier on every access, though a new FeatureId object is created each
				// time.
				return new FeatureId(new Guid("{AF11EA25-9413-4C74-B583-C019541BB78C}"));
            }
		}

		//remove project
		public void RemoveProject()
		{
			// Removes the IdfCamLibrary project from the solution and deletes its folder from
			// disk. As in GetDeviceNodes, the last matching project is chosen; with none, nothing
			// happens.
			var serviceObject = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IAcfSolution));
			IAcfSolution solution = serviceObject as IAcfSolution;
			
			IList<IAcfProject> projects = solution.Projects;
			IAcfProject acfProject = null;
			foreach (IAcfProject p in projects)
			{
                if (p.CamProject?.GetType() == typeof(IdfCamLibrary))
					acfProject = p;
			}

			if (acfProject == null)
				return;

			var dte2 = (DTE)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DTE));
			
			var s = dte2.Solution.Projects;
			
			foreach (EnvDTE.Project project in s)
			{
				// Matches the Visual Studio project by exact string equality of the file path.
				if (project.FileName == acfProject.ProjectFile)
				{
					try
					{
						// The path is captured before removal so that the folder can still be
						// located afterwards.
						string projectFullName = project.FullName;
						
						dte2.Solution.Remove(project);

						//get the directory of the project and delete it
            var dirInfo = System.IO.Directory.GetParent(projectFullName);
						// The recursive delete removes everything in the project's folder.
						// Exceptions from removal or deletion propagate and skip the solution
						// save.
						Directory.Delete(dirInfo.FullName, true);
					}
					catch (Exception)
					{
						throw;
					}

					var solutionFullname = dte2.Solution.FullName;
					// A solution that has never been saved has no path and is not saved here.
					if(string.IsNullOrEmpty(solutionFullname))
					{
						return;
					}

					// Saving the solution to its own path persists the removal.
					dte2.Solution.SaveAs(solutionFullname);

					return;
				}
			}
		}

		/// <summary>
		/// Validates the project.
		/// </summary>
		/// <param name="ccwProductVersion">The CCW product version.</param>
		/// <param name="messageOnInvalid">The message on invalid.</param>
		/// <param name="validityFlag">The validity flag.</param>
		/// <returns></returns>
		public bool ValidateProject(string ccwProductVersion, out string messageOnInvalid, out int validityFlag)
		{
			messageOnInvalid = null;
			validityFlag = 0;

			var isValid = true;

			// Always reports a valid project, with a null message and a flag of 0; the version
			// argument is not used.
			return isValid;
		}
		#endregion
	}
#endregion
}
