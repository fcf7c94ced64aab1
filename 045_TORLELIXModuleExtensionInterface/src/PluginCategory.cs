namespace TORLELIX.ModuleExtensionInterface
{
    /// <summary>
    /// Classification produced by ModuleUtil.GetModuleCategory.
    /// </summary>
    public enum PluginCategory : ushort
    {
        Specialty,

        DigitalIO,

        /// <summary>
        /// Module which initiates/maintains an ethernet connection
        /// (Example: EN2T module)
        /// </summary>
        Communication,
    }
}
