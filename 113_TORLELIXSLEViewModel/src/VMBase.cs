/*
 * Base class for the editor's view models. It gives each instance fresh IDs, a parent link, change
 * notification, selection and edit state, and a delete command. Shared services (data managers,
 * plug-in configuration, online session) are fetched on each access through static accessors on
 * the global service provider. Each instance subscribes to the online session in its constructor
 * and unsubscribes in Cleanup, which runs once through Dispose; online changes toggle Selectable
 * and IsEditEnabled. Delete runs once: it calls the overridable InternalDelete, clears the
 * editor's selection, then raises DeleteEvent. EditorVM walks the parent chain to the
 * SafetyEditorVM root, which both deletion steps need.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel.Command;
using System.Reflection;
using TORLELIX.ModelInterface;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.Utility;
using TORLELIX.ServicesProvider;

namespace TORLELIX.SLE.ViewModel
{
    public class VMBase : INotifyPropertyChanged
    {
        #region --- Private Fields ---
        /// <summary>
        /// Shared by all subclasses and created lazily by the Logger property.
        /// </summary>
        private static GSRLogger logger;
        // __COPY: 不要拷贝
        private bool isSelected_;       // __COPY: 由具体的业务对象来拷贝

        private bool isEditEnabled_;    // __COPY: 不要拷贝。
        #endregion

        #region --- Constructors ---
        public VMBase(VMBase parent)
        {
            // VMID and GroupID come from separate generator calls; GroupID is what the default
            // InternalDelete passes to the editor.
            VMID = UniqueIDGenerator.GenerateId();
            GroupID = UniqueIDGenerator.GenerateId();
            VMParent = parent;
            DisplayContextMenu = false;
            DeleteCommand = new DelegateCommand(() => { Delete(); });
            Selectable = true;
            // Without an active device configuration there is no session, and editing stays
            // enabled.
            if (OnlineSession != null)
            {
                // Removing before adding attaches each of this instance's handlers at most once.
                OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                OnlineSession.IsOnlineChanged += OnlineSession_IsOnlineChanged;
                OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
                OnlineSession.OnlineOfflineActionTriggered += OnlineSession_OnlineOfflineActionTriggered;
                // Editing is disabled while the session's current action is Online.
                IsEditEnabled = OnlineSession.CurrentOnlineOfflineAction != OnlineOfflineAction.Online;
            }
            else
                IsEditEnabled = true;
        }

        #endregion

        #region --- Static Properties ---
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    // GetCurrentMethod runs inside this getter, so DeclaringType is VMBase and
                    // every subclass logs under VMBase's name.
                    logger = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger;
            }
        }
        #endregion

        #region --- Public Properties --- 
        public string VMID { get; set; }

        public string GroupID { get; set; }

        public VMBase VMParent { get; set; }

        /// <summary> Get/Set the IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected_; }
            set
            {
                // The hook runs before the IsSelected notification, so state it derives, such as a
                // line colour, is already updated when listeners react.
                if (isSelected_ != value)
                {
                    isSelected_ = value;
                    OnIsSelectedChanged();
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        protected virtual void OnIsSelectedChanged()
        { }

        /// <summary>
        /// Set to true in the constructor and otherwise only by the online-change handler: false
        /// while online, true when offline.
        /// </summary>
        public virtual bool Selectable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the current device is online in configuration mode.
        /// </summary>
        /// <value><c>true</c> if the device is online; otherwise, <c>false</c>.</value>
        public bool IsOnline
        {
            get
            {
                // ThrowExceptionIfDisposed only logs, so a disposed instance still returns a value
                // here.
                ThrowExceptionIfDisposed();
                return OnlineSession != null && OnlineSession.IsOnline;
            }
        }

        public bool IsEditEnabled
        {
            get { return isEditEnabled_; }
            set
            {
                if (isEditEnabled_ != value)
                {
                    isEditEnabled_ = value;
                    OnPropertyChanged("IsEditEnabled");
                }
            }
        }
        #endregion

        #region --- Events ---   
        public delegate void DeleteEventHandler(VMBase sender);

        public event DeleteEventHandler DeleteEvent;

        #endregion

        #region --- INotifyPropertyChanged Implementation ---
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when nothing is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        private bool isDisposed_;
        #region --- Properties ---
        protected static ISLEDataManager DataMgr
        {
            get
            {
                // Each access asks the service provider again; the as cast yields null when the
                // provider returns anything that isn't an ISLEDataManager.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }

        protected static ISafetyFunctionDefinition FunctionDefs
        {
            get
            {
                // Loads the definitions named by the active device's metadata, so both a data
                // manager and an active device are needed.
                return DataMgr.GetSafetyFunctionDefs(GSRActiveDeviceMetaData.FunctionBlockDefinitionFileName);
            }
        }

        #region --- GSR Data Manager ---
        protected static IDeviceDataManager GSRDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        protected static IDeviceConfiguration GSRActiveDeviceConfig
        {
            get
            {
                // Returns null when the device data manager lookup yields null.
                if (GSRDataMgr != null)
                    return GSRDataMgr.ActiveDeviceConfiguration;

                return null;
            }
        }

        protected static IDeviceMetaData GSRActiveDeviceMetaData
        {
            get
            {
                if (GSRDataMgr != null)
                    return GSRDataMgr.ActiveDeviceMetaData;

                return null;
            }
        }
        #endregion

        #region --- Extension Manager ---
        protected static IModuleExtensionManager GSRExtensionMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
            }
        }

        protected static IPluginConfiguration GSRActivePluginConfig
        {
            get
            {
                // Returns null when the extension manager lookup yields null.
                if (GSRExtensionMgr != null)
                    return GSRExtensionMgr.ActiveConfig;

                return null;
            }
        }
        #endregion
        #endregion

        #region --- Helper Methods ---
        // __COPY: 由具体的业务对象来拷贝
        protected static IOnlineSession OnlineSession
        {
            get
            {
                // Null-propagating chain: no device data manager means no active configuration,
                // and that means no online session.
                if (GSRActiveDeviceConfig != null)
                    return GSRActiveDeviceConfig.OnlineSession;

                return null;
            }
        }

        // __COPY: 由具体的业务对象来拷贝
        protected void OnPropertyChangedAndTriggerDirty(string propertyName)
        {
            // Notification comes first, then the active model's SLE dirty flag is set.
            this.OnPropertyChanged(propertyName);
            this.ChangeSafetyLogicDirty();
        }

        // __COPY: 不要拷贝。有些业务是没有这个方法的，例如：Folder-文件夹。
        public void ChangeSafetyLogicDirty()
        {
            // Does nothing without a data manager and active model; the flag is only ever set to
            // true here.
            if (DataMgr != null && DataMgr.ActiveModel != null)
                DataMgr.ActiveModel.IsSLEDirty = true;
        }
        #endregion

        #region --- EventHandler ---
        // __COPY: Doesn't change.
        private void OnlineSession_IsOnlineChanged(object sender, OnlineChangeEventArgs e)
        {
            // Null arguments leave Selectable unchanged, but the subclass hook and the
            // context-menu binding are still notified.
            if (e != null)
                Selectable = !e.IsOnline;

            OnOnlinePropertyChanged();
            OnPropertyChanged("DisplayContextMenu");
        }

        // __COPY: Doesn't change.
        private void OnlineSession_OnlineOfflineActionTriggered(object sender, OnlineOfflineActionTriggeredEventArgs actionEventArgs)
        {
            // Follows the triggered action rather than the online flag: only an Online action
            // disables editing.
            IsEditEnabled = actionEventArgs.Action != OnlineOfflineAction.Online;
        }

        // __COPY: Doesn't change.
        protected virtual void OnOnlinePropertyChanged()
        { }
        #endregion

        #region --- IDisposable ---
        public void Dispose()
        {
            // Locks on the instance so concurrent Dispose calls run Cleanup once; the flag is set
            // only after Cleanup returns.
            lock (this)
            {
                if (!isDisposed_)
                {
                    Cleanup();
                    isDisposed_ = true;
                    GC.SuppressFinalize(this);
                }
            }
        }

        protected bool IsDisposed
        {
            get
            {
                lock (this)
                {
                    return isDisposed_;
                }
            }
        }

        // __COPY: Doesn't change.
        protected virtual void Cleanup()
        {

            #region __AT_BOTTOM: Unregister IsServiceModeChanged event
            try
            {
                // Mirrors the constructor's subscriptions; any exception is logged and swallowed
                // so disposal finishes.
                if (OnlineSession != null)  // editor可以没有對應的設備的
                {
                    OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                    OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Disposing of {0}, exception {1}.", GetType().Name, ex.Message);
            }
            #endregion
        }

        protected void ThrowExceptionIfDisposed()
        {
            // Logs a fatal message but does not throw, so callers carry on.
            if (IsDisposed)
                Logger.Fatal("Object is already disposed!");
        }
        #endregion

        #region --- Delete Methods ---
        public void Delete()
        {
            // The flag is set before InternalDelete, so a re-entrant call, for example from a
            // DeleteEvent cascade, returns at once.
            if (IsDeleteCalled == false)
            {
                IsDeleteCalled = true;  // __COPY: Doesn't change.

                InternalDelete();

                // __COPY: Doesn't change.
                if (this == EditorVM.SelectedVM)
                    EditorVM.SelectedVM = null;

                // Listeners such as connection lines hear of the deletion last, after removal and
                // selection clearing.
                if (DeleteEvent != null)
                    DeleteEvent(this);
            }
        }

        // __COPY: Doesn't change.
        private bool IsDeleteCalled { get; set; }

        // __UPDATE: 各業務覆寫此方法來實現其刪除元件之實作方式。
        protected virtual void InternalDelete()
        {
            // Default deletion removes whatever the editor groups under this instance's GroupID.
            EditorVM.DeleteGroup(GroupID);
        }

        // __COPY: Doesn't change.
        private bool displayContextMenu_;
        /// <summary>
        /// False from the constructor; the online handler re-announces it without changing the
        /// value so bindings re-evaluate.
        /// </summary>
        public bool DisplayContextMenu
        {
            get
            {
                return displayContextMenu_;
            }
            set
            {
                if (displayContextMenu_ != value)
                {
                    displayContextMenu_ = value;
                    OnPropertyChanged("DisplayContextMenu");
                }
            }
        }

        #endregion

        #region --- Display Life ---
        /// <summary>
        /// 指示目前的顯示生命週期。 
        /// </summary>
        private DisplayEffectEnum displayEffect_;
        public DisplayEffectEnum DisplayEffect
        {
            get
            {
                return displayEffect_;
            }
            set
            {
                if (displayEffect_ != value)
                {
                    displayEffect_ = value;
                    OnPropertyChanged("DisplayEffect");
                }
            }
        }

        #endregion

        #region --- ICommand ---
        /// <summary>
        /// 代表刪除目前業務物件之命令。
        /// </summary>
        public DelegateCommand DeleteCommand { get; set; }
        #endregion

        /// <summary>
        /// Not cached: each read walks VMParent up to the nearest SafetyEditorVM, and a chain
        /// ending elsewhere logs and throws, so Delete throws for items not placed under an editor.
        /// </summary>
        public SafetyEditorVM EditorVM
        {
            get
            {
                if (this is SafetyEditorVM)
                {
                    return this as SafetyEditorVM;
                }
                else if (VMParent != null)
                {
                    return VMParent.EditorVM;
                }
                else
                {
                    string msg = string.Format("The view model:{0} must have a ancestor which is SafetyEditorVM type.", VMID);

                    Logger.Error(msg);
                    throw new Exception(msg);
                }
            }
        }
    }
}
