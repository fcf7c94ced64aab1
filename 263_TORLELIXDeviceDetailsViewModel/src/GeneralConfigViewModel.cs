using System;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// A view model class responsible for general configuration, associating with RSLogix "General View".
    /// </summary>
    public class GeneralConfigViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the GeneralConfigViewModel class.
        /// </summary>
        /// <param name="deviceConfig">The device config.</param>
        /// <param name="metaData">The device meta data.</param>
        public GeneralConfigViewModel(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData)
            : base(deviceConfig, metaData)
        {
            // Starts with the offline identity object; when the device goes online it is replaced
            // by the uploaded one.
            this.CurrentIdentityObject = WorkingConfig.GetCIPObj(CIPDefConsts.CIP_IdentityObj) as ICIPObject;
            if (WorkingConfig != null)
            {
                this.DeviceName = this.WorkingConfig.DeviceName;
                // Removing the handler before adding it prevents a second subscription, so
                // OnDeviceNameChanged never runs twice for one event.
                this.WorkingConfig.DeviceNameChanged -= this.OnDeviceNameChanged;
                this.WorkingConfig.DeviceNameChanged += this.OnDeviceNameChanged;
            }

            IsDirtyTriggerEnabled = true;
        }

        /// <summary>
        /// Gets or sets the currentIdentity object.
        /// </summary>
        private ICIPObject CurrentIdentityObject { get; set; }

        /// <summary>
        /// Gets or sets the online Identity object.
        /// </summary>
        private ICIPObject OnlineIdentityObject { get; set; }

        /// <summary>
        /// Gets the identity assigned name attribute.
        /// </summary>
        private ICIPAttribute IdentityAssignName
        {
            get
            {
                ThrowExceptionIfDisposed();
                return CurrentIdentityObject.GetInstanceAttribute(IdentityConsts.AssignedName);
            }
        }

        /// <summary>
        /// Gets or sets name of the device.
        /// </summary>
        /// <value>
        /// Name of the device.
        /// </value>
        public string DeviceName
        {
            get
            {
                ThrowExceptionIfDisposed();
                return IdentityAssignName.GetValue();
            }

            set
            {
                ThrowExceptionIfDisposed();
                // Ordinal comparison skips the write and change notification when the name is the
                // same, so no dirty state is raised.
                if (!IdentityAssignName.GetValue().EqualsOrdinal(value))
                {
                    IdentityAssignName.SetValue(value);
                    OnPropertyChanged(ExpressionHelper.GetPropertyName(() => this.DeviceName));
                }
            }
        }

        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                ThrowExceptionIfDisposed();
                return this.CurrentIdentityObject.GetInstanceAttribute(IdentityConsts.AssignedDesc).GetValue();
            }

            set
            {
                ThrowExceptionIfDisposed();
                if (!this.CurrentIdentityObject.GetInstanceAttribute(IdentityConsts.AssignedDesc).GetValue().Equals(value, StringComparison.Ordinal))
                {
                    this.CurrentIdentityObject.GetInstanceAttribute(IdentityConsts.AssignedDesc).SetValue(value);
                    OnPropertyChanged(ExpressionHelper.GetPropertyName(() => this.Description));
                }
            }
        }

        /// <summary>
        /// Gets the name of the vendor.
        /// </summary>
        /// <value>
        /// The name of the vendor.
        /// </value>
        public string VendorName
        {
            get
            {
                ThrowExceptionIfDisposed();
                // Any vendor id other than the expected one shows the unknown caption instead of a
                // vendor name.
                if ((ushort)this.CurrentIdentityObject.GetInstanceAttribute(IdentityConsts.VendorID).DataType.RealValue != IdentityValueConstants.VendorID_AB)
                {
                    return ConfigViewsRex.UnknownCaption;
                }

                return ConfigViewsRex.VendorNameMileDexCaption;
            }
        }

        /// <summary>
        /// Get the catalog id (product code) of the module.
        /// </summary>
        public string CatalogID
        {
            get
            {
                ThrowExceptionIfDisposed();
                return this.WorkingMetaData.CatalogId;
            }
        }

        /// <summary>
        /// Get the firmware version string of the module.
        /// </summary>
        public string FMVersion
        {
            get
            {
                ThrowExceptionIfDisposed();
                // Returns an empty string when there is no identity object, for example after
                // Cleanup has cleared it.
                if (this.CurrentIdentityObject != null)
                {
                    return this.CurrentIdentityObject.GetCIPDataType(IdentityObjectFullNames.MajorRevision).Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Free resources used by this class.
        /// </summary>
        protected override void Cleanup()
        {
            this.CurrentIdentityObject = null;
            if (this.WorkingConfig != null)
            {
                // Unsubscribing releases this view model from the config's event so the config
                // does not keep it alive after disposal.
                this.WorkingConfig.DeviceNameChanged -= this.OnDeviceNameChanged;
            }

            base.Cleanup();
        }

        #region Events

        /// <summary>
        /// Called when device's name changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The instance containing the event data.</param>
        private void OnDeviceNameChanged(object sender, EventArgs args)
        {
            // Raises only the notification here, because the name has already changed in the
            // configuration.
            this.NotifyPropertyChanged(ExpressionHelper.GetPropertyName(() => this.DeviceName));
        }

        /// <summary>
        /// Updates the displaying properties.
        /// </summary>
        private void UpdatePropertyValue()
        {
            OnPropertyChanged(ExpressionHelper.GetPropertyName(() => DeviceName));
            OnPropertyChanged(ExpressionHelper.GetPropertyName(() => Description));
            OnPropertyChanged(ExpressionHelper.GetPropertyName(() => VendorName));
            OnPropertyChanged(ExpressionHelper.GetPropertyName(() => CatalogID));
            OnPropertyChanged(ExpressionHelper.GetPropertyName(() => FMVersion));
        }

        #region WorkingConfig Event handler

        /// <summary>
        /// Called when [configuration changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void WorkingConfig_ConfigurationChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged(ExpressionHelper.GetPropertyName(() => DeviceName));
            this.OnPropertyChanged(ExpressionHelper.GetPropertyName(() => Description));
        }

        /// <summary>
        /// Handles the onlineness change event of WorkingConfig and sets the on-line
        /// config data to current attribute values.
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            base.OnOnlinePropertyChanged();

            bool result = true;
            // While online, the properties show the device's uploaded identity, and edits go to
            // that object instead of the offline configuration.
            if (IsOnline)
            {
                if (OnlineIdentityObject == null)
                {
                    OnlineIdentityObject = WorkingConfig.OnlineSession.UploadCIPObject(CIPDefConsts.CIP_IdentityObj) as ICIPObject;
                }
                else
                {
                    result = WorkingConfig.OnlineSession.UploadCIPObject(OnlineIdentityObject);
                }

                // If the upload fails, the previous identity object stays current and the
                // properties are not refreshed.
                if (OnlineIdentityObject != null)
                {
                    if (result)
                    {
                        CurrentIdentityObject = OnlineIdentityObject;
                        UpdatePropertyValue();
                    }
                }
            }
            else
            {
                // Going offline switches back to the offline identity and refreshes the displayed
                // properties.
                CurrentIdentityObject = WorkingConfig.GetCIPObj(CIPDefConsts.CIP_IdentityObj) as ICIPObject;
                UpdatePropertyValue();
            }
        }

        #endregion

        #endregion
    }
}
