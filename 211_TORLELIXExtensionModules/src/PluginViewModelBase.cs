using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ModelInterface.View;

namespace TORLELIX.ExtensionModules
{
    /// <summary>
    /// Base view model class for any plugin config UI which can be wrapped into plugin view creator
    /// </summary>
    public class PluginViewModelBase: INotifyPropertyChanged, IDisposable
    {
        #region Private data
        private static GSRLogger logger_;
        protected int slotIndex_;
        #endregion

        #region Event
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Convenient logger for derived classes
        /// </summary>
        protected static GSRLogger Logger
        {
            get 
            {
                if (logger_ == null)
                {
                    // Resolved once and cached in a static field, so all derived view models share
                    // one logger named after this base type.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Gets the plugin configuration
        /// </summary>
        protected IPluginConfiguration PluginConfiguration
        {
            get
            {
                // Every getter asks the service provider afresh, so a service registered after
                // construction is still found; callers must allow for null.
                IModuleExtensionManager moduleExtensionManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
                if (moduleExtensionManager != null)
                {
                    return moduleExtensionManager.ActiveConfig;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the data manager
        /// </summary>
        protected IDeviceDataManager DataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        /// <summary>
        /// Gets the working configuration
        /// </summary>
        protected IDeviceConfiguration WorkingConfig
        {
            get
            {
                if (DataMgr != null)
                {
                    return DataMgr.ActiveDeviceConfiguration;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the online session for communicating with the device
        /// </summary>
        protected IOnlineSession OnlineSession
        {
            get
            {
                // DataMgr is looked up again on each access, so the active configuration, and with
                // it the session, can change between calls.
                if ((DataMgr != null) && (DataMgr.ActiveDeviceConfiguration != null))
                {
                    return DataMgr.ActiveDeviceConfiguration.OnlineSession;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the service for managing the error Task List
        /// </summary>
        protected IErrorTaskService ErrorTaskService
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IErrorTaskService)) as IErrorTaskService;
            }
        }

        /// <summary>
        /// Gets the build task manager
        /// </summary>
        protected IBuildTaskManager GSRBuildMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager;
            }
        }

        /// <summary>
        /// Gets the device view manager
        /// </summary>
        protected IDeviceViewManager ViewMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;
            }
        }

        /// <summary>
        /// Gets the UI dispatcher
        /// </summary>
        protected static System.Windows.Threading.Dispatcher UIDispatcher
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(System.Windows.Threading.Dispatcher)) as System.Windows.Threading.Dispatcher;
            }
        }

        /// <summary>
        /// Gets if the board is online
        /// </summary>
        protected bool IsOnline
        {
            get
            {
                // False when there is no active configuration or session, so callers need not
                // check for null.
                return (OnlineSession != null) && OnlineSession.IsOnline;
            }
        }

        /// <summary>
        /// Gets the device state
        /// </summary>
        protected OnlineDeviceState OnlineDeviceState { get; private set; }

        /// <summary>
        /// Gets if the device is in Run Mode
        /// </summary>
        protected bool IsRunMode
        {
            get
            {
                // Run mode is only reported while online; an offline device never counts as
                // running, whatever mode it last held.
                return IsOnline && (OnlineSession != null) && OnlineSession.IsDeviceInMode(TORLELIX.ModelInterface.Common.SystemStatusValueConsts.DeviceModes.Run);
            }
        }

        /// <summary>
        /// Gets if the device is in the middle of a state transition
        /// </summary>
        protected bool IsInProgress
        {
            get
            {
                return (OnlineSession != null) && OnlineSession.IsStateMgrInProgress;
            }
        }

        /// <summary>
        /// Gets the trigger of last online/offline action transition
        /// </summary>
        protected OnlineOfflineAction OnlineOfflineTriggerAction { get; private set; }

        /// <summary>
        /// Gets if the view model is disposed
        /// </summary>
        protected bool IsDisposed
        {
            get
            {
                // Locked with Dispose, so a reader sees either the state before disposal or after
                // it, never partway through.
                lock (this)
                {
                    return isDisposed_;
                }
            }
        }
        #endregion

        #region constructor/destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slotIndex">Slot index</param>
        public PluginViewModelBase(int slotIndex)
        {
            slotIndex_ = slotIndex;

            // Handlers are attached only if a session exists when this object is built; a session
            // that appears later is never followed.
            if (OnlineSession != null)
            {
                OnlineSession.IsOnlineChanged += new EventHandler<OnlineChangeEventArgs>(OnlineSession_IsOnlineChanged);
                OnlineSession.DeviceStateChanged += new EventHandler<StateChangedEventArgs>(OnlineSession_DeviceStateChanged);
                OnlineSession.OnlineOfflineActionTriggered += new EventHandler<OnlineOfflineActionTriggeredEventArgs>(OnlineSession_OnlineOfflineActionTriggered);
                // Left at its default when there is no session, since no trigger can arrive
                // without one.
                OnlineOfflineTriggerAction = OnlineOfflineAction.None;
            }
        }

        /// <summary>
        /// Implementation of IDisposable.Dispose
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // Cleanup runs at most once through Dispose; the finalizer is suppressed next, so
                // it will not repeat it.
                if (!isDisposed_)
                {
                    Cleanup();
                }
                isDisposed_ = true;
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~PluginViewModelBase()
        {
            // Reached only if Dispose was never called. It still goes through the shared service
            // provider from the finalizer thread.
            Cleanup();
        }
        #endregion

        #region protected methods

        /// <summary>
        /// A common method for deriving classes to allow to notify UI after the trigger property has been changed
        /// </summary>
        /// <param name="propertyName">The name of the property that changed</param>
        /// <param name="notifyWorkingConfigDirty">True to notify working configurations</param>
        protected virtual void OnPropertyChanged(String propertyName, bool notifyWorkingConfigDirty = false)
        {
            NotifyPropertyChanged(propertyName);
            // Marking the configuration dirty is opt-in, so display-only properties can notify the
            // UI without flagging unsaved changes.
            if (notifyWorkingConfigDirty) NotifyConfigurationChanged();
        }

        /// <summary>
        /// Tells UI there is a change raised in the data itself that has to listen for
        /// </summary>
        /// <param name="propertyName">Name of the property to which is changed of the view model</param>
        protected void NotifyPropertyChanged(String propertyName)
        {
            // Null when no view is bound; the event then goes nowhere.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Notify the central place of working configuration that one of the setting has been changed.
        /// </summary>
        protected void NotifyConfigurationChanged()
        {
            // Does nothing when there is no active configuration, so the change is not recorded
            // anywhere.
            if (WorkingConfig != null) WorkingConfig.IsWorkingConfigDirty = true;
        }

        /// <summary>
        /// Callback method when board online state has changed
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event argument</param>
        private void OnlineSession_IsOnlineChanged(object sender, OnlineChangeEventArgs e)
        {
            // Invoked on whatever thread the session raises the event on; overrides touching the
            // UI may need UIDispatcher.
            OnOnlinePropertyChanged();
        }

        /// <summary>
        /// A common method for deriving classes to allow to notify UI after online properties have been changed
        /// </summary>
        protected virtual void OnOnlinePropertyChanged()
        {
        }

        /// <summary>
        /// Callback method when the device state has changed
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event argument</param>
        private void OnlineSession_DeviceStateChanged(object sender, StateChangedEventArgs e)
        {
            OnDeviceStateChanged(e.CurrentState);
        }

        /// <summary>
        /// A common method for deriving classes to allow to notify UI after the device state has changed
        /// </summary>
        /// <param name="newState">The new device state</param>
        protected virtual void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            // Overrides must call this base method, or OnlineDeviceState stays at its old value.
            this.OnlineDeviceState = newState;
        }

        /// <summary>
        /// Callback method when an online/offline action has occurred internally
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event argument</param>
        private void OnlineSession_OnlineOfflineActionTriggered(object sender, OnlineOfflineActionTriggeredEventArgs e)
        {
            OnOnlineOfflineActionTriggered(e.Action);
        }

        /// <summary>
        /// A common method for deriving classes to allow to notify UI after an online/offline action has occurred internally
        /// </summary>
        /// <param name="action">The type of action that has just occurred</param>
        protected virtual void OnOnlineOfflineActionTriggered(OnlineOfflineAction action)
        {
            // Overrides must call this base method to keep OnlineOfflineTriggerAction current.
            OnlineOfflineTriggerAction = action;
        }

        /// <summary>
        /// Called when this object is being destroyed
        /// </summary>
        protected virtual void Cleanup()
        {
            //unregister the event handler
            if (OnlineSession != null)
            {
                // A new delegate for the same method on this instance compares equal to the one
                // added, so the removal matches.
                OnlineSession.IsOnlineChanged -= new EventHandler<OnlineChangeEventArgs>(OnlineSession_IsOnlineChanged);
                OnlineSession.DeviceStateChanged -= new EventHandler<StateChangedEventArgs>(OnlineSession_DeviceStateChanged);
                OnlineSession.OnlineOfflineActionTriggered -= new EventHandler<OnlineOfflineActionTriggeredEventArgs>(OnlineSession_OnlineOfflineActionTriggered);
            }
        }

        /// <summary>
        /// Reset plugin config according to requirement.
        /// </summary>
        public virtual void ResetConfig()
        {
        }

        #endregion

        #region private/protected data
        private bool isDisposed_;
        #endregion
    }
}
