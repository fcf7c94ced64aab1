using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension
{
    /// <summary>
    /// The interface for PluginModuleInfoExtension
    /// </summary>
    public interface IPluginModuleInfoModelExtension
    {
        /// <summary>
        /// The get or set the VendorId
        /// </summary>
        ushort VendorId { get; set; }

        /// <summary>
        /// The get or set the ModuleId
        /// </summary>
        ushort ModuleId { get; set; }

        /// <summary>
        /// The get or set the ModuleRev
        /// </summary>
        ushort ModuleRev { get; set; }

        /// <summary>
        /// The get or set the DescriptionKey
        /// </summary>
        string DescriptionKey { get; set; }

        /// <summary>
        /// The get or set the SupportedSlots.
        /// </summary>
        ushort SupportedSlots { get; set; }

        /// <summary>
        /// The plugin module exceptions targets
        /// </summary>
        List<string> TargetExceptions { get; set; }

        /// <summary>
        /// The IsSamePluginModule to test the equality of plugin module.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="moduleId">Module Id</param>
        /// <param name="moduleRev">Module Rev</param>
        /// <returns></returns>
        bool IsSamePluginModule(ushort vendorId, ushort moduleId, ushort moduleRev);
    }
}
