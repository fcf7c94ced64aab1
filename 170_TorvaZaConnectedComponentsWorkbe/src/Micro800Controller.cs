using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using System.Linq;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Motion;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Provides model infomation about a Micro800 with a particular firmware version.
    /// </summary>
    public class Micro800Controller : IMicro800Controller
    {
        #region Enums
        /// <summary>
        /// Controller Input Types
        /// </summary>
        private ControllerInputType? inputType;

        /// <summary>
        /// Controller Output Types
        /// </summary>
        private ControllerOutputType? outputType;

        /// <summary>
        /// Controller Power Supply Types
        /// </summary>
        private ControllerPowerSupplyType? powerSupplyType;
        #endregion enums

        /// <summary>
        /// Default constructor
        /// </summary>
        public Micro800Controller()
        {
            // Every count starts at its unloaded marker, so an instance that was never initialized
            // can be recognised.
            PreInitialize();
        }

        #region Public Properties
        /// <summary>
        /// CIP Product Instance value of this controller
        /// </summary>
        public CIPProductID ProductID { get; private set; }
        /// <summary>
        /// Catalog Id of this controller
        /// </summary>
        public string CatalogID { get; private set; }
        /// <summary>
        /// Product Code of this controller
        /// </summary>
        public int ProductCode { get; private set; }
        /// <summary>
        /// Series of this controller.
        /// 1- Series A
        /// 2- Series B
        /// 3-Series C
        /// 4-10 Reserved for future use
        /// </summary>
        public int Series { get; private set; }
        /// <summary>
        /// Firmware revision of the embedded OS on the device
        /// </summary>
        public MajorMinorRevision FWOSRevision { get; private set; }
        /// <summary>
        /// Family name of the product.
        /// </summary>
        public string ProductFamilyName { get; private set; }
        /// <summary>
        /// Number of embedded inputs made available on physical connector.
        /// </summary>
        public int NumberOfEmbeddedInputs { get; private set; }
        /// <summary>
        /// Number of embedded outputs made available on physical connector.
        /// </summary>
        public int NumberOfEmbeddedOutputs { get; private set; }
        /// <summary>
        /// Number of filter groups supported for the embedded digital inputs.
        /// </summary>
        public int NumberOfFilterGroups { get; private set; }
        /// <summary>
        /// Number of latch groups supported for the embedded digital inputs.
        /// </summary>
        public int NumberOfLatchGroups { get; private set; }
        /// <summary>
        /// The number of embedded PTO outputs available on physical conector.
        /// </summary>
        public int NumberOfPTOs { get; private set; }
        /// <summary>
        /// The number of embedded fast inputs available on physical connector
        /// </summary>
        public int NumberOfHSCs { get; private set; }
        /// <summary>
        /// The number of Embedded Input interrupts.
        /// </summary>
        public int NumberOfEIIs { get; private set; }
        /// <summary>
        /// The number of Embedded Input Interrupt configurations.
        /// </summary>
        public int NumberOfEIICfgs { get; private set; }
        /// <summary>
        /// Number of self-timed interrupts.
        /// </summary>
        public int NumberOfSTIs { get; private set; }
        /// <summary>
        /// Numbe rof embedded serial ports.
        /// </summary>
        public int NumberOfEmbeddedSerialPorts { get; private set; }
        /// <summary>
        /// Number of embedded Ethernet ports.
        /// </summary>
        public int NumberofEmbeddedEthernetPorts { get; private set; }
        /// <summary>
        /// Number of pluggable universal ports.
        /// </summary>
        public int NumberOfUPMs { get; private set; }
        /// <summary>
        /// Number of NEO port.
        /// </summary>
        public int NumberOfNeos { get; set; }
        /// <summary>
        /// This is a bit field used to hold the product 'type' combination of input, output, and power supply types. It will be used primarily 
        /// for designating the user interface (labels, etc.)
        /// </summary>
        public int BaseProductType { get; private set; }
        /// <summary>
        /// Number of times product can interrupt user program.
        /// </summary>
        public int NumberOfInterrupts { get; private set; }
        /// <summary>
        /// Maximum number of bytes usable my application program
        /// </summary>
        public int MaxUserMemory { get; private set; }
        /// <summary>
        /// Maximum number of bytes usable by application program for data.
        /// </summary>
        public int MaxUserDataMemory { get; private set; }
        /// <summary>
        /// Maximum file size in bytes. 0 if this target does not support onboard file sstorage.
        /// </summary>
        public int MaxEmbeddedFileSize { get; private set; }
        /// <summary>
        /// Maximum number of LCD configured variables supported.
        /// </summary>
        public int MaxLCDVariable { get; private set; }
        /// <summary>
        /// The maximum size allowed by the system for reserved data.
        /// </summary>
        public uint MaxRententiveMemoryInBytes { get; private set; }
        /// <summary>
        /// The maximum size allowed by the system for reserved data.
        /// </summary>
        public uint MaxRententiveMemoryInBlocks { get; private set; }

        /// <summary>
        /// The input type for this controller.
        /// </summary>
        public ControllerInputType InputType { get { return inputType.HasValue ? inputType.GetValueOrDefault() : ControllerInputType.DontCare; } }

        /// <summary>
        /// The output type for this controller.
        /// </summary>
        public ControllerOutputType OutputType { get { return outputType.HasValue ? outputType.GetValueOrDefault() : ControllerOutputType.DontCare; } }

        /// <summary>
        /// The power supply type for this controller
        /// </summary>
        public ControllerPowerSupplyType PowerSupplyType { get { return powerSupplyType.HasValue ? powerSupplyType.GetValueOrDefault() : ControllerPowerSupplyType.DontCare; } }

        /// <summary>
        /// The userNamne for this controller
        /// </summary>
        public string UserName { get; set; }


        #endregion Public Properties

        // pre-intializes internal variables to known bad state so we can
        // determine the state of constant data like max files and such
        private void PreInitialize()
        {
            // -1 means "not yet read from the product database". It lets callers tell an unloaded
            // count apart from a real count of zero.
            NumberOfEmbeddedInputs = -1;
            NumberOfEmbeddedOutputs = -1;
            NumberOfFilterGroups = -1;
            NumberOfLatchGroups = -1;
            NumberOfPTOs = -1;

            NumberOfHSCs = -1;
            NumberOfEIIs = -1;
            NumberOfEIICfgs = -1;
            NumberOfSTIs = -1;
            NumberOfEmbeddedSerialPorts = -1;
            NumberofEmbeddedEthernetPorts = -1;
            NumberOfUPMs = -1;
            NumberOfNeos = -1;
            NumberOfInterrupts = -1;

            BaseProductType = -1;

            ProductCode = -1;
            MaxUserMemory = -1;
            MaxUserDataMemory = -1;
            MaxEmbeddedFileSize = -1;
            Series = -1;
            MaxLCDVariable = -1;

            // These two are unsigned, so they cannot hold -1. Their unloaded value is 0, which
            // looks the same as a real limit of zero.
            MaxRententiveMemoryInBytes = 0;
            MaxRententiveMemoryInBlocks = 0;

            // Because BaseProductType is now -1, this clears the derived input, output and power
            // types.
            UpdateDerivedProperties();
        }

        /// <summary>
        /// Initializes controller based on catalog ID.
        /// </summary>
        /// <param name="catalogID">Catalog string to identify device.</param>
        public void Initialize(string catalogID, string userName)
        {
            this.CatalogID = catalogID;
            this.UserName = userName;
            // ProductID, like all values below, is read from the SuperTDB singleton as it stands,
            // not looked up from catalogID. The database must already describe this catalog before
            // Initialize is called.
            this.ProductID = SuperTDB.Instance.ProductID;

            // PreInitialize runs after CatalogID, UserName and ProductID are assigned, and it does
            // not touch them, so they survive. It sets every count back to -1 before the database
            // values are copied in, and any field not copied below keeps that marker.
            PreInitialize();

            BaseProductType = SuperTDB.Instance.BaseProdType;
            ProductCode = SuperTDB.Instance.ProdCode;
            Series = SuperTDB.Instance.Series;
            FWOSRevision = SuperTDB.Instance.FWOSRevision;
            NumberOfEmbeddedInputs = SuperTDB.Instance.NumEmIn;
            NumberOfEmbeddedOutputs = SuperTDB.Instance.NumEmOut;
            NumberOfFilterGroups = SuperTDB.Instance.NumFilGp;
            NumberOfLatchGroups = SuperTDB.Instance.NumLatGp;
            NumberOfPTOs = SuperTDB.Instance.NumPTO;
            NumberOfHSCs = SuperTDB.Instance.NumHSC;
            NumberOfEIIs = SuperTDB.Instance.NumEII;
            NumberOfEIICfgs = SuperTDB.Instance.NumEIICfg;
            NumberOfSTIs = SuperTDB.Instance.NumSTI;
            NumberOfEmbeddedSerialPorts = SuperTDB.Instance.NumEmSer;
            NumberofEmbeddedEthernetPorts = SuperTDB.Instance.NumEmEth;
            NumberOfUPMs = SuperTDB.Instance.NumUPM;
            NumberOfNeos = SuperTDB.Instance.NumNEO;
            NumberOfInterrupts = SuperTDB.Instance.TotalInt;
            MaxUserDataMemory = SuperTDB.Instance.MaxUserDataMemory;
            MaxEmbeddedFileSize = SuperTDB.Instance.MaxEmbeddedFileSize;
            MaxUserMemory = SuperTDB.Instance.MaxUserMemory;
            MaxLCDVariable = SuperTDB.Instance.MaxLCDVariable;
            MaxRententiveMemoryInBytes = SuperTDB.Instance.MaxRetentiveMemoryByte;
            MaxRententiveMemoryInBlocks = SuperTDB.Instance.MaxRetentiveMemoryBlock;

            // The family name is used by the datalog and recipe managers in CreateCIPObject, so it
            // must be set before GetDefaultConfiguration runs. The checks go in order, and the
            // first family flag that is true wins. If none is set, the name is "Micro8x0".
            this.ProductFamilyName = IsMicro810() ? "Micro810" :
                                     IsMicro820() ? "Micro820" :
                                     IsMicro830() ? "Micro830" :
                                     IsMicro850() ? "Micro850" :
                                     IsMicro870() ? "Micro870" : "Micro8x0";

            // Recompute the input, output and power types from the BaseProductType that was just
            // loaded. The call in PreInitialize above only cleared them.
            UpdateDerivedProperties();

            // Unsubscribing first means that calling Initialize more than once does not leave
            // several user-name handlers. This only removes a handler registered as this same
            // delegate. The subscription below uses a lambda wrapper, so whether the two match
            // depends on how the bridge manager compares them.
            CCWSingleton.Instance.GetCCWBridgeManager().Unsubscribe(CCWBridgeManagerConstants.ControllerUserName, HandleUserNameChange);
            CCWSingleton.Instance.GetCCWBridgeManager().Subscribe(CCWBridgeManagerConstants.ControllerUserName, (obj) => { HandleUserNameChange(obj); });
        }

        protected void HandleUserNameChange(object obj)
        {
            // The cast throws InvalidCastException if the bridge sends a value that is not a
            // string. A null value is accepted and clears the name.
            this.UserName = (string)obj;
        }

        public Boolean IsMicro810()
        {
            return SuperTDB.Instance.IsMicro810;
        }

        public Boolean IsMicro820()
        {
            return SuperTDB.Instance.IsMicro820;
        }

        public Boolean IsMicro830()
        {
            return SuperTDB.Instance.IsMicro830;
        }

        public Boolean IsMicro850()
        {
            return SuperTDB.Instance.IsMicro850;
        }

        public Boolean IsMicro870()
        {
            return SuperTDB.Instance.IsMicro870;
        }

        public bool SupportUPM()
        {
            // This returns false both when the count is 0 and while it is still -1 before
            // Initialize, so an unloaded controller reports no universal port support.
            return (NumberOfUPMs > 0);
        }

        public bool SupportUPM(UInt16 venderID,UInt16 physicalID, UInt16 revision)
        {
            // The local port count is checked first, so the database lookup only runs on
            // controllers that have universal ports.
            return SupportUPM() && SuperTDB.Instance.IsSupportedUPM(venderID, physicalID, revision);
        }

        public bool IsValidForCurrentController(UInt16 vendorID, UInt16 physicalID, UInt16 revision)
        {
            // A controller without universal ports never accepts any module, whatever the firmware
            // check would say.
            if (!SupportUPM()) return false;
            return SuperTDB.Instance.IsValidUPModuleForFWOS(vendorID, physicalID, revision);
        }

        public List<ICIPConfigObject> GetDefaultConfiguration()
        {
            var confiselmeBex = new List<ICIPConfigObject>();

            // This keeps the order of GUIDs returned by the database. GUIDs that CreateCIPObject
            // does not recognise give null and are dropped without notice.
            foreach (Guid obj in SuperTDB.Instance.CreateOfflineConfiguration())
            {
                var cipObj = CreateCIPObject(obj);
                if (cipObj != null)
                {
                    confiselmeBex.Add(cipObj);
                }
            }

            // note: none of the online device configurations are creating universal port configuration
            // so add one as default.

            var upConfig = new UPAutoConfig((ushort)NumberOfUPMs);
            // The universal port auto-config object is always appended last, even when
            // NumberOfUPMs is 0. Before Initialize, the -1 count becomes 65535 when cast to
            // ushort.
            confiselmeBex.Add(upConfig);
            return confiselmeBex;
        }

        public bool IsSimulator()
        {
            return SuperTDB.Instance.IsSimulator;
        }

        /// <summary>
        /// This maps a configuration GUID from the database to a new, default-constructed
        /// configuration object. It returns null for any GUID not listed, and the caller relies on
        /// that to skip the entry.
        /// </summary>
        private CIPObject CreateCIPObject(Guid guid)
        {
            CIPObject cipObject = null;
            if (guid == SuperTDBConstants.GUID_SerialPort)
            {
                cipObject = new SerialPortObject();
            }
            else if (guid == SuperTDBConstants.GUID_DF1)
            {
                cipObject = new DF1ComDriverObject();
            }
            else if (guid == SuperTDBConstants.GUID_Modbus)
            {
                cipObject = new ModbusSerialLinkObject();
            }
            else if (guid == SuperTDBConstants.GUID_IOConfig)
            {
                cipObject = new IOConfig();
            }
            else if (guid == SuperTDBConstants.GUID_IOAutoConfig)
            {
                    cipObject = new IOAutoConfig();
            }
            else if (guid == SuperTDBConstants.GUID_StatusFile)
            {
                cipObject = new SystemStatus();
            }
            else if (guid == SuperTDBConstants.GUID_TrimPot)
            {
                cipObject = new TrimPot();
            }
            else if (guid == SuperTDBConstants.GUID_ASCII)
            {
                cipObject = new ASCIIComDriverObject();
            }
            else if (guid == SuperTDBConstants.GUID_USB)
            {
                cipObject = new USBComDriverObject();
            }
            else if (guid == SuperTDBConstants.GUID_Port)
            {
                cipObject = new PortClass();
            }
            else if (guid == SuperTDBConstants.GUID_RTCFile)
            {
                cipObject = new RealTimeClock();
            }
            else if (guid == SuperTDBConstants.GUID_MemoryModule)
            {
                cipObject = new MemoryModule();
            }
            else if (guid == SuperTDBConstants.GUID_UPConfig)
            {
                // The cast to ushort turns an unloaded -1 count into 65535, so this should only
                // run after Initialize.
                cipObject = new UniversalPortConfig((ushort)NumberOfUPMs);
            }
            else if (guid == SuperTDBConstants.GUID_Identify)
            {
                // The identity object takes the first Micro800 configuration's name as its
                // assigned name, when there is one. Otherwise the name is left as the constructor
                // set it.
                var identity = new IdentityObject(SuperTDB.Instance.ProductID);
                var configs = Micro800Utility.GetMicro800Configurations();
                if (configs != null && configs.FirstOrDefault() != null)
                {
                    identity.Assigned_Name = configs.FirstOrDefault().Name;
                }
                cipObject = identity;
            }
            else if (guid == SuperTDBConstants.GUID_TechSupportFaultLog)
                cipObject = new TechnicalSupportFaultLog();
            else if (guid == SuperTDBConstants.GUID_TechSupportFaultLogEnhanced)
                cipObject = new TechnicalSupportFaultLogEnhanced();
            else if (guid == SuperTDBConstants.GUID_PHI)
                cipObject = new ProcessorHardwareInformation();
            else if (guid == SuperTDBConstants.GUID_EDS)
                cipObject = new EmbeddedEDS();
            else if (guid == SuperTDBConstants.GUID_WallClockTime)
                cipObject = new WallClockTimeObject();
            else if (guid == SuperTDBConstants.GUID_MODBUSMAP)
                cipObject = new MB_Server();
            else if (guid == SuperTDBConstants.GUID_LCDOBJ)
                cipObject = new LCDObject();
            else if (guid == SuperTDBConstants.GUID_TCPIP)
                cipObject = new TCPIPObject();
            else if (guid == SuperTDBConstants.GUID_EthernetLink)
                cipObject = new EthernetLinkObject();
            else if (guid == SuperTDBConstants.GUID_CIPMotionStatus)
            {
                cipObject = new CIPMotionStatus(334);
            }
            else if (guid == SuperTDBConstants.GUID_CIPMotionEngineDiag)
            {
                cipObject = new CIPMotionEngineDiag();
            }
            else if (guid == SuperTDBConstants.GUID_CIPMotion)
            {
                // The motion and function-block motion objects are built from the database's
                // current Motion and FBMotion data, so they reflect whichever product SuperTDB has
                // loaded when this runs.
                cipObject = new CIPMotion(SuperTDB.Instance.Motion);
            }
            else if (guid == SuperTDBConstants.GUID_ExpansionIOConfig)
            {
                cipObject = new ExpansionIOConfig();
            }
            else if (guid == SuperTDBConstants.GUID_ExpansionIOAutoConfig)
            {
                cipObject = new ExpansionIOAutoConfig();
            }
            else if (guid == SuperTDBConstants.GUID_ExpansionIOInputData)
            {
                cipObject = new ExpansionIOInputData();
            }
            else if (guid == SuperTDBConstants.GUID_CIPFBMotion)
            {
                cipObject = new CIPFBMotion(SuperTDB.Instance.FBMotion);
            }
            else if (guid == SuperTDBConstants.GUID_MotionHSCApplicationCIP)
            {
                cipObject = new MotionHSCApplicationCIP();
            }
            else if (guid == SuperTDBConstants.GUID_HSCInstructionCIP)
            {
                cipObject = new HSCInstructionsCIP();
            }
            else if (guid == SuperTDBConstants.GUID_RemoteLCDConfig)
                cipObject = new RemoteLCDConfig();
            else if (guid == SuperTDBConstants.GUID_RemoteLCDBootConfig)
                cipObject = new RemoteLCDBootMessageConfig();
            else if (guid == SuperTDBConstants.GUID_DatalogConfig)
                cipObject = new DatalogObject(new DLG_Manager(new DLGRCP_Config(), ProductFamilyName));
            else if (guid == SuperTDBConstants.GUID_RecipeConfig)
                cipObject = new RecipeObject(new RCP_Manager(new DLGRCP_Config(), ProductFamilyName));
            else if (guid == SuperTDBConstants.GUID_DataProtectionConfig)
                cipObject = new DataProtectionConfig();
            else if (guid == SuperTDBConstants.GUID_MiscellaneousConfig)
                cipObject = new MiscellaneousConfiguration();
            else if (guid == SuperTDBConstants.GUID_MiscellaneousConfig2)
                cipObject = new MiscellaneousConfiguration2();

            return cipObject;
        }

        #region Private Methods
        /// <summary>
        /// Updates the properties that can be access by bit mask if available.
        /// </summary>
        private void UpdateDerivedProperties()
        {
            // -1 is the "not loaded" marker set by PreInitialize. While it holds, the three types
            // stay null, so the public InputType, OutputType and PowerSupplyType properties report
            // RESERVED instead of fields decoded from a meaningless value.
            if (BaseProductType != -1)
            {
                // BaseProductType packs three 4-bit fields: bits 8-11 are the input type, bits 4-7
                // the output type and bits 0-3 the power supply type. For example 0x0321 gives
                // input 3, output 2 and power supply 1.
                inputType = (ControllerInputType)(BitMath.Bits((int)BaseProductType, 8, 11));
                outputType = (ControllerOutputType)(BitMath.Bits((int)BaseProductType, 4, 7));
                powerSupplyType = (ControllerPowerSupplyType)(BitMath.Bits((int)BaseProductType, 0, 3));
                return;
            }

            // Clearing all three types here keeps them in step with BaseProductType when the
            // controller is reset. Otherwise types decoded for an earlier product would survive a
            // re-initialize.
            inputType = null;
            outputType = null;
            powerSupplyType = null;
        }
        #endregion Private Methods
    }
}
