using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Input;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using EnvDTE;

using SELDALOR.CatalogService;
using NORSAREX.Base;
using System.Windows.Controls;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

using NORSAREX.Device.Interfaces;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.ShellInterop;
using NORSAREX.Vsx.Nodes;

namespace NORSAREX.Vsx
{
    /// <summary>
    /// Light Curtain Project
    /// </summary>
    public class LcLibrary :
        AcfSymbolicElement, IAcfCamProject, IAcfLibrary, IAcfDocument,
        IAcfConfigurationCollectionProvider,
        IDeviceCatalogCompatibility
    {
        private FileInfo fileInfo_;

        /// <summary>
        /// Occurs when the document is saved.
        /// The project needs to be saved to the database.
        /// </summary>
        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;

        /// <summary>
        /// Occurs when the document is being saved.
        /// The project is about to be saved to the database.
        /// </summary>
        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;

        public IAcfDocument Document
        {
            get { return this; }
        }

        public LcLibrary(IServiceProvider host)
        {
            this.ServiceProvider = host;
            this.LightCurtainNodes = new List<LcNode>();
            this.IsDirty = false;
        }

        protected override void SetNameCore(string newName) { }

        protected override string GetNameCore() { return string.Empty; }

        #region PART IAcfPersist Members

        public void Close()
        {
            foreach (LcNode node in this.LightCurtainNodes)
            {
                // Tool windows and device connections are handled only when the LC software is
                // installed. Every node is disposed either way, and then the list is emptied.
                if (LcVsxPackage.IsLcInstalled)
                {
                    node.CloseToolWindow();

                    node.DisconnectFromDevice();
                }
                node.Dispose();
            }
            this.LightCurtainNodes.Clear();

            if (LcVsxPackage.IsLcInstalled)
            {
                ((ICleanable)ServiceProxy.DevicesDataMgr).Cleanup();
            }
        }

        public bool IsClosed
        {
            get { return false; }
        }

        public bool IsDirty { get; set; }

        public void Load(string moniker)
        {
            this.LoadProject(moniker);
        }

        #region Loading project

        /// <summary>
        /// Loads the project with the corresponding name.
        /// </summary>
        /// <param name="moniker">The project file name.</param>
        private void LoadProject(string moniker)
        {
            FileInfo newFileInfo = new FileInfo(moniker);
            this.fileInfo_ = newFileInfo;
            LcUtilities.ProjectPath = fileInfo_.DirectoryName;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void Load()
        {
            //Currently we don't need to implement this function
        }

        /// <summary>
        /// Gets or sets the path of a file that stands for a Document. 
        /// The value can be an absolute or relative path.
        /// </summary>
        public string Moniker
        {
            // This throws if neither Load nor Save(string) has set the file yet. The setter
            // ignores the value it is given.
            get { return this.fileInfo_.FullName; }
            set { }
        }

        #region Save member functions

        /// <summary>
        /// Save the project with the name in param "moniker".
        /// </summary>
        /// <param name="moniker"></param>
        public void Save(string moniker)
        {
            // LoadProject here retargets the project to the new file, and it also updates
            // LcUtilities.ProjectPath, before anything is written.
            this.LoadProject(moniker);
            this.Save();
        }

        /// <summary>
        /// Save the project file.
        /// </summary>
        public void Save()
        {
            this.SaveWithLostFocus();
        }

        /// <summary>
        /// Save the Project (Solution/Project Files and Light Curtain Files
        /// </summary>
        public void SavePorject()
        {
            this.SaveSolutionFile();
            // The solution file is saved before the project file.
            this.SaveProject(this.fileInfo_);
        }

        /// <summary>
        /// Saves the solution if it's not saved yet.
        /// </summary>
        private void SaveSolutionFile()
        {
            IAcfSolution ccwSln = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            if (ccwSln != null)
            {
                string filename = ccwSln.FullName;
                var dte = Package.GetGlobalService(typeof(DTE)) as DTE;
                if (dte != null)
                {
                    // Saving the solution under its current name writes it to disk.
                    // SaveSolutionElement then saves the solution through the shell solution
                    // service.
                    dte.Solution.SaveAs(filename);

                    var solution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                    if (solution != null)
                        solution.SaveSolutionElement(32u, null, 0);
                }
            }
        }

        /// <summary>
        /// Commit the editing if the focus is on the text box and then save the project,
        /// </summary>
        private void SaveWithLostFocus()
        {
            // Moving focus off a focused TextBox lets its pending edit reach the bound
            // configuration before the dirty flags are read.
            TextBox txtbox = Keyboard.FocusedElement as TextBox;
            if (txtbox != null)
            {
                txtbox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }

            this.SaveProject(this.fileInfo_);
        }

        private void SaveProject(FileInfo projectFile)
        {
            if (projectFile == null)
            {
                throw new InvalidOperationException("the projectFile is null.");
            }

            // The directory comes from Moniker, not from projectFile. Both hold the same file
            // because LoadProject assigns fileInfo_ before any save.
            FileInfo projInfo = new FileInfo(this.Moniker);

            string projPureName = projInfo.DirectoryName;
            if (string.IsNullOrWhiteSpace(projPureName))
            {
                throw new LcException(this.ToString(), "It's not able to find the directory.");
            }

            // Device files are written first. DocumentSaving is raised only after that, just
            // before the library file is written, and IsDirty is cleared only once the library
            // write returns. If any step throws, the project stays dirty.
            this.SaveLightCurtainFiles(projPureName);

            this.NotifyLibrarySaving(projectFile);

            this.SaveLibrary(projectFile.FullName);

            this.IsDirty = false;

            this.NotifyLibrarySaved();
        }

        public void UpdateProjectDirtyFlag()
        {
            foreach (var node in this.LightCurtainNodes)
            {
                if (node == null) { continue; }
                // Null nodes are skipped. The first dirty configuration marks the project dirty
                // and stops the scan, and an empty list leaves the project clean.
                if (node.ActiveDeviceConfig.IsDirty)
                {
                    this.IsDirty = true;
                    return;
                }
            }
            this.IsDirty = false;
        }
        #endregion

        #region Library File

        /// <summary>
        /// Saves the library file.
        /// </summary>
        /// <param name="fileName"></param>
        public void SaveLibrary(string fileName)
        {
            // SW Incompatible device can not upload the model name to the CCW, So the device model name must be replaced with saved device name.
            List<string> deviceNames = LightCurtainNodes.Select(x => x.IsSWCompatible ? x.Name : x.SavedDeviceName).ToList();
            this.SaveDevicesToLibrary(fileName, deviceNames);
        }

        private void SaveDevicesToLibrary(string fileName, IEnumerable<string> deviceNames)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new LcException(this.ToString(), "Specified file name is null, empty or white space.");
            }

            if (deviceNames == null)
            {
                throw new ArgumentNullException("deviceNames");
            }

            // The store is created for the major part of the library file version only. Per the
            // comment below, the major and minor revision are stamped on the file when it is
            // written.
            ushort major = (new MajorMinorRevision(SoftwareConfig.LibraryFileVersion)).MajorRev;
            ILibraryFileStore libFile = ServiceProxy.CreateStore(major, fileName);
            if (libFile == null)
            {
                throw new LcException(typeof(LcLibrary).ToString(), "Failed to create LibraryFileStore.");
            }

            // Start update. The major and minor revision will be automatically updated
            // when the entity is written.
            libFile.CCWVersion = SoftwareConfig.CCWVersion;
            libFile.LcSWVersion = SoftwareConfig.LcSWVersion;
            libFile.DeviceNames = deviceNames;
            libFile.Write();
        }

