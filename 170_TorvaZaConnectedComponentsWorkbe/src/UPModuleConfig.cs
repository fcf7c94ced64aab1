/*
 * Holds the module ID, vendor ID and revision that identify a plug-in module, reads and writes
 * them as three 16-bit values in a packet, and resolves them to a module description. Resolution
 * tries the SuperTDB catalog first, then the I/O module keeper service, and falls back to a
 * placeholder "unknown" module built from the three IDs. For an HSC I/O module with a known slot,
 * the UPModule getter also sets the output channel count from the motion/HSC application mode
 * configured for that slot in the device's MotionHSCApplicationCIP object. Equality compares only
 * the three IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SELDALOR.IOFramework;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Xml.Serialization;
using IUPIOModule = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IUPIOModule;
using UPModule = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPModule;
using UPIOModule = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UPIOModule;
using MajorMinorRevision = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.MajorMinorRevision;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class UPModuleConfig : IPacketElement
    {
        private ushort moduleID_;
        /// <summary>
        /// Output channel counts the UPModule getter forces onto an HSC I/O module: 16 in FBMotion
        /// mode and 0 in HSCCounting mode.
        /// </summary>
        const int FBMotionNumOfOuputChan = 16;
        const int HscCountingNumOfOuputChan = 0;

        [TypeConverter(typeof (HexTypeConverter))]
        public ushort ModuleID
        {
            get { return moduleID_; }
            set
            {
                // Only a real change runs the reset below, so setting 65535 a second time leaves
                // VendorID and Revision as they are.
                if(moduleID_ != value)
                {
                    moduleID_ = value;
                    // An ID of 65535 resets VendorID and Revision to 0. FromPacket reads ModuleID
                    // first, so the vendor and revision from the packet still overwrite this
                    // reset.
                    if (moduleID_ == 65535)
                    {
                        this.VendorID = 0;
                        this.Revision = 0;
                    }
                }
            }
        }


        [TypeConverter(typeof (HexTypeConverter))]
        public ushort VendorID { get; set; }

        [TypeConverter(typeof (HexTypeConverter))]
        public ushort Revision { get; set; }

        /// <summary>
        /// Not serialized to XML. When it is null, the UPModule getter skips the HSC channel
        /// adjustment.
        /// </summary>
        [XmlIgnore]
        public int? Slot { get; set; }

        public virtual IUPModule UPModule
        {
            get
            {
                // The module is looked up again on every read. The as-cast gives null if the
                // result is not a UPModule, and then null is returned.
                var upModule = GetUPModule(VendorID, ModuleID, Revision) as UPModule;
                if (upModule != null)
                {
                    if (this.Slot.HasValue && PPICDConstants.IsUPIOHSC((ushort) upModule.PhysicalID))
                    {
                        var upIoModule = upModule as UPIOModule;
                        // Example: an HSC module with Slot 0 whose entry for SlotID 1 is in
                        // HSCCounting mode gets 0 output channels, and in FBMotion mode it gets
                        // 16. When no mode is found, the catalog count is kept.
                        if (GetHscConfigurationMode(upIoModule, Slot.Value) == eMotionHscMode.HSCCounting && upIoModule != null)
                        {
                            upIoModule.NumOutputChan = HscCountingNumOfOuputChan;
                        }

                        if (GetHscConfigurationMode(upIoModule, Slot.Value) == eMotionHscMode.FBMotion && upIoModule!=null)
                        {
                            upIoModule.NumOutputChan = FBMotionNumOfOuputChan;
                        }

                        return upIoModule;
                    }
                }
            
                return upModule;
            }
        }

        /// <summary>
        /// The field order ModuleID, VendorID, Revision must match the order FromPacket reads them
        /// in.
        /// </summary>
        public void ToPacket(OptimusWriter writer)
        {
            writer.Add(ModuleID);
            writer.Add(VendorID);
            writer.Add(Revision);
        }

        public void FromPacket(OptimusReader reader)
        {
            ModuleID = reader.ReadUInt16();
            VendorID = reader.ReadUInt16();
            Revision = reader.ReadUInt16();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            UPModuleConfig objConverted = obj as UPModuleConfig;
            if (objConverted == null)
            {
                return false;
            }

            // Slot is not part of equality, so the same module in different slots compares equal.
            return this.ModuleID == objConverted.ModuleID &&
                   this.VendorID == objConverted.VendorID &&
                   this.Revision == objConverted.Revision;
        }

        /// <summary>
        /// Asks the I/O module keeper service for a module by vendor, physical ID and revision. Any
        /// error text comes back from that service through errMsg.
        /// </summary>
        public static IIOModule GetUPIOModule(UInt16 vendorID, UInt16 upIOPhysicalID, UInt16 revision, out string errMsg)
        {
            var moduleKeeper =
                (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
            IIOModule upModule = moduleKeeper.IOModuleMgr.GetIOModule(vendorID, upIOPhysicalID, revision, out errMsg);

            return upModule;
        }

        /// <summary>
        /// Uses the same service, keyed by vendor, product type, product code and series revision.
        /// </summary>
        public static IIOModule GetIOModule(UInt16 venderID, UInt16 productType, UInt16 productCode, UInt16 seriesRevision)
        {
            var moduleKeeper =
                (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
            return moduleKeeper.IOModuleMgr.GetIOModule(null, venderID, productType, productCode, seriesRevision);
        }

        /// <summary>
        /// Copies catalog data from an IIOModule into a new UPIOModule when UpModuleID is a UP I/O
        /// ID, and otherwise into a plain UPModule. Only the I/O variant gets channel counts,
        /// configuration size, default configuration bytes, UI support and product type. Throws
        /// when module is null.
        /// </summary>
        public static UPModule FormatUPModule(IIOModule module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("Parameter of module is null!");
            }
            UInt16 upPhysicalID = (UInt16)module.UpModuleID;
            
            var upModule = PPICDConstants.IsUPIO(upPhysicalID) ? new UPIOModule() : new UPModule();
            upModule.Name = module.CatalogName;
            upModule.VendorID = module.VendorID;
            upModule.ProductType = module.ProductType;
            upModule.ProductCode = module.ProductCode;
            upModule.ModuleRev = module.ModuleRevision;
            upModule.PhysicalID = upPhysicalID;
            upModule.FWOSRevision = new MajorMinorRevision((ushort)module.MinFWOSVersion.MajorRevision,
                (ushort)module.MinFWOSVersion.MinorRevision);
            upModule.Description = module.Description;
            if (upModule is UPIOModule)
            {
                (upModule as UPIOModule).NumInputChan = module.InputDataCount;
                (upModule as UPIOModule).NumOutputChan = module.OutputDataCount;
                (upModule as UPIOModule).NumInputConfigChan = module.NumOfInputs;
                (upModule as UPIOModule).NumOutputConfigChan = module.NumOfOutputs;
                (upModule as UPIOModule).NumOfConfigByte = module.NumOfConfigData;
                (upModule as UPIOModule).DefConfData =
                    new List<byte>((byte[])(module.DataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED")));
                (upModule as UPIOModule).UISupport = module.UISupport;
                (upModule as UPIOModule).Type = GetUPModuleType(module);
            }

            return upModule;
        }
        
        /// <summary>
        /// Returns the configured mode, or null when the module is null, is not an HSC, SuperTDB
        /// does not support HSC instruction mode, the device has no MotionHSCApplicationCIP object,
        /// or no entry matches the slot.
        /// </summary>
        private eMotionHscMode? GetHscConfigurationMode(IUPIOModule ioModule, int slot)
        {
            if(ioModule == null)
            {
                return null;
            }

            if (!PPICDConstants.IsUPHSC((UInt16)ioModule.PhysicalID))
            {
                return null;
            }

            if (!SuperTDB.Instance.IsHscInstructionModeSupported)
            {
                return null;
            }

 
            var cipObj = DeviceInfo.Instance.FindObject<MotionHSCApplicationCIP>(SuperTDBConstants.GUID_MotionHSCApplicationCIP);
            if (cipObj == null)
            {
                return null;
            }

            // Entries are matched on slot + 1, so Slot 0 finds the entry with SlotID 1.
            int physicalSlot = slot + 1;

            var hscInfo = cipObj.ConfiguredMotionHSC.FirstOrDefault(x  => x.SlotID == physicalSlot);

            if (hscInfo == null)
            {
                return null;
            }
       
            return hscInfo.MotionHSCApplicationMode;
        }

        /// <summary>
        /// The category flags are tested in the order analog, digital, motion, so a module with
        /// several flags takes the first match. An HSC ID with none of these flags counts as
        /// Analog, and anything else yields -1 cast to UPModuleProductType.
        /// </summary>
        private static UPModuleProductType GetUPModuleType(IIOModule module)
        {
            if ((module.Category & Categories.analog) != 0)
            {
                return UPModuleProductType.Analog;
            }
            if ((module.Category & Categories.digital) != 0)
            {
                return UPModuleProductType.Digital;
            }
            if ((module.Category & Categories.motion) != 0)
            {
                return UPModuleProductType.Motion;
            }

            if (PPICDConstants.IsUPHSC((ushort)module.ModuleID))
            {
                return UPModuleProductType.Analog;
            }

            return (UPModuleProductType)(-1);
        }

        /// <summary>
        /// Returns null only when the physical ID is not a UP module ID. Otherwise the chain ends
        /// in CreateUnknownUPModule, which always builds a new object, so the result is non-null.
        /// </summary>
        public static IUPModule GetUPModule(UInt16 vendorID, UInt16 upIOPhysicalID, UInt16 revision)
        {
            if (!PPICDConstants.IsUPModule(upIOPhysicalID))
            {
                return null;
            }

            IUPModule module = GetUPModuleObjFromSuperTdb(vendorID, upIOPhysicalID, revision);
            if (module != null)
            {
                return module;
            }

            // Reached only when SuperTDB does not list the module as supported.
            module = GetUPModuleObjFromMsp(vendorID, upIOPhysicalID, revision);
            if (module != null)
            {
                return module;
            }

            module = CreateUnknownUPModule(vendorID, upIOPhysicalID, revision);

            return module;
        }

        private static IUPModule GetUPModuleObjFromMsp(UInt16 vendorID, UInt16 upIOPhysicalID, UInt16 revision)
        {
            IUPModule module = null;
            string errMsg;
            // errMsg is not used here. A null result lets the caller fall back to a placeholder.
            var ioModule = GetUPIOModule(vendorID, upIOPhysicalID, revision, out errMsg);
            if (ioModule != null)
            {
                module = FormatUPModule(ioModule);
            }
            return module;
        }

        private static IUPModule GetUPModuleObjFromSuperTdb(UInt16 vendorID, UInt16 upIOPhysicalID, UInt16 revision)
        {
            IUPModule module = null;
            if (SuperTDB.Instance.IsSupportedUPM(vendorID, upIOPhysicalID, revision))
            {
                // A supported module that is not valid for the FWOS yields the placeholder here,
                // so the keeper service is not consulted for it.
                module = SuperTDB.Instance.IsValidUPModuleForFWOS(vendorID, upIOPhysicalID, revision)
                    ? SuperTDB.Instance.GetUPModule(vendorID, upIOPhysicalID, revision)
                    : CreateUnknownUPModule(vendorID, upIOPhysicalID, revision);
            }
            return module;
        }

        /// <summary>
        /// Picks UPIOModule for UP I/O IDs, so callers that cast to UPIOModule, such as the
        /// UPModule getter, still get an object of that type.
        /// </summary>
        private static IUPModule CreateUnknownUPModule(UInt16 vendorID, UInt16 upPhysicalID, UInt16 revision)
        {
            if (PPICDConstants.IsUPIO(upPhysicalID))
            {
                return CreateUnknownUPModule<UPIOModule>(vendorID, upPhysicalID, revision);
            }
            return CreateUnknownUPModule<UPModule>(vendorID, upPhysicalID, revision);
        }

        private static IUPModule CreateUnknownUPModule<T> (UInt16 vendorID, UInt16 upPhysicalID, UInt16 revision)
            where T : UPModule, new()
        {
            T module = new T();
            // The name comes from a localized resource and FWOSRevision is a fixed "0.1". Only the
            // three requested IDs are copied in, and product type, product code and description
            // are not set here.
            module.Name = PresentationAndUIRes.UPM2080Unknown;
            module.PhysicalID = upPhysicalID;
            module.VendorID = vendorID;
            module.ModuleRev = revision;
            module.FWOSRevision = new MajorMinorRevision("0.1");
            return module;
        }
    }
}
