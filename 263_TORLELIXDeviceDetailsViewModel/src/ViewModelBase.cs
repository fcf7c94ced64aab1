/*
 * Serves as the base for device-details view models, handling change notification, validation
 * lookup, dirty-marking of the working device configuration and online/offline session events. The
 * constructor that receives a configuration subscribes to configuration, online-session and
 * module-manager events, and Cleanup removes those subscriptions. Dispose runs Cleanup once under
 * a lock, and the finalizer runs Cleanup only if Dispose was never called. Property changes raised
 * through OnPropertyChanged also flag the working configuration dirty, but only when the dirty
 * trigger is enabled, the device is offline and a configuration exists. Most public members throw
 * ObjectDisposedException once the object is disposed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.View;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.DeviceDetailsViewModel
{
    public abstract class ViewModelBase : IViewModel, INotifyPropertyChanged, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Hides the logger from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        /// <summary>
        /// The Log object for this class.
        /// </summary>
        protected static TORLELIX.Logger.GSRLogger Logger //Logger for all the derived classes
        {
            get
            {
                if (logger == null)
                {
                    // GetCurrentMethod here is the getter itself, so DeclaringType is always
                    // ViewModelBase, and every derived class shares this one static logger.
                    logger = TORLELIX.Logger.GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        /// <summary>
        /// Without a configuration nothing is subscribed, OnlineSession stays null and IsOnline
        /// reports false.
        /// </summary>
        protected ViewModelBase()
        {
            IsDirtyTriggerEnabled = false;
            // This is a virtual call from a constructor, so a derived override runs before the
            // derived constructor body has executed.
            OnOnlinePropertyChanged();
        }

        protected ViewModelBase(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData)
        {
            WorkingConfig = deviceConfig;
            WorkingMetaData = metaData;
            if (WorkingConfig != null)
            {
                // Removing before adding keeps this handler in the event's list at most once.
                WorkingConfig.ConfigurationChanged -= WorkingConfig_ConfigurationChanged;
                WorkingConfig.ConfigurationChanged += WorkingConfig_ConfigurationChanged;

                // Reset and add IsOnlinePropertyChanged event 
                OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                OnlineSession.IsOnlineChanged += OnlineSession_IsOnlineChanged;

                //Reset and add DeviceStateChanged event
                OnlineSession.DeviceStateChanged -= OnlineSession_DeviceStateChanged;
                OnlineSession.DeviceStateChanged += OnlineSession_DeviceStateChanged;

                //Reset and add OnlineActionTriggered event
                OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
                OnlineSession.OnlineOfflineActionTriggered += OnlineSession_OnlineOfflineActionTriggered;
                
                // The configuration view is editable unless the current action is Online, so
                // Offline yields true and Online yields false.
                IsConfigViewEnabled = (OnlineSession.CurrentOnlineOfflineAction != OnlineOfflineAction.Online);
                // Cleanup removes these module handlers when the view model is disposed.
                ModuleMgr.ActiveConfig.ModuleAddedEvent += OnModuleConfigChanged;
                ModuleMgr.ActiveConfig.ModuleRemovedEvent += OnModuleConfigChanged;
               
            }
            else
            {
                //User opens empty project and right pane reinitalised
                IsConfigViewEnabled = true;                
            }
                        
            // While this is false, NotifyConfigurationChanged leaves the working configuration
            // alone, so values set during initialisation do not mark it dirty.
            IsDirtyTriggerEnabled = false;
            OnOnlinePropertyChanged();
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then may flag the configuration dirty, whereas
        /// NotifyPropertyChanged only raises the event.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
            NotifyConfigurationChanged();
        }

        /// <summary>
        /// Use this method to notify any of the PropertyChangedEventHandler
        /// </summary>
        /// <param name="propertyName"></param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion

        /// <summary>
        /// indicates whether user has modified the UI
        /// </summary>
        protected bool IsDirtyTriggerEnabled { get; set; }

        #region IDataErrorInfo

        /// <summary>
        /// For example, with the trigger enabled, the device offline and a configuration present,
        /// IsWorkingConfigDirty becomes true, but if the device is online nothing changes. This
        /// method never resets the flag to false.
        /// </summary>
        public void NotifyConfigurationChanged()
        {
            // Only on offline
            if (IsDirtyTriggerEnabled && !IsOnline && WorkingConfig != null)
            {
                WorkingConfig.IsWorkingConfigDirty = true;
            }
        }

        public string Error
        {
            get
            {
                // Error always returns null, so validation is reported per property through the
                // indexer.
                ThrowExceptionIfDisposed();
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                ThrowExceptionIfDisposed();

                // Binding validation reads this indexer by property name, and a null result means
                // the value is valid.
                return GetValidationError(columnName);
            }
        }

        #endregion
        #region IDisposable

        /// <summary>
        ///  Derived class override this method to cleanup
        /// </summary>
        public void Dispose()
        {
            // This locks the same monitor that IsDisposed reads, so Cleanup runs at most once even
            // when Dispose is called concurrently.
            lock (this)
            {
                if (!isDisposed_)
                {
                    Cleanup();
                    isDisposed_ = true;
                    // Suppressing finalization stops the destructor from running Cleanup a second
                    // time.
                    GC.SuppressFinalize(this);
                }
            }
        }

        // Do Cleanup here
        protected virtual void Cleanup()
        {
            // Any exception is logged and swallowed, so Dispose still marks the object as
            // disposed.
            try
            {
                #region online/offline/device state changed & configuration changed events
                // Session handlers must be removed before WorkingConfig is cleared below, because
                // OnlineSession is read through WorkingConfig and would then return null.
                if (OnlineSession != null)
                {
                    OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                    OnlineSession.DeviceStateChanged -= OnlineSession_DeviceStateChanged;
                    OnlineSession.OnlineOfflineActionTriggered -= OnlineSession_OnlineOfflineActionTriggered;
                }
                #endregion

                #region Module Management events
                if(ModuleMgr != null && ModuleMgr.ActiveConfig != null)
                {
                    ModuleMgr.ActiveConfig.ModuleAddedEvent -= OnModuleConfigChanged;
                    ModuleMgr.ActiveConfig.ModuleRemovedEvent -= OnModuleConfigChanged;
                }
                #endregion

                #region Working Config dispose
                if (WorkingConfig != null)
                {
                    WorkingConfig.ConfigurationChanged -= WorkingConfig_ConfigurationChanged;
                    WorkingConfig = null;
                    // The metadata is cleared only when a configuration was present.
                    WorkingMetaData = null;
                }
                #endregion
            }
            catch(Exception ex)
            {
                Logger.ErrorFormat("Disposing of {0}, exception {1}.", GetType().Name, ex.Message);
            }
        }

        // This destructor will run only if the Dispose method does not get called.
        ~ViewModelBase()
        {
            // The finalizer does not set isDisposed_, and it only runs if Dispose was never
            // called.
            Cleanup();
        }
        #endregion

        /// <summary>
        /// Derived classes return an error message for the named property, or null to mark it as
        /// valid.
        /// </summary>
        protected virtual string GetValidationError(string propertyName)
        {
            //Override this for validation logic
            return null;
        }

        protected IDeviceConfiguration WorkingConfig { get; set; }
        protected IDeviceMetaData WorkingMetaData { get; set; }

        /// <summary>
        /// Gets online session from WorkConfig
        /// </summary>
        /// <returns>IOnlineSession or null</returns>
        protected IOnlineSession OnlineSession
        {
            get
            {
                // This is evaluated on every access, so it follows WorkingConfig and returns null
                // once Cleanup has cleared it.
                if (WorkingConfig != null)
                {
                    return WorkingConfig.OnlineSession;
                }
                return null;
            }
        }

        protected IDeviceViewManager ViewMgr
        {
            // The service is looked up on every access, and the as-cast yields null if the
            // registered object is not of this type.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager; }
        }

        protected static IModuleExtensionManager ModuleMgr
        {
            // This is static, so the constructor and Cleanup resolve the same service on each
            // call.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager; }
        }

        /// <summary>
        /// thread safe property to check if this object is already disposed
        /// </summary>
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

        #region IViewModel Properties
        public bool IsViewEditable
        {
            get
            {
                ThrowExceptionIfDisposed();
                return isViewEditable_;
            }
            set
            {
                ThrowExceptionIfDisposed();
                // The event is raised only on an actual change, and it goes through
                // NotifyPropertyChanged, so the configuration is not flagged dirty.
                if (isViewEditable_ != value)
                {
                    isViewEditable_ = value;
                    NotifyPropertyChanged("IsViewEditable");
                }
            }
        }

        public bool IsOnline
        {
            get
            {
                ThrowExceptionIfDisposed();
                // This is false when there is no configuration or session.
                return (OnlineSession != null && OnlineSession.IsOnline);
            }
        }

        public bool IsConfigViewEnabled
        {
            // Unlike the other IViewModel properties, this one is read and written without the
            // disposed check.
            get { return isConfigViewEnabled_; }
            set
            {
                if(isConfigViewEnabled_ !=value)
                {
                    isConfigViewEnabled_ = value;
                    NotifyPropertyChanged("IsConfigViewEnabled");
                }
            }
        }
                
        #endregion
       
        protected virtual void OnOnlinePropertyChanged()
        {
            // The base version only announces IsOnline. It runs from the constructors and whenever
            // the session's IsOnlineChanged event fires.
            NotifyPropertyChanged("IsOnline");
        }
        

        //ReSharper disable UnusedParameter.Local
        /// <summary>
        /// to be overridden by inherited
        /// </summary>
        /// <param name="newState"></param>
        protected virtual void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            //Left empty to be over-ridden in derived class
        }
                
       
        /// <summary>
        /// Callback function registered for Module Manager(add/remove a module from Config) ModuleConfigurationChangedEvent
        /// </summary>
        /// <param name="sender">Sending Object</param>
        /// <param name="e">EventArgs</param>
        //ReSharper disable UnusedParameter.Local
        protected virtual void OnModuleConfigChanged(object sender, PluginEventArgs e)
        {
            
        }
        //ReSharper restore UnusedParameter.Local
        //ReSharper disable UnusedParameter.Local
        protected virtual void WorkingConfig_ConfigurationChanged(object sender, EventArgs e)
        {
        }
        //ReSharper restore UnusedParameter.Local
        #region Private Methods

        //ReSharper disable UnusedParameter.Local
        private void OnlineSession_IsOnlineChanged(object sender, OnlineChangeEventArgs e)
        {
            OnOnlinePropertyChanged();
        }

        private void OnlineSession_DeviceStateChanged(object sender, StateChangedEventArgs args)
        {
            // Forwards only the new state to the overridable hook.
            OnDeviceStateChanged(args.CurrentState);
        }

        private void OnlineSession_OnlineOfflineActionTriggered(object sender, OnlineOfflineActionTriggeredEventArgs actionEventArgs)
        {
            // An Online action disables the configuration view, and any other action enables it.
            IsConfigViewEnabled = (actionEventArgs.Action != OnlineOfflineAction.Online);
        }

        //ReSharper restore UnusedParameter.Local
        #endregion

        #region ShowWindow

        protected void ThrowExceptionIfDisposed()
        {
            if (IsDisposed)
            {
                // Logs the failure at fatal level before throwing.
                Logger.Fatal("Object is already disposed!");
                throw new ObjectDisposedException("Object is already disposed!");
            }
        }

        #region Helper Methods
        public static void NotifyControlTextChange<T>(object sender) where T : Control
        {
            // Passing a null dependency property skips the binding-validation clearing step.
            NotifyControlTextChange<T>(sender, null);
        }

        public static void NotifyControlTextChange<T>(object sender, DependencyProperty dp) where T : Control
        {
            // Returns silently when the sender is not a control of type T.
            if (sender == null || !(sender is T))
            {
                return;
            }

            T control = sender as T;
            if (null == control)
            {
                return;
            }

            if (dp != null)
            {
                var bindingExpression = BindingOperations.GetBindingExpression(control, dp);
                if (bindingExpression != null)
                {
                    // Clears the validation error shown on that binding, so a stale error mark is
                    // removed after the text changes.
                    Validation.ClearInvalid(bindingExpression);
                }
            }

            //this will trigger IsOnlineDirty in working config only when window is visible,
            //to avoid IsOnlineDirty=true being set when device is added in offline mode
            if (control.DataContext != null)
            {
                ViewModelBase vm = control.DataContext as ViewModelBase;
                // The configuration is flagged only for a loaded control whose DataContext is a
                // ViewModelBase, and NotifyConfigurationChanged then applies its own trigger,
                // offline and configuration checks.
                if (null != vm && control.IsLoaded)
                {
                    vm.NotifyConfigurationChanged();
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Created lazily by the Logger getter and shared by all instances.
        /// </summary>
        private static TORLELIX.Logger.GSRLogger logger;
        /// <summary>
        /// Guarded by lock(this) in Dispose and IsDisposed.
        /// </summary>
        private bool isDisposed_;
        /// <summary>
        /// IsViewEditable starts as true.
        /// </summary>
        private bool isViewEditable_ = true;//Default to edit-able
        /// <summary>
        /// IsConfigViewEnabled starts as true, which is also the value the parameterless
        /// constructor leaves it at.
        /// </summary>
        private bool isConfigViewEnabled_ = true;//Default to edit-able

    }
}
