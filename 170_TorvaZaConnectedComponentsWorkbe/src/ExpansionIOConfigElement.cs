/*
 * Holds one expansion I/O module's configuration record and moves it between a configuration
 * dictionary, the controller's packet layout and XML. A new element is filled from a dictionary
 * keyed by the names IOObjectExpansion defines. InitializePriority then derives scan settings from
 * the module description found through the IO module keeper service. FromPacket and ToPacket read
 * and write the same 18-byte record. ToPacket also records where the record starts in the owner's
 * FixupTable and computes AddressOffsetOfDataElement, which ExpansionIODataElement uses through
 * AddressOffset to find the data words. After XML deserialization, PostXmlDeserialization must run
 * to restore the owner link and the fixup table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// XmlInclude lets XmlSerializer read and write the power-supply subclass wherever this type is
    /// declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ExpansionPowerSupplyConfigElement))]
    public class ExpansionIOConfigElement : PacketElement 
    {
        /// <summary>
        /// Back-reference to the owning expansion. As a protected field it is not written by
        /// XmlSerializer, so PostXmlDeserialization has to restore it.
        /// </summary>
        protected IOObjectExpansion ExpansionIO;

        /// <summary>
        /// Used by XmlSerializer; no fixup table is bound until PostXmlDeserialization runs.
        /// </summary>
        public ExpansionIOConfigElement() : base(null)
        {
        }

        public ExpansionIOConfigElement(IOObjectExpansion expansionIO, IDictionary<string, object> configData)
            : base(expansionIO.FixupTable)
        {
            ExpansionIO = expansionIO;
            // Each value goes through ToString and Parse, so boxed numbers of any type or numeric
            // strings are accepted. A missing key throws KeyNotFoundException, and an out-of-range
            // value such as 70000 for a UInt16 field throws OverflowException.
            ModuleID = UInt16.Parse( configData["ModuleID"].ToString() );

            // Set default value for AddressOffsetOfDataElement & AddressOffsetOfExpansionElement to 65535 if not GuidModuleConfiguration
            // This value will be used to determine if these values are used externally or not
            AddressOffsetOfDataElement = 65535;

            Initialize( configData );
        }

        /// <summary>
        /// Reads the remaining record fields from the dictionary and then derives scan settings.
        /// The priority step must come last because the module lookup uses VendorID, ProductType,
        /// ProductCode and SeriesRev, which are parsed just before it.
        /// </summary>
        private void Initialize(IDictionary<string, object> configData)
        {
            NumberOfOutputChannels = byte.Parse( configData["NumberOfOutputChannels"].ToString() );
            NumberOfInputChannels = byte.Parse( configData["NumberOfInputChannels"].ToString() );
            SizeOfIOData = UInt16.Parse( configData["SizeOfIOData"].ToString() );
            IsOptionalModule = bool.Parse( configData["IsOptionalModule"].ToString() );
            VendorID = UInt16.Parse( configData["VendorID"].ToString() );
            ProductType = UInt16.Parse( configData["ProductType"].ToString() );
            ProductCode = UInt16.Parse( configData["ProductCode"].ToString() );
            SeriesRev = UInt16.Parse( configData["SeriesRev"].ToString() );

            // Priority
            InitializePriority();  
        }

        private void InitializePriority()
        {
            // If the module keeper service or its manager is missing, ScanInterval and ScanInit
            // keep their current values, which are 0 for a new element.
            SELDALOR.IOFramework.IModuleKeeper moduleKeeper = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper) as SELDALOR.IOFramework.IModuleKeeper;

            if (moduleKeeper == null || moduleKeeper.IOModuleMgr == null)
                return;

            SELDALOR.IOFramework.IIOModule module = moduleKeeper.IOModuleMgr.GetIOModule(null, VendorID, ProductType, ProductCode, SeriesRev);

            // Scan priority is skipped for power-supply product types and for a module the manager
            // does not know.
            if (module != null && IsScanPrioritySupport())
            {
                if (ExpansionIOUtility.IsDigitalModule(module))
                {
                    // Digital IO modules OPC always in program
                    ScanInterval = 0;
                    ScanInit = 0;
                }
                else
                {
                    ScanPriorityParser parser = new ScanPriorityParser();
                    // Non-digital modules take their interval from the controller-wide custom scan
                    // priority held in ExpansionIOConfig; ScanInit is left unchanged here.
                    ScanInterval = parser.ParseScanInterval( ExpansionIOConfig.CustomScanPriority );
                }
            }
        }

        // This is a workaround for XmlSerializer bug in dot net
        public void PostXmlDeserialization(IOObjectExpansion expansionIO)
        {
            // Both links are lost in an XML round trip, and ToPacket's breadcrumb call needs
            // fixup_, so this must run before the element is written.
            ExpansionIO = expansionIO;
            fixup_ = expansionIO.FixupTable;
        }

        public IOObject GetIOObject()
        {
            return ExpansionIO;
        }

        public byte NumberOfOutputChannels
        {
            get;
            set;
        }

        public byte NumberOfInputChannels
        {
            get;
            set;
        }

        public UInt16 SizeOfIOData
        {
            get;
            set;
        }

        [ReadOnly(true)]
        public UInt16 VendorID
        {
            get;
            set;
        }

        [XmlIgnore]
        public bool IsOptionalStatusValid
        {
            get;
            set;
        }

        public bool IsOptionalModule
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerializeIsOptionalModule by name. When it returns false the
        /// flag is left out of the XML and reads back as false.
        /// </summary>
        public bool ShouldSerializeIsOptionalModule()
        { 
            /// This function will be called when processing the designer property grid.
            /// Because the fixed/optional option shows into the designer, we need to check 
            /// whether this should be shown.
            return SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION;    
        }

        public UInt16 ProductType
        {
            get;
            set;
        }


        public UInt16 ProductCode
        {
            get;
            set;
        }

        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 SeriesRev
        {
            get;
            set;
        }

        /// <summary>
        /// Word offset of this module's data words in the configuration packet. It is 65535 until
        /// FromPacket or ToPacket sets it.
        /// </summary>
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 AddressOffsetOfDataElement
        {
            get;
            set;
        }

        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 ModuleID
        {
            get;
            set;
        }

        /// <summary>
        /// Gives the data offset in words; ExpansionIODataElement.FromPacket doubles it to seek in
        /// bytes.
        /// </summary>
        [Browsable(false)]
        public override UInt16 AddressOffset
        {
            get { return AddressOffsetOfDataElement;}
        }


        /// <summary>
        /// A constant hash is consistent with Equals for every pair of equal elements.
        /// </summary>
        public override int GetHashCode()
        {
            // Sonar suggestion.
            return 0;
        }

        /// <summary>
        /// Equality covers only the module identity fields and ModuleID. Channel counts, data size,
        /// the optional flag and scan settings are not compared.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;
            ExpansionIOConfigElement other = obj as ExpansionIOConfigElement;
            if (other == null)
                return false;
            return VendorID == other.VendorID && ProductType == other.ProductType && ProductCode == other.ProductCode
                    && SeriesRev == other.SeriesRev && ModuleID == other.ModuleID;
        }

        public override void FromPacket(OptimusReader reader)
        {
            // On these controller families no record is read and the data offset is set to 0, so
            // the data element then reads from the start of the stream.
            if (DeviceInfo.Instance.Controller.IsMicro810() || DeviceInfo.Instance.Controller.IsMicro820() || DeviceInfo.Instance.Controller.IsMicro830())
            {
                AddressOffsetOfDataElement = 0;
                return;
            }

            // ConfigurationStructureIndex is in words, so it is doubled to get the byte position
            // of the 18-byte record.
            reader.BaseStream.Seek(ExpansionIO.GetObjectStructureElement().ConfigurationStructureIndex * 2, SeekOrigin.Begin);
            
            ModuleID = reader.ReadUInt16();
            NumberOfOutputChannels = reader.ReadByte();
            NumberOfInputChannels = reader.ReadByte();
            SizeOfIOData = reader.ReadUInt16();

            // Packed flags word: bit 0 is the optional flag, bits 1 to 6 the scan interval and
            // bits 9 to 12 the scan init, while bits 7, 8 and 13 to 15 are ignored. For example,
            // 0x0215 gives optional, interval 10 and init 1.
            UInt16 temp = reader.ReadUInt16();
            if ((temp & 0x01) == 0)
                IsOptionalModule = false;
            else
                IsOptionalModule = true;

            ScanInterval = (UInt16)((temp >> 1) & 0x3F);
            ScanInit = (UInt16)((temp >> 9) & 0x0F);
            
            VendorID = reader.ReadUInt16();
            ProductType = reader.ReadUInt16();
            ProductCode = reader.ReadUInt16();
            SeriesRev = reader.ReadUInt16();
            AddressOffsetOfDataElement = reader.ReadUInt16();
        }

        public override void ToPacket(OptimusWriter writer)
        {
            // Records the byte position where this record starts, before any field is written,
            // under the StructureObj breadcrumb. Nothing is recorded unless a breadcrumb was
            // dropped for that kind earlier.
            fixup_.PickupBreadcrumb(FixupTable.eSubElement.StructureObj, (UInt16)writer.Count);

            // Fields are written in the same order FromPacket reads them.
            writer.Add(ModuleID);
            writer.Add(NumberOfOutputChannels);
            writer.Add(NumberOfInputChannels);
            writer.Add(SizeOfIOData);

            UInt16 data = 0;

            // Rebuilds the flags word that FromPacket unpacks: interval 10, init 1 and optional
            // give 0x14 | 0x200 | 0x01 = 0x0215.
            data = (UInt16)(ScanInterval << 1 | data);    
            data = (UInt16)(ScanInit << 9 | data);

            if (IsOptionalModule)
                data |= 0x01;
            else data &= 0xFFFE;

         
            writer.Add(data);
            writer.Add(VendorID);
            writer.Add(ProductType);
            writer.Add(ProductCode);
            writer.Add(SeriesRev);

            //writer.Fixup backpatch the data, not write to file, so we should skip  now write in file
            //The later leght should add here, according to the FixupTable.cs Fix up()
            if (SizeOfIOData > 0)
                AddressOffsetOfDataElement = (UInt16)( (writer.Count + 2) /2 ); //Firmware want to be count in words, so need / 2
            else
                AddressOffsetOfDataElement = 0;//if SizeOfIOData = 0, firmware can't save data and report error

            // The +2 above counts this offset word itself, so the offset points to the word just
            // after the record. A record starting at byte 32 has Count 48 at that point, giving
            // (48 + 2) / 2 = 25.
            writer.Add(AddressOffsetOfDataElement);
        }

        #region Priority
        /// <summary>
        /// Looked up in DeviceInfo on every access; yields null when the object found is not an
        /// ExpansionIOConfig.
        /// </summary>
        private ExpansionIOConfig ExpansionIOConfig
        {
            get 
            {
                CIPObject cipObj = DeviceInfo.Instance.FindObject<CIPObject>(SuperTDBConstants.GUID_ExpansionIOConfig);
                return cipObj as ExpansionIOConfig;
            }
        }
     
        public UInt16 ScanInit
        {
            get;
            set;
        }

        public UInt16 ScanInterval
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from ScanInterval on each read and not stored in XML.
        /// </summary>
        [XmlIgnore]
        public ScanPriority ScanPriority
        {
            get 
            {
                ScanPriorityParser parser = new ScanPriorityParser();
                return parser.UnParse(ScanInterval);
            }
        }

        /// <summary>
        /// Returns false only for expansion power-supply product types, which then get no scan
        /// priority.
        /// </summary>
        public bool IsScanPrioritySupport()
        {
            return !ExpansionIOUtility.IsExpansionPowerSupply(ProductType);
        }
        #endregion
    }
}
