using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Base class for Micro 800 Controllers
    /// </summary>
    public interface IMicro800Controller
    {
        /// <summary>
        /// Gets the product identifier
        /// </summary>
        CIPProductID ProductID
        {
            // The product ID is used by IDeviceInfo.Initialize to decide which controller this
            // service speaks for.
            get;
        }

        /// <summary>
        /// Gets the catalog identifier
        /// </summary>
        string CatalogID
        {
            get;
        }

         /// <summary>
        /// Gets the base product type
        /// </summary>
        int BaseProductType
        {
            get;
        }


        /// <summary>
        /// Gets the product code
        /// </summary>
        int ProductCode
        {
            // Together with BaseProductType and Series, this identifies the controller model.
            get;
        }

        /// <summary>
        /// Gets the controller series type
        /// </summary>
        int Series
        {
            get;
        }

        /// <summary>
        /// Gets the controller FW/OS revision
        /// </summary>
        MajorMinorRevision FWOSRevision
        {
            get;
        }

        /// <summary>
        /// Gets the product family name
        /// </summary>
        string ProductFamilyName
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of EII module configurations that are supported.
        /// For micro800, these tags may not exist if the default data initialization event occurs(e.g. create new)
        /// Will return -1, library should validate this value 
        /// </summary>
        int NumberOfEIICfgs
        {
            // This returns -1 when the tags were never initialized, for example on a newly created
            // project, so check for a negative value before using it as a count.
            get;
        }

        /// <summary>
        /// Gets the maximum number of EII Modules that are supported
        /// </summary>
        int NumberOfEIIs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of Embedded Inputs that are supported
        /// </summary>
        int NumberOfEmbeddedInputs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of Embedded Outputs that are supported
        /// </summary>
        int NumberOfEmbeddedOutputs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of Embedded Serial Ports that are supported
        /// </summary>
        int NumberOfEmbeddedSerialPorts
        {
            get;
        }
        
        /// <summary>
        /// Gets the maximum number of Embedded Ethernet Ports that are supported
        /// </summary>
        int NumberofEmbeddedEthernetPorts
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of Filter Groups that are supported
        /// </summary>
        int NumberOfFilterGroups
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of HSCs that are supported
        /// </summary>
        int NumberOfHSCs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of Interrupts that are supported
        /// </summary>
        int NumberOfInterrupts
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of Latch Groups that are supported
        /// </summary>
        int NumberOfLatchGroups
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of NEOs that are supported
        /// </summary>
        int NumberOfNeos
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of PTOs that are supported
        /// </summary>
        int NumberOfPTOs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of STIs that are supported
        /// </summary>
        int NumberOfSTIs
        {
            get;
        }

        /// <summary>
        /// Gets the maximum number of UPMs that are supported
        /// </summary>
        int NumberOfUPMs
        {
            get;
        }

        /// <summary>
        /// Gets the total Max Memory: Progmem + DataMemory
        /// </summary>
        int MaxUserMemory
        {
            // This total is program memory plus data memory, so MaxUserDataMemory is part of it,
            // not an extra amount.
            get;
        }

        /// <summary>
        /// Gets the total Max User Data Memory
        /// </summary>
        int MaxUserDataMemory
        {
            get;
        }

        /// <summary>
        /// Gets the total Max File size
        /// </summary>
        int MaxEmbeddedFileSize
        {
            get;
        }

        /// <summary>
        /// Gets the maximum Rententive memeory in bytes
        /// </summary>
        uint MaxRententiveMemoryInBytes
        {
            // The same retentive limit is also given in blocks, and the two values must agree.
            get;
        }

        /// <summary>
        /// Gets the maximum Rententive memeory in blocks
        /// </summary>
        uint MaxRententiveMemoryInBlocks
        {
            get;
        }

        /// <summary>
        /// Gets the total LCD variables are supported
        /// </summary>
        int MaxLCDVariable
        {
            get;
        }

        /// <summary>
        /// Gets the controller physical input type
        /// </summary>
        /// <remarks>Only two types of controller are sinking</remarks>
        ControllerInputType InputType
        {
            // Only two controller types have sinking inputs; every other type reports sourcing.
            get;
        }

        /// <summary>
        /// Gets the controller physical output type
        /// </summary>
        /// <remarks>Only two types of controller are sinking</remarks>
        ControllerOutputType OutputType
        {
            get;
        }

        /// <summary>
        /// Retrieves the power supply characteristics
        /// </summary>
        ControllerPowerSupplyType PowerSupplyType
        {
            get;
        }

        /// <summary>
        /// Gets the default Component configuration for this controller
        /// </summary>
        /// <returns>List of default configured component objects</returns>
        System.Collections.Generic.List<ICIPConfigObject> GetDefaultConfiguration();

        /// <summary>
        /// Gets whether we are in a Micro810 controller
        /// </summary>
        bool IsMicro810();

        /// <summary>
        /// Gets whether we are in a Micro820 controller
        /// </summary>
        bool IsMicro820();

        /// <summary>
        /// Gets whether we are dealing with a Micro830
        /// </summary>
        bool IsMicro830();

        /// <summary>
        /// Gets whether we are dealing with a Micro850
        /// </summary>
        bool IsMicro850();

        /// <summary>
        /// Gets whether we are dealing with a Micro 870
        /// </summary>
        bool IsMicro870();

        /// <summary>
        /// Identifies if the controller supports the universal plug modules
        /// </summary>
        /// <returns>true if the controller supports the universal plug modules</returns>
        bool SupportUPM();

        /// <summary>
        /// Identifies if the VendorID, ProductID, and Revision numbers identify a UPM
        /// </summary>
        /// <param name="venderID">Module vendor ID</param>
        /// <param name="physicalID">Module physical ID</param>
        /// <param name="revision">Module revision number</param>
        bool SupportUPM(ushort venderID, ushort physicalID, ushort revision);

        /// <summary>
        /// Identify whether a module is a supported module
        /// </summary>
        /// <param name="vendorID">Module vendor ID</param>
        /// <param name="physicalID">Module physical ID</param>
        /// <param name="revision">Module revision number</param>
        /// <returns>true if vendor id, product type, product code and module rev are equal, false otherwise</returns>
        bool IsValidForCurrentController(ushort vendorID, ushort physicalID, ushort revision);

        /// <summary>
        /// Identifies if the current device is a simulator
        /// </summary>
        /// <returns>true if the device is a simulator, false otherwise</returns>
        bool IsSimulator();

        /// <summary>
        /// The user who is associated with the controller
        /// </summary>
        string UserName
        {
            // Initialize sets this as well, so setting it beforehand will be overwritten.
            get;
            set;
        }

        /// <summary>
        /// Initializes the controller
        /// </summary>
        /// <param name="catalogName">The catalog name of the controller</param>
        /// <param name="userName">The user name</param>
        void Initialize(string catalogName, string userName);
    }
}
