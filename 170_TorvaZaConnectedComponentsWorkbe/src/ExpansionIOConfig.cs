/*
 * Holds a controller's expansion I/O configuration: a list of I/O objects, one per occupied
 * expansion slot, plus an object count and a baud rate value. It converts that state to and from
 * the packet layout that FromPacket reads and ToPacket writes. Each module's slot is encoded in
 * its config ModuleID through GetNEOModuleID, and FindModule locates modules by that ID. The add,
 * move, insert, delete and slide operations therefore work by rewriting ModuleIDs and placing
 * objects in slot order. Each public edit ends in OnConfigurationChanged, which recomputes scan
 * values for every module before raising ConfigurationChanged with 0-based slots and any sliding
 * actions. XML save and load go through PreXmlSerialization and PostXmlDeserialization.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.IO;
using System.Xml.Serialization;

using Utilities = TorvaZa.ConnectedComponentsWorkbench.Utilities;
using DeviceConfigurationServiceInterface = TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using Micro800Metadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Micro800Type = SELDALOR.AutomationInterface.Micro800.Types;

using IOFramework = SELDALOR.IOFramework;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// XmlInclude lets the XML serializer accept IOObjectExpansion instances stored in the IOObject
    /// list.
    /// </summary>
    [Utilities.TypeVersion("9.0")]
    [Serializable, XmlInclude(typeof(IOObjectExpansion))]
    public class ExpansionIOConfig : CIPFile
    {
        #region Constants
        /// <summary>
        /// Members take values 0 to 8 in order, so MaximumPossible is 0 and _16Mbps is 8.
        /// ExpansionIOBaudRate itself is a plain UInt16, so nothing ties the stored value to this
        /// enum.
        /// </summary>
        public enum eExpansionIOBaudRate : int
        {
            /// <summary> Maximum possible baudrate </summary>
            MaximumPossible,
            /// <summary> 125Kbps </summary>
            _125Kbps,
            /// <summary> 250Kbps </summary>
            _250Kbps,
            /// <summary> 500Kbps </summary>
            _500Kbps,
            /// <summary> 1M </summary>
            _1Mbps,
            /// <summary> 2M </summary>
            _2Mbps,
            /// <summary> 4M </summary>
            _4Mbps,
            /// <summary> 8M </summary>
            _8Mbps,
            /// <summary> 16M </summary>
            _16Mbps,
        }
        #endregion

        #region Events
        /// <summary>
        /// The field target keeps subscribers out of binary serialization of this [Serializable]
        /// class. Handlers must be attached again on any instance produced by deserialization.
        /// </summary>
        [field: NonSerialized]
        public event ConfigChangedHandler ConfigurationChanged;
        /// <summary>
        /// Handlers receive this config as the sender and the event arguments built in
        /// OnConfigurationChanged.
        /// </summary>
        public delegate void ConfigChangedHandler(object obj, DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs eventArg);
        #endregion

        /// <summary>
        /// A single logger is shared by all instances and created lazily by the Logger property on
        /// first use.
        /// </summary>
        private static SELDALOR.Logger.CCWLogger logger;
        private static SELDALOR.Logger.CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    // GetCurrentMethod runs inside the property getter, so DeclaringType resolves
                    // to ExpansionIOConfig and the logger is keyed by this class.
                    logger = SELDALOR.Logger.CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return ExpansionIOConfig.logger;
            }
        }

        /// <summary>
        /// Transform a given expansion slot ID into a Module ID in the logical view. 
        /// </summary>
        /// <param name="slot"> It is 1-based.</param>
        /// <returns> 1-based </returns>
        public static ushort GetNEOModuleID( uint slot )
        { 
            // ORs 0x20 into the slot and keeps the low byte; slot 3 gives 0x23, which is 35.
            // GetSlotID reverses this only for slots 0 to 31, because higher slot bits overlap or
            // are masked away.
            return (ushort)((0x20 | slot) & 0xff); 
        }

        /// <summary>
        /// Retrieve an expansion slot ID from a Module ID in the logical view.
        /// </summary>
        /// <param name="moduleID"> It is 1-based.</param>
        /// <returns> 1-based </returns>
        public static uint GetSlotID(ushort moduleID)
        {
            // Keeps the low five bits, so module ID 0x23 gives slot 3 and the 0x20 flag added by
            // GetNEOModuleID is dropped.
            return moduleID & 0x1Fu; 
        }

        /// <summary>
        /// One factory is shared by every instance. It turns the dictionaries built by the
        /// FormatExpasnionIOConfigData methods, or received from callers, into IOObjectExpansion
        /// objects.
        /// </summary>
        private static ExpansionObjectFactory expansionObjectFactory = new ExpansionObjectFactory();

        /// <summary>
        /// The XML serializer needs this parameterless constructor. Objects loaded from XML
        /// therefore start with the defaults set in the next constructor before their saved
        /// properties are applied.
        /// </summary>
        public ExpansionIOConfig()
            : this(null)
        { }

        /// <summary>
        /// Default constructor create empty expansion IO config.
        /// </summary>
        public ExpansionIOConfig(Micro800Type.DeviceInfo.IMicro800Data controllerData)
            : base(332, 255u, controllerData)
        {
            NumberOfExpansionObjects = 0;
            // The value 8 equals the ordinal of _16Mbps, the last eExpansionIOBaudRate member.
            ExpansionIOBaudRate = 8; //Maximum as default.

            // Sets the two XmlIgnore properties, so they hold these defaults after construction
            // and after XML load.
            this.InitSkipCounterDefaultConfig();
        }

        /// <summary>
        /// This constructor does not set ExpansionIOBaudRate, so it stays 0. It also skips
        /// InitSkipCounterDefaultConfig, so CustomScanPriority keeps its type default rather than
        /// Priority3.
        /// </summary>
        public ExpansionIOConfig(List<IOObject> objs, Micro800Type.DeviceInfo.IMicro800Data controllerData)
            : base(332, 255u, controllerData)
        {
            // A null list is treated as no modules, which gives a count of 0.
            if (objs == null)
            {
                objs = new List<IOObject>();
            }
            // AddRange copies the references into this instance's own list, so later changes to
            // the caller's list do not affect it. The objects themselves are shared.
            this.expansionIOConfigs_.AddRange(objs);
            NumberOfExpansionObjects = (ushort)objs.Count;
        }

        /// <summary>
        /// Fix all offset refer to internal data buffer before serialize to xml
        /// </summary>
        public override void PreXmlSerialization()
        {
            // The base step runs first. ToPacket(null) is then called only for its side effects:
            // it clears and refills each object's fixup table through Fixup and sets FileSize. The
            // returned bytes are discarded.
            base.PreXmlSerialization();
            ToPacket(null);
        }

        /// <summary>
        /// All offsets of nested object's data element must be stored before sorting, because sorting may change the order of io object.
        /// </summary>
        public override void PostXmlDeserialization()
        {
            // After the base class restores its own state, each nested I/O object gets its own
            // post-load step, in list order.
            base.PostXmlDeserialization();
            foreach (IOObject ioObject in ExpansionIOConfigs)
            {
                ioObject.PostXmlDeserialization();
            }
        }

        /// <value>
        /// Gets and Sets the NumberOfExpansionObjects
        /// </value>
        public System.UInt16 NumberOfExpansionObjects
        {
            get;
            set;
        }

        /// <value>
        /// Gets and Sets the ExpansionIOBaudRate
        /// </value>
        public System.UInt16 ExpansionIOBaudRate
        {
            get;
            set;
        }

        /// <value>
        /// Gets and Sets the ExpansionIOConfigs
        /// </value>
        private List<IOObject> expansionIOConfigs_ = new List<IOObject>();
        /// <summary>
        /// Every list entry is written and read as an IOObjectExpansion element. The setter
        /// replaces the backing list instead of copying into it.
        /// </summary>
        [XmlElement(typeof(IOObjectExpansion))]
        public List<IOObject> ExpansionIOConfigs
        {
            get { return expansionIOConfigs_; }
            set { expansionIOConfigs_ = value; }
        }

        /// <summary>
        /// Called only from the controller-data constructor, so the list-based constructor does not
        /// get these values.
        /// </summary>
        private void InitSkipCounterDefaultConfig()
        {
			CustomScanPriority = ScanPriority.Priority3;
            IsSyncInitial = false;
        }

        /// <summary>
        /// Not stored in XML, so after a load it holds whatever the constructor set.
        /// </summary>
        [XmlIgnore]
        public ScanPriority CustomScanPriority { get; set; }

        /// <summary>
        /// Passed to ScanPriorityParser.ParseScanInit for every module that supports scan priority,
        /// so changing it affects the ScanInit values computed by CalculateModuleScanPriority.
        /// </summary>
        [XmlIgnore]
        public bool IsSyncInitial { get; set; }

        /// <summary>
        /// Uses only the base hash, which is enough because Equals returns true only when
        /// base.Equals also holds.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Reference identity returns true at once, before any field or list comparison.
            if (this == obj)
            {
                return true;
            }
            bool res = false;

            if (base.Equals(obj))
            {
                ExpansionIOConfig eIOConfig = obj as ExpansionIOConfig;


                if (eIOConfig != null)
                {
                    // Compares count, baud rate and the module lists element by element in order
                    // through each IOObject's Equals. The same modules in a different order are
                    // not equal, and the two XmlIgnore scan settings are not compared.
                    res = (NumberOfExpansionObjects == eIOConfig.NumberOfExpansionObjects)
                       && (ExpansionIOBaudRate == eIOConfig.ExpansionIOBaudRate)
                       && expansionIOConfigs_.SequenceEqual(eIOConfig.expansionIOConfigs_);
                }
            }

            return res;
        }

        #region Common methods
        /// <summary>
        /// Create the ExpansionIOConfig from the byte packet array.
        /// </summary>
        /// <param name="cmd">CIP service command</param>
        /// <param name="data">byte[] - packet from the IO block driver</param>
        public override void FromPacket(DeviceConfigurationServiceInterface.ICIPServiceCommand cmd, Byte[] data)
        {
            // The packet holds, in order: a UInt16 object count, a UInt16 baud rate, one structure
            // element per object, two UInt16 pattern words when objects exist, and then each
            // object's config element and optional data element.
            using (MemoryStream stream = new MemoryStream(data))
            {
                // Byte order follows SuperTDB's IsBigEndianController setting, the same one
                // ToPacket uses, so reading and writing must run with the same controller
                // selected.
                using (Utilities.OptimusReader reader = new Utilities.OptimusReader(stream, Micro800Metadata.SuperTDB.Instance.IsBigEndianController))
                {
                    this.NumberOfExpansionObjects = reader.ReadUInt16();
                    // ToPacket writes the object count plus one whenever there are objects, so
                    // this undoes it: a stored 3 means 2 objects. Stored values 0 and 1 are kept
                    // as they are.
                    if (this.NumberOfExpansionObjects > 1)
                    {
                        this.NumberOfExpansionObjects--;
                    }
                    this.ExpansionIOBaudRate = reader.ReadUInt16();
                    // Existing modules are discarded, so the packet fully replaces the list.
                    this.expansionIOConfigs_.Clear();

                    // Each structure element is read first, and its IOObjectType decides which
                    // object class receives it.
                    for (int ii = 0; ii < this.NumberOfExpansionObjects; ++ii)
                    {
                        IOObjectStructureElement structureElem = new IOObjectStructureElement(new FixupTable());
                        structureElem.FromPacket(reader);
                        IOObject expansionElem = null;
                        switch (structureElem.IOObjectType)
                        {
                            case (UInt16)IOObjectStructureElement.eIOType.Expansion:
                                expansionElem = new IOObjectExpansion();
                                break;
                            case (UInt16)IOObjectStructureElement.eIOType.ExpansionPowerSupply:
                                expansionElem = new PowerSupplyObjectExpansion();
                                break;
                        }
                        // Any type other than Expansion or ExpansionPowerSupply stops the read
                        // with a NullReferenceException. Modules added to the list before that
                        // point stay in it.
                        if (expansionElem != null)
                        {
                            expansionElem.SetObjectStructureElement(structureElem);
                            this.expansionIOConfigs_.Add(expansionElem);                            
                        }else
                        {
                            Logger.Error("throws NullReferenceException for IOObject is null when read config data and " );
                            throw new System.NullReferenceException( "Bad data in offline file");
                        }
                    }

                    // Read Fix pattern (EnTag)
                    if (this.NumberOfExpansionObjects > 0)
                    {                        
                        // Reads and drops the two pattern words that ToPacket writes after the
                        // structure elements.
                        reader.ReadUInt16();
                        reader.ReadUInt16();
                    }

                    // Read Data section
                    foreach (IOObject ioObject in this.expansionIOConfigs_)
                    {
                        // Config and data sections come in the same order as the structure
                        // elements, so list order must match the packet order.
                        PacketElement packetElem = ioObject.GetConfigElement();
                        packetElem.FromPacket(reader);
                        // A data element is read only when the config element's AddressOffset is
                        // above zero. With an offset of zero, the next bytes belong to the next
                        // object's config element.
                        if (packetElem.AddressOffset > 0)
                        {
                            ioObject.GetDataElement().FromPacket(reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convert the ExpansionIOConfig object into a byte packet array.
        /// </summary>
        /// <returns>byte[] - packet for the IO block driver</returns>
        public override Byte[] ToPacket(DeviceConfigurationServiceInterface.ICIPServiceCommand cmd)
        {
            // Uses the same endianness switch as FromPacket.
            Utilities.OptimusWriter writer = new Utilities.OptimusWriter(Micro800Metadata.SuperTDB.Instance.IsBigEndianController);

            // The count is written one higher when the list is not empty, for example 2 for one
            // module. FromPacket subtracts it again. An empty list writes the count unchanged.
            if (this.expansionIOConfigs_.Count > 0)
            {
                writer.Add((ushort)(this.NumberOfExpansionObjects + 1));
            }
            else
            {
                writer.Add(this.NumberOfExpansionObjects);
            }
            writer.Add(this.ExpansionIOBaudRate);
            foreach (IOObject ioObject in this.expansionIOConfigs_)
            {
                // The fixup table is cleared before the structure element is written. The Fixup
                // calls in the later loop therefore start from an empty table each time ToPacket
                // runs.
                ioObject.FixupTable.Clear();
                ioObject.GetObjectStructureElement().ToPacket(writer);
            }

            // The two pattern words are written only when objects exist, matching the condition
            // FromPacket uses when skipping them.
            if (this.expansionIOConfigs_.Count > 0)
            {
                // Add Fix pattern (EnTag)
                writer.Add((ushort)0x05);
                writer.Add((ushort)0x00);

            }

            // Write config part
            foreach (IOObject ioObject in this.expansionIOConfigs_)
            {
                // Config and data are always written here for each object. Fixup receives the
                // writer only after both are appended.
                ioObject.GetConfigElement().ToPacket(writer);
                ioObject.GetDataElement().ToPacket(writer);
                ioObject.Fixup(writer);
            }

            // FileSize is taken from the total written byte count after all sections are complete.
            FileSize = (byte)writer.Count;
            return writer.Data.ToArray();
        }

        public override DeviceConfigurationServiceInterface.IUploadDownloadInfo GetUploadDownloadInfo(DeviceConfigurationServiceInterface.eUploadDownload uploadDownloadType)
        {
            // Any value other than Download is answered with the Upload GUID and direction.
            if (uploadDownloadType == DeviceConfigurationServiceInterface.eUploadDownload.Download)
            {
                return new UploadDownloadInfo(DeviceConfigurationServiceInterface.eUploadDownload.Download,
                    new List<Guid>() { Micro800Metadata.SuperTDBConstants.GUID_Download },
                    27);

            }
            else
            {
                return new UploadDownloadInfo(DeviceConfigurationServiceInterface.eUploadDownload.Upload,
                    new List<Guid>() { Micro800Metadata.SuperTDBConstants.GUID_Upload },
                    27);
            }
        }

        public override Guid GetGuid()
        {
            return Micro800Metadata.SuperTDBConstants.GUID_ExpansionIOConfig;
        }

        /// <summary>
        /// Firstly, the slot 0 the power expansion module will be valid always. (For 2080Express Controllers, 
        /// slot 0 the power expansion module will be missing, and no slot representation for these 
        /// modules in the System/Workspace File Tree..
        /// </summary>
        public void ValidateExpansionModulesOptionalStatus()
        {
            // Sorting by slot comes first because both marking passes rely on list order matching
            // slot order.
            this.expansionIOConfigs_.Sort((x, y) => x.GetSlotID().CompareTo(y.GetSlotID()));
            for (int i = 0; i < this.expansionIOConfigs_.Count; ++i)
            {
                // Every module is reset to valid before the two passes, so a mark from an earlier
                // call does not persist.
                ExpansionIOConfigElement cfgElement = this.expansionIOConfigs_[i].GetConfigElement() as ExpansionIOConfigElement;
                if (cfgElement != null)
                {
                    cfgElement.IsOptionalStatusValid = true;
                }
            }
            // Taken together, the two passes leave a module valid only if no required module comes
            // after an optional one in slot order. For example, with optional, required, optional
            // in slots 1, 2, 3, slots 1 and 2 become invalid and slot 3 stays valid.
            this.MarkInvalidOptionalModules();
            this.MarkInvalidRequiredModules();
        }

        private void MarkInvalidOptionalModules()
        {
            bool hasInvalidOptionalModule = false;
            // Scans from the highest slot down. Once a required module has been seen, every
            // optional module in a lower slot is marked invalid.
            for (int i = this.expansionIOConfigs_.Count - 1; i >= 0; --i)
            {
                ExpansionIOConfigElement cfgElement = this.expansionIOConfigs_[i].GetConfigElement() as ExpansionIOConfigElement;
                // Objects whose config element is not an ExpansionIOConfigElement are skipped and
                // do not set the flag.
                if (cfgElement != null)
                {
                    if (!cfgElement.IsOptionalModule)
                    {
                        hasInvalidOptionalModule = true;
                        continue;
                    }
                    if (hasInvalidOptionalModule)
                    {
                        cfgElement.IsOptionalStatusValid = false;
                    }
                }
            }
        }

        private void MarkInvalidRequiredModules()
        {
            bool hasOptionalModuleOccur = false;
            // Scans from the lowest slot up. Once an optional module has been seen, every required
            // module in a higher slot is marked invalid.
            for (int i = 0; i < this.expansionIOConfigs_.Count; ++i)
            {
                ExpansionIOConfigElement cfgElement = this.expansionIOConfigs_[i].GetConfigElement() as ExpansionIOConfigElement;
                if (cfgElement != null)
                {
                    if (cfgElement.IsOptionalModule)
                    {
                        hasOptionalModuleOccur = true;
                        continue;
                    }
                    if (hasOptionalModuleOccur)
                    {
                        cfgElement.IsOptionalStatusValid = false;
                    }
                }
            }
        }

        private void AddExpansionModule(IOObjectExpansion expansionModule)
        {
            int slotID = expansionModule.GetSlotID();

            // A module already in the same slot is removed first through DeleteExpansionIOModule,
            // which raises its own Delete event before the add continues.
            IOObject prevExpansionObj = this.FindModule((uint)slotID);
            if (prevExpansionObj != null)
            {
                this.DeleteExpansionIOModule((uint)slotID);
            }
            //insert in proper sorted order.
            bool notInserted = true;
            // Inserts before the first module with a higher slot, or appends when none has one.
            // This keeps the list sorted only if it was sorted before. Modifying the list inside
            // the foreach is followed immediately by break, so enumeration does not continue.
            foreach (IOObject ioObj in this.expansionIOConfigs_)
            {
                if (slotID < ioObj.GetSlotID())
                {
                    this.expansionIOConfigs_.Insert(this.expansionIOConfigs_.IndexOf(ioObj), expansionModule);
                    notInserted = false;
                    break;
                }
            }
            if (notInserted)
            {
                this.expansionIOConfigs_.Add(expansionModule);
            }
            // The count is reset from the list rather than adjusted, which covers the
            // replaced-slot case.
            this.NumberOfExpansionObjects = (UInt16)this.expansionIOConfigs_.Count;
        }

        /// <summary>
        /// oldSlotID: If moving following devices, retriving the oldSlotID is required.
        /// </summary>
        /// <param name="expansionModule"></param>
        /// <param name="slidingActions"></param>
        /// <param name="oldSlotID"></param>
        private void InsertExpansionIO(IOObjectExpansion expansionModule, ref IList<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction> slidingActions, int? oldSlotID)
        {
            // Inserts a module and shifts its neighbours. With no old slot, or when moving to a
            // lower slot, the occupants of the new slot and above move up by one. When moving
            // higher, the modules between the old and new slots move down by one. Each shift of a
            // non-power-supply module adds a SlidingAction pair of logical slot indexes.
            int slotID = expansionModule.GetSlotID();
            // Example without an old slot: modules in slots 1, 2, 3 with a new module for slot 2.
            // Walking from the end, slot 3 becomes 4 and slot 2 becomes 3, and the new module goes
            // in at index 1.
            if (!oldSlotID.HasValue || (slotID < oldSlotID))
            {
                int lastSlotIndex = -1;
                // The backward walk visits the modules at or above the target slot. lastSlotIndex
                // ends at the lowest such index, which is where the new module is inserted.
                for (int i = this.expansionIOConfigs_.Count - 1; i >= 0; --i)
                {
                    if (this.expansionIOConfigs_[i].GetSlotID() >= slotID)
                    {
                        lastSlotIndex = i;
                        // When moving down, modules above the old slot stay in place, because the
                        // gap left by the removed module absorbs the shift. For example, moving
                        // slot 4 to slot 2 among slots 1, 2, 3, 5 shifts slots 2 and 3 up and
                        // leaves 5.
                        if (oldSlotID.HasValue && (this.expansionIOConfigs_[i].GetSlotID() > oldSlotID.Value))
                        {
                            continue;
                        }
                        //Move module
                        ExpansionIOConfigElement cfgElement = this.expansionIOConfigs_[i].GetConfigElement() as ExpansionIOConfigElement;
                        int curSlotID = this.expansionIOConfigs_[i].GetSlotID();
                        int nextSlotID = this.expansionIOConfigs_[i].GetSlotID() + 1;

                        // ExpansionIOUtility receives 0-based slot positions, hence the minus one.
                        // Its results are used as the logical from and to indexes of the sliding
                        // action.
                        int curLogicID = Micro800DeviceDetailsDataModel.ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(this, curSlotID - 1); //1-based
                        int nextModuleLogID = Micro800DeviceDetailsDataModel.ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(this, nextSlotID - 1); //1-based

                        // Power supply modules are renumbered but produce no sliding action.
                        if (!(this.expansionIOConfigs_[i] is PowerSupplyObjectExpansion))
                        {
                            slidingActions.Add(new DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction(curLogicID, nextModuleLogID));
                        }

                        // Moving a module means rewriting its ModuleID to the next slot's encoded
                        // ID. FindModule relies on that ID.
                        cfgElement.ModuleID = GetNEOModuleID((uint)nextSlotID);

                        if ((this.expansionIOConfigs_[i].GetSlotID() - 1) <= slotID)
                        {
                            lastSlotIndex = i;
                        }
                        continue;
                    }
                }

                // With no module at or above the target slot, the new module is appended at the
                // end.
                if (lastSlotIndex != -1)
                {
                    this.expansionIOConfigs_.Insert(lastSlotIndex, expansionModule);
                }
                else
                {
                    this.expansionIOConfigs_.Add(expansionModule);
                }
            }
            else  //(slotID > oldSlotID.Value)
            {
                // Moving to a higher slot, or to the same slot, which also lands here. Example:
                // slot 2 moved to slot 4 among slots 1, 3, 4, 5. Slots 3 and 4 become 2 and 3, and
                // the module is inserted before slot 5.
                int lastSlotIndex = -1;
                for (int i = 0; i < this.expansionIOConfigs_.Count; ++i)
                {
                    // Modules at or below the old slot are untouched.
                    if (this.expansionIOConfigs_[i].GetSlotID() <= oldSlotID.Value)
                    {
                        continue;
                    }
                    // Modules between the old and new slots, the new slot included, move down by
                    // one.
                    if (this.expansionIOConfigs_[i].GetSlotID() <= slotID)
                    {
                        //Move module
                        ExpansionIOConfigElement cfgElement = this.expansionIOConfigs_[i].GetConfigElement() as ExpansionIOConfigElement;
                        int curSlotID = this.expansionIOConfigs_[i].GetSlotID();
                        int prevSlotID = this.expansionIOConfigs_[i].GetSlotID() - 1;
                        int curLogicID = Micro800DeviceDetailsDataModel.ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(this, curSlotID - 1);
                        int prevLogicID = Micro800DeviceDetailsDataModel.ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(this, prevSlotID - 1);

                        if (!(this.expansionIOConfigs_[i] is PowerSupplyObjectExpansion))
                        {
                            slidingActions.Add(new DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction(curLogicID, prevLogicID));
                        }

                        cfgElement.ModuleID = GetNEOModuleID((uint)prevSlotID);
                        continue;
                    }
                    else
                    {
                        // The first module past the new slot marks the insertion index, and the
                        // walk stops there.
                        lastSlotIndex = i;
                        break;
                    }
                }

                if (lastSlotIndex != -1)
                {
                    this.expansionIOConfigs_.Insert(lastSlotIndex, expansionModule);
                }
                else
                {
                    this.expansionIOConfigs_.Add(expansionModule);
                }
            }

            // Any module whose slot now exceeds SuperTDB's NumNEO is dropped. A shift up that
            // pushes the last module past the limit therefore removes it from the configuration.
            this.expansionIOConfigs_.RemoveAll(o => o.GetSlotID() > Micro800Metadata.SuperTDB.Instance.NumNEO);

            // Recounted from the list because modules may have been dropped above.
            this.NumberOfExpansionObjects = (UInt16)this.expansionIOConfigs_.Count;
        }

        /// <summary>
        /// This method implement the "Add new expansion module" action.
        /// Note: Comm adapter change for allowed to update one expansion module one time, the update working flow as following:
        ///         1. Firstly, DeleteExpansionIOModule 
        ///         2. Second? add a new expansion module.
        ///     There will be no MoveExpansion operation, need not care about sliding right of following expansion module.
        /// </summary>
        /// <param name="configData"></param>
        public void AddExpansionModule(IDictionary<string, object> configData)
        {
            // If the factory returns null, nothing is added and no event is raised.
            IOObjectExpansion expansionModule = ExpansionIOConfig.expansionObjectFactory.CreateObject(configData);
            if (expansionModule != null)
            {
                this.AddExpansionModule(expansionModule);
                // The event reports only the new 0-based slot, since an add has no old slot and no
                // sliding.
                this.OnConfigurationChanged(null, expansionModule.GetSlotID() - 1, DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType.AddNew, null);
            }
        }

        /// <summary>
        /// This method implement the "Move expansion module" action.
        /// Note: Comm adapter change for allowed to update one expansion module one time, the update working flow as following:
        ///       1. Firstly, DeleteExpansionIOModule 
        ///       2. Second, InsertExpansion.
        ///     So will no MoveExpansion operation.
        /// </summary>
        /// <param name="oldIndex">start with zero</param>
        /// <param name="newIndex">start with zero</param>
        public void MoveExpansionModule(uint oldIndex, uint newIndex)
        {
            // Indexes are 0-based and slots 1-based, so index 2 means slot 3.
            uint slotID_New = newIndex + 1;
            IOObject new_SameSlotModule = this.FindModule(slotID_New);

            //Remove new same slot module object
            if (new_SameSlotModule != null)
            {
                // Any module already in the target slot is deleted first, which raises a Delete
                // event before the Move event.
                this.DeleteExpansionIOModule(slotID_New);
            }

            // When no IOObjectExpansion occupies the old slot, the list is left as it is, but the
            // count is still recomputed and a Move event is still raised.
            IOObjectExpansion expansionModule = this.FindModule(oldIndex + 1) as IOObjectExpansion;
            if (expansionModule != null)
            {
                this.expansionIOConfigs_.Remove(expansionModule);

                // Rewriting the ModuleID is what relocates the module, and the sorted insert that
                // follows places it by its new slot.
                expansionModule.ConfigElement.ModuleID = GetNEOModuleID(newIndex + 1);

                bool notInserted = true;
                foreach (IOObject ioObj in this.expansionIOConfigs_)
                {
                    if (slotID_New < ioObj.GetSlotID())                    
                    {
                        this.expansionIOConfigs_.Insert(this.expansionIOConfigs_.IndexOf(ioObj), expansionModule);
                        notInserted = false;
                        break;
                    }
                }
                if (notInserted)
                {
                    this.expansionIOConfigs_.Add(expansionModule);
                }       
            }

            this.NumberOfExpansionObjects = (UInt16)this.expansionIOConfigs_.Count;

            this.OnConfigurationChanged((int)oldIndex, (int)newIndex,
                                        DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType.Move, null);
        }

        public void InsertExpansionIO(IDictionary<string, object> configData)
        {
            // A null result from the factory skips both the insert and the event.
            IOObjectExpansion expansionModule = ExpansionIOConfig.expansionObjectFactory.CreateObject(configData);
            if (expansionModule != null)
            {
                IList<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction> actionList = new List<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction>();
                // No old slot is given, so the new module's slot and all higher ones shift up, and
                // the collected sliding actions travel with the InsertNew event.
                this.InsertExpansionIO(expansionModule, ref actionList, null);

                this.OnConfigurationChanged(null, 
                                            expansionModule.GetSlotID() - 1,
                                            DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType.InsertNew, actionList);
            }
        }

        /// <summary>
        /// This method implement the "Insert following modules forward" action.
        /// </summary>
        /// <param name="oldIndex">start with zero</param>
        /// <param name="newIndex">start with zero</param>
        public void InsertExpansionIO(uint oldIndex, uint newIndex)
        {
            // A module must exist at oldIndex + 1. Otherwise expansionModule is null and setting
            // its ModuleID throws a NullReferenceException.
            IOObjectExpansion expansionModule = this.FindModule(oldIndex + 1) as IOObjectExpansion;
            this.expansionIOConfigs_.Remove(expansionModule);
            // The module is taken out of the list and given its target ID before the shift, so the
            // shifting loop does not count it among its neighbours.
            expansionModule.ConfigElement.ModuleID = GetNEOModuleID(newIndex + 1);

            IList<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction> actionList = new List<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction>();
            // oldIndex + 1 is passed as the old 1-based slot, which selects the shift-up or
            // shift-down branch of the private InsertExpansionIO.
            this.InsertExpansionIO(expansionModule, ref actionList, (int)oldIndex + 1);

            this.OnConfigurationChanged((int)oldIndex, (int)newIndex, DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType.MoveInsert, actionList);
        }

        public void DeleteExpansionIOModule(uint slot)
        {
            // An empty slot is ignored silently, with no event.
            IOObject obj = this.FindModule(slot);
            if (obj != null)
            {
                this.expansionIOConfigs_.Remove(obj);
                // The count is decremented rather than recounted, so it stays correct only if it
                // matched the list before the call.
                --this.NumberOfExpansionObjects;

                // The removed object is passed with the event so handlers can still inspect it.
                // Other modules keep their slots; closing the gap is SlidingExpansionIO's job.
                this.OnConfigurationChanged(obj.GetSlotID() - 1, null, DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType.Delete, null, moduleObj: obj);
            }
        }

        /// <summary>
        /// Find a module by slot ID.
        /// </summary>
        /// <param name="slot">1-based system slot number.</param>
        /// <returns></returns>
        public IOObject FindModule(uint slot)
        {
            foreach (IOObject obj in this.expansionIOConfigs_)
            {
                IOObjectExpansion expansionObj = obj as IOObjectExpansion;
                // Only IOObjectExpansion objects with a config element are compared, and the first
                // one whose ModuleID equals the slot's encoded ID is returned.
                if (expansionObj != null && expansionObj.ConfigElement != null && expansionObj.ConfigElement.ModuleID == GetNEOModuleID(slot))
                {
                    return expansionObj;
                }
            }
            return null;
        }

        public void SlidingExpansionIO()
        {
            List<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction> actionList = new List<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction>();
            // Assumes the list is sorted by slot. Each module whose slot is above its 1-based list
            // position is moved down to that position. For example, slots 1, 3, 6 become 1, 2, 3.
            for (int i = 0; i < this.expansionIOConfigs_.Count; ++i)
            {
                IOObject obj = this.expansionIOConfigs_[i];
                if (obj.GetSlotID() > (i + 1))
                {
                    ExpansionIOConfigElement cfgElement = obj.GetConfigElement() as ExpansionIOConfigElement;
                    int curSlotID = obj.GetSlotID();
                    int newSlotID = i + 1;
                    // As in the insert paths, power supply modules are renumbered without a
                    // sliding action.
                    if (!(obj is PowerSupplyObjectExpansion))
                    {
                        int curLogicID = Micro800DeviceDetailsDataModel.ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(this, curSlotID - 1); //1-based
                        int newModuleLogID = Micro800DeviceDetailsDataModel.ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(this, newSlotID - 1); //1-based

                        actionList.Add(new DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction(curLogicID, newModuleLogID));
                    }
                    // The ModuleID is rewritten only when the config element is an
                    // ExpansionIOConfigElement. Other objects keep their slot.
                    if (cfgElement != null)
                    {
                        cfgElement.ModuleID = GetNEOModuleID((uint)newSlotID);
                    }
                }
            }

            // The Sliding event is raised even when nothing moved, in which case the action list
            // is empty.
            this.OnConfigurationChanged(null, null, DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType.Sliding, actionList);
        }

        /// <summary>
        /// Return the number of a expansion module of a specified kind.
        /// </summary>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <param name="revision"></param>
        /// <returns></returns>
        public UInt16 GetModuleCount(UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 revision)
        {
            // Counts modules whose vendor, product type, product code and series revision all
            // match.
            UInt16 count = 0;
            foreach (IOObject io in this.ExpansionIOConfigs)
            {
                IOObjectExpansion exp = io as IOObjectExpansion;
                if (this.IsSameExp(vendorID, prodType, prodCode, revision, exp))
                {
                    count++;
                }
            }
            return count;
        }

        private bool IsSameExp(ushort vendorID, ushort prodType, ushort prodCode, ushort revision, IOObjectExpansion expansion)
        {
            // All four identity fields must match; a module with only a different revision is not
            // counted.
            return expansion.ConfigElement.VendorID == vendorID
                && expansion.ConfigElement.ProductType == prodType
                && expansion.ConfigElement.ProductCode == prodCode
                && expansion.ConfigElement.SeriesRev == revision;
        }

        /// <summary>
        /// oldSlot and newSlot start with zero.
        /// </summary>
        /// <param name="oldSlot"></param>
        /// <param name="newSlot"></param>
        /// <param name="operationType"></param>
        private void OnConfigurationChanged(int? oldSlot, int? newSlot, DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.eOperationType operationType, IList<DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs.SlidingAction> sildingActions, IOObject moduleObj = null)
        {
            // Scan values are recomputed before handlers run, so handlers see ScanInterval and
            // ScanInit values that reflect the new slot layout.
            this.CalculateModuleScanPriority();

            // The event is raised only when there is at least one subscriber. Slots in the
            // arguments are 0-based and may be null when not relevant.
            if (this.ConfigurationChanged != null)
            {
                DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs eventArg = new DeviceConfigurationServiceInterface.NEOConfigChangedEventArgs(DeviceConfigurationServiceInterface.DataModelEventArgs.eHint.DataChanged, oldSlot, newSlot, operationType, sildingActions, moduleObj);
                this.ConfigurationChanged(this, eventArg);
            }
        }

        public void CalculateModuleScanPriority()
        {
            ScanPriorityParser scanPriorityParser = new ScanPriorityParser();
            for (int i = 0; i < this.ExpansionIOConfigs.Count; ++i)
            {
                ExpansionIOConfigElement configElement = this.ExpansionIOConfigs[i].GetConfigElement() as ExpansionIOConfigElement;
                // Only modules whose config element reports scan priority support get new values.
                // Others keep theirs.
                if (configElement != null && configElement.IsScanPrioritySupport())
                {
                    configElement.ScanInterval = scanPriorityParser.ParseScanInterval(configElement.ScanPriority);
                    // ScanInit depends on this whole configuration, the module's slot, its
                    // priority and IsSyncInitial. ScanInterval depends only on the priority.
                    configElement.ScanInit = scanPriorityParser.ParseScanInit(this, this.ExpansionIOConfigs[i].GetSlotID(), configElement.ScanPriority, this.IsSyncInitial);
                }
            }
        }

        public IDictionary<string, object> FormatExpasnionIOConfigData(IOFramework.ModuleSelectedEventArgs e, uint slot)
        {
            // The dictionary keys are the names that GetConfigDataFromDataModel also produces, so
            // both sources yield dictionaries of the same shape.
            IDictionary<string, object> configData = new Dictionary<string, object>();

            // The slot is stored in its encoded module-ID form, not as a plain slot number.
            configData.Add("ModuleID", GetNEOModuleID(slot));
            configData.Add("NumberOfOutputChannels", e.OutputDataCount);
            configData.Add("NumberOfInputChannels", e.InputDataCount);
            configData.Add("IsOptionalModule", e.IsOptionalModule);

            configData.Add("VendorID", e.VendorID);
            configData.Add("ProductType", e.ProdType);
            configData.Add("ProductCode", e.ProdCode);
            configData.Add("SeriesRev", e.Revision);


            // SizeOfIOData and Data are added only when this config item returns bytes.
            byte[] ioData = (byte[])e.DataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
            if (ioData != null)
            {
                // SizeOfIOData is half the byte length, using integer division: 10 bytes give 5
                // and 7 bytes give 3.
                configData.Add("SizeOfIOData", ioData.Length / 2);
                configData.Add("Data", ioData);
            }

            return configData;
        }

        public IDictionary<string, object> FormatExpasnionIOConfigData(IOFramework.IIOModule e, uint slot)
        {
            IDictionary<string, object> configData = new Dictionary<string, object>();

            // Same layout as the event-args overload; only the source of the module properties
            // differs.
            configData.Add("ModuleID", GetNEOModuleID(slot));

            configData.Add("NumberOfOutputChannels", e.OutputDataCount);
            configData.Add("NumberOfInputChannels", e.InputDataCount);
            configData.Add("IsOptionalModule", e.IsOptionalModule);

            configData.Add("VendorID", e.VendorID);
            configData.Add("ProductType", e.ProductType);
            configData.Add("ProductCode", e.ProductCode);
            configData.Add("SeriesRev", e.ModuleRevision);


            // As in the other overload, the I/O data entries are added only when bytes come back.
            byte[] ioData = (byte[])e.DataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
            if (ioData != null)
            {
                configData.Add("SizeOfIOData", ioData.Length / 2);
                configData.Add("Data", ioData);
            }

            return configData;
        }

        /// <summary>
        /// Using this method instead of GetConfigItemValue because of the data model in csv_file none one to one relationship with driver data move config.
        /// </summary>
        /// <param name="slot">System slot.</param>
        /// <returns></returns>
        public IDictionary<string, object> GetConfigDataFromDataModel(uint slot)
        {
            IDictionary<string, object> configData = new Dictionary<string, object>();

            // An empty slot, or one held by an object that is not an IOObjectExpansion, yields an
            // empty dictionary.
            IOObjectExpansion expansionModule = this.FindModule(slot) as IOObjectExpansion;
            if (expansionModule != null)
            {
                // ModuleID is rebuilt from the slot argument, which matches the stored ID because
                // FindModule matched on it.
                configData.Add("ModuleID", GetNEOModuleID(slot));
                configData.Add("NumberOfOutputChannels", expansionModule.ConfigElement.NumberOfOutputChannels);
                configData.Add("NumberOfInputChannels", expansionModule.ConfigElement.NumberOfInputChannels);
                configData.Add("SizeOfIOData", expansionModule.ConfigElement.SizeOfIOData);
                configData.Add("IsOptionalModule", expansionModule.ConfigElement.IsOptionalModule);

                configData.Add("VendorID", expansionModule.ConfigElement.VendorID);
                configData.Add("ProductType", expansionModule.ConfigElement.ProductType);
                configData.Add("ProductCode", expansionModule.ConfigElement.ProductCode);
                configData.Add("SeriesRev", expansionModule.ConfigElement.SeriesRev);
                // Data is taken from the module's data element as it is currently held, unlike the
                // Format methods, which read it from the module's data accessor.
                configData.Add("Data", expansionModule.DataElement.Data);
            }
            return configData;
        }

        #endregion
    }
}
