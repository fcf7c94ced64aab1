/*
 * Holds the configuration record of one universal-port module, filled from one of three sources:
 * the existing IO configuration, the module's information model, or an XML element. The slot
 * constructor picks between the first two. It reuses the existing record only when that record
 * describes the same module, and otherwise takes the model's values. FromPacket and ToPacket use a
 * fixed record layout: ModuleID, output count byte, input count byte, data size, a features word
 * whose bit 0 is the optional flag, vendor, product type, product code, revision, and the data
 * address offset. Instances built by the parameterless constructor have no owner and no fixup
 * table until PostXmlDeserialization supplies them.
 */
using System;
using System.Xml.Linq;
using metadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class UPIOConfigElement : PacketElement
    {
        public enum eInputType
        {
            DontCare = 0,     
            AC_A = 1,        
            _24VDC_Q = 2     
        };

        public enum eOutputType
        {
            DontCare = 0,
            Relay_W = 1,
            _24VDC_Source_B = 2,
            _24VDC_Sink_V = 3,
            _24VDC_SourceAndRelay_X = 4,
            _24VDC_SinkAndRelay_Y = 5
        };

        public enum ePS
        {
            DontCare = 0,
            _24VDC_B = 1,
        };

        /// <summary>
        /// Owning IO object; FromPacket reads its structure index to find where this record starts.
        /// </summary>
        IOObjectUP up_ = null;

        /// <summary>
        /// Passes a null fixup table to the base, so ToPacket must not run before
        /// PostXmlDeserialization.
        /// </summary>
        public UPIOConfigElement()
            : base(null)
        {
        }

        public void PostXmlDeserialization(IOObjectUP up)
        {
            up_ = up;
            fixup_ = up.FixupTable;
        }

        public UPIOConfigElement(IOObjectUP up, UInt16 slot, InfoModelBase.IUPModule upModule)
            : base(up.FixupTable)
        {
            up_ = up;
            ModuleID = IOConfig.GetModuleID(IOObjectStructureElement.eIOType.UP, slot);
            // Stays at ushort.MaxValue unless Init copies an offset from an existing record or
            // FromPacket reads one.
            AddressOffsetOfDataElement = ushort.MaxValue;
            // A null module gets the invalid physical ID constant in place of a real one.
            UPModuleID = (upModule == null) ? metadata.PPICDConstants.ModulePhysicalID_INVALID : upModule.PhysicalID;
            InitializeWithSlotAndModule(slot, upModule);
        }

        void InitializeWithSlotAndModule(int slot, InfoModelBase.IUPModule upModule)
        {
            InfoModelBase.IUPIOModule uIOModule = null;
            var upConfig = DeviceInfo.Instance.FindObject<UniversalPortConfig>(configObj => configObj.GetGuid() == metadata.SuperTDBConstants.GUID_UPConfig);
            // The UP configuration is used only when the slot is inside
            // 0..NumberOfUniversalPort-1, so an out-of-range slot never indexes Modules.
            if (upConfig != null && slot >= 0 && slot < upConfig.NumberOfUniversalPort)
            {
                // For HSC modules the slot number is also written back onto the UP configuration
                // entry.
                if (metadata.PPICDConstants.IsUPIOHSC(upConfig.Modules[slot].ModuleID))
                {
                    upConfig.Modules[slot].Slot = slot;
                }

                // The module from the device's UP configuration takes priority, and the caller's
                // upModule is the fallback.
                uIOModule = upConfig.Modules[slot].UPModule as InfoModelBase.IUPIOModule;
            }

            var iOConfig = DeviceInfo.Instance.FindObject<IOConfig>(i => i.GetGuid() == metadata.SuperTDBConstants.GUID_IOConfig);
            if (iOConfig != null)
            {
                var config = (IOObjectUP)iOConfig.FindModule(IOObjectStructureElement.eIOType.UP, slot);
                if (uIOModule == null)
                {
                    // Falls back to the caller's module when the UP configuration has no entry, or
                    // its entry is not an IUPIOModule.
                    uIOModule = upModule as InfoModelBase.IUPIOModule;
                }
                if (config != null && uIOModule != null )
                {
                    // HSC modules never reuse the existing record and are always initialised from
                    // the module model.
                    if(!metadata.PPICDConstants.IsUPIOHSC((ushort)uIOModule.PhysicalID)) // HSC Use hardware type
                    {
                        // Existing values are kept when product code and type both match, or when
                        // the module reports type 0 and code 0. For example, an existing record
                        // with code 5 and a module with code 6 falls through to the model.
                        if ((config.ConfigElement.ProductCode == uIOModule.ProductCode && config.ConfigElement.ProductType == uIOModule.ProductType) ||
                            IsUnknownModule(uIOModule))
                        {
                            Init(config);
                            return;
                        }
                    }
                }

                // Init ignores a null argument, so with neither source available every field keeps
                // its default.
                Init(uIOModule);
                return;
            }
            else
            {
                uIOModule = upModule as InfoModelBase.IUPIOModule;
                Init(uIOModule);
            }
        }

        /// <summary>
        /// A module with product type 0 and product code 0 counts as unknown, and its slot keeps
        /// any existing record.
        /// </summary>
        private bool IsUnknownModule(InfoModelBase.IUPIOModule upIOModule)
        {
            if (upIOModule.ProductType == 0 && upIOModule.ProductCode == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies every field from the existing record, including its address offset, so the data
        /// element location is kept.
        /// </summary>
        void Init(IOObjectUP upIOObject)
        {
            if (upIOObject == null)
            {
                return;
            }
            UPModuleName = upIOObject.ConfigElement.UPModuleName;
            NumberOfInputChannels = upIOObject.ConfigElement.NumberOfInputChannels;
            NumberOfOutputChannels = upIOObject.ConfigElement.NumberOfOutputChannels;
            SizeOfIOData = upIOObject.ConfigElement.SizeOfIOData;
            IsOptionalModule = upIOObject.ConfigElement.IsOptionalModule;
            VendorID = upIOObject.ConfigElement.VendorID;
            ProductType = upIOObject.ConfigElement.ProductType;
            ProductCode = upIOObject.ConfigElement.ProductCode;
            UISupport = upIOObject.ConfigElement.UISupport;
            SeriesRev = upIOObject.ConfigElement.SeriesRev;
            AddressOffsetOfDataElement = upIOObject.ConfigElement.AddressOffset;
        }

        /// <summary>
        /// Casts narrow the model's values to the record's byte and ushort widths, and the address
        /// offset is reset to ushort.MaxValue.
        /// </summary>
        void Init(InfoModelBase.IUPIOModule upIOModule)
        {
            if (upIOModule == null)
            {
                return;
            }
            UPModuleName = upIOModule.Name;
            NumberOfInputChannels = (byte)upIOModule.NumInputChan;
            NumberOfOutputChannels = (byte)upIOModule.NumOutputChan;
            SizeOfIOData = (ushort)upIOModule.NumOfConfigByte;
            IsOptionalModule = upIOModule.IsOptionalModule;
            VendorID = (ushort)upIOModule.VendorID;
            ProductType = (ushort)upIOModule.ProductType;
            ProductCode = (ushort)upIOModule.ProductCode;
            // Only a UISupport value of exactly 1 means true.
            UISupport = upIOModule.UISupport == 1;
            SeriesRev = (ushort)upIOModule.ModuleRev;
            AddressOffsetOfDataElement = ushort.MaxValue;
        }

        /// <summary>
        /// Every attribute read here must be present, because a missing one makes Attribute return
        /// null and .Value throws.
        /// </summary>
        public override void Initialize(XElement xel)
        {
            UPModuleName = xel.Attribute("name").Value;
            NumberOfInputChannels = Utilities.Utility.ByteParse(xel.Attribute("NumInputChan").Value);
            NumberOfOutputChannels = Utilities.Utility.ByteParse(xel.Attribute("NumOutputChan").Value);
            SizeOfIOData = Utilities.Utility.UInt16Parse(xel.Attribute("NumOfConfigByte").Value);
            IsOptionalModule = Utilities.Utility.BoolParse(xel.Attribute("IsOptionalModule").Value);
            VendorID = Utilities.Utility.UInt16Parse(xel.Attribute("VendorID").Value);
            ProductType = Utilities.Utility.UInt16Parse(xel.Attribute("ProductType").Value);
            ProductCode = Utilities.Utility.UInt16Parse(xel.Attribute("ProductCode").Value);
            UISupport = Utilities.Utility.ByteParse(xel.Attribute("UISupport").Value) != 0;
            UInt16 seriesRev;
            // Any status that StringToNumber returns is ignored, and SeriesRev takes whatever it
            // sets in seriesRev.
            Utilities.Utility.StringToNumber(xel.Attribute("ModuleRev").Value, out seriesRev);
            SeriesRev = seriesRev;
            AddressOffsetOfDataElement = ushort.MaxValue;
        }

        public IOObject GetIOObject()
        {
            return up_;
        }

        public string UPModuleName { get; set; }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.TypeConverter(typeof(Utilities.HexTypeConverter))]
        public UInt16 ModuleID { get; set; }

        public byte NumberOfOutputChannels { get; set; }

        public byte NumberOfInputChannels { get; set; }

        [Obsolete]
        public byte NumberOfOutputConfigChannels { get; set; }

        [Obsolete]
        public byte NumberOfInputConfigChannels { get; set; }

        public UInt16 SizeOfIOData { get; set; }

        [System.ComponentModel.ReadOnly(true)]
        public UInt16 VendorID { get; set; }

        public bool IsOptionalModule { get; set; }

        public UInt16 ProductType { get; set; }

        public UInt16 ProductCode { get; set; }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.TypeConverter(typeof(Utilities.HexTypeConverter))]
        public UInt16 SeriesRev { get; set; }

        [System.ComponentModel.TypeConverter(typeof(Utilities.HexTypeConverter))]
        public UInt16 AddressOffsetOfDataElement { get; set; }

        public bool UISupport { get; set; }

        public int UPModuleID { get; set; }

        [System.ComponentModel.Browsable(false)]
        public override UInt16 AddressOffset
        {
            // Always get the address of the UPIODataElement for the IO Element.
            get { return AddressOffsetOfDataElement; }
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal instances hash-equal whatever fields Equals compares.
            return 0;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            var that = obj as UPIOConfigElement;
            if (that == null)
                return false;
            // The name, UISupport, address offset and UPModuleID take no part in equality.
            return ModuleID == that.ModuleID &&
                NumberOfOutputChannels == that.NumberOfOutputChannels &&
                NumberOfInputChannels == that.NumberOfInputChannels &&
                SizeOfIOData == that.SizeOfIOData &&
                VendorID == that.VendorID &&
                IsOptionalModule == that.IsOptionalModule &&
                ProductType == that.ProductType &&
                ProductCode == that.ProductCode &&
                SeriesRev == that.SeriesRev;
        }

        public override void FromPacket(Utilities.OptimusReader reader)
        {
            // On a Micro810 controller nothing is read, and the data offset is set to 0.
            if (DeviceInfo.Instance.Controller.IsMicro810())
            {
                AddressOffsetOfDataElement = 0;
                return;
            }

            // The structure index counts 16-bit words, so an index of 10 seeks to byte 20.
            reader.BaseStream.Seek(up_.GetObjectStructureElement().ConfigurationStructureIndex * 2, System.IO.SeekOrigin.Begin);

            ModuleID = reader.ReadUInt16();
            NumberOfOutputChannels = reader.ReadByte();
            NumberOfInputChannels = reader.ReadByte();
            SizeOfIOData = reader.ReadUInt16();

            UInt16 features = reader.ReadUInt16();
            // Only bit 0 is tested: for example 0x0003 gives optional = true, and the other bits
            // are dropped.
            bool optional = ((features & 0x01) == 0) ? false : true;
            IsOptionalModule = optional;

            VendorID = reader.ReadUInt16();
            ProductType = reader.ReadUInt16();
            ProductCode = reader.ReadUInt16();
            SeriesRev = reader.ReadUInt16();
            AddressOffsetOfDataElement = reader.ReadUInt16();
        }

        public override void ToPacket(Utilities.OptimusWriter writer)
        {
            // Records the byte position where this record starts, for the fixup table to use
            // later.
            fixup_.PickupBreadcrumb(FixupTable.eSubElement.StructureObj, (UInt16)writer.Count);

            writer.Add(ModuleID);
            writer.Add(NumberOfOutputChannels);
            writer.Add(NumberOfInputChannels);
            writer.Add(SizeOfIOData);

            UInt16 features = 0;

            if (IsOptionalModule)
            {
                // Bit 0 is the only feature written, so a non-optional module writes 0 and an
                // optional one writes 0x0001.
                features |= 0x01;
            }
            else
            {
                features &= 0xFFFE;
            }

            writer.Add(features);

            writer.Add(VendorID);
            writer.Add(ProductType);
            writer.Add(ProductCode);
            writer.Add(SeriesRev);

            // Marks the position of the address offset word, just before it is written, so the
            // fixup table can patch it once the data element's real location is known.
            fixup_.DropBreadcrumb(FixupTable.eSubElement.ConfigObj, (UInt16)writer.Count);
            writer.Add((UInt16)AddressOffsetOfDataElement);
        }
    }
}
