namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ModelInterface.Comms;
    using TORLELIX.ServicesProvider;
    
    /// <summary>
    /// Class which provides data and functionality to support USBConfig items
    /// </summary>
    public class USBConfigViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="USBConfigViewModel"/> class.
        /// USB CIP data 
        /// </summary>
        /// <param name="deviceConfig">Device configuration associated with this instance of property page</param>
        /// <param name="metaData">DeviceMetaData associated with this instance of property page</param>
        public USBConfigViewModel(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData)
            : base(deviceConfig, metaData)
        {
            // The data manager is looked up through the service provider; the cast yields null if
            // the registered service is not an IDeviceDataManager.
            IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;

            // The offline object is created once here and kept for the lifetime of this view
            // model, so switching back offline restores it without recreating it.
            this.OfflineUSBObject = dataMgr.CreateCIPObjByKey(CIPDefConsts.CIP_USBObj) as ICIPObject;
            // Starts on the offline object so every property getter has an object to read before
            // any online session exists.
            this.CurrentUSBObject = this.OfflineUSBObject;
        }

        /// <summary>
        /// Clear object references
        /// </summary>
        protected override void Cleanup()
        {
            // After cleanup the getters would dereference null, which is why each getter first
            // checks for disposal.
            this.CurrentUSBObject = null;
        }
        
        /// <summary>
        /// Gets or sets the current USB object. This depends on the online/offline state of the UI.
        /// Online - onlineUSBObject, Offline - offlineUSBObject
        /// </summary>
        private ICIPObject CurrentUSBObject { get; set; }
        
        /// <summary>
        /// Gets or sets the online USB object.
        /// </summary>
        private ICIPObject OnlineUSBObject { get; set; }
        
        /// <summary>
        /// Gets or sets the offline USB object.
        /// </summary>
        private ICIPObject OfflineUSBObject { get; set; }

        /// <summary>
        /// Gets the status of the USB device connection.
        /// </summary>
        public string Status
        {
            get 
            { 
                this.ThrowExceptionIfDisposed();

                // Every getter reads from whichever object is current, so bindings show online or
                // offline values depending on the last switch.
                return this.CurrentUSBObject.GetInstanceAttribute(USBObjAttributeID.Status).GetValue(); 
            }
        }

        /// <summary>
        /// Gets the device suspended status.
        /// </summary>
        public string Suspended
        {
            get
            {
                this.ThrowExceptionIfDisposed();

                return this.CurrentUSBObject.GetInstanceAttribute(USBObjAttributeID.Suspended).GetValue();
            }
        }

        /// <summary>
        /// Gets the bus speed of the USB device connection.
        /// </summary>
        public string BusSpeed
        {
            get
            {
                this.ThrowExceptionIfDisposed();

                return this.CurrentUSBObject.GetInstanceAttribute(USBObjAttributeID.BusSpeed).GetValue();
            }
        }

        /// <summary>
        /// Gets the mode of the USB device.
        /// </summary>
        public string Mode
        {
            get
            {
                this.ThrowExceptionIfDisposed();

                return this.CurrentUSBObject.GetInstanceAttribute(USBObjAttributeID.Mode).GetValue();
            }
        }

        /// <summary>
        /// Gets the state of the USB device connection.
        /// </summary>
        public string State
        {
            get 
            { 
                this.ThrowExceptionIfDisposed();

                return this.CurrentUSBObject.GetInstanceAttribute(USBObjAttributeID.State).GetValue(); 
            }
        }

        /// <summary>
        /// Method to update the property page.
        /// </summary>
        /// <param name="sender">event sender object</param>
        /// <param name="e">event arguments</param>
        protected override void WorkingConfig_ConfigurationChanged(object sender, System.EventArgs e)
        {
            this.UpdatePropertyValue();
        }
        
        /// <summary>
        /// Handle online event.
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            // Base handling runs first so IsOnline already reflects the new state when it is read
            // below.
            base.OnOnlinePropertyChanged();

            bool isSuccess = true;
            if (this.IsOnline)
            {
                // The first time online the object is uploaded by key; later transitions refresh
                // the existing object in place instead of replacing it.
                if (null == this.OnlineUSBObject)
                {
                    this.OnlineUSBObject =
                        this.WorkingConfig.OnlineSession.UploadCIPObject(CIPDefConsts.CIP_USBObj) as ICIPObject;
                }
                else
                {
                    isSuccess = this.WorkingConfig.OnlineSession.UploadCIPObject(this.OnlineUSBObject);
                }

                // If the first upload returns null or the refresh fails, the current object is
                // left unchanged and no change notification is raised.
                if (null != this.OnlineUSBObject)
                {
                    if (isSuccess)
                    {
                        this.CurrentUSBObject = this.OnlineUSBObject;

                        this.UpdatePropertyValue();
                    }
                }
            }
            else
            {
                // Going offline always switches back to the offline object and refreshes the
                // bindings, even if the online upload had failed.
                this.CurrentUSBObject = this.OfflineUSBObject;

                this.UpdatePropertyValue();
            }
        }

        /// <summary>
        /// Update property value
        /// </summary>
        private void UpdatePropertyValue()
        {
            // Raises a notification for every displayed property, because swapping the current
            // object changes all of them at once.
            this.OnPropertyChanged("Status");
            this.OnPropertyChanged("Suspended");
            this.OnPropertyChanged("BusSpeed");
            this.OnPropertyChanged("Mode");
            this.OnPropertyChanged("State");
        }
    }
}