        /// <summary>
        /// Reads the device names saved on a specified library file.
        /// </summary>
        /// <param name="lcLibary">Umbrella .lc file that contains the device files.</param>
        /// <returns>Enumerate's device names.</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "Reviewed.")]
        public static IEnumerable<string> GetSavedDevicesNames(string lcLibary)
        {
            ILibraryFileStore libFile;
            // With the LC software installed, the service proxy reads the store. Otherwise the
            // file is read directly with a restricted binary formatter, so the method still works
            // without the device services.
            if (LcVsxPackage.IsLcInstalled)
            {
                libFile = ServiceProxy.OpenStore(lcLibary);
                if (libFile == null)
                {
                    throw new LcException(typeof(LcLibrary).ToString(),
                        "Failed to open library file");
                }
                return libFile.DeviceNames;
            }

            // When it is called from Recycling VSpackage
            List<string> deviceNames;
            using (FileStream fs = new FileStream(lcLibary, FileMode.Open))
            {
                // Backward compatible
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new LibraryFileBinder();
                // The stream holds four objects in write order: file version, CCW version, LC
                // version, then the device name list. The first three are read only to move past
                // them, so this order must match the writer.
                bf.Deserialize(fs); // Version
                bf.Deserialize(fs); // CCW Version
                bf.Deserialize(fs); // LC Version
                // A final object that is not a List<string> gives null here, and the caller then
                // gets null instead of an empty sequence.
                deviceNames = bf.Deserialize(fs) as List<string>;
            }
            return deviceNames;
        }

