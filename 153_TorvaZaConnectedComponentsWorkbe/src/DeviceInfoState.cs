namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Describes various states a device can be in when uploading to and from a controller. 
    /// </summary>
    public enum DeviceInfoState
    {
        /// <summary>
        /// The device has not yet been setup
        /// </summary>
        Uninitalized,

        /// <summary>
        /// The device has been initialized
        /// </summary>
        Initialized,

        /// <summary>
        /// The ApplyDeviceState call on the controller object has started
        /// </summary>
        UploadStarted,

        /// <summary>
        /// The ApplyDeviceState call on the controller object has ended
        /// </summary>
        UploadEnded,

        /// <summary>
        /// The ReadConfiguration call on the device object has started
        /// </summary>
        ReadStarted,

        /// <summary>
        /// The ReadConfiguration call on the device object has ended
        /// </summary>
        ReadEnded,

        /// <summary>
        /// The device is ready to be utilized for configuration
        /// </summary>
        DataReady,
    }
}
