using System;
using System.Collections;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Interface to get device configuration information.
    /// </summary>
    public interface IDeviceConfiguration : ICleanable
    {
        /// <summary>
        /// The workspace id which creates this device configuration.
        /// </summary>
        int WindowId { get; }

        /// <summary>
        /// Gets or sets device has some changes or not.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Gets or sets the device name (Default value for workspace title = Device Profil + Device Name).
        /// </summary>
        string DeviceName { get; set; }

        /// <summary>
		/// Add a configure object.
		/// </summary>
        /// <param name="configObject">A configure object.</param>
        void AddConfigObject(IConfigObject configObject);

        /// <summary>
        /// Get all configure objects.
        /// </summary>
        /// <returns>An IEnumerator instance.</returns>
        IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the specified configure objects.
        /// </summary>
        /// <param name="partialKey">string of classcode_instanceId.</param>
        /// <returns>the config object.</returns>
        IConfigObject GetConfigObject(string partialKey);
        /// <summary>
        /// Configuration has been changed
        /// </summary>
        event EventHandler<EventArgs> ConfigurationChanged;

        /// <summary>
        /// Notification when the DirtyFlag for the WorkingConfig changes
        /// </summary>
        event EventHandler<IBoolEventArgs> WorkingConfigDirtyChanged;

        /// <summary>
        /// Notification for device name changes
        /// </summary>
        event EventHandler<EventArgs> DeviceNameChanged;

        /// <summary>
        /// Configuration has been changed
        /// </summary>
        void OnConfigurationChanged(object sender, EventArgs args);

        /// <summary>
        /// Remove a configure object.
        /// </summary>
        void RemoveConfigObject(string partialKey);
    }
}
