/*
 * Acts as the GSR project's document: it records the project file path, saves device data and
 * reports the saves to listeners. Load(moniker) and Save(moniker) set the shared fileInfo field,
 * which Moniker, SavePorject and ValidateProject read. Every save path ends in SaveProject.
 * SaveProject raises DocumentSaving, writes the SLE data and then the device data, clears IsDirty,
 * refreshes the GSR node and raises DocumentSaved. Configurations are found by searching the open
 * solution for a GSR project and collecting the configuration nodes directly beneath it.
 * ValidateProject compares the major revision stored in the project's persist file with the
 * caller's version.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;
using TORLELIX.Vsx.Globalization;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Fieldbus.Debug;
using System.Collections.Generic;
using ZalveLia.Acf.DeviceManagement;
using TORLELIX.Vsx.Nodes;
using System.ComponentModel.Design;
using SELDALOR.CatalogService;
using TORLELIX.ServicesProvider;
using GSRInterfaces = TORLELIX.ModelInterface;
using SLEInterface = TORLELIX.SLE.Interfaces;
using System.Windows.Threading;
using SELDALOR.ControlFlash;
using TORLELIX.Utility;
using EnvDTE;
using TORLELIX.DeviceDataManager;
using log4net;
using System.IO;
using System.Collections.Generic;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// GSR project for designing solutions with the VS environment.
    /// Implements the built-in Core interfaces.
    /// </summary>
    public class GSRLibrary : AcfSymbolicElement , IAcfCamProject, IAcfLibrary, IAcfSymbolicElement, IAcfDocument, IAcfConfigurationCollectionProvider, IDeviceCatalogCompatibility
    {
        #region private fields
        private IServiceProvider serviceProvider;
        private bool isDirty;
        /// <summary>
        /// Null until Load(moniker) or Save(moniker) runs, and both of those set it. It gives the
        /// path used by Moniker and the directory used by ValidateProject.
        /// </summary>
        private FileInfo fileInfo;
        /// <summary>
        /// These backing delegates for DocumentSaved and DocumentSaving are changed only through
        /// the compare-and-swap accessors below.
        /// </summary>
        private EventHandler<AcfDocumentSavedEventArgs> documentSaved;
        private EventHandler<AcfDocumentSavingEventArgs> documentSaving;
        #endregion private fields

        #region IAcfDocument

        public IAcfDocument Document
        {
            get
            {
                return this;
            }
        }
        #endregion

        #region Private Propertiees
        private static GSRInterfaces.IDeviceDataManager DataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(GSRInterfaces.IDeviceDataManager)) as GSRInterfaces.IDeviceDataManager;
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// A new library starts clean; IsDirty becomes false again after each completed
        /// SaveProject.
        /// </summary>
        public GSRLibrary(IServiceProvider host)
        {
            serviceProvider = host;
            isDirty = false;
        }
        #endregion

        #region AcfSymbolicElement Implementation
        protected override void SetNameCore(string newName)
        {
        }

        /// <summary>
        /// The element's name is always empty, and SetNameCore ignores any new name.
        /// </summary>
        protected override string GetNameCore()
        {
            return string.Empty ;
        }
        #endregion

        #region IAcfDocomentImpletation
        public void Close()
        {
        }

        /// <summary>
        /// Close does nothing, so the document never reports itself closed.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return false;
            }
        }

        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }

        /// <summary>
        /// Only the path is recorded here; no file content is read.
        /// </summary>
        public void Load(string moniker)
        {
            LoadProject(moniker);
        }

        private void LoadProject(string moniker)
        {
            FileInfo  solutionFile = new FileInfo(moniker);
            fileInfo = solutionFile;
        }
        
        public void Load()
        {
        }

        /// <summary>
        /// The getter needs fileInfo to have been set by a load or save with a moniker. The setter
        /// discards its value.
        /// </summary>
        public string Moniker
        {
            get
            {
                return fileInfo.FullName;
            }

            set
            {
            }
        }

        /// <summary>
        /// Retargets fileInfo first, so this save and every later parameterless save use the new
        /// path.
        /// </summary>
        public void Save(string moniker)
        {
            FileInfo solutionFile = new FileInfo(moniker);
            fileInfo = solutionFile;
            Save();
        }

        public void Save()
        {
            SaveWithLostFocus();
            return;
        }

        /// <summary>
        /// The solution file is saved before the project data.
        /// </summary>
        public void SavePorject()
        {
             SaveSolutionFile();
             SaveProject(fileInfo);
        }

        /// <summary>
        /// Re-saves the solution under its own full name and then forces a solution save. If DTE is
        /// unavailable, nothing is written.
        /// </summary>
        private void SaveSolutionFile()
        {
            IAcfSolution solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

            string moniker = ((IAcfNamedPart)solution).FullName;

            DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;         
            if (null != dte)
            {
                dte.Solution.SaveAs(moniker);
                IVsSolution solutionService = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                solutionService.SaveSolutionElement((uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_ForceSave, null, 0); // Save solution
            }
        }

        /// <summary>
        /// Moving focus off a focused TextBox makes it lose focus. A binding that updates its
        /// source on lost focus then pushes the typed text into the model before the data is
        /// written.
        /// </summary>
        private void SaveWithLostFocus()
        {
            if (Keyboard.FocusedElement is TextBox)
            {
                (Keyboard.FocusedElement as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            SaveProject(this.fileInfo);           
            return;
        }

        private void SaveProject(FileInfo projectFile)
        {
            // With no active device, the save returns quietly: no events are raised and IsDirty
            // keeps its value.
            if (!DataMgr.IsActiveDeviceExistent())
            {
                return;
            }

            // This case arises when no moniker was ever loaded or saved. The null formats as
            // empty, so the message reads "SaveProject()".
            if (projectFile == null)
            {
                throw new System.InvalidOperationException(String.Format("SaveProject({0})", projectFile));
            }
            // Listeners are told before any data is written and receive the full target path.
            NotifyLibrarySaving(projectFile);

            // SLE data is saved before device data. Each manager is skipped if it is not
            // registered.
            SLEInterface.ISLEDataManager sleDataManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(SLEInterface.ISLEDataManager)) as SLEInterface.ISLEDataManager;
            if (null != sleDataManager)
            {
                sleDataManager.Save();
            }

            GSRInterfaces.IDeviceDataManager gsrDataMgr =
                GsrServicesProvider.Instance.GetServiceProvider(typeof(GSRInterfaces.IDeviceDataManager))
                as GSRInterfaces.IDeviceDataManager;
            if (null != gsrDataMgr)
            {
                gsrDataMgr.Write();
            }

            // Reached only after both writes return. An exception in either one leaves IsDirty set
            // and DocumentSaved unraised.
            IsDirty = false;
            if(null != GsrNode)
            {
                // Lets views bound to the node's Name re-read it after the save.
                GsrNode.NotifyPropertyChanged("Name");
            }
            NotifyLibrarySaved();
        }

        private void NotifyLibrarySaving(FileInfo fileInfo)
        {
            if (documentSaving != null)
            {
                documentSaving(this, new AcfDocumentSavingEventArgs(fileInfo.FullName));
            }
        }

        private void NotifyLibrarySaved()
        {
            if (documentSaved != null)
            {
                documentSaved(this, new AcfDocumentSavedEventArgs());
            }
        }

        /// <summary>
        /// Lock-free add. Read the delegate, combine it with the new handler, and swap it in only
        /// if the field still holds what was read; otherwise retry with the returned value.
        /// Example: A reads null while B stores h2; A's swap returns h2, so A loops and stores
        /// h2+h1.
        /// </summary>
        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved
        {
            add
            {
                EventHandler<AcfDocumentSavedEventArgs> oldHandler;
                EventHandler<AcfDocumentSavedEventArgs> currentHandler = documentSaved;
                do
                {
                    oldHandler = currentHandler;
                    EventHandler<AcfDocumentSavedEventArgs> newHandler = (EventHandler<AcfDocumentSavedEventArgs>)Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavedEventArgs>>(ref documentSaved, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            // Same retry loop with Delegate.Remove. Removing a handler that is not subscribed
            // leaves the list unchanged.
            remove
            {
                EventHandler<AcfDocumentSavedEventArgs> oldHandler;
                EventHandler<AcfDocumentSavedEventArgs> currentHandler = documentSaved;
                do
                {
                    oldHandler = currentHandler;
                    EventHandler<AcfDocumentSavedEventArgs> newHandler = (EventHandler<AcfDocumentSavedEventArgs>)Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavedEventArgs>>(ref documentSaved, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }

        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving
        {
            // Same compare-and-swap pattern as DocumentSaved, applied to the documentSaving field.
            add
            {
                EventHandler<AcfDocumentSavingEventArgs> oldHandler;
                EventHandler<AcfDocumentSavingEventArgs> currentHandler = documentSaving;
                do
                {
                    oldHandler = currentHandler;
                    EventHandler<AcfDocumentSavingEventArgs> newHandler = (EventHandler<AcfDocumentSavingEventArgs>)Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavingEventArgs>>(ref documentSaving, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                EventHandler<AcfDocumentSavingEventArgs> oldHandler;
                EventHandler<AcfDocumentSavingEventArgs> currentHandler = documentSaving;
                do
                {
                    oldHandler = currentHandler;
                    EventHandler<AcfDocumentSavingEventArgs> newHandler = (EventHandler<AcfDocumentSavingEventArgs>)Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavingEventArgs>>(ref documentSaving, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
        }

        #endregion

        #region IAcfCamProject Members

        public IAcfBreakpointManager BreakpointManager
        {
            // A new breakpoint manager is created on every access.
            get
            {
                //GSR does not support Breakpoints yet.
                return new AcfBreakpointManager(this);
            }
        }

        /// <summary>
        /// Built from GuidList.GuidGSRCamId on each access.
        /// </summary>
        public IAcfId CamId
        {
            get
            {
                // GSR project specify its cam ID
                return (IAcfId)new FeatureId(GuidList.GuidGSRCamId);
            }
        }

        /// <summary>
        /// Returns null for any input.
        /// </summary>
        public ZalveLia.Acf.IAcfPersistId DeserializeId(string stringId)
        {
            return null;
        }

        /// <summary>
        /// A fresh empty dictionary is returned on each access, so changes made by a caller do not
        /// persist.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, Type> LinkedDocumentExtensions
        {
            get 
            {
                // Component  of GSR project does not have any linkdDocument
                return new Dictionary<string, Type>();
            }
        }

        public void OnBeforeDebugLaunch()
        {

        }

        /// <summary>
        /// A new online session manager is created on every access.
        /// </summary>
        public IAcfOnlineSessionManager OnlineSessionManager
        {
            get
            {
                return new AcfOnlineSessionManager();
            }
        }
        #endregion

        #region IAcfConfigurationCollectionProvider Members
        public IAcfCollection<IAcfConfiguration> Configurations
        {
            get
            {
                return GetConfigurations();
            }
        }

        /// <summary>
        /// Builds a new collection on each call. It may read a GSR project other than this
        /// instance: the last project whose CamProject is exactly GSRLibrary wins. With no such
        /// project, the collection is empty.
        /// </summary>
        private IAcfCollection<IAcfConfiguration> GetConfigurations()
        {
            AcfCollection<IAcfConfiguration> coll = new AcfCollection<IAcfConfiguration>();

            object solutionService = Package.GetGlobalService(typeof(IAcfSolution));
            IAcfSolution solution = solutionService as IAcfSolution;
            IList<IAcfProject> projects = solution.Projects;
            IAcfProject gsrProject = null;
            // find gsr project in solution
            foreach (IAcfProject project in projects)
            {
                // An exact type match excludes subclasses, and a null CamProject compares unequal,
                // so that project is skipped.
                if (project.CamProject?.GetType() == typeof(GSRLibrary))
                {
                    gsrProject = project;
                }
            }
            if (gsrProject == null)
            {
                return coll;
            }            
            // add all configurations under GSR project to collection
            IAcfTreeNode rootNode = gsrProject.FindTreeNode(gsrProject.CamProject);
            // Only direct children are scanned; configurations nested deeper are not collected.
            foreach (IAcfTreeNode subNode in rootNode.Nodes)
            {
                IAcfConfiguration configNode = subNode as IAcfConfiguration;
                if (configNode != null)
                {
                    coll.Add(configNode);
                }
            }
            return coll;
        }


        /// <summary>
        /// Always returns null; no configuration is created.
        /// </summary>
        public IAcfConfiguration CreateConfiguration()
        {
            return null;
        }
        #endregion

        #region GSR
        /// <summary>
        /// In the GSR work flow, the GSR project and GSR catalog has a 1:1 relation,
        /// so the GSR project should hold the reference to its GSR catalog.
        /// </summary>
        public GSRNode GsrNode { get; set; }
        #endregion

        #region IDeviceCatalogCompatibility, this interface defines the mechanism to check the compatibility between CCW Config file and CCW.
        /// <summary>
        /// Result flags: 0 means valid, 1 means the file was written by a newer major revision, and
        /// 3 means no revision could be read. Only major numbers are compared. For example, a file
        /// major of 6 against a caller major of 5 gives false and flag 1, while 5 or 4 gives true
        /// and flag 0.
        /// </summary>
        public bool ValidateProject(string ccwProjVersion, out string messageOnInvalid, out int validityFlag) 
        {
            // by default, validate project to fine (valid).
            messageOnInvalid = string.Empty;
            validityFlag = 0;

            MajorMinorRevision uiRevision = new MajorMinorRevision(ccwProjVersion);
            MajorMinorRevision projectFileRevision = null;
            // The persist file sits beside fileInfo, so a load or save with a moniker must come
            // first.
            string projectPersistFile = Path.Combine(this.fileInfo.DirectoryName, GeneralRes.ProjectPersistFileName);

            // The store is disposed as soon as the revision is read. Only the first revision found
            // counts.
            using (TORLELIX.ModelInterface.IObjectStore readStore = DeviceDataManager.ObjectStore.Open(projectPersistFile))
            {
                IEnumerable<MajorMinorRevision> revisions = readStore.ReadCCWRevision();
                projectFileRevision = revisions.FirstOrDefault();
            }

            if (projectFileRevision != null)
            {
                #region [Project is written by a new CCW]

                // it indicates that the main SW of this version can not handle Config file writtern by a new main SW.
                // so that this version is incompatible.
                if (projectFileRevision.MajorRev > uiRevision.MajorRev)
                {
                    // revision is incompatible.
                    messageOnInvalid = string.Format(
                        MessageViewRes.RevisionCheckCCWIncompatibilityMsg,
                        projectFileRevision.MajorRev
                        );
                    validityFlag = 1;
                    return false;
                }

                #endregion
            }
            else
            {
                #region [Project is unreadable]

                // A store with no revision is treated as unreadable, not as compatible.
                messageOnInvalid = MessageViewRes.RevisionCheckProjectUnreadableMsg;
                validityFlag = 3;
                return false;

                #endregion
            }

            return true;
        }

        #endregion IDeviceCatalogCompatibility
    }
}
