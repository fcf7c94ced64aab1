/*
 * Represents one device as a tree node and binds it to a device configuration and a safety logic
 * editor model. Setting either one moves the node's event subscriptions from the old object to the
 * new one. The node keeps the device name in step across three places: its own field, the
 * configuration, and the GSRNodeProperties held in Selection.Tag. It marks the owning GSRLibrary
 * dirty and raises a Name change so listeners can re-read Caption. Online state decides whether
 * the node can be deleted. Delete removes the project from the solution and deletes its files.
 * Many interface members return fixed null, false or empty values.
 */
namespace TORLELIX.Vsx.Nodes
{
    #region Usings
    using EnvDTE;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.IO;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.Win32;
    using ModelInterface;
    using ModelInterface.Comms;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using TORLELIX.ServicesProvider;
    using Utility;
    using Globalization;
    using SLE.Interfaces;
    using global::System.Windows;
    using GuidList = TORLELIX.Vsx.GuidList;
    #endregion
   
    public class GSRNode : AcfTreeNode, IAcfConfiguration
    {
        #region MEMBERS

        /// <summary>
        /// Name of the value under the user-settings registry root. SetProjectPath writes the
        /// project path there and GetProjectPath reads it back.
        /// </summary>
        private const string GSRProjectPathKey = "GSRProjectLocation";
        private IDeviceConfiguration deviceConfig_;
        private ISafetyLogicEditorModelBase sleModel_;
        private string uniqueID;
        private string name_ = string.Empty;
        private string projectPath = string.Empty;

        #endregion

        #region PROPERTIES
        /// <summary>
        /// The service is looked up again on every access and is not cached. The "as" cast yields
        /// null if the provider returns some other type.
        /// </summary>
        private static IDeviceDataManager DataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }

        /// <summary>
        /// The icon is worked out on every read. The normal style is used while an active device
        /// exists, and the incompatible style otherwise.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                int imgInt;
                if (DataMgr.IsActiveDeviceExistent())
                {
                    imgInt = this.GetImageIndex(GuidList.GuidNormalStyle);
                }

                else
                {
                    imgInt = this.GetImageIndex(GuidList.GuidSwUnCompatibleStyle);
                }

