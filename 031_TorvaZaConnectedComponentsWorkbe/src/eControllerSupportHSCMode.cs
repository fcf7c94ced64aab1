namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// The enum for the HSC status.
    /// </summary>
    public enum eControllerSupportHSCMode
    {
        /// <summary>
        /// Indicates the HSC is not supported in the controller.
        /// </summary>
        NotSupport = 0,

        /// <summary>
        /// Indicates the HSC is supported by controller and its features displayed in the device properties windows.
        /// </summary>
        IdentificationOnly = 1,

        /// <summary>
        /// Indicates the HSC is supported by controller and its features displayed in the device properties windows as well as the controller will be treated as FBMC.
        /// </summary>
        FBAndIdentification = 2,
    }
}
