/*
 * Defines the fixed-layout configuration records for a controller's embedded I/O and the object
 * that holds them. Each small element class reads its fields from an OptimusReader and writes them
 * to an OptimusWriter in a fixed order. Each also compares by field values, so whole
 * configurations can be compared. IOObjectEmbedded bundles a structure element, a config element
 * and a data element, and picks the concrete data element type from the controller product code
 * through a mapping lookup. After XML loading, PostXmlDeserialization must run so the children get
 * this object's FixupTable and owner. A property-grid change to the group count resets the data
 * element's input groups.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Linq;
using System.Windows.Forms;

using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Two-byte record of a multiplier and an offset; Size matches the two bytes that FromPacket
    /// reads and ToPacket writes.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(InputCalibrationConfigurationElementConverter))]
    public class InputCalibrationConfigurationElement
    {
        public const int Size = 2;

        public byte Multiplier { get; set; }
        public byte OffsetValue { get; set; }

        public InputCalibrationConfigurationElement()
        {
            // A default-built element holds multiplier 100 and offset 0, so it does not equal one
            // built with (0, 0).
            Multiplier = 100;
            OffsetValue = 0;
        }

        public InputCalibrationConfigurationElement(byte multiplier, byte offset)
        {
            Multiplier = multiplier;
            OffsetValue = offset;
        }

        public override int GetHashCode()
        {
            // XOR of the two byte hashes: swapped values such as (100, 0) and (0, 100) hash alike,
            // and Equals still tells them apart.
            return Multiplier.GetHashCode() ^ OffsetValue.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Reference identity skips the field comparison.
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            InputCalibrationConfigurationElement other = obj as InputCalibrationConfigurationElement;
            if (other == null)
            {
                return false;
            }

            return Multiplier == other.Multiplier && OffsetValue == other.OffsetValue;
        }

        public void FromPacket(OptimusReader reader)
        {
            // Fields are read in the same order ToPacket writes them; changing one order without
            // the other misaligns every later field in the packet.
            Multiplier = reader.ReadByte();
            OffsetValue = reader.ReadByte();
        }

        public void ToPacket(OptimusWriter writer)
        {
            writer.Add(Multiplier);
            writer.Add(OffsetValue);
        }

    }
    [Serializable]
    [TypeConverter(typeof(InputDebounceConfigurationElementConverter))]
    public class InputDebounceConfigurationElement
    {
        /// <summary>
        /// Size counts the leading reserved byte plus the debounce byte.
        /// </summary>
        public const int Size = 2;
        /// <summary>
        /// The constructor casts these members to byte, so their positions from def = 0 upward are
        /// the values sent; reordering or inserting members changes the encoding.
        /// </summary>
        public enum eInputFilter
        {
            def,
            _DC8ms,
            _DC16ms,
            _DC32ms,
            _AC8ms,
            _AC16ms,
            _AC28ms,
        }

        [TypeConverter(typeof(HexTypeConverter))]
        public byte InputDebounce { get; set; }

        public InputDebounceConfigurationElement()
        {
            InputDebounce = 0;
        }

        public InputDebounceConfigurationElement(eInputFilter filter)
        {
            InputDebounce = (byte)filter;
        }

        /// <summary>
        /// Takes any raw byte, including values that match no eInputFilter member.
        /// </summary>
        public InputDebounceConfigurationElement(byte filterVal)
        {
            InputDebounce = filterVal;
        }

        public override int GetHashCode()
        {
            return InputDebounce.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            InputDebounceConfigurationElement other = obj as InputDebounceConfigurationElement;
            if (other == null)
            {
                return false;
            }

            return InputDebounce == other.InputDebounce;
        }

        public void FromPacket(OptimusReader reader)
        {
            // Consuming the first byte keeps the reader aligned so the debounce value comes from
            // the second position.
            reader.ReadByte(); //Skip as this is not used for now.
            InputDebounce = reader.ReadByte();
        }

        public void ToPacket(OptimusWriter writer)
        {
            // Always 0 here, whatever FromPacket skipped, so a read-then-write round trip does not
            // keep that byte.
            writer.Add((byte)0); //Reserved byte
            writer.Add((byte)InputDebounce);
        }
    }

    /// <summary>
    /// Two-byte record holding one UInt16 filter value.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(InputFilterConfigurationElementConverter))]
    public class InputFilterConfigurationElement : IPacketElement
    {
        public const int Size = 2;

        /// <summary>
        /// A separate enum from the debounce one, so same-named members encode differently: _DC8ms
        /// is 12 here but 1 in InputDebounceConfigurationElement.eInputFilter.
        /// </summary>
        public enum eInputFilter
        {
            def,
            _DC2,
            _DC5,
            _DC12_5,
            _DC25,
            _DC75,
            _DC100,
            _DC250,
            _DC500,
            _DC1ms,
            _DC2ms,
            _DC4ms,
            _DC8ms,
            _DC16ms,
            _DC32ms,
            _AC8ms,
            _AC16ms,
            _AC28ms
        }

        /// <summary>
        /// InputFilter stays 0, the value of def.
        /// </summary>
        public InputFilterConfigurationElement()
        {
        }

        public InputFilterConfigurationElement(eInputFilter filter)
        {
            InputFilter = (ushort)filter;
        }

        public InputFilterConfigurationElement(UInt16 filterVal)
        {
            InputFilter = filterVal;
        }

        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 InputFilter { get; set; }


        public void FromPacket(OptimusReader reader)
        {
            // Relies on ReadUInt16 and the UInt16 Add overload in ToPacket using the same byte
            // order.
            InputFilter = reader.ReadUInt16();
        }

        public void ToPacket(OptimusWriter writer)
        {
            writer.Add(InputFilter);
        }

        public override int GetHashCode()
        {
            return InputFilter.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // When obj is null or another type, the as-cast yields null and ret stays false.
            bool ret = false;
            if (this == obj)
            {
                ret = true;
            }
            else
            {
                InputFilterConfigurationElement one = obj as InputFilterConfigurationElement;
                if (one != null)
                {
                    ret = (InputFilter == one.InputFilter);
                }
            }

            return ret;
        }

        public override string ToString()
        {
            return String.Format("Input filter: {0}", InputFilter);
        }
    }

    [Serializable]
    [TypeConverter(typeof(InputLatchConfigurationElementConverter))]
    public class InputLatchConfigurationElement : IPacketElement
    {
        /// <summary>
        /// Four bytes: Mask then State, each a UInt16.
        /// </summary>
        public const int Size = 4;

        public InputLatchConfigurationElement()
        {
        }

        public InputLatchConfigurationElement(ushort mask, ushort state)
        {
            Mask = mask;
            State = state;
        }

        #region IPacketElement Members
        /// <summary>
        /// Mask is written before State, and FromPacket reads them back in that order.
        /// </summary>
        public void ToPacket(OptimusWriter writer)
        {
            writer.Add(Mask);
            writer.Add(State);
        }

        public void FromPacket(OptimusReader reader)
        {
            Mask = reader.ReadUInt16();
            State = reader.ReadUInt16();
        }
        #endregion

        #region Equals
        public override int GetHashCode()
        {
            // Both ushorts widen to int before the XOR; for example, mask 0x00FF and state 0x000F
            // give 0x00F0.
            return Mask ^ State;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            // A null obj also lands here, because the as-cast gives null and the method returns
            // false.
            InputLatchConfigurationElement objOther = obj as InputLatchConfigurationElement;
            if (objOther == null)
            {
                return false;
            }

            return Mask == objOther.Mask && State == objOther.State;
        }
        #endregion

        [TypeConverter(typeof(HexTypeConverter))]
        public ushort Mask { get; set; }
        [TypeConverter(typeof(HexTypeConverter))]
        public ushort State { get; set; }
    }

    /// <summary>
    /// XmlInclude lets XmlSerializer handle the three concrete data element types that DataElement
    /// can hold.
    /// </summary>
    [XmlInclude(typeof(EmbeddedIODataElement810))]
    [XmlInclude(typeof(EmbeddedIODataElement820))]
    [XmlInclude(typeof(EmbeddedIODataElement830))]
    [Serializable]
    public class IOObjectEmbedded : IOObject
    {
        /// <summary>
        /// The three parts GetObjectStructureElement, GetConfigElement and GetDataElement hand out,
        /// and the Set methods replace.
        /// </summary>
        private IOObjectStructureElement objectStructureElement_;
        private EmbeddedIOConfigElement configElement_;
        private EmbeddedIODataElementBase dataElement_;

        /// <summary>
        /// Takes the product code from the DeviceInfo singleton's controller. Without a controller,
        /// dataElement_ stays null, so Initialize, PostXmlDeserialization and Equals depend on
        /// DataElement being set later, for example by XML deserialization or SetDataElement.
        /// </summary>
        public IOObjectEmbedded()
        {
            objectStructureElement_ = new IOObjectStructureElement(FixupTable, IOObjectStructureElement.eIOType.Embedded);
            configElement_ = new EmbeddedIOConfigElement(this);
            if (DeviceInfo.Instance.Controller != null)
            {
                // The product code is narrowed to 16 bits before being passed as the UInt32 type
                // code.
                dataElement_ = EmbeddedIODataElementFactory((UInt16)DeviceInfo.Instance.Controller.ProductCode);
            }
            else
            {
                dataElement_ = null;
            }           
        }

        /// <summary>
        /// ControllerData is never assigned here, so the factory always takes the constructor
        /// overloads without controller data.
        /// </summary>
        public IOObjectEmbedded(UInt32 controllerTypeCode)
        {
            objectStructureElement_ = new IOObjectStructureElement(FixupTable, IOObjectStructureElement.eIOType.Embedded);
            configElement_ = new EmbeddedIOConfigElement(this);
            dataElement_ = EmbeddedIODataElementFactory(controllerTypeCode);
        }

        public IOObjectEmbedded(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data controllerData)
        {
            // Must be assigned before the factory call, because the factory checks ControllerData
            // to choose the overload that takes it.
            ControllerData = controllerData;
            objectStructureElement_ = new IOObjectStructureElement(this.FixupTable, IOObjectStructureElement.eIOType.Embedded);
            configElement_ = new EmbeddedIOConfigElement(this, controllerData);
            
            dataElement_ = EmbeddedIODataElementFactory((UInt16)controllerData.ProductCode);         
        }

        /// <summary>
        /// Non-null only when built through the controllerData constructor.
        /// </summary>
        private SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data ControllerData { get; set; }

        #region Properties for XML
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IOObjectStructureElement StructElement
        {
            get
            {
                return objectStructureElement_;
            }

            set
            {
                objectStructureElement_ = value;
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public EmbeddedIOConfigElement ConfigElement
        {
            get
            {
                return configElement_;
            }

            set
            {
                configElement_ = value;
            }
        }

        /// <summary>
        /// One XmlElement per derived type, so the serializer records which concrete data element
        /// class to create when reading back.
        /// </summary>
        [XmlElement(typeof(EmbeddedIODataElement810))]
        [XmlElement(typeof(EmbeddedIODataElement820))]
        [XmlElement(typeof(EmbeddedIODataElement830))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public EmbeddedIODataElementBase DataElement
        {
            get
            {
                return dataElement_;
            }
            set
            {
                dataElement_ = value;
            }
        }    
        #endregion

        /// <summary>
        /// Runs the base step first, then gives the FixupTable to the structure element and this
        /// owner to the config and data elements, which the serializer's setters did not supply.
        /// </summary>
        public override void PostXmlDeserialization()
        {
            base.PostXmlDeserialization();
            StructElement.PostXmlDeserialization(FixupTable);
            ConfigElement.PostXmlDeserialization(this);
            DataElement.PostXmlDeserialization(this);
        }

        #region PDE
        public override void OnPropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {
            // The grid item label is matched as a literal string. The new value is parsed with
            // Utility.Int16Parse and passed as the second argument, with 1 as the first.
            if (e.ChangedItem.Label == "NumberOfInputFilterConfigurationGroups")
            {
                DataElement.ResetInputGroups(1, Utility.Int16Parse(e.ChangedItem.Value));
            }            
        }
        #endregion

        /// <summary>
        /// Only the data element is initialized; the structure and config elements are left as
        /// built.
        /// </summary>
        public override void Initialize()
        {
            dataElement_.Initialize();
        }

        #region ISelectDataMemberForSerialization Members

        public override IOObjectStructureElement GetObjectStructureElement()
        {
            return objectStructureElement_;
        }

        public override PacketElement GetConfigElement()
        {
            return configElement_;
        }

        public override PacketElement GetDataElement()
        {
            return dataElement_;
        }

        #endregion

        #region ISetDataMemberForSerialiation Members

        public override void SetObjectStructureElement(IOObjectStructureElement p)
        {
            // Builds a new structure element bound to this object's FixupTable and copies only the
            // index and type from p, so p's own table is not carried over.
            IOObjectStructureElement objectStructure = new IOObjectStructureElement(FixupTable);
            objectStructure.ConfigurationStructureIndex = p.ConfigurationStructureIndex;
            objectStructure.IOObjectType = p.IOObjectType;
            objectStructureElement_ = objectStructure;
        }

        public override void SetConfigElement(PacketElement p)
        {
            // The as-cast stores null when p is some other PacketElement type.
            configElement_ = p as EmbeddedIOConfigElement;
        }

        /// <summary>
        /// The as-cast stores null when p is not an EmbeddedIODataElementBase.
        /// </summary>
        public override void SetDataElement(PacketElement p)
        {
            dataElement_ = p as EmbeddedIODataElementBase;
        }

        #endregion

        /// <summary>
        /// The XElement overload leaves the object unchanged.
        /// </summary>
        public override void Initialize(XElement xel)
        {
        }

        private EmbeddedIODataElementBase EmbeddedIODataElementFactory(UInt32 controllerTypeCode)
        {
            // The mapping parser turns the type code into a class name, and the switch matches
            // those names literally; an unmapped code gives a null data element.
            switch (IOObjectEmbeddedMappingParser.GetEmbeddedIODataElementName(controllerTypeCode)) 
            {
                case "EmbeddedIODataElement810":
                    return ControllerData != null ? new EmbeddedIODataElement810(this, ControllerData) : new EmbeddedIODataElement810(this);
                case "EmbeddedIODataElement820":
                    // The 820 variant also receives its analog calibration and input debounce
                    // group numbers from PPICDConstants, in either branch.
                    return ControllerData != null ? 
                        new EmbeddedIODataElement820(this, 
                                                        (byte)PPICDConstants.MICRO820_ANALOG_CALIBRATION_GROUP_NUMBER,
                                                        (byte)PPICDConstants.MICRO820_INPUT_DEBOUNCE_GROUP_NUMBER,
                                                        ControllerData) 
                                                    : new EmbeddedIODataElement820(this, 
                                                        (byte)PPICDConstants.MICRO820_ANALOG_CALIBRATION_GROUP_NUMBER,
                                                        (byte)PPICDConstants.MICRO820_INPUT_DEBOUNCE_GROUP_NUMBER); 
                case "EmbeddedIODataElement830":
                    return ControllerData != null ? new EmbeddedIODataElement830(this, ControllerData) : new EmbeddedIODataElement830(this);
                default:
                    return null;
            }
        }

        #region Equals

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            IOObjectEmbedded other = obj as IOObjectEmbedded;
            if (other == null)
            {
                return false;
            }

            // Equal only when all three parts are equal by their own Equals, each called on this
            // object's part.
            return this.StructElement.Equals(other.StructElement) &&
                this.ConfigElement.Equals(other.ConfigElement) &&
                this.DataElement.Equals(other.DataElement);
        }

        #endregion

        #region base class abstract function

        /// <summary>
        /// Embedded I/O always reports slot 0.
        /// </summary>
        public override int GetSlotID()
        {
            return 0;
        }


        #endregion
    }
}
