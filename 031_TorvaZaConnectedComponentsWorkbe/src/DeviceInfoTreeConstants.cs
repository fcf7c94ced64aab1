namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// A common place to hold the node names in tree view which are referenced from different projects.
    /// </summary>
    public static class DeviceInfoTreeConstants
    {
        #region Selection Name

        /// <summary>
        /// Gets the Serial Port selection Name.
        /// </summary>      
        public const string SelectionNameSerialPort = "SerialPort";

        /// <summary>
        /// Selection Name for USB Port
        /// </summary>
        public const string SelectionNameUSBPort = "USBPort";

        /// <summary>
        /// Gets the Ethernet selection Name.
        /// </summary>      
        public const string SelectionNameEthernet = "Ethernet";
        
        /// <summary>
        /// Gets the Embedded IO selection Name.
        /// </summary>      
        public const string SelectionNameEmbeddedIO = "EmbeddedIO";
        
        /// <summary>
        /// Gets the Slot selection Prefixi Name.
        /// </summary>      
        public const string SelectionNameSlotPrefix = "Slot";

        /// <summary>
        /// Gets the 2080-MOT-HSC selection Name.
        /// </summary>      
        public const string SelectionNameHSCModule = "2080-MOT-HSC";
        
        /// <summary>
        /// Gets the Expansion IO Prefix.
        /// </summary>      
        public const string SelectionNameExpansionIOPrefix = "ExpansionIO";

        /// <summary>
        /// Gets the Axis selection Name.
        /// </summary>      
        public const string SelectionNameAxis = "Axis";

        /// <summary>
        /// Gets the Memory Card selection Name.
        /// </summary>      
        public const string SelectionMemoryCard = "SDCard";

        /// <summary>
        /// Gets the LCD Module selection Name.
        /// </summary>      
        public const string SelectionNameLCDModule = "LCDModule";

        #endregion


        #region Header Conrainer Information

        /// <summary>
        /// Gets the Motion Feature Name.
        /// </summary>      
        public const string MotionFeatureName = "Motion";

        /// <summary>
        /// Gets the Expansion Modules Feature Name.
        /// </summary>      
        public const string ExpModuleFeatureName = "Expansion Modules";

        /// <summary>
        /// Gets the General Feature Name.
        /// </summary>      
        public const string GeneralNodeName = "General";

        /// <summary>
        /// Gets the Feature Name for Controllers.
        /// </summary>
        public const string ControllerFeatureName = "Controller";

        /// <summary>
        /// Gets the SubFeature Name for Ethernet.
        /// </summary>
        public const string EthernetSubFeatureName = "Ethernet";

        /// <summary>
        /// Gets the Feature Name for Plugin Modules.
        /// </summary>
        public const string PlugInbFeatureName = "Plug-In Modules";

        /// <summary>
        /// Gets the SubFeature Name for ModbusMapping.
        /// </summary>
        public const string ModbusMappingSubFeatureName = "ModbusMapping";

        /// <summary>
        /// Gets the Sub Feature Name for Interrupts
        /// </summary>
        public const string InterruptsFeatureName = "Interrupts";

        /// <summary>
        /// Gets the Feature Name for Datalog.
        /// </summary>
        public const string DatalogFeatureName = "Datalog";

        /// <summary>
        /// Gets the Feature Name for DataProtection.
        /// </summary>
        public const string DataProtectionFeatureName = "DataProtection";

        /// <summary>
        /// Gets the Feature Name for Recipe.
        /// </summary>
        public const string RecipeFeatureName = "Recipe";

        /// <summary>
        /// Gets the Feature Name for RemoteLCD.
        /// </summary>
        public const string RemoteLCDFeatureName = "RemoteLCD";

        /// <summary>
        /// Gets the Feature Name for Memory Card.
        /// </summary>
        public const string MemoryCardFeatureName = "Memory Card";

        /// <summary>
        /// Gets the Feature Name for Startup.
        /// </summary>
        public const string StartupFeatureName = "Startup";

        /// <summary>
        /// Gets the Feature Name for Memory Usage Name.
        /// </summary>
        public const string MemoryUsageFeatureName = "Memory";
        #endregion
    }
}
