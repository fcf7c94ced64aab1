/*
 * Represents one device as a tree node whose display name, icon and editability follow the device
 * configuration and online session fetched by DeviceId from the service proxy's device data
 * manager. Setting DeviceId subscribes the node to name, dirty, online and file-change events.
 * Those handlers update State, IsEditable and the owning library's dirty flag, and raise
 * PropertyChanged so Caption is re-read. Renames flow from SetEditLabel through validation into
 * the Name setter, which writes back to the configuration and to the selection's LcNodeProperties.
 * Delete undoes this: it removes the node from the library and its persisted file, closes its tool
 * windows, detaches the name, dirty and online handlers and tells the manager the device is gone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Logger;

namespace NORSAREX.Vsx.Nodes
{
    /// <summary>
    /// Most IAcfConfiguration members are inert stubs returning null, false or empty values. The
    /// node's real behaviour lives in the tree-node overrides and the device event handlers.
    /// </summary>
    public class LcNode : AcfTreeNode, IAcfConfiguration
    {
        /// <summary>
        /// Drives ImageIndex and Caption. Offline is the only state in which the dirty mark is
        /// shown and dirty events reach the library. SwUnCompatible is set only by the
        /// IsSWCompatible setter.
        /// </summary>
        protected enum NodeState
        {
            Offline = 0, Online
            ,SwUnCompatible
        };

        /// <summary>
        /// Command id that IsCommandEnabled ties to IsEditable; other ids fall through to the base
        /// class.
        /// </summary>
        private const int RenameCommandId = 150;
        /// <summary>
        /// Flags passed unchanged to IVsWindowFrame.CloseFrame when CloseToolWindow shuts this
        /// device's tool windows.
        /// </summary>
        private const uint CloseFrameOptions = 0x10100u;

        private NodeState state_;
        private int deviceId_;
        /// <summary>
        /// Write-once: the setter accepts a value only while this is null.
        /// </summary>
        private MajorMinorRevision firmwareRevision_;
        private string uniqueId_;
        /// <summary>
        /// Starts true, so given the setter's early return only a change to false has any effect.
        /// </summary>
        private bool isSWCompatible_ = true;
        /// <summary>
        /// Local copy of the name; the getter returns it only when the product is not installed or
        /// no configuration exists for DeviceId.
        /// </summary>
        private string name_ = string.Empty;

        #region Constructor(s)
        /// <summary>
        /// The project path is read once here. The event subscriptions are made later, when
        /// DeviceId is assigned.
        /// </summary>
        public LcNode(){
            ProjectPath = CCWSettings.GetProjectPath();
            IsEditable = true;
            SyncRoot = new object();
        }
        #endregion Constructor(s)

        #region Event(s)
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The null check avoids invoking an event with no subscribers, which would throw.
            if(PropertyChanged != null){
                PropertyChanged(this, e);
            }
        }
        #endregion Event(s)

        #region Property(s)
        
        [ReadOnly(true)]
        protected NodeState State{
            get{
                return state_;
            }
            set{
                // Notifies only on a real change, so repeated online events with the same value
                // raise no duplicate notifications.
                if(state_ != value){
                    state_ = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("State"));
                }
            }
        }

        public override int ImageIndex
        {
            get
            {
                // Without the installed product every node shows the incompatible icon, whatever
                // its State.
                if(!LcVsxPackage.IsLcInstalled){
                    return GetImageIndex(GuidList.GuidSwUnCompatibleStyle);
                }

                switch (State){
                   case NodeState.Online:                   
                        return GetImageIndex(GuidList.GuidLcNodeTypeOnlineStyle);
                    case NodeState.SwUnCompatible:
                        return GetImageIndex(GuidList.GuidSwUnCompatibleStyle);
                    default:
                        return GetImageIndex(GuidList.GuidLcNodeTypeStyle);
                }
            }
        }

        public bool IsSWCompatible
        {
            get
            {
                return isSWCompatible_;
            }
            set
            {
                if (isSWCompatible_ == value)
                {
                    return;
                }

                isSWCompatible_ = value;

                // Only the true-to-false transition does work. The name becomes the saved device
                // name formatted into the unavailable-name resource, the unique id falls back to
                // the saved name, and the node is locked against rename and delete. Setting the
                // flag back to true changes only the flag.
                if(!isSWCompatible_){
                    Name = string.Format(GeneralRes.UnavailabeLcNodeName, SavedDeviceName);
                    SetUniqueId(SavedDeviceName);

                    State = NodeState.SwUnCompatible;

                    IsEditable = false;
                }

            }
        }

        #region handler of device events
        /// <summary>
        /// Marks the library dirty only for offline nodes whose working configuration turns dirty;
        /// a change back to clean does not clear the library flag here. The name notification is
        /// raised either way, so Caption re-evaluates its dirty mark.
        /// </summary>
        private void ActiveDeviceConfiguration_ConfigDirtyChanged(object sender, IBoolEventArgs e)
        {
            if(e == null){
                return;
            }

            bool isDirty = e.Data;

            if(isDirty && Library != null && State == NodeState.Offline){
                Library.IsDirty = true;
            }

            UpdateName();
        }

        /// <summary>
        /// Makes the name refresh itself
        /// </summary>
        public void UpdateName()
        {
           NotifyPropertyChanged("Name");
        }

        /// <summary>
        /// Adds or strips the dirty flag on Name. For example, a dirty offline configuration shows
        /// the flagged form, while the same configuration online shows the plain name. Without the
        /// installed product or a configuration, Name is returned as is.
        /// </summary>
        public override string Caption
        {
            get
            {
                if(LcVsxPackage.IsLcInstalled && ActiveDeviceConfig != null){
                    if (ActiveDeviceConfig.IsDirty && State == NodeState.Offline )
                    {
                        return DirtyFlagHelper.AddDirtyFlag(Name);
                    }
                    
                    return DirtyFlagHelper.RemoveDirtyFlag(Name);
                }

                return Name;
            }
        }

        /// <summary>
        /// Looked up by DeviceId on every access rather than cached, so it reflects the manager's
        /// current entry for this id.
        /// </summary>
        internal IDeviceConfiguration ActiveDeviceConfig{
            get
            {
                return ServiceProxy.DevicesDataMgr.GetDeviceConfiguration(DeviceId);
            }
        }

        /// <summary>
        /// Also fetched fresh by DeviceId on each access; both configuration events and session
        /// events hang off these lookups.
        /// </summary>
        internal IOnlineSession OnlineSession{
            get
            {
                return ServiceProxy.DevicesDataMgr.GetOnlineSession(DeviceId);
            }
        }

        #endregion

        /// <summary>
        /// Returns null when the selection tag is not an LcNodeProperties.
        /// </summary>
        public override object GetPropertyObject()
        {
            var retProperties = Selection.Tag as LcNodeProperties;
            return retProperties;
        }        

        /// <summary>
        /// Set only through SetUniqueId; it follows renames, device-name changes and the
        /// incompatible fallback.
        /// </summary>
        public override string UniqueId{
            get{
                return uniqueId_;
            }
        }

        /// <summary>
        /// Window ID in CcwUI
        /// </summary>
        public int DeviceId
        {
            get { return deviceId_; }
            set { 
                // Each handler is removed before it is added, so assigning DeviceId repeatedly,
                // even with the same value, leaves one subscription per handler on the objects for
                // this id. Both file-change events share one handler.
                deviceId_ = value;

                ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
                ActiveDeviceConfig.DeviceNameChanged += OnDeviceNameChanged;

                ActiveDeviceConfig.WorkingConfigDirtyChanged -= ActiveDeviceConfiguration_ConfigDirtyChanged;
                ActiveDeviceConfig.WorkingConfigDirtyChanged += ActiveDeviceConfiguration_ConfigDirtyChanged;

                OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                OnlineSession.IsOnlineChanged += OnlineSession_IsOnlineChanged;

                OnlineSession.SystemInfoFileChanged -= OnlineSession_CIPFileChanged;
                OnlineSession.SystemInfoFileChanged += OnlineSession_CIPFileChanged;

                OnlineSession.ConfigurationFileChanged -= OnlineSession_CIPFileChanged;
                OnlineSession.ConfigurationFileChanged += OnlineSession_CIPFileChanged;
            }
        }

        public MajorMinorRevision FirmwareRevision { get { return firmwareRevision_; } 
            set {
                // A second non-null assignment throws LcException, even with an equal value.
                // Assigning null leaves the field null, so a later value is still accepted.
                if (firmwareRevision_ == null) {
                    firmwareRevision_ = value;
                }
                else {
                    throw new LcException(ToString(), "The Firmware Revision cannot be changed.");
                }
            } }

        public void SetUniqueId(string id)
        {
           uniqueId_ = id;
        }

        public string CatalogName { get; set; }

        /// <summary>
        /// Gets a value to indicate if this particular node is editable, i.e. not online.
        /// </summary>
        private bool IsEditable { get; set; }

        public string FullName
        {
            get { return Name; }
        }

        public string Name
        {
            get {
                // The configuration's device name wins whenever the product is installed and a
                // configuration exists, so name_ can lag behind it.
                if(LcVsxPackage.IsLcInstalled && ActiveDeviceConfig != null){
                    return ActiveDeviceConfig.DeviceName;
                }

                return name_;
            }
            set {
                
                // Compared against the local copy, not the configuration name, so a value equal to
                // name_ is ignored even if the configuration holds something else.
                if(StringEx.EqualsOrdinal(name_, value, false)){
                    return;
                }
  
                name_ = value;
                // With the product installed, the rename is pushed to the configuration name, the
                // unique id, the library and configuration dirty flags, and the selection's
                // property object. Otherwise only name_ changes.
                if(LcVsxPackage.IsLcInstalled){
                    ActiveDeviceConfig.DeviceName = value;

                    SetUniqueId(value);

                    if(Library != null){
                        Library.IsDirty = true;
                    }

                    ActiveDeviceConfig.IsDirty = true;

                    var proptyObject = Selection.Tag as LcNodeProperties;

                    // The name notification is raised only when a property object is attached to
                    // the selection.
                    if(proptyObject != null){
                        proptyObject.Name = name_;
                        UpdateName();
                    }
                }

            }
        }

        /// <summary>
        /// Name the device had at its last SaveToPersistFile. It names the .lcx file removed on
        /// delete and is used for the unavailable name when the node turns incompatible.
        /// </summary>
        public string SavedDeviceName { get; set; }

        /// <summary>
        /// Null when there is no selection or its project is not an LcLibrary; every caller checks
        /// for null.
        /// </summary>
        private LcLibrary Library
        {
            get
            {
                if (Selection == null)
                {
                    return null;
                }

                return Selection.CamProject as LcLibrary;
            }
        }

        private void OnDeviceNameChanged(object sender, EventArgs args)
        {
            // Ignored once the node is incompatible, so the unavailable name and id set by
            // IsSWCompatible are kept.
            if(!IsSWCompatible){
                return;
            }

            SetUniqueId(Name);
            UpdateName();
        }
        #endregion Property(s)

        /// <summary>
        /// Save the device configuration to the given file name
        /// </summary>
        /// <param name="persistFileName"></param>
        public void SaveToPersistFile(string persistFileName){
            // Whitespace-only names are rejected too, although the exception type is
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(persistFileName))
            {
                throw new ArgumentNullException("persistFileName");
            }

            // Missing device data for DeviceId is reported with the library type name as the
            // exception source.
            var deviceData = ServiceProxy.DevicesDataMgr.GetDeviceDataById(DeviceId);
            if (deviceData == null)
            {
                throw new LcException(typeof(LcLibrary).ToString(),
                    string.Format(CultureInfo.InvariantCulture, "Window Id {0} is not exists", DeviceId));
            }

            ServiceProxy.WriteDeviceData(deviceData, persistFileName);
            // After writing, the saved name is recorded and the configuration marked clean, so
            // Caption stops showing the dirty mark.
            SavedDeviceName = Name;
            deviceData.DeviceConfiguration.IsDirty = false;
        }

        private void OnlineSession_IsOnlineChanged(object sender, IBoolEventArgs e)
        {
            // A null argument leaves State and IsEditable unchanged. Otherwise, being online makes
            // the node read-only and selects the online icon.
            if (e != null)
            {
                bool isOnline = e.Data;

                State = isOnline ? NodeState.Online : NodeState.Offline;

                IsEditable = !isOnline;
            }            
        }

         private void OnlineSession_CIPFileChanged(object sender, ConfigObjectChangedEventArgs e)
        {
            // Both the system-info and configuration file events land here; the library project is
            // saved only while the session is online.
            if (!OnlineSession.IsOnline)
            {
                return;
            }

            var lib = Library;

            if (lib != null)
            {
                lib.SavePorject();
            }
        }

        public override string GetEditLabel()
        {
            return Name;
        }

        public override void SetEditLabel(string label)
        {
            // Checks run in order: product installed, node editable, name actually changed, name
            // not used by another device, name valid. This method shows a message only for the
            // first and last checks; the others return silently.
            if(!LcVsxPackage.IsLcInstalled){
                MessageBox.Show(GeneralRes.LcAppRenameMessage, GeneralRes.MessageBoxTitle,
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            //This node is not editable as this is an online node. 
            if(!IsEditable){
                return;
            }

           
            //No changes were made from the previous value. Hence don't update.
            if (string.Compare(label, Name, StringComparison.Ordinal) == 0)
            {
                return;
            }           

            if (ZalveLiaUtil.IsDeviceNameExist(label, this))
            {
                return;
            }
            string deviceName = label;
            if (!DeviceNameValidator.IsDeviceNameValid(deviceName))
            {
                ServiceProxy.ShowLcMessageBox(GeneralRes.InvalidDeviceNameMessage, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }
            Name = deviceName;

        }

        /// <summary>
        /// Raises the same event as OnPropertyChanged but from a property name; UpdateName uses it
        /// for Name.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Renames the node.
        /// </summary>
        /// <param name="label">The new name</param>
        public override void RenameAcfTreeNode(string label)
        {
            // Online or incompatible nodes keep their label.
            if(!IsEditable){
                return;
            }
            base.RenameAcfTreeNode(label);
        }

       
        /// <summary>
        /// Gets the project path
        /// </summary>
        public string ProjectPath { get; private set; }

        public override bool CanDeleteItem()
        {
            // Deletion is blocked while the node is online or incompatible.
            return IsEditable;
        }
      
        public override bool IsCommandEnabled(int command)
        {
            // Only the rename command is gated here.
            switch (command)
            {
                case RenameCommandId:
                    return IsEditable;
            }

            return base.IsCommandEnabled(command);
        }

        /// <summary>
        /// Deletes the current node. This method is called from the command handler. Trigger is from Solution Explorer
        /// </summary>
        public override void Delete()
        {
            LcLogger.InfoFormat(ToString(), "Enter into Delete for node whose window Id is {0}", DeviceId.ToString(CultureInfo.InvariantCulture));

            // The library entry and file are removed before the manager drops the device, because
            // RemoveNodeFromLibary still reads ActiveDeviceConfig and Name for this DeviceId.
            var lib = Library;
            if (lib != null)
            {   
                if (lib.LightCurtainNodes != null)
                {
                    lib.LightCurtainNodes.Remove(this);
                }

                RemoveFromPersistence(lib);
            }

            CloseToolWindow();
                      
            ActiveDeviceConfig.DeviceNameChanged -= OnDeviceNameChanged;
            ActiveDeviceConfig.WorkingConfigDirtyChanged -= ActiveDeviceConfiguration_ConfigDirtyChanged;

            OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
    
            ServiceProxy.DevicesDataMgr.OnDeviceRemoved(DeviceId);

            // Library is read again, and its dirty flag is recomputed only after OnDeviceRemoved
            // has run for this DeviceId.
            lib = Library;
            if (lib != null)
            {
                //set lc dirty flag to false, if no other dirty nodes/connection in .lc
                lib.IsDirty = ServiceProxy.DevicesDataMgr.IsAnyWorkingConfigDirty;
            }
         
            // The base deletion runs last, after all device-side cleanup.
            base.Delete();

            
        }

        internal void CloseToolWindow()
        {
            // Scans the calling assembly for every ToolWindowBase subclass and closes the instance
            // of each whose id equals DeviceId. The create argument is false, so no window is
            // opened just to be closed.
            var toolWindows = Assembly.GetCallingAssembly().GetTypes().Where(type =>
                       type.IsSubclassOf(typeof(ToolWindowBase))).ToList();

            foreach (Type type in toolWindows)
            {
                var toolWindow = LcVsxPackage.LcPackage.FindToolWindow(type, DeviceId, false);
                if (toolWindow != null)
                {
                    IVsWindowFrame windowFrame = toolWindow.Frame as IVsWindowFrame;
                    if (windowFrame != null)
                    {
                        windowFrame.CloseFrame(CloseFrameOptions);
                    }
                }
            }
        }

        /// <summary>
        /// The .lcx file is named from SavedDeviceName, the name at the last save, not the current
        /// Name.
        /// </summary>
        private void RemoveFromPersistence(LcLibrary lcLibrary)
        {
            if (lcLibrary == null)
            {
                return;
            }

            //delete the lc file
            ServiceProxy.RemoveLcFiles(lcLibrary.Moniker, SavedDeviceName + ".lcx");

            //remove device data from libary obj
            RemoveNodeFromLibary(lcLibrary);
        }

        private void RemoveNodeFromLibary(LcLibrary lcLibrary)
        {
            // A dirty configuration may carry an unsaved rename, so the saved name is used to find
            // the entry. For example, a node saved as A and renamed to B without saving removes A.
            // An empty name skips the removal.
            var deviceName = Name;

            if (ActiveDeviceConfig.IsDirty)
            {
                deviceName = SavedDeviceName;
            }

            LcLogger.DebugFormat(ToString(), "The device name to be deleted from .lc file is '{0}'" , deviceName);

            if (!string.IsNullOrEmpty(deviceName))
            {
                lcLibrary.RemoveNode(deviceName);
            }
        }
        #region IAcfSymbolicElement Members

        /// <summary>
        /// The interface members from here down are fixed stubs. They return null, false, an empty
        /// string or a fresh empty collection, and they ignore their arguments.
        /// </summary>
        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        #endregion

        #region IAcfCommentedPart Members

        public string Description
        {
            get { return string.Empty; }
        }

        #endregion

        #region IAcfElement Members

        IAcfDocument IAcfElement.Document
        {
            get { return null; }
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
            get { return null; }
        }

        public IAcfElement Parent
        {
            get { return null; }
            set{}
        }

        public IAcfSymbolicElement ParentSymbolicElement
        {
            get { return null; }
        }

        public IAcfElement Root
        {
            get { return null; }
        }

        public AcfElementStatus Status
        {
            // Always reports Valid and Compiled combined, whatever the device's state.
            get { return AcfElementStatus.Valid|AcfElementStatus.Compiled; }
        }

        public IAcfValidator Validator
        {
            get { return null; }
        }

        #endregion

        public string Comment { get; set; }

        #region IEditableObjectCollection Members

        /// <summary>
        /// Declared for the interface; nothing in this class raises it.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Does nothing with its arguments.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
            
        }

        /// <summary>
        /// Declared for the interface; nothing in this class raises it.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        #endregion

        #region IAcfViewpointProvider Members

        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        #endregion


        #region IAcfConfiguration Members


        public IAcfAccessPath CreateAccessPath()
        {
            return null;
        }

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

        #endregion

        #region IAcfPartFactory Members

        public IAcfPart CreatePart(Type objectType)
        {
            return null;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            return false;
        }

        #endregion

        #region IAcfResourceCollectionProvider Members

        public IAcfResource CreateResource()
        {
            return null;
        }

        public IAcfCollection<IAcfResource> Resources
        {
            // A new empty collection on each call, so items added to it are not kept.
            get { return new AcfCollection<IAcfResource>(); }
        }

        #endregion

        /// <summary>
        /// Gets the SyncRoot for IAcfScope.
        /// </summary>
        /// <value>
        /// SyncRoot as an Object.
        /// </value>
        public object SyncRoot { get;private set; }

        /// <summary>
        /// Disconnect from device if it is online
        /// </summary>
        public void DisconnectFromDevice()
        {
            // Disconnects only when a session exists and is online; the true argument is passed
            // straight to the session.
            if (OnlineSession != null && OnlineSession.IsOnline)
            {
                OnlineSession.DisconnectFromDevice(true);
            }
        }

    }
}