                return imgInt;
            }
        }
        #endregion
        #region CONSTRUCTORS
        /// <summary>
        /// Here deviceConfig_ is already null, so the DeviceConfig setter does nothing. IsEditable
        /// keeps its default of false, and CanDeleteItem returns false until a configuration is
        /// assigned.
        /// </summary>
        public GSRNode()
            : this(null, null)
        {
        }

        /// <summary>
        /// The configuration and the model are assigned through their properties, not their fields,
        /// so that the event handlers get subscribed. ProjectPath is read from the registry once,
        /// here.
        /// </summary>
        public GSRNode(IDeviceConfiguration devConfig, ISafetyLogicEditorModelBase sleModel)
        {
            this.ProjectPath = GetProjectPath();
            DeviceConfig = devConfig;
            SLEModel = sleModel;
            this.SyncRoot = new object();
        }

        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// Editing, and therefore deletion, is switched off while the session's action is Online,
        /// and switched back on for any other action.
        /// </summary>
        private void OnlineSession_OnlineOfflineActionTriggered(object sender, OnlineOfflineActionTriggeredEventArgs actionEventArgs)
        {
            this.IsEditable = actionEventArgs.Action != OnlineOfflineAction.Online;
        }

        /// <summary>
        /// Only a true value sets the library dirty. A false value leaves the library flag as it
        /// is. The Name change is raised in both cases so the dirty marker in Caption can be
        /// refreshed.
        /// </summary>
        private void DeviceConfigurationConfigDirtyChanged(object sender, BoolEventArgs e)
        {
            var isDirty = e.Data;

            if (isDirty)
            {
                (this.Selection.CamProject as GSRLibrary).IsDirty = true;
            }
            
            NotifyPropertyChanged("Name");
        }
        #endregion
        #region METHODS
        /// <summary>
        /// This method is used to perform the cleanup.
        /// </summary>
        public void CleanUp()
        {
            DeviceConfig = null;
            SLEModel = null;
        }
        #endregion

        #region IAcfConfiguration

        public IDeviceConfiguration DeviceConfig
        {
            get
            {
                return deviceConfig_;
            }
            set
            {
                // Assigning the same reference again is ignored, so handlers are never subscribed
                // twice.
                if (deviceConfig_ != value)
                {
                    if (deviceConfig_ != null)
                    {
                        deviceConfig_.DeviceNameChanged -= OnDeviceNameChanged;
                        deviceConfig_.WorkingConfigDirtyChanged -= DeviceConfigurationConfigDirtyChanged;

                        // OnlineSession is read through DeviceConfig, so the old session must be
                        // unsubscribed here, before deviceConfig_ is replaced; afterwards it could
                        // no longer be reached.
                        if (this.OnlineSession != null)
                        {
                            this.OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
                        }
                    }

                    deviceConfig_ = value;

                    if (deviceConfig_ != null)
                    {
                        deviceConfig_.DeviceNameChanged += OnDeviceNameChanged;
                        deviceConfig_.WorkingConfigDirtyChanged += DeviceConfigurationConfigDirtyChanged;

                        if (this.OnlineSession != null)
                        {
                            this.OnlineSession.OnlineOfflineActionTriggered += OnlineSession_OnlineOfflineActionTriggered;

                            // The event reports only later changes, so the starting editability is
                            // taken from the session's current action.
                            this.IsEditable = this.OnlineSession.CurrentOnlineOfflineAction != OnlineOfflineAction.Online;
                        }
                        // If there is no online session then, device is not saved or if saved then no GSR services are running (GSR description is not alive)
                        else
                        {
                            this.IsEditable = true;
                        }
                    }
                    else
                    {
                        // With no configuration there is nothing that can be online, so the node
                        // stays editable.
                        this.IsEditable = true;
                    }
                }
            }
        }

        public ISafetyLogicEditorModelBase SLEModel
        {
            get
            {
                return sleModel_;
            }
            set
            {
                
                // Follows the same pattern as DeviceConfig: same-reference assignments are
                // skipped, and the old model is unsubscribed before the new one is stored.
                if (sleModel_ != value)
                {
                    if (sleModel_ != null)
                    {
                        sleModel_.SLEDirtyChanged -= this.SLEActiveModel_DirtyChanged;
                    }

                    sleModel_ = value;

                    if (sleModel_ != null)
                    {
                        sleModel_.SLEDirtyChanged += this.SLEActiveModel_DirtyChanged;
                    }
                }
                
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns null when no configuration is bound, and callers check for that.
        /// </summary>
        private IOnlineSession OnlineSession
        {
            get
            {
                if (this.DeviceConfig != null)
                {
                    return this.DeviceConfig.OnlineSession;
                }

                return null;
            }
        }

        /// <summary>
        /// With no configuration, this returns the plain Name. Otherwise it adds the dirty marker
        /// if either the library or the device's working configuration is dirty, and removes it
        /// when both are clean.
        /// </summary>
        public override string Caption
        {
            get
            {
                var gsrLibrary = (this.Selection.CamProject as GSRLibrary);

                if (DeviceConfig == null)
                {
                    return Name;
                }
                
                if (gsrLibrary.IsDirty || DeviceConfig.IsWorkingConfigDirty)
                {
                    return DirtyFlagHelper.AddDirtyFlag(Name);
                }

                return DirtyFlagHelper.RemoveDirtyFlag(Name);
            }
        }

        /// <summary>
        /// Returns the GSRNodeProperties object that Name updates. It is null if Selection.Tag
        /// holds some other type.
        /// </summary>
        public override object GetPropertyObject()
        {
            var nodeProperty = this.Selection.Tag as GSRNodeProperties;
            return nodeProperty;
        }
        #endregion

        /// <summary>
        /// Stays null until SetUniqueID is called, because there is no other setter.
        /// </summary>
        public override string UniqueId
        {
            get { return this.uniqueID; }
        }

        public void SetUniqueID(string id)
        {
            this.uniqueID = id;
        }

        public string CatalogName { get; set; }

        /// <summary>
        /// CanDeleteItem returns this value. The constructor, the DeviceConfig setter and the
        /// online handler change it.
        /// </summary>
        private bool IsEditable { get; set; }

        public string FullName
        {
            get { return this.Name; }
        }

        /// <summary>
        /// The first read fills name_ lazily, and later reads return the cached field. If there is
        /// no configuration or its name is empty, the default resource name is used. That name is
        /// written back to the configuration and to the node properties, and a Name change is
        /// raised. Otherwise the configuration's name is copied.
        /// </summary>
        public string Name
        {
            get
            {
                // This is set from the construction, returning from here. returning from here
                //as it saves query to deviceConfig each time Name is accessed.
                if (string.IsNullOrEmpty(this.name_))
                {
                    if (DeviceConfig == null || string.IsNullOrEmpty(DeviceConfig.DeviceName))
                    {
                        name_ = GeneralRes.DefaultGSR830NodeName;
                        if (DeviceConfig != null)
                        {
                            DeviceConfig.DeviceName = name_;
                        }

                        var nodeProperty = this.Selection.Tag as GSRNodeProperties;
                        nodeProperty.Name = name_;
                        
                        NotifyPropertyChanged("Name");
                    }
                    else
                    {
                        name_ = DeviceConfig.DeviceName;
                    }
                }
                return name_;
                
            }
            set
            {
                // The ordinal equality check also stops the round trip: once DeviceName is set, a
                // DeviceNameChanged event makes OnDeviceNameChanged assign the same name again,
                // and that assignment returns here.
                if (string.Compare(name_, value, StringComparison.Ordinal) == 0)
                {
                    return;
                }

                name_ = value;

                // Without a configuration, only the local field changes. The library stays clean
                // and the node properties are not updated.
                if (DeviceConfig == null)
                {
                    return;
                }

                DeviceConfig.DeviceName = name_;

                (this.Selection.CamProject as GSRLibrary).IsDirty = true;

                var nodeProperty = this.Selection.Tag as GSRNodeProperties;
                nodeProperty.Name = name_;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Pulls the name the configuration now holds back through the Name setter.
        /// </summary>
        private void OnDeviceNameChanged(object sender, EventArgs args)
        {
            this.Name = DeviceConfig.DeviceName;
        }

        /// <summary>
        /// Based on the returned string one gets edit corresponding to the node.
        /// </summary>
        /// <returns></returns>
        public override string GetEditLabel()
        {
            return this.Name;
        }

        /// <summary>
        ///  When user confirms the rename action thru' label editing this function will be called,
        ///  where the device name is altered in Device configuration also.
        /// </summary>
        /// <param name="label"></param>
        public override void SetEditLabel(string label)
        {
            // An unchanged label is ignored. An invalid one shows a warning and keeps the old
            // name. A valid one goes through Name, which marks the library dirty when a
            // configuration is bound.
            if (string.Compare(label, this.Name, StringComparison.Ordinal) == 0)
            {
                return;
            }
            var validName = label;
            if (!ValidationUtils.IsSafetyRelayNameValid(validName))
            {
                MessageBox.Show(ConfigViewsRex.InvalidDeviceNameMessage, GeneralRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                this.Name = validName;
            }
        }
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so that the event handlers and the Name accessors can announce changes that
        /// affect Caption.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Filled once by the constructor from GetProjectPath.
        /// </summary>
        public string ProjectPath
        {
            get { return this.projectPath; }
            set { this.projectPath = value; }
        }

        #endregion

        #region IAcfProject

        /// <summary>
        /// False while the online session reports Online. Also false for a node built with no
        /// configuration, until one is assigned.
        /// </summary>
        public override bool CanDeleteItem()
        {
            return IsEditable;
        }

        /// <summary>
        /// Closes the library first, then looks for the solution project whose name matches the
        /// selected project, ignoring case. Only the first match is handled, because of the break.
        /// It removes that project, empties the library's moniker file, saves the solution if it
        /// has a path, and deletes the project's directory. Any exception is rethrown, so the save
        /// and the directory delete are skipped.
        /// </summary>
        public override void Delete()
        {
            var gsrLib = this.Selection.CamProject as GSRLibrary;
            if (gsrLib != null)
            {
                gsrLib.Close();
            }

            var dte = (DTE)this.GetService(typeof(DTE));
            var projects = dte.Solution.Projects;
            foreach (Project project in projects)
            {
                if (string.Compare(project.Name, this.Selection.Project.Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var projectFullName = project.FullName;
                    try
                    {
                        dte.Solution.Remove(project);
                        //clear file content
                        var iod = new StreamWriter(gsrLib.Moniker, false);
                        using (iod)
                        {
                            iod.Write(string.Empty);
                        }
                    }
                    catch (Exception)
                    {
                        //We might end up here if the selected project is not the startup project. This happens when we select one 
                        //project, save the selection and select another one.  This for example will be disabled if the user 
                        //selects another project
                        throw;
                    }

                    //Save the solution so that all references to the suicide project can be removed

                    string solutionFullName = dte.Solution.FullName;

                    // Saving under the same full name keeps the removal of the project in the
                    // solution file. An unsaved solution has no name and is skipped.
                    if (!string.IsNullOrEmpty(solutionFullName))
                    {
                        dte.Solution.SaveAs(solutionFullName);
                    }

                    var fi = new FileInfo(projectFullName);
                    if (fi.Exists)
                    {
                        // Deletes the folder that holds the project file, recursively, including
                        // the project file itself.
                        fi.Directory.Delete(true);
                    }
                    break;
                }
            }

            #endregion
        }        

        #region IAcfObject

        protected override void DisposeInternal()
        {
            // Detaches all handlers before the base class disposes, so the configuration and the
            // model stop calling back into this node.
            CleanUp();

            base.DisposeInternal();
        }
        
        /// <summary>
        /// Returns null as no symbolic element table for gsr.
        /// </summary>
        /// <returns></returns>
        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        #endregion

        #region Unimplmented - IAcfElement
        /// <summary>
        /// The IAcfElement members below return fixed values: empty text, null references, and
        /// Valid for Status.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public override IAcfDocument Document
        {
            get
            {
                return null;
            }
        }

        public IEnumerable<IAcfCollection> GetCollections()
        {
            return null;
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            return null;
        }

        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            return null;
        }

        public IAcfId Id
        {
            get
            {
                return null;
            }
        }

        public IAcfElement Parent
        {
            get
            {
                return null;
            }
            set { }
        }

        public IAcfSymbolicElement ParentSymbolicElement
        {
            get { return null; }
        }

        public IAcfElement Root
        {
            get { return null; }
        }

        /// <summary>
        /// Assumes validation is passed, which is done at the time of creation
        /// </summary>
        public AcfElementStatus Status
        {
            get
            {
                var acfElementStatus=AcfElementStatus.Valid;
                return acfElementStatus;
            }
        }

        public IAcfValidator Validator
        {
            get { return null; }
        }
        #endregion

        #region IAcfCommentedPart
        public string Comment
        {
            get;
            set;
        }
        #endregion

        #region IAcfNotifyChange
        public event ListChangedEventHandler ListChanged;

        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {

        }

        public event PropertyChangingEventHandler PropertyChanging;


        #endregion

        #region IAcfProvider
        /// <summary>
        /// No viewpoints are offered, so GetViewpoint returns null and HasViewpoint returns false.
        /// </summary>
        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        #endregion

        #region unimplemented IAcfVariableCollectionProvider, IAcfControl

        /// <summary>
        ///  Not reqd
        /// </summary>
        /// <returns></returns>
        public IAcfAccessPath CreateAccessPath()
        {
            return null;
        }

         /// <summary>
         ///  Not reqd
         /// </summary>
         /// <returns></returns>
        public IAcfVariable CreateVariable()
        {
            return null;
        }

        public IAcfCollection<IAcfVariable> Variables
        {
            get { return null; }
        }

        public IAcfCollection<IAcfGroup> Groups
        {
            get { return null; }
        }

        public bool IsResourcesInitialized()
        {
            return false;
        }

        /// <summary>
        /// Since there can only be one GSR node in a project, no parts can be created under VariableSourceNode of the project.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public IAcfPart CreatePart(Type objectType)
        {
            //not required for VariableSourceNode, hence return null;
            return null;
        }

        /// <summary>
        /// Since there can only be one GSR node in a project, no parts can be created under VariableSourceNode of the project.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public bool IsAllowCreatePart(Type objectType)
        {
            //not required for VariableSourceNode, hence return false;
            return false;
        }

        /// <summary>
        /// Not reqd
        /// </summary>
        /// <returns></returns>
        public IAcfResource CreateResource()
        {
            return null;
        }

        /// <summary>
        /// Returns an empty collection of resources.
        /// </summary>
        public IAcfCollection<IAcfResource> Resources
        {
            // Each read builds a new empty collection, so anything added to the returned
            // collection does not stay with the node.
            get { return new AcfCollection<IAcfResource>(); }
        }
        #endregion

       
        /// <summary>
        /// Opens the user-settings root for writing and stores the path as a string value. The
        /// using block disposes the key.
        /// </summary>
        internal static void SetProjectPath(string path)
        {
            if (!string.IsNullOrWhiteSpace(GSRInstalledPath))
            {
                using (var regKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    regKey.SetValue(GSRProjectPathKey, path, RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Returns null if the value has never been written, because the cast of a missing value
        /// gives null. An empty string comes back only when the installed path is blank.
        /// </summary>
        internal static string GetProjectPath()
        {
            if (!string.IsNullOrWhiteSpace(GSRInstalledPath))
            {
                using (var regKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    var path = (string)regKey.GetValue(GSRProjectPathKey);
                    return path;
                }
            }

            return string.Empty;
        }
        #region Installation Folder
        /// <summary>
        /// Returns a fixed string that is not blank, so the guards in SetProjectPath and
        /// GetProjectPath always let them go on.
        /// </summary>
        public static string GSRInstalledPath
        {
            get
            {
                String pathString = "TempValue";
                    
                return pathString;
            }
        }
        #endregion


        //let this be null for the time being
        private ISLEDataManager SLEDataManager_;

        /// <summary>
        /// The service is resolved on first use and then cached. If the lookup gives null, it is
        /// tried again on the next access.
        /// </summary>
        private ISLEDataManager SLEDataMgr
        {
            get
            {
                if (SLEDataManager_ == null)
                {
                    SLEDataManager_ = GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
                }
                return SLEDataManager_;
            }
        }
        /// <summary>
        /// This is for sle dirty tag setting 
        /// </summary>
        private void ChangeProjectDirty(object sender, BoolEventArgs e)
        {
            // A true value always sets the library dirty. A false value clears it only if the
            // device's working configuration is also clean. For example, if the model reports
            // clean while the configuration is still dirty, the library stays dirty.
            var gsrLibrary = this.Selection.CamProject as GSRLibrary;
            var isDirty = e.Data;

            if (isDirty)
            {
                gsrLibrary.IsDirty = true;
            }

            else
            {
                if (this.DeviceConfig.IsWorkingConfigDirty == false)
                {
                    gsrLibrary.IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Updates the library's dirty state and then raises a Name change so that Caption can be
        /// re-read.
        /// </summary>
        private void SLEActiveModel_DirtyChanged(object sender, BoolEventArgs e)
        {
            this.ChangeProjectDirty(sender, e);
            this.NotifyPropertyChanged("Name");
        }

        /// <summary>
        /// Each node gets its own lock object from the constructor, and outside code cannot replace
        /// it.
        /// </summary>
        public object SyncRoot
        {
            get;
            private set;
        }
    }
}
