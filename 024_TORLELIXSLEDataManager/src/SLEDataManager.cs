/*
 * Keeps per-device state for a safety logic editor and caches safety function definition parsers
 * by file name. For each device id it holds one data model, one editor workspace and one editor
 * view model in three dictionaries. The constructor subscribes to the device data manager's
 * DeviceAdded event. Each added device then gets a data model and a workspace under the active
 * device id. Its view model is created later, when a view calls
 * CreateEditorViewModelForActiveDevice. Services are looked up through GsrServicesProvider on
 * every property access, removal and CleanUp unhook data model events before calling each object's
 * cleanup, and data model changes are re-raised as SafetyConfigUploaded.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;
using TORLELIX.SLE.ViewModel;
using TORLELIX.SLE.View;
using TORLELIX.Utility;

namespace TORLELIX.SLE.DataManager
{
    public class SLEDataManager : ISLEDataManager
    {
        #region Methods
        #region Private Methods - SFD - Designer
        #region Properties
        /// <summary>
        /// Created lazily on first use and kept in a static field, so all instances share one
        /// logger; GetCurrentMethod inside this getter has SLEDataManager as its declaring type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(
                        MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Resolved anew on every access; the as cast yields null if the registered service is
        /// missing or of another type, which is why several members below check for null.
        /// </summary>
        private IDeviceDataManager GSRDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager))
                    as IDeviceDataManager;
            }
        }

        /// <summary>
        /// Dereferences GSRDataMgr without a null check, so it throws if the device data manager
        /// service is unavailable.
        /// </summary>
        private IDeviceMetaData ActiveMetadata
        {
            get { return GSRDataMgr.ActiveDeviceMetaData; }
        }

        private IDeviceProfileManager DeviceProfileMgr
        {
            get 
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager))
                    as IDeviceProfileManager;
            }
        }
        #endregion
        /// <summary>
        /// The parser's Groups list is returned as is; an empty new list is the fallback when the
        /// definition object is not a SafetyFunctionDefinitionParser, so callers never get null
        /// here.
        /// </summary>
        public List<ISafetyGroup> GetSafetyFunctionGroups(MajorMinorRevision fmRev)
        {
            var parser = GetSafetyFunctionDefs(fmRev) as SafetyFunctionDefinitionParser;
            if (parser != null)
            {
                return parser.Groups;
            }

            return new List<ISafetyGroup>();
        }

        /// <summary>
        /// Builds metadata for the active device's catalog id at the requested firmware revision;
        /// its function block definition file name becomes the cache key, so revisions naming the
        /// same file share one parser.
        /// </summary>
        public ISafetyFunctionDefinition GetSafetyFunctionDefs(MajorMinorRevision fmRev)
        {
            var profile = DeviceProfileMgr.GetDeviceProfile(ActiveMetadata.CatalogId);
            var gsrMetaData = profile.CreateDeviceMetaData(string.Empty, fmRev);
            return GetSafetyFunctionDefs(gsrMetaData.FunctionBlockDefinitionFileName);
        }

        /// <summary>
        /// The first call for a file name constructs and stores a parser, and later calls return
        /// that same instance; keys use the default case-sensitive string comparison, and a null
        /// name throws from ContainsKey.
        /// </summary>
        public ISafetyFunctionDefinition GetSafetyFunctionDefs(string fileName)
        {
            if (sfdParsers_.ContainsKey(fileName))
            {
                return sfdParsers_[fileName];
            }

            var parser = new SafetyFunctionDefinitionParser(fileName);
            sfdParsers_.Add(fileName, parser);
            return parser;
        }
        #endregion

        #region Private Methods - SLE - Editor
        #region Properties

        private Dictionary<string, ISafetyEditorVM> EditorVMList
        {
            get { return editorVMs_; }
        }

        private Dictionary<string, ISafetyLogicEditorModelBase> DataModelsList
        {
            get { return dataModels_; }
        }

        /// <summary>
        /// Returns null, logging only, when the active device has no data model or the data manager
        /// is unavailable; ActiveEditorViewModel instead throws for a missing entry.
        /// </summary>
        public ISafetyLogicEditorModelBase ActiveModel
        {
            get
            {
                var mgr = GSRDataMgr;
                if (mgr != null)
                {
                    var activeDeviceId = mgr.ActiveDeviceId;
                    if (DataModelsList.ContainsKey(activeDeviceId))
                    {
                        return DataModelsList[activeDeviceId];
                    }
                    else
                    {
                        var msg =
                            string.Format(
                                "The active device Id '{0}' is not found in the data model list of SLE data manager.",
                                activeDeviceId);
                        Logger.Debug(msg);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Throws when the data manager exists but no view model is registered for the active
        /// device, so CreateEditorViewModelForActiveDevice must have run for that device before
        /// this is read.
        /// </summary>
        public ISafetyEditorVM ActiveEditorViewModel
        {
            get
            {
                var mgr = GSRDataMgr;
                if (mgr != null)
                {
                    var activeDeviceId = mgr.ActiveDeviceId;
                    if (EditorVMList.ContainsKey(activeDeviceId))
                    {
                        return EditorVMList[activeDeviceId];
                    }
                    else
                    {
                        var msg =
                            string.Format(
                                "The active device Id '{0}' is not found in the view model list of SLE data manager.",
                                activeDeviceId);
                        Logger.Debug(msg);
                        throw new Exception(msg);//For crashing the testing and finding the root cases.
                    }
                }

                return null;
            }
        }
        #endregion

        /// <summary>
        /// Requires the device data manager service to be registered at construction; otherwise
        /// GSRDataMgr is null and the subscription throws.
        /// </summary>
        public SLEDataManager()
        {
            GSRDataMgr.DeviceAdded += GSRDataMgr_DeviceAdded;
        }

        /// <summary>
        /// The event arguments carry no device id, so this relies on the newly added device being
        /// the active one when the event fires.
        /// </summary>
        void GSRDataMgr_DeviceAdded(object sender, EventArgs e)
        {
            this.OnAddNewDevice(GSRDataMgr.ActiveDeviceId);
        }

        /// <summary>
        /// The data model is created first; if its creation throws, no workspace is created for
        /// that device.
        /// </summary>
        private void OnAddNewDevice(string deviceId)
        {
            CreateEditorDataModel(deviceId);
            CreateEditorView(deviceId);
        }

        /// <summary>
        /// If a workspace is already registered for this id, AddSafetyEditorWorkspace keeps the
        /// existing one and this new window is not stored, although the debug message is still
        /// written.
        /// </summary>
        private void CreateEditorView(string deviceId)
        {
            var mainWindow = new View.SafetyEditorWorkspace();
            this.AddSafetyEditorWorkspace(deviceId, mainWindow);

            Logger.DebugFormat(@"New safety editor workspace window was created for device '{0}'", deviceId);
        }

        /// <summary>
        /// Returns null only when the device data manager is unavailable; otherwise the active
        /// device id becomes the dictionary key.
        /// </summary>
        public ISafetyEditorVM CreateEditorViewModelForActiveDevice(ISafetyEditorView editorView)
        {
            var mgr = GSRDataMgr;
            if (mgr != null)
            {
                return CreateEditorViewModel(mgr.ActiveDeviceId, editorView);
            }

            return null;
        }

        /// <summary>
        /// Create the View-Model instance for SLE safety editor.
        /// </summary>
        /// <remarks>This method is a kind of factory method (pattern).  It automatically create
        /// the different View-Model instance for the different Device by the Device and firmware
        /// information loaded from GSR DataManager.
        /// </remarks>
        private ISafetyEditorVM CreateEditorViewModel(string deviceId, ISafetyEditorView editorView)
        {
            // The class name comes from the active device's metadata, not from deviceId's own; the
            // two match when called through CreateEditorViewModelForActiveDevice.
            ISafetyEditorVM editorVm = null;
            string vmClassName = string.Empty;
            if (ActiveMetadata != null)
            {
                vmClassName = ActiveMetadata.SLEViewModelClassName;
                editorVm = SafetyEditorVmCreator.CreateSafetyEditorViewModel(
                    vmClassName, editorView);
            }

            if (editorVm == null)
            {
                var msg =
                    string.Format(
                        "Failed to create the view model instance '{0}' for safety logic editor",
                        vmClassName);
                Logger.Debug(msg);
                throw new Exception(msg);//For crashing the testing and finding the root cases.
            }

            // Dictionary.Add throws ArgumentException if a view model already exists for this
            // device, after the new instance has already been created.
            EditorVMList.Add(deviceId, editorVm);
            return editorVm;
        }

        private void CreateEditorDataModel(string deviceId)
        {
            // A null ActiveMetadata leaves dataModel null, so the method throws with an empty
            // class name in its message.
            ISafetyLogicEditorModelBase dataModel = null;
            string bindingDataModelName = string.Empty;
            if (ActiveMetadata != null)
            {
                bindingDataModelName = ActiveMetadata.SLEDataModelClassName;
                dataModel = SLEDataModelCreator.CreateDataModel(
                    bindingDataModelName);
            }

            if (dataModel == null)
            {
                var msg =
                    string.Format(
                        "Failed to create the data model '{0}' instance for safety logic editor",
                        bindingDataModelName);
                Logger.Debug(msg);
                throw new Exception(msg);//For crashing the testing and finding the root cases.
            }

            // This subscription is what RemoveEditorDataModel and CleanUp unhook before calling
            // CleanUp on the model.
            dataModel.SafetyConfigDataChanged += DataModel_SafetyConfigDataChanged;
            DataModelsList.Add(deviceId, dataModel);
        }

        /// <summary>
        /// The event is re-raised with this manager as sender and null arguments, so subscribers
        /// cannot tell which device's data changed.
        /// </summary>
        void DataModel_SafetyConfigDataChanged(object sender, EventArgs e)
        {
            if (this.SafetyConfigUploaded != null)
            {
                this.SafetyConfigUploaded(this, null);
            }
        }

        public event EventHandler<EventArgs> SafetyConfigUploaded;

        /// <summary>
        /// Null, empty or whitespace ids are rejected; teardown then runs data model, workspace and
        /// view model in that order, each step skipping ids it does not hold.
        /// </summary>
        private void OnRemoveDevice(string deviceId)
        {
            Logger.DebugFormat(@"Remove data for device Id '{0}'", deviceId);
            if (string.IsNullOrWhiteSpace(deviceId))
            {
                Logger.Debug(@"The deviceId cannot be null for OnRemoveDevice.");
                throw new Exception("The deviceId cannot be null for OnRemoveDevice.");
            }

            this.RemoveEditorDataModel(deviceId);
            this.RemoveEditorView(deviceId);
            this.RemoveEditorViewModel(deviceId);
        }

        /// <summary>
        /// Unknown ids are ignored, so removal tolerates a device whose creation stopped partway.
        /// </summary>
        private void RemoveEditorDataModel(string deviceId)
        {
            if (DataModelsList.ContainsKey(deviceId))
            {
                var dataModel = DataModelsList[deviceId];
                dataModel.SafetyConfigDataChanged -= DataModel_SafetyConfigDataChanged;
                dataModel.CleanUp();
                DataModelsList.Remove(deviceId);
            }
        }

        private void RemoveEditorView(string deviceId)
        {
            if (safetyWorkspaceWindows_.ContainsKey(deviceId))
            {
                var editorView = safetyWorkspaceWindows_[deviceId];
                editorView.CleanUp();
                safetyWorkspaceWindows_.Remove(deviceId);
            }
        }

        private void RemoveEditorViewModel(string deviceId)
        {
            if (EditorVMList.ContainsKey(deviceId))
            {
                var editorVm = EditorVMList[deviceId];
                editorVm.Clean();
                EditorVMList.Remove(deviceId);
            }
        }

        /// <summary>
        /// Use editorVm to find the deviceId for removing the whole safety editor.
        /// </summary>
        public void RemoveEditorViewModel(ISafetyEditorVM editorVm)
        {
            // Only the matching view model is cleaned and removed; the device's data model and
            // workspace stay registered. Matching uses reference equality and stops at the first
            // hit.
            if (editorVm == null)
            {
                return;
            }

            var associatedDeviceId = string.Empty;
            // The loop breaks before removal, so the dictionary is not modified while its keys are
            // being enumerated.
            foreach (var deviceId in EditorVMList.Keys)
            {
                if (EditorVMList[deviceId] == editorVm)
                {
                    associatedDeviceId = deviceId;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(associatedDeviceId))
            {
                this.RemoveEditorViewModel(associatedDeviceId);
            }
        }

        #region Safety Editor View Management
        public ISafetyEditorWorkspace GetSafetyEditorWorkspace(string deviceId)
        {
            Logger.DebugFormat(@"Get the safety editor workspace window for device Id '{0}'", deviceId);
            if (safetyWorkspaceWindows_.ContainsKey(deviceId))
            {
                return safetyWorkspaceWindows_[deviceId];
            }

            return null;
        }

        /// <summary>
        /// The first registration for an id wins; later ones are logged and ignored.
        /// </summary>
        public void AddSafetyEditorWorkspace(string deviceId, ISafetyEditorWorkspace workspace)
        {
            if (safetyWorkspaceWindows_.ContainsKey(deviceId))
            {
                Logger.DebugFormat("The safety editor workspace instance with device Id '{0}' is already existed.", deviceId);
                return;
            }

            safetyWorkspaceWindows_.Add(deviceId, workspace);
        }
        #endregion
        /// <summary>
        /// Selection changes have no effect here, because the active-device properties read the
        /// current id at each access.
        /// </summary>
        public void OnDeviceSelectionChanged(string selectedDeviceId)
        {
        }

        /// <summary>
        /// Teardown follows the same order as OnRemoveDevice, emptying all three dictionaries; the
        /// DeviceAdded subscription stays in place, so a later added device is populated again.
        /// </summary>
        public void CleanUp()
        {
            //Data model clean up
            foreach (var dataModel in DataModelsList.Values)
            {
                dataModel.SafetyConfigDataChanged -= DataModel_SafetyConfigDataChanged;

                dataModel.CleanUp();
            }
            DataModelsList.Clear();

            //Editor view clean up
            foreach (var workspace in safetyWorkspaceWindows_.Values)
            {
                workspace.CleanUp();
            }
            safetyWorkspaceWindows_.Clear();

            //Editor view-model instances
            foreach (var editorVm in EditorVMList.Values)
            {
                editorVm.Clean();
            }
            EditorVMList.Clear();
        }

        /// <summary>
        /// The active view model saves the configuration, then the active model's dirty flag is
        /// reset; with no data manager both properties return null and nothing happens.
        /// </summary>
        public void Save()
        {
            // ActiveEditorViewModel throws here if no view model exists for the active device, so
            // the dirty flag is left unchanged in that case.
            if (this.ActiveEditorViewModel != null)
            {
                this.ActiveEditorViewModel.SaveSafetyConfigs();
            }

            if (this.ActiveModel != null)
            {
                this.ActiveModel.IsSLEDirty = false;
            }
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Backing field for the lazily created Logger, static so it is shared by every instance.
        /// </summary>
        private static GSRLogger logger_;
        /// <summary>
        /// Parser cache keyed by function block definition file name; entries are never removed,
        /// not even by CleanUp.
        /// </summary>
        private Dictionary<string, SafetyFunctionDefinitionParser> sfdParsers_ =
            new Dictionary<string, SafetyFunctionDefinitionParser>();
        /// <summary>
        /// The three dictionaries below are each keyed by device id and share that key set as
        /// devices are added and removed.
        /// </summary>
        private Dictionary<string, ISafetyEditorVM> editorVMs_ =
            new Dictionary<string, ISafetyEditorVM>();

        private Dictionary<string, ISafetyLogicEditorModelBase> dataModels_ =
            new Dictionary<string, ISafetyLogicEditorModelBase>();
        private Dictionary<string, ISafetyEditorWorkspace> safetyWorkspaceWindows_ =
            new Dictionary<string, ISafetyEditorWorkspace>();
        #endregion
    }
}
