using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration indicating what the target of the configuration solutions i.e. Online, Simulation
    /// </summary>
    public enum ConfigSolutionsTarget
    {
        /// <summary>
        /// Online target
        /// </summary>
        Online,
        /// <summary>
        /// Simulation target
        /// </summary>
        Simulation,
    }
}
