namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// <para>
    /// Indicates the purpose of the DNET module the user is interacting with.
    /// </para>
    /// </summary>
    public enum DNETDiagnoseSourceType
    {
        /// <summary>
        /// A default source type.
        /// </summary>
        Default,
        
        /// <summary>
        /// A DeviceNet module.
        /// </summary>
        Module
    }
}
