namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class PluginXMLConsts.
    /// </summary>
    public static class PluginXMLConsts
    {
        /// <summary>
        /// The catalog
        /// </summary>
        public static readonly string Catalog = "Catalog";
        /// <summary>
        /// The profile
        /// </summary>
        public static readonly string Profile = "Profile";
        /// <summary>
        /// The module type path
        /// </summary>
        public static readonly string ModuleTypePath = @"/ModuleTypes/ModuleType";
        /// <summary>
        /// The help topic i ds path
        /// </summary>
        public static readonly string HelpTopicIDsPath = @"/ModuleTypes/ModuleType/HelpTopicIDs";
        /// <summary>
        /// The identity path
        /// </summary>
        public static readonly string IdentityPath = @"/ModuleTypes/ModuleType/Identity";
        /// <summary>
        /// The instances node path
        /// </summary>
        public static readonly string InstancesNodePath = @"/ModuleTypes/ModuleType/Instances";

        /// <summary>
        /// The help topic ID path
        /// </summary>
        public static readonly string HelpTopicIDPath = @"./HelpTopicID";

        /// <summary>
        /// The minimum fwos version
        /// </summary>
        public static readonly string MinFWOSVersion = "MinFWOSVersion";
        /// <summary>
        /// The revision
        /// </summary>
        public static readonly string Revision = "Revision";
        /// <summary>
        /// The default
        /// </summary>
        public static readonly string Default = "Default";
        /// <summary>
        /// The supported slots
        /// </summary>
        public static readonly string SupportedSlots = "SupportedSlots";
        /// <summary>
        /// The maximum number in slots
        /// </summary>
        public static readonly string MaxNumInSlots = "MaxNumInSlots";
        /// <summary>
        /// The identifier
        /// </summary>
        public static readonly string ID = "ID";
        /// <summary>
        /// The number of bytes
        /// </summary>
        public static readonly string NumOfBytes = "NumOfBytes";
    

        /// <summary>
        /// The identity module type path
        /// </summary>
        public static readonly string IdentityModuleTypePath = IdentityPath + @"/ModuleType";
        /// <summary>
        /// The module ID path
        /// </summary>
        public static readonly string ModuleIDPath = IdentityPath + @"/ModuleID";
        /// <summary>
        /// The vendor ID path
        /// </summary>
        public static readonly string VendorIDPath = IdentityPath + @"/VendorID";
        /// <summary>
        /// The vendor name path
        /// </summary>
        public static readonly string VendorNamePath = IdentityPath + @"/VendorName";
        /// <summary>
        /// The product type path
        /// </summary>
        public static readonly string ProductTypePath = IdentityPath + @"/ProductType";
        /// <summary>
        /// The product code path
        /// </summary>
        public static readonly string ProductCodePath = IdentityPath + @"/ProductCode";
        /// <summary>
        /// The catalog number path
        /// </summary>
        public static readonly string CatalogNumberPath = IdentityPath + @"/CatalogNumber";

        /// <summary>
        /// The device detail image path
        /// </summary>
        public static readonly string DeviceDetailImagePath = "./DeviceDetailImage";
        /// <summary>
        /// The help topic identifier path
        /// </summary>
        public static readonly string HelpTopicIdPath = "./HelpTopic";
        /// <summary>
        /// The target families element path
        /// </summary>
        public static readonly string TargetFamiliesElementPath = "./TargetFamilies";
        /// <summary>
        /// The target family path
        /// </summary>
        public static readonly string TargetFamilyPath = "./TargetFamily";
        /// <summary>
        /// The default configuration data path
        /// </summary>
        public static readonly string DefaultConfigDataPath = "./DefaultConfigData";
        /// <summary>
        /// The number of inputs element path
        /// </summary>
        public static readonly string NumOfInputsElementPath = "./NumOfInputs";
        /// <summary>
        /// The number of outputs element path
        /// </summary>
        public static readonly string NumOfOutputsElementPath = "./NumOfOutputs";
        /// <summary>
        /// The value element path
        /// </summary>
        public static readonly string ValueElementPath = @"./Value";
        /// <summary>
        /// The offset position element path
        /// </summary>
        public static readonly string OffsetPositionElementPath = @"./OffsetPosition";
    }
}
