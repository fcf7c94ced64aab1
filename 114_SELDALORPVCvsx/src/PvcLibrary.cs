/*
 * Treats a PVC application file as a document in a Visual Studio–hosted project framework,
 * tracking its file path, dirty state and a set of tree nodes that callers assign. Saving empties
 * the file, then asks the globally registered project-organization service to save the application
 * into the file's directory, raising DocumentSaving before and DocumentSaved after. Closing
 * unhooks the PvcNode's save handlers and closes the application through the same service,
 * optionally clearing its temp directory. If the file then has no content, closing also deletes
 * the .cha files and the whole containing directory. Load only records the path, so Load(moniker)
 * or Save(moniker) must run before Moniker, Save, AfterSave or Close touch m_fileInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus;
using ZalveLia.Acf.Fieldbus.Aam;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Globalization;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SELDALOR.CatalogService;
using SELDALOR.PVC.Globalization;
using SELDALOR.PVC.vsx.Nodes;

namespace SELDALOR.PVC.vsx {
    public class PvcLibrary :
        AcfSymbolicElement,
        IAcfCamProject,
        IAcfLibrary,
        IAcfDocument,
        IAcfConfigurationCollectionProvider,
        IDeviceCatalogCompatibility

    {
        /// <summary>
        /// Set only by LoadProject and Save(moniker); until then it is null, so Moniker throws
        /// NullReferenceException and Save() throws InvalidOperationException.
        /// </summary>
        private FileInfo    m_fileInfo;
        private IServiceProvider m_serviceProvider;
        /// <summary>
        /// Close unsubscribes this node's OnDocumentSaving and OnDocumentSaved from this document's
        /// events, and ValidateProject reads its name and project path.
        /// </summary>
        private PvcNode m_pvcNode;
        private PvcTagNode m_pvcTagNode;
        private PvcRecipeNode m_pvcRecipeNode;
        private PvcScreensNode m_pvcScreensNode;
        private PvcScreenNode m_pvcScreenNode;
        private PvcAlarmNode m_pvcAlarmNode;
        private bool m_bIsDirty;
        /// <summary>
        /// Read by Close to decide whether the service should clear the application temp directory;
        /// false unless a caller sets it.
        /// </summary>
        private bool m_bCleanPvcTempAppDirectory;

        #region IAcfCamProject interface implementation
        public IAcfDocument Document {
            get {
                return this;   
            }
        }
        /// <summary>
        /// Builds a new FeatureId from the same fixed GUID on every read, so the value is stable
        /// but the object is not shared.
        /// </summary>
        public IAcfId CamId {
            get {
                return new FeatureId(new Guid("EB6AE4B7-DA60-4b45-A9E4-84842AA32F87")); 
            }
        }
        #endregion
        #region Constructor

        public PvcLibrary(IServiceProvider host) {
            m_serviceProvider = host;
            m_bIsDirty = false;
            m_bCleanPvcTempAppDirectory = false;
        }
        #region Properties
        public PvcNode PvcNode {
            get {
                return m_pvcNode; 
            }
            set {
                m_pvcNode = value;
            }
        }
        public PvcTagNode PvcTagNode {
            get {
                return m_pvcTagNode;
            }
            set {
                m_pvcTagNode = value; 
            }
        }
        public PvcRecipeNode PvcRecipeNode {
            get {
                return m_pvcRecipeNode;
            }         
            set {
                m_pvcRecipeNode = value; 
            }
        }
        public PvcScreensNode PvcScreensNode {
            get {
                return m_pvcScreensNode;
            }         
            set {
                m_pvcScreensNode = value; 
            }
        }
        public PvcScreenNode PvcScreenNode {
            get {
                return m_pvcScreenNode;
            }         
            set {
                m_pvcScreenNode = value; 
            }
        }
        public PvcAlarmNode PvcAlarmNode {
            get {
                return m_pvcAlarmNode;
            }         
            set {
                m_pvcAlarmNode = value; 
            }
        }
        #endregion
        #endregion
		/// <summary>
		/// IAcfCamProject
		/// </summary>
		public IAcfBreakpointManager BreakpointManager {
            get { 
                // A fresh manager is created on every read, so nothing set on one instance is seen
                // through a later read.
                AcfBreakpointManager breakpointManager = new AcfBreakpointManager((IAcfCamProject)this);
                return breakpointManager;
            }
        }

        #region IAcfCamProject methods

        public IAcfPersistId DeserializeId(string stringId) {
			// Returns null for every input string.
			return null;
        }

		public IDictionary<string, Type> LinkedDocumentExtensions {
			get {
				// A new empty dictionary is returned each time, so entries a caller adds are not
				// kept.
				var linkedDocumentExtensions = new Dictionary<string, Type>();
				return linkedDocumentExtensions;
			}
		}

        public IAcfOnlineSessionManager OnlineSessionManager {
            get { 
                // Like BreakpointManager, this creates a new manager on each access.
                AcfOnlineSessionManager onlineSessionManager = new AcfOnlineSessionManager();
                return onlineSessionManager;
            }
        }


        public void Close() {
            if (m_pvcNode != null) {
                // Removing handlers that were never added is a no-op, so Close is harmless even if
                // PvcNode was assigned after subscription.
                this.DocumentSaving -= m_pvcNode.OnDocumentSaving;
                this.DocumentSaved -= m_pvcNode.OnDocumentSaved;
            }

            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService((typeof(SPVcPrjOrgService))) as IPVcPrjOrgService;
            // Without the service, Close stops here: the application stays open and the empty-file
            // cleanup below is skipped.
            if (pvcPrjOrgService == null) {
                return;
            }

            // Disable all PVc context to invalidate searching command
            pvcPrjOrgService.SetPVcContext(false);

            pvcPrjOrgService.CloseApplication();

            // Cleanup all temporary files in temp folder.
            if (CleanPvcTempAppDirectory)
            {
                pvcPrjOrgService.CleanupApplicationTempDirectory();
            }

            // Need to remove all *.cha file when the *.pvc file is empty
            if (m_fileInfo.Exists)
            {
                // Only the first line is read; ReadLine returns null only when the file has no
                // characters, while a file holding a single blank line yields "" and keeps the
                // .cha files.
                StreamReader stream = m_fileInfo.OpenText();
                String strTag = stream.ReadLine();
                stream.Close();
                if (strTag == null)
                {
                    RemoveAllPvcChaAppFiles();
                }
            }
        }

        private void RemoveAllPvcChaAppFiles()
        {
            if (m_fileInfo.Directory.Exists)
            {
                String strAppPath = m_fileInfo.Directory.ToString();
                // Matches files in the top directory only; subdirectories are handled by the
                // recursive delete that follows.
                String[] appFiles = Directory.GetFiles(strAppPath, "*.cha");
                foreach (String strAppFile in appFiles)
                {
                    FileInfo FileCha = new FileInfo(strAppFile);
                    FileCha.Delete();
                }
                // Deletes the directory recursively, including the .pvc file itself and any
                // non-.cha files; an open file there makes this throw IOException.
                m_fileInfo.Directory.Delete(true);
            }
        }

        public bool IsClosed {
            get {  
                // Reports false even after Close has run.
                return false;
            }
        }


        public bool IsDirty {
            get {
				return m_bIsDirty;
            }

            set {
				m_bIsDirty = value;
            }

        }

        public bool CleanPvcTempAppDirectory
        {
            get
            {
                return m_bCleanPvcTempAppDirectory;
            }
            set
            {
                m_bCleanPvcTempAppDirectory = value;
            }
        }

        public void Load(string moniker) {
            // Records the path only; nothing is read from the file here.
            LoadProject(moniker);
        }


        private void LoadProject(string moniker) {
            FileInfo        projectFile;

            projectFile = new FileInfo(moniker);
            m_fileInfo = projectFile;
        }
        
        /// <summary>
        /// Does nothing; the path must come from Load(moniker) or Save(moniker).
        /// </summary>
        public void Load() {
        }
        
        public string Moniker {
            get {
                return m_fileInfo.FullName;
            }
            // Assignments are ignored; the moniker changes only through Load(moniker) or
            // Save(moniker).
            set {
            }
        }

        public void Save(string moniker) {
            FileInfo projectFile = new FileInfo(moniker);

            // Retargets the document, so later Moniker, Save() and Close all use the new path.
            m_fileInfo = projectFile;

            Save();
        }

        public void Save() {
            SaveProject(m_fileInfo, false);
        }

        /// <summary>
        /// Raises the same events and clears the dirty flag like SaveProject, but does not call the
        /// service's SaveApplication; it then asks the solution to process its elements with the
        /// no-save option.
        /// </summary>
        public void AfterSave()
        {
            NotifyLibrarySaving(m_fileInfo);
            // Passing false overwrites or creates the file with zero length, and closing at once
            // leaves it empty.
            StreamWriter swriter = new StreamWriter(m_fileInfo.FullName, false);
            swriter.Close();
            this.IsDirty = false;
            NotifyLibrarySaved();

            IVsSolution vsSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (null != vsSolution)
            {
                vsSolution.SaveSolutionElement((uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_NoSave, null, 0);
            }
        }

        /// <summary>
        /// Save the data in the opened library buffer to application file
        /// </summary>
        /// <param name="projectFile">The full file name of the application</param>
        /// <param name="isChangeFile">Whether the file name will be changed</param>
        private void SaveProject(FileInfo projectFile, bool isChangeFile) {
            // With a null argument the message concatenates to "SaveProject()".
            if (projectFile == null) {
                throw new InvalidOperationException("SaveProject(" + projectFile + ")");
            }

            // Subscribers such as PvcNode are notified with the target path before the file is
            // touched.
            NotifyLibrarySaving(projectFile);

            // The .pvc file is left empty; the application data is saved by the service into the
            // file's directory.
            StreamWriter swriter = new StreamWriter(projectFile.FullName, false);
            swriter.Close();

            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService((typeof(SPVcPrjOrgService))) as IPVcPrjOrgService;
            // Without the service this returns after DocumentSaving and the truncation, leaving
            // IsDirty unchanged and DocumentSaved unraised.
            if (pvcPrjOrgService == null) {
                return;
            }

            // Call Cmd to save application
            pvcPrjOrgService.SaveApplication(projectFile.DirectoryName);

            //It is Ok to set the value here...
            m_bIsDirty = false;
 
            NotifyLibrarySaved();
        }
       
        /// <summary>
        /// Event fires before the file is save in Save commands.
        /// </summary>
        private void NotifyLibrarySaving(FileInfo fileInfo)
        {
            // A null event means no handlers are subscribed, so nothing is raised.
            if (DocumentSaving != null)
            {
                DocumentSaving(this, new AcfDocumentSavingEventArgs(fileInfo.FullName));
            }
        }

        /// <summary>
        /// Event fires after the file is save in Save commands.
        /// </summary>
        private void NotifyLibrarySaved()
        {
            if (DocumentSaved != null)
            {
                // The saved event carries no file path, unlike the saving event.
                DocumentSaved(this, new AcfDocumentSavedEventArgs());
            }
        }

        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;
        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;        

        #endregion

        #region IAcfConfigurationCollectionProvider interface implementation

        public IAcfCollection<IAcfConfiguration> Configurations {
            get { 
                return GetConfigurations(); 
            }
        }

        /// <summary>
        /// Finds a PvcLibrary-backed project in the solution and returns the direct children of its
        /// root tree node that are configurations; if no such project exists, the result is empty.
        /// </summary>
        private IAcfCollection<IAcfConfiguration> GetConfigurations() {
			AcfCollection<IAcfConfiguration> result = new AcfCollection<IAcfConfiguration>();
			IAcfSolution solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
			// If no solution service is found, the cast yields null and reading Projects throws
			// NullReferenceException.
			IAcfCollection<IAcfProject> projects = ((IAcfProjectCollectionProvider)solution).Projects;
			IAcfProject pvcProject = null;
            foreach (IAcfProject project in projects) {
                // Compares exact types, so subclasses do not match and projects without a
                // CamProject are skipped; if several match, the last one wins and it need not be
                // this instance.
                if (project.CamProject?.GetType() == typeof(PvcLibrary)) {
					pvcProject = project;
                }
			}
			if(pvcProject == null) {
				return result;
			}

			IAcfTreeNode root = pvcProject.FindTreeNode(pvcProject.CamProject);
			// Only immediate children are examined; deeper nodes are not searched.
			foreach(IAcfTreeNode node in root.Nodes) {
				IAcfConfiguration conf = node as IAcfConfiguration;
				if(conf != null) {
					result.Add(conf);
				}
			}
			return result; 
       }

        public IAcfConfiguration CreateConfiguration() {
            // Returns null; configurations come only from the tree through Configurations.
            return null;
        }
        #endregion
		
		protected override void SetNameCore(string newName) {
			// The name is not stored; GetNameCore always reports an empty string.
			return;
		}

		protected override string GetNameCore() {
			return String.Empty;
		}

        public void OnBeforeDebugLaunch() {
        }

        // Check for state of application and confirm upgrade.
        // Returns true if application status cannot be determined.
        public bool ValidateProject(string ccwProductVersion, out string messageOnInvalid, out int validityFlag)
        {
            // Outcomes: no service gives false, flag 0, null message; no PvcNode gives true, flag
            // 1; no file at the path gives true, flag 0; an unopenable file gives false with a
            // message; otherwise true, flag 1.
            bool returnValue = false;
            validityFlag = 0;
            messageOnInvalid = null;
            // Overall design for handling upgrades seems to be that each call should ask only one question
            // e.g. is Upgrade necessary, or is loading allowed.
            // Determines whether the library supports upgrade.
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pvcPrjOrgService == null)
            {
                return returnValue;
            }
            if (PvcNode == null)
            {
                validityFlag = 1;
                returnValue = true;
                return returnValue;
            }
            // An empty FullName yields an empty string, so the checked path is just the project
            // path followed by "//".
            String pvcAppName = (PvcNode.FullName.Length == 0) ? string.Empty : PvcNode.FullName;
            String pvcAppPath = PvcNode.PVcProjectPath;
            String openAppVersion = string.Empty;
            if (!File.Exists(pvcAppPath + "//" + pvcAppName))
            {   // nothing exists at that location so there is nothing to validate
                returnValue = true;
            }
            else
            {
                if (!pvcPrjOrgService.CanOpenApplication(pvcAppName, pvcAppPath, out openAppVersion))
                {
                    // The message is formatted with the application name and the version the
                    // service reported for the existing file.
                    string s = string.Format(ShellAndIFRes.IncompatibleAppVersion, pvcAppName, openAppVersion);
                    messageOnInvalid = s;
                }
                else
                {
                    validityFlag = 1;   // No Upgrade 
                    returnValue = true;
                }
            }
            return returnValue;
        }
     }
}