        /// <summary>
        /// Restricts the types read from a library file to the ones it is written with.
        /// </summary>
        private sealed class LibraryFileBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only types from the core library assembly are bound: primitives, string,
                // System.Version and List<string>. Any other type name in the stream makes
                // deserialization throw instead of creating an object of that type.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && type.Assembly == typeof(object).Assembly &&
                    (type.IsPrimitive || type == typeof(string) ||
                     type == typeof(global::System.Version) || type == typeof(List<string>)))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in library file: " + typeName);
            }
        }

        /// <summary>
        /// Removes a device from the library file.
        /// </summary>
        /// <param name="deviceName"></param>
        public void RemoveNode(string deviceName)
        {
            string fileName = Moniker;

            try
            {
                List<string> deviceNames = GetSavedDevicesNames(fileName).ToList();
                // Only the first ordinal match is removed, so a name listed twice keeps its second
                // entry. When nothing matches, the list is still written back unchanged.
                bool removed = deviceNames.RemoveFirst(x => x.EqualsOrdinal(deviceName, false));
                LcLogger.DebugFormat(ToString(), "Remove node '{0}' from .lc file, result is {1}", 
                    deviceName, removed);
                SaveDevicesToLibrary(fileName, deviceNames);
            }
            catch (Exception ex)
            {
                LcLogger.DebugFormat(ToString(), "Remove file from the .lc file - {0}", ex.Message);
            }
        }
        #endregion

        #region Light Curtain Files       

        /// <summary>
        /// Saves all light curtain files.
        /// </summary>
        private void SaveLightCurtainFiles(string directoryName)
        {
            // This first pass removes the old .lcx file of each dirty software-compatible node that
            // has a saved name, before any new persist files are written. A node with no saved name
            // has nothing to remove.
            foreach (LcNode node in this.LightCurtainNodes.Where(
                node => node.IsSWCompatible && !string.IsNullOrWhiteSpace(node.SavedDeviceName) && node.ActiveDeviceConfig.IsDirty))
            {
                ServiceProxy.RemoveLcFiles(
                    this.Moniker, node.SavedDeviceName + ".lcx");
            }

            // Save the configuration file associated with each node.
            foreach (LcNode node in this.LightCurtainNodes)
            {
                // Only software-compatible nodes are written again. A dirty incompatible node keeps
                // its old file.
                if (node.IsSWCompatible && node.ActiveDeviceConfig.IsDirty)
                {
                    string fileName = Helper.GetPersistFileName(directoryName, node.Name);
                    node.SaveToPersistFile(fileName);
                    // Subscribers get a DocumentSaved notification for each node written, and
                    // again once the whole save is done in SaveProject.
                    NotifyLibrarySaved();
                }
            }
        }
        #endregion

        #region Event Notifications

        /// <summary>
        /// Notify that library is saving.
        /// </summary>
        /// <param name="fileInfo"></param>
        private void NotifyLibrarySaving(FileInfo fileInfo)
        {
            if (this.DocumentSaving != null)
            {
                DocumentSaving(
                    this, new AcfDocumentSavingEventArgs(fileInfo.FullName));
            }
        }

        /// <summary>
        /// Notify subscribers that library is saved.
        /// </summary>
        private void NotifyLibrarySaved()
        {
            if (DocumentSaved != null)
            {
                DocumentSaved(this, new AcfDocumentSavedEventArgs());
            }
        }
        #endregion
        #endregion

        #endregion

        #region PART Iec61131IDE

        public IAcfBreakpointManager BreakpointManager
        {
            // Each call returns a new manager object, so one call's instance is not shared with
            // the next.
            get { return new ZalveLia.Acf.DeviceManagement.AcfBreakpointManager(this); }
        }

        public IAcfId CamId
        {
            get { return new ZalveLia.Acf.Core.Rights.FeatureId(GuidList.GuidLcCamId); }
        }

        public IAcfPersistId DeserializeId(string stringId)
        {
            return null;
        }

        /// <summary>
        /// Occurs when Goto declaration, Goto references, Goto definition or Data in 
        /// the property window needs to navigate another document outside the VSX.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, Type> LinkedDocumentExtensions
        {
            get { return new System.Collections.Generic.Dictionary<string, Type>(); }
        }

        /// <summary>
        /// Called before a debug session is launched.
        /// </summary>
        public void OnBeforeDebugLaunch()
        {
            //Do nothing, the OnBeforeDebug will be performed after Build command from CCW.
        }


        /// <summary>
        /// Gets the debug manager of a device catalog.
        /// </summary>
        public IAcfOnlineSessionManager OnlineSessionManager
        {
            get { return new ZalveLia.Acf.DeviceManagement.AcfOnlineSessionManager(); }
        }

        #endregion

        public IAcfCollection<IAcfConfiguration> Configurations
        {
            get { return this.GetConfigurations(); }
        }

        private IAcfCollection<IAcfConfiguration> GetConfigurations()
        {
            var result = new AcfCollection<IAcfConfiguration>();
            object slnSvc = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IAcfSolution));
            var acfSln = slnSvc as IAcfSolution;
            if (acfSln != null)
            {
                var projs = acfSln.Projects;
                IAcfProject lcProj = null;
                foreach (var p in projs)
                {
                    // This matches the exact LcLibrary type only, so subclasses are not matched.
                    // If several projects match, the last one is used.
                    if (p.CamProject?.GetType() == typeof(LcLibrary))
                        lcProj = p;
                }

                if (lcProj == null)
                    return result;

                var projNode = lcProj.FindTreeNode(lcProj.CamProject);
                // Only child tree nodes that implement IAcfConfiguration are returned. When no
                // solution or no LC project is found, the collection is empty.
                foreach (var subNode in projNode.Nodes)
                {
                    var cfgNode = subNode as IAcfConfiguration;
                    if (cfgNode != null)
                        result.Add(cfgNode);
                }
            }

            return result;
        }

        public IAcfConfiguration CreateConfiguration()
        {
            return null;
        }


        /// <summary>
        /// Gets an enumerator of light curtain nodes.
        /// </summary>
        public List<LcNode> LightCurtainNodes { get; private set; }

        /// <summary>
        /// Gets or sets the service provider.
        /// </summary>
        private IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// Judge whether the LC project can be opend by the CCW version
        /// </summary>
        /// <param name="ccwProductVersion">The CCW product version</param>
        /// <param name="messageOnInvalid">the message when LC project is not compatible with  CCW version</param>
        /// <param name="validityFlag">flag of invalid reason, 0 valid, 1 higher ccw version needed, 3 other error</param>
        public bool ValidateProject(string ccwProductVersion, out string messageOnInvalid, out int validityFlag)
        {
            messageOnInvalid = string.Empty;
            validityFlag = 0;

            // Without the LC software the project is always reported as valid, with flag 0.
            if (!LcVsxPackage.IsLcInstalled)
            {
                return true;
            }

            try
            {
                ILibraryFileStore logFile = ServiceProxy.OpenStore(Moniker);
                if (logFile == null)
                {
                    LcLogger.Error(ToString(), string.Format("Failed to open store for {0}", Moniker));
                    messageOnInvalid = "Project is unreadable.";
                    validityFlag = 3;
                    return false;
                }
                string lcProjCcwVer = logFile.CCWVersion;
                MajorMinorRevision ccwSWVer = new MajorMinorRevision(ccwProductVersion);
                MajorMinorRevision lcProjVer = new MajorMinorRevision(lcProjCcwVer);

                // Only the major revisions are compared. A project saved by a newer minor CCW
                // version with the same major is accepted.
                if (lcProjVer.MajorRev > ccwSWVer.MajorRev)
                {
                    validityFlag = 1;//upgrade need.
                    messageOnInvalid = GeneralRes.ProjectAndCCWIncompatibleMsg;
                    return false;
                }
            }
            catch (SerializationException)
            {
                //Backup compaterble
                return true;
            }
            catch
            {
                LcLogger.Error(ToString(), string.Format("Failed to open store for {0}", Moniker));
                messageOnInvalid = "Project is unreadable.";
                validityFlag = 3;
                return false;
            }
            return true;
        }
    }

}
