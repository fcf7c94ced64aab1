using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension
{
    /// <summary>
    /// Defines the constant values for processing plugin module extension parser.
    /// </summary>
    public static class PluginModuleInfoConstants
    {
        // Tag Name
        /// <summary>
        /// Gets the root element name in PluginModuleInfoExtension.xml file.
        /// </summary>
        public static readonly string PluginModules = "PluginModules";

        /// <summary>
        /// Gets the Name of PluginModule tag.
        /// </summary>
        public static readonly string PluginModule = "PluginModule";

        // Attribute Name
        /// <summary>
        /// Gets the Name of VendorID Attribute.
        /// </summary>
        public static readonly string VendorId = "VendorID";

        /// <summary>
        /// Gets the Name of ModuleID Attribute.
        /// </summary>
        public static readonly string ModuleId = "ModuleID";

       /// <summary>
       /// Gets the Name of ModuleRev Attribute.
       /// </summary>
        public static readonly string ModuleRev = "ModuleRev";

        /// <summary>
        /// Gets the Name of DescriptionKey Attribute.
        /// </summary>
        public static readonly string DescriptionKey = "DescriptionKey";

        /// <summary>
        /// Gets the Name of SupportedSlots Attribute.
        /// </summary>
        public static readonly string SupportedSlots = "SupportedSlots";

        /// <summary>
        /// Gets the Name of TargetExceptions Tag.
        /// </summary>
        public static readonly string TargetExceptions = "TargetExceptions";

        /// <summary>
        /// Gets the Name of TargetException Tag.
        /// </summary>
        public static readonly string TargetException = "TargetException";

        // Values
        /// <summary>
        /// Gets Base Slot Index.
        /// </summary>
        public static readonly ushort BaseSlotIndex = 1;

        /// <summary>
        /// Gets the Max number of up slots.
        /// </summary>
        public static readonly ushort MaxUpSlot = 16;
    }
}
