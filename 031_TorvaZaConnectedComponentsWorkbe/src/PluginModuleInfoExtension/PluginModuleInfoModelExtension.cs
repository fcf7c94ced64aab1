using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension
{
    /// <summary>
    /// Implements interface IPluginModuleInfoModelExtension.
    /// </summary>
    public class PluginModuleInfoModelExtension : IPluginModuleInfoModelExtension
    {
        /// <summary>
        /// Gets or Sets Vendor Id.
        /// </summary>
        public ushort VendorId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets Module Id.
        /// </summary>
        public ushort ModuleId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets Module Rev.
        /// </summary>
        public ushort ModuleRev
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets description key.
        /// </summary>
        public string DescriptionKey
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets Supported Slots for UPs.
        /// </summary>
        public ushort SupportedSlots
        {
            // Bit mask read from hexadecimal text. The highest of the 16 bits stands for the first
            // slot; see IsPluginModuleSupportedBySlot.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Target exceptions.
        /// </summary>
        public List<string> TargetExceptions
        {
            get;
            set;
        }

        /// <summary>
        /// Check is same plugin module.
        /// </summary>
        /// <param name="vendorId">Gets vendor Id</param>
        /// <param name="moduleId">Gets module id</param>
        /// <param name="moduleRev">Gets module revision</param>
        /// <returns>returns true if match found</returns>
        public bool IsSamePluginModule(ushort vendorId, ushort moduleId, ushort moduleRev)
        {
            // A match needs all three IDs to be equal. Description key, supported slots and target
            // exceptions play no part, so two entries with the same IDs count as the same module.
            return VendorId == vendorId && ModuleId == moduleId && ModuleRev == moduleRev;
        }
    }
}
