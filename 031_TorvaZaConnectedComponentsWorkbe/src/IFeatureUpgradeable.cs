namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// To indicate a controller feature is upgradeable or not
    /// </summary>
    internal interface IFeatureUpgradeable
    {
        /// <summary>
        /// Indicate the feature is upgradeable or not.
        /// </summary>
        /// <returns></returns>
        bool IsUpgradeable();

        /// <summary>
        /// Indicates the feature is latest version.
        /// </summary>
        /// <returns></returns>
        bool IsLatestVersion();

        /// <summary>
        /// Gets the latest version of the feature.
        /// </summary>
        /// <returns></returns>
        ControllerFeature GetLatestVersion();
    }
}
