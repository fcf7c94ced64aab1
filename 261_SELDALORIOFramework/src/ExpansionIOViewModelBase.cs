using System;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using SELDALOR.Micro800Controller;
using SELDALOR.RunModeDownload;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Base view model
    /// provides configuration knowledge of the ExpansionIOProperties UpModule and 
    /// and the I/O module the user has installed on the controller
    /// </summary>
    public class ExpansionIOViewModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Device detail data
        /// </summary>
        protected DeviceInfo DeviceInfoInstance;

        /// <summary>
        /// Controller condition information
        /// </summary>
        protected ConnectedController ConnectedControllerInstance;

        /// <summary>
        /// Online status of the controller
        /// </summary>
        private bool isOnline;

        /// <summary>
        /// Flag indicating if configuration changes are reported
        /// </summary>
        private bool isDirtyMonitorEnable;

        /// <summary>
        /// Ctor initialize controller data
        /// </summary>
        protected ExpansionIOViewModelBase() : this(DeviceInfo.Instance, ConnectedController.Instance)
        {
        }

        /// <summary>
        /// Flag indicating if view model is editable
        /// </summary>
        private bool isViewEditable = true;


        private readonly object syncLock = new object();

        protected ExpansionIOViewModelBase(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IDeviceInfo deviceInfo, ConnectedController connectedController)
        {
            // A device info that is not a DeviceInfo leaves DeviceInfoInstance null.
            DeviceInfoInstance = deviceInfo as DeviceInfo;
            // The field is always null at this point in construction, so the subscription below
            // always runs when a controller is given.
            if(ConnectedControllerInstance == null)
            {
                ConnectedControllerInstance = connectedController;
                if(ConnectedControllerInstance != null)
                {
                    // The handler is never removed here, so the controller keeps this view model
                    // alive for as long as the controller lives.
                    ConnectedControllerInstance.IsOnlineChanged += ControllerIsOnlineChanged;

                    // Updated online status
                    ControllerIsOnlineChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Flag indicating if view is editable, it is useful when controller goes into 
        /// RMD mode or online
        /// </summary>
        public bool IsViewEditable
        {
            get { return isViewEditable; } 
            set 
            {
                // Setting the same value raises no notification.
                if (isViewEditable != value)
                {
                    isViewEditable = value;
                    this.NotifyPropertyChanged("IsViewEditable");
                }
            }
        }

        /// <summary>
        /// Indicate project is online to the coupled controller
        /// </summary>
        public virtual bool IsOnline
        {
            get
            {
                return isOnline;
            }
            set
            {
                if (isOnline != value)
                {
                    isOnline = value;
                    this.NotifyPropertyChanged("IsOnline");
                }
            }
        }

        /// <summary>
        /// Set flag indicates if dirty monitor is enable
        /// </summary>
        /// <param name="isEnableDirtyMonitored"></param>
        protected void SetEnableDirtyMonitor(bool isEnableDirtyMonitored)
        {
            this.isDirtyMonitorEnable = isEnableDirtyMonitored;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Virtual function called when property is changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.NotifyPropertyChanged(propertyName);
            // The configuration-changed notice follows the property notice, and it is sent only
            // while dirty monitoring is enabled.
            this.NotifyConfigurationChanged();
        }

        /// <summary>
        /// Notify that the configuration has been changed
        /// </summary>
        public void NotifyConfigurationChanged()
        {
            if (isDirtyMonitorEnable)
            {
                // This always reports through the DeviceInfo singleton, with a null config object,
                // not through DeviceInfoInstance.
                DeviceInfo.Instance.EditedConfiguationChanged((TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.ICIPConfigObject)null);
            }
        }

        /// <summary>
        /// Notify property changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected void NotifyPropertyChanged(String propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            PropertyChangedEventHandler changeHandler = PropertyChanged;
            if (null != changeHandler)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                changeHandler(this, e);
            }
        }

        #region protected
        #region IDataErrorInfo
        /// <summary>
        /// IDataErrorInfo call this interface to retrieve error message
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Validation function called to check edited data
        /// </summary>
        /// <param name="columnName">name of the property being changed</param>
        /// <returns></returns>
        public string this[string columnName]
        {
            get
            {
                return GetValidationError(columnName);
            }
        }
        #endregion

        #endregion

        #region virtual
        /// <summary>
        /// Event handler for controller online status changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ControllerIsOnlineChanged(object sender, EventArgs e)
        {
            // The lock keeps concurrent online events from interleaving the two updates.
            // PropertyChanged handlers run while the lock is held.
            lock (syncLock)
            {
                // Updated online status
                IsOnline = ConnectedControllerInstance.IsOnline;

                // Confirm UI is editable - depends on RMD or online
                IsViewEditable = !(IsOnline || IsInRmdMode());
            }
        }
        #endregion

        #region virtual
        /// <summary>
        /// IDataErrorInfo implementation retrieves errors messages
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected virtual string GetValidationError(string propertyName)
        {
            return null;
        }
        #endregion

        #region Protected Functions

        /// <summary>
        /// Check if development machine is currently in RMD mode
        /// </summary>
        /// <returns></returns>
        protected bool IsInRmdMode()
        {
            return RmdFacade.GetRmdStatusQuerier().IsInRmd();
        }

        #endregion

    }
}
