/*
 * Reads a device file that lists expansion modules into two parallel arrays, where index i in both
 * describes the same module: an IO object header and an
 * ExpansionIOAutoConfigurationStructureElement. SyncWithExpansionIOConfig then reconciles the
 * project's ExpansionIOConfig with this list. It first deletes project modules that match no
 * reported entry, then adds each reported entry whose object type is not 5 and which the project
 * lacks. To add an entry it asks the IO module manager for a catalog module and falls back to a
 * generic dictionary when none is found. Matching in both directions uses vendor ID, product type,
 * product code and module number.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
    using SELDALOR.IOFramework;
    using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Expansion IO Auto Configuration
    /// </summary>
    [TypeVersion("9.0")]
    [Serializable]
    public class ExpansionIOAutoConfig : CIPFile
    {
        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ExpansionIOAutoConfig() : this(null)
        {          
        }        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">IdeviceData Interface</param>
        public ExpansionIOAutoConfig(IMicro800Data data) 
                        : base(333, 0u, data)
        {  
            // The arrays start null, not empty. With NumberOfObjects at 0, every loop over them is
            // skipped until FromPacket allocates them. Syncing at that point finds no reported
            // entry, so every project module would be listed for deletion.
            FileSize = 0;
            NumberOfObjects = 0;
            IOObjectAutoStructureElements = null;
            ExpansionIOAutoStructureElements = null;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets/Sets NumberOfObjects
        /// </summary>
        public UInt16 NumberOfObjects { get; set; }

        /// <summary>
        /// Gets/Sets IOObjectAutoStructureElements
        /// </summary>
        public IOObjectStructureElement[] IOObjectAutoStructureElements { get; set; }

        /// <summary>
        /// Gets/Sets ExpansionIOAutoStructureElement
        /// </summary>
        public ExpansionIOAutoConfigurationStructureElement[] ExpansionIOAutoStructureElements { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Get the guid
        /// </summary>
        /// <returns>Unique Guid</returns>
        public override Guid GetGuid()
        {
            // Other code finds objects by such GUIDs, as SyncWithExpansionIOConfig does when it
            // looks up GUID_ExpansionIOConfig.
            return SuperTDBConstants.GUID_ExpansionIOAutoConfig;
        }

        /// <summary>
        /// Fill ExpansionIOAutoavailable for that controll from fields
        /// </summary>
        /// <param name="cmd">CIP Command</param>
        /// <param name="data">Response data</param>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Null and empty buffers are rejected before any stream is opened.
            if (data == null)
            {
                throw new ArgumentNullException("IOAutoConfig.FromPacket(byte[] data");
            }

            if (data.Length == 0)
            {
                throw new ArgumentException("IOAutoConfig.FromPacket(byte[] data");
            }

            using (var ms = new MemoryStream(data))
            {
                // The byte order follows the controller flag in SuperTDB, so the same parse serves
                // controllers of either endianness.
                using (var reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
                {
                    // The header is two 16-bit words: a file size, which is stored but does not
                    // bound the reads, followed by the object count that sizes both arrays.
                    this.FileSize = reader.ReadUInt16();

                    this.NumberOfObjects = reader.ReadUInt16();

                    // The packet carries all IO object headers first as one block, followed by all
                    // expansion entries. These two loops must therefore stay in this order.
                    this.IOObjectAutoStructureElements = new IOObjectStructureElement[this.NumberOfObjects];

                    for (int i = 0; i < this.NumberOfObjects; i++)
                    {
                        // Each header is created as an Expansion type with zero arguments before
                        // its own FromPacket reads it. The IOObjectType it then exposes is the
                        // value that the sync methods test against 5.
                        this.IOObjectAutoStructureElements[i] = new IOObjectStructureElement(null, IOObjectStructureElement.eIOType.Expansion, 0);
                        this.IOObjectAutoStructureElements[i].FromPacket(reader);
                    }

                    // Entry i pairs with header i, and both arrays hold exactly NumberOfObjects
                    // items.
                    this.ExpansionIOAutoStructureElements = new ExpansionIOAutoConfigurationStructureElement[this.NumberOfObjects];

                    for (int i = 0; i < this.NumberOfObjects; i++)
                    {
                        this.ExpansionIOAutoStructureElements[i] = new ExpansionIOAutoConfigurationStructureElement();
                        this.ExpansionIOAutoStructureElements[i].FromPacket(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Only run-mode upload yields info, listing GUID_Upload with the value 26; any other kind
        /// returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            IUploadDownloadInfo rtn = null;
            if (uploadDownloadType == eUploadDownload.UploadRunmode)
            {
                rtn = new UploadDownloadInfo(eUploadDownload.UploadRunmode,
                    new List<Guid> { SuperTDBConstants.GUID_Upload},
                    26);
            }


            return rtn;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash code value for type</returns>
        public override int GetHashCode()
        {
            // Only the base hash is used, so the count and the arrays compared in Equals have no
            // effect on it.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether object specified is equal to current object.
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>True, if objects are equal, otherwise; false</returns>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            bool isEqual = false;

            // The base fields must match first. Only then are the object count and both arrays
            // compared through Utility.ArrayCompare.
            if (base.Equals(obj))
            {
                ExpansionIOAutoConfig cfg = obj as ExpansionIOAutoConfig;
                if (cfg != null)
                {
                    isEqual = this.NumberOfObjects == cfg.NumberOfObjects &&
                       Utility.ArrayCompare(this.IOObjectAutoStructureElements, cfg.IOObjectAutoStructureElements) &&
                       Utility.ArrayCompare(this.ExpansionIOAutoStructureElements, cfg.ExpansionIOAutoStructureElements);
                }
            }

            return isEqual;
        }

        /// <summary>
        /// Returns the number of modules deleted plus the number added, and returns 0 when the
        /// project has no ExpansionIOConfig. The add list is built only after the deletions, so
        /// additions are checked against the already-trimmed project list. For example, if the
        /// project has modules A and B and the device reports B and C, then A is deleted, C is
        /// added and the result is 2.
        /// </summary>
        public int SyncWithExpansionIOConfig()
        {
            int rtn = 0;
            // This may be null. There is then no project list to sync, so nothing is deleted or
            // added and 0 is returned.
            ExpansionIOConfig expansionIOCfg = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            if (expansionIOCfg == null)
            {
                return rtn;
            }

            // The delete list is built in full before anything is deleted, so the deletions do not
            // change the sequence being iterated.
            foreach (IOObjectExpansion expansionIOModule in this.GetDeleteModuleList(expansionIOCfg))
            {
                expansionIOCfg.DeleteExpansionIOModule((uint)expansionIOModule.GetSlotID());
                ++rtn;
            }

            foreach (IDictionary<string,object> configData in this.GetAddedModuleList(expansionIOCfg))
            {
                expansionIOCfg.AddExpansionModule(configData);
                ++rtn;
            }

            return rtn;
        }

        /// <summary>
        /// Builds one configuration dictionary for each reported entry that is not object type 5
        /// and has no match in the project. Because the project check never matches a ModuleNumber
        /// of 0, such an entry is always added when its type is not 5.
        /// </summary>
        private IList<IDictionary<string, object>> GetAddedModuleList(ExpansionIOConfig expansionIOCfg)
        {
            IList<IDictionary<string, object>> rtn = new List<IDictionary<string, object>>();

            for (int i = 0; i < this.NumberOfObjects; ++i)
            {
                ExpansionIOAutoConfigurationStructureElement expansionIOAutoConfigurationStructureEle = this.ExpansionIOAutoStructureElements[i];

                if ((this.IOObjectAutoStructureElements[i].IOObjectType != 5) &&
                    (!this.IsAutoConfigElementExisted(expansionIOCfg, expansionIOAutoConfigurationStructureEle)))
                {
                    // The module manager is fetched from the singleton service provider once for
                    // each entry to be added.
                    var ioModuleKeeper = (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
                    var ioModuleMgr = (IIOModuleManager)ioModuleKeeper.IOModuleMgr;
                    // The slot ID is derived from the module number, and the manager receives
                    // slotID - 1, so slot 1 is passed as 0. A slot ID of 0 would wrap to 65535 in
                    // the ushort cast.
                    uint slotID = ExpansionIOConfig.GetSlotID(expansionIOAutoConfigurationStructureEle.ModuleNumber);
                    var ioModule = ioModuleMgr.GetSuitableIOModule(
                        expansionIOAutoConfigurationStructureEle.VendorID,
                        expansionIOAutoConfigurationStructureEle.ProductType,
                        expansionIOAutoConfigurationStructureEle.ProductCode,
                        (ushort)(slotID - 1));
                    // With no catalog match, a generic dictionary built from the raw entry is
                    // used. Otherwise the project's formatter builds the dictionary from the
                    // catalog module and the slot.
                    if (ioModule == null)
                    {
                        var configDataUnknowModule = GetUnknowModuleConfigData(expansionIOAutoConfigurationStructureEle);
                        rtn.Add(configDataUnknowModule);
                    }
                    else
                    {
                        var configData = expansionIOCfg.FormatExpasnionIOConfigData(ioModule, slotID);
                        rtn.Add(configData);
                    }
                }
            }

            return rtn;
        }

        /// <summary>
        /// Builds the keys that AddExpansionModule receives for a module the catalog does not know.
        /// It copies the identity, the channel counts and the optional flag from the entry, and
        /// declares no IO data through SizeOfIOData 0 and an empty Data array. Each value keeps its
        /// own type (ushort, byte or bool), boxed as object.
        /// </summary>
        private static IDictionary<string, object> GetUnknowModuleConfigData(ExpansionIOAutoConfigurationStructureElement expansionIOAutoConfigurationStructureEle)
        {
            IDictionary<string, object> rtn = new Dictionary<string, object>();

            rtn.Add("ModuleID",
                expansionIOAutoConfigurationStructureEle.ModuleNumber);

            rtn.Add("NumberOfOutputChannels",
                expansionIOAutoConfigurationStructureEle.NumberOfOutputChannel);

            rtn.Add("NumberOfInputChannels",
                expansionIOAutoConfigurationStructureEle.NumberOfInputChannel);

            rtn.Add("IsOptionalModule",
                expansionIOAutoConfigurationStructureEle.IsOptionalModule);

            rtn.Add("VendorID",
                expansionIOAutoConfigurationStructureEle.VendorID);

            rtn.Add("ProductType",
                expansionIOAutoConfigurationStructureEle.ProductType);

            rtn.Add("ProductCode",
                expansionIOAutoConfigurationStructureEle.ProductCode);

            rtn.Add("SeriesRev",
                expansionIOAutoConfigurationStructureEle.SeriesRevision);

            rtn.Add("SizeOfIOData",
                0);

            rtn.Add("Data", new byte[0]);

            return rtn;
        }

        /// <summary>
        /// Lists every project module that has no matching reported entry, and returns an empty
        /// list when the project config is null.
        /// </summary>
        private IList<IOObjectExpansion> GetDeleteModuleList(ExpansionIOConfig expansionIOCfg)
        {
            IList<IOObjectExpansion> rtn = new List<IOObjectExpansion>();

            if (expansionIOCfg == null)
            {
                return rtn;
            }

            foreach (IOObject ioObject in expansionIOCfg.ExpansionIOConfigs)
            {
                 IOObjectExpansion ioObjectExpansion = ioObject as IOObjectExpansion;
                 ExpansionIOConfigElement ioObjectExpansionConfig = ioObjectExpansion.GetConfigElement() as ExpansionIOConfigElement;
               
                if (!this.IsAutoConfigElementExisted(ioObjectExpansionConfig))
                {
                    rtn.Add(ioObjectExpansion);
                }
            }
  
            return rtn;
        }

        /// <summary>
        /// Scans the project's modules for one whose config element matches the entry on vendor ID,
        /// product type, product code and module number, and stops at the first match. Elements
        /// that are not ExpansionIOConfigElement are skipped.
        /// </summary>
        private bool IsAutoConfigElementExisted(ExpansionIOConfig expansionIOCfg,
            ExpansionIOAutoConfigurationStructureElement expansionIOAutoConfigurationStructureEle)
        {
            bool rtn = false;

            if (expansionIOCfg == null)
            {
                return false;
            }

            foreach (IOObject ioObject in expansionIOCfg.ExpansionIOConfigs)
            {
                // This test does not depend on the loop item, so an entry with ModuleNumber 0
                // skips every iteration and the method returns false.
                if (expansionIOAutoConfigurationStructureEle.ModuleNumber != 0)
                {
                    ExpansionIOConfigElement ioObjectExpansionConfig = ioObject.GetConfigElement() as ExpansionIOConfigElement;

                    if (ioObjectExpansionConfig != null &&
                        expansionIOAutoConfigurationStructureEle.VendorID == ioObjectExpansionConfig.VendorID &&
                        expansionIOAutoConfigurationStructureEle.ProductType == ioObjectExpansionConfig.ProductType &&
                        expansionIOAutoConfigurationStructureEle.ProductCode == ioObjectExpansionConfig.ProductCode &&
                        expansionIOAutoConfigurationStructureEle.ModuleNumber == ioObjectExpansionConfig.ModuleID)
                    {
                        rtn = true;
                        break;
                    }                    
                }
            }

            return rtn;
        }


        /// <summary>
        /// Performs the reverse check: whether any reported entry outside object type 5 matches
        /// this project element on the same four keys. Unlike the other overload, it does not
        /// exclude ModuleNumber 0, so a project element with ModuleID 0 can match an entry whose
        /// module number is 0.
        /// </summary>
        private bool IsAutoConfigElementExisted(ExpansionIOConfigElement ioObjectExpansionConfig)
        {
            bool rtn = false;

            for (var i = 0; i < this.NumberOfObjects; i++)
            {
                var ioElement = this.ExpansionIOAutoStructureElements[i];
                // Type-5 entries are ignored here as well, so a project module that matches only
                // such an entry is listed for deletion.
                if ((this.IOObjectAutoStructureElements[i].IOObjectType != 5) &&
                    (ioObjectExpansionConfig.VendorID == ioElement.VendorID &&
                    ioObjectExpansionConfig.ProductType == ioElement.ProductType &&
                    ioObjectExpansionConfig.ProductCode == ioElement.ProductCode &&
                    ioObjectExpansionConfig.ModuleID == ioElement.ModuleNumber))
                {
                    rtn = true;
                    break;
                }
            }

            return rtn;
        }

        #endregion Methods
    }
}
