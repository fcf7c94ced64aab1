/*
 * Models the embedded I/O configuration record of a Micro800 controller and moves it to and from a
 * packet image. The 16-bit ControllerType is the one stored value behind InputType, OutputType and
 * PowerSupply, which read and write 4-bit fields of it through BitVector32 sections built on first
 * use. The constructors fill defaults and then overwrite the type, Series and channel counts from
 * either the shared DeviceInfo controller or a passed IMicro800Data. ToPacket registers positions
 * in the fixup table and FromPacket seeks by the embedded object's structure index, so m_Embedded
 * and fixup_ must be set first, by a constructor or by PostXmlDeserialization.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Xml.Serialization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class EmbeddedIOConfigElement : PacketElement
    {

        /// <summary>
        /// Values for the 4-bit InputType field, which is bits 8-11 of ControllerType.
        /// </summary>
        public enum eInputType
        {
            DontCare = 0,
            AC_A = 1,
            _24VDC_Q = 2,
        }

        /// <summary>
        /// Values for the 4-bit OutputType field, which is bits 4-7 of ControllerType.
        /// </summary>
        public enum eOutputType
        {
            DontCare = 0,
            Relay_W = 1,
            _24VDC_Source_B = 2,
            _24VDC_Sink_V = 3,
            _24VDC_SourceAndRelay_X = 4,
            _24VDC_SinkAndRelay_Y = 5,
        }

        /// <summary>
        /// Values for the 4-bit PowerSupply field, which is bits 0-3 of ControllerType.
        /// </summary>
        public enum ePS
        {
            DontCare = 0,
            _24VDC_B = 1,
        }



        /// <summary>
        /// Owning embedded I/O object; FromPacket seeks to its structure index and GetIOObject
        /// hands it back.
        /// </summary>
        private IOObjectEmbedded m_Embedded;

        /// <summary>
        /// The sections are [NonSerialized] and start with Mask 0, so GetControlTypeBitSession
        /// builds them on the first bit write, and again after binary deserialization leaves them
        /// at default.
        /// </summary>
        [NonSerialized]
        BitVector32.Section controllerPowerSupply_ = new BitVector32.Section();

        [NonSerialized]
        BitVector32.Section controllerOutputType_ = new BitVector32.Section();

        [NonSerialized]
        BitVector32.Section controllerInputType_ = new BitVector32.Section();

        /// <summary>
        /// Backing store for ControllerType: bits 0-3 hold the power supply, bits 4-7 the output
        /// type, bits 8-11 the input type, and bits 12-15 are kept as given.
        /// </summary>
        ushort bvControllerTypeValue_;

        #region Construction (Done May 3rd, 2012)

        /// <summary>
        /// The type fields are zeroed first, so with no controller ControllerType stays 0. When a
        /// controller is known, its BaseProductType replaces the whole 16-bit value, including the
        /// nibbles set just before.
        /// </summary>
        public EmbeddedIOConfigElement(IOObjectEmbedded embedded) : base(embedded.FixupTable)
        {
            m_Embedded = embedded;
            Series = 0;
            NumberOfInputChannels = 1;
            NumberOfOutputChannels = 1;
            OutputType = 0;
            InputType = 0;
            PowerSupply = 0;
            // AddressOffset reports this value, so it reads 0xFFFF until FromPacket or the
            // property setter changes it.
            AddressOffsetOfDataElement = 0xFFFF;
            EIIEdgeConfigure = 0;

             if (DeviceInfo.Instance.Controller != null)
            {
                SetControllerType((ushort)DeviceInfo.Instance.Controller.BaseProductType);

                Series = (byte)(DeviceInfo.Instance.Controller.Series);
                Series = 1;
                NumberOfInputChannels = (byte)DeviceInfo.Instance.Controller.NumberOfEmbeddedInputs;
                NumberOfOutputChannels = (byte)DeviceInfo.Instance.Controller.NumberOfEmbeddedOutputs;
            }
        }

        /// <summary>
        /// Uses the same defaults as the other constructor, but takes the controller values from
        /// controllerData instead of the shared DeviceInfo controller; a null argument keeps the
        /// defaults.
        /// </summary>
        public EmbeddedIOConfigElement(IOObjectEmbedded embedded, IMicro800Data controllerData) : base(embedded.FixupTable)
        {
            m_Embedded = embedded;
            Series = 0;
            NumberOfInputChannels = 1;
            NumberOfOutputChannels = 1;
            OutputType = 0;
            InputType = 0;
            PowerSupply = 0;
            AddressOffsetOfDataElement = 0xFFFF;
            EIIEdgeConfigure = 0;

            if (controllerData != null)
            {
                SetControllerType((ushort)controllerData.BaseProductType);

                Series = (byte)(controllerData.Series);
                Series = 1;
                NumberOfInputChannels = (byte)controllerData.NumberOfEmbeddedInputs;
                NumberOfOutputChannels = (byte)controllerData.NumberOfEmbeddedOutputs;
            }
        }
        /// <summary>
        /// Parameterless constructor: fixup_ and m_Embedded stay null until PostXmlDeserialization
        /// runs, and ToPacket or FromPacket before that would dereference null.
        /// </summary>
        public EmbeddedIOConfigElement() : base(null)
        {
        }

        /// <summary>
        /// Attaches the fixup table and the owning object; this must run before FromPacket or
        /// ToPacket on an instance built without arguments.
        /// </summary>
        public void PostXmlDeserialization(IOObjectEmbedded embedded)
        {
            fixup_ = embedded.FixupTable;
            m_Embedded = embedded;
        }

        public IOObject GetIOObject()
        {
            return m_Embedded;
        }

        /// <summary>
        /// The base AddressOffset maps to AddressOffsetOfDataElement, and the data elements seek to
        /// this value times two when they read their own records.
        /// </summary>
        [Browsable(false)]
        public override UInt16 AddressOffset
        {
            get
            {
                return AddressOffsetOfDataElement;
            }
        }
        #endregion Construction (Done May 3rd, 2012)

        /// <summary>
        /// All instances hash to 0, which stays consistent with Equals because Equals compares
        /// values that can change after insertion.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Equality rests only on ControllerType and the two channel counts; Series,
        /// AddressOffsetOfDataElement and EIIEdgeConfigure are ignored.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;
            var elem = obj as EmbeddedIOConfigElement;
            if (elem == null)
                return false;
            return ControllerType == elem.ControllerType &&
                    NumberOfInputChannels == elem.NumberOfInputChannels &&
                    NumberOfOutputChannels == elem.NumberOfOutputChannels;
        }

        public override void FromPacket(OptimusReader reader)
        {
            // ConfigurationStructureIndex is doubled to get the stream position, so index 6 seeks
            // to byte 12.
            reader.BaseStream.Seek(m_Embedded.GetObjectStructureElement().ConfigurationStructureIndex * 2, System.IO.SeekOrigin.Begin);

            // Fields are read in the same order ToPacket writes them: type, series, output count,
            // input count, data offset, edge configuration. The output count comes before the
            // input count.
            ControllerType = reader.ReadUInt16();
            Series = reader.ReadUInt16();
            NumberOfOutputChannels = reader.ReadByte();

            NumberOfInputChannels = reader.ReadByte();
            AddressOffsetOfDataElement = reader.ReadUInt16();
            EIIEdgeConfigure = reader.ReadUInt16();
        }

        public override void ToPacket(OptimusWriter writer)
        {
            // Records the start of this record under StructureObj before anything is written, so
            // the recorded position is that of ControllerType.
            fixup_.PickupBreadcrumb(FixupTable.eSubElement.StructureObj, (UInt16)writer.Count);

            writer.Add(ControllerType);
            writer.Add(Series);
            writer.Add(NumberOfOutputChannels);
            writer.Add(NumberOfInputChannels);
            // Records the position of AddressOffsetOfDataElement under ConfigObj. The data
            // elements' ToPacket methods pick up ConfigObj with the start of their own record.
            fixup_.DropBreadcrumb(FixupTable.eSubElement.ConfigObj, (UInt16)writer.Count);
            writer.Add(AddressOffsetOfDataElement);
            writer.Add(EIIEdgeConfigure);
        }

        #region Properties

        /// <summary>
        /// This is the whole packed value; InputType, OutputType and PowerSupply are views on its
        /// low twelve bits.
        /// </summary>
        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]        
        /// <summary>
        /// Type of controller
        /// </summary>
        public UInt16 ControllerType
        {
            get { return bvControllerTypeValue_; }
            set
            {
                SetControllerType(value);
            }
        }

        /// <summary>
        /// Reads bits 8-11, so ControllerType 0x0123 gives InputType 1.
        /// </summary>
        public byte InputType
        {
            get
            {
                return (Byte)((bvControllerTypeValue_ >> 8) & 0xf);
            }
            set
            {
                SetControllerInputType(value);
            }
        }

        /// <summary>
        /// Reads bits 4-7, so ControllerType 0x0123 gives OutputType 2.
        /// </summary>
        public byte OutputType
        {
            get 
            { 
                return (Byte)((bvControllerTypeValue_ >> 4) & 0xf);
            }
            set 
            {
                SetControllerOutputType(value);
            }
        }

        /// <summary>
        /// Reads bits 0-3, so ControllerType 0x0123 gives PowerSupply 3.
        /// </summary>
        public byte PowerSupply
        {
            get
            {
                return (Byte)((bvControllerTypeValue_)&0xf);
            }
            set
            {
                SetControllerPowerSupply(value);
            }
        }

        // controller series
        public UInt16 Series { get; set; }

        public Byte NumberOfInputChannels
        { get; set; }

        public Byte NumberOfOutputChannels
        { get; set; }

        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 AddressOffsetOfDataElement
        { get; set; }

        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 EIIEdgeConfigure
        { get; set; }
        
        #endregion Properties

        #region Methods
        /// <summary>
        /// Overwrites only bits 0-3, so SetControllerPowerSupply(5) turns 0x0123 into 0x0125.
        /// BitVector32 keeps only the low four bits of ps, so a larger value cannot spill into
        /// other fields.
        /// </summary>
        public void SetControllerPowerSupply(byte ps)
        {
            GetControlTypeBitSession();
            BitVector32 bv = new BitVector32(bvControllerTypeValue_);
            bv[controllerPowerSupply_] = ps;
            SetControllerType(Convert.ToUInt16(bv.Data));
        }

        /// <summary>
        /// Does the same read-modify-write on bits 8-11, so SetControllerInputType(7) turns 0x0123
        /// into 0x0723.
        /// </summary>
        public void SetControllerInputType(byte ps)
        {
            GetControlTypeBitSession();
            BitVector32 bv = new BitVector32(bvControllerTypeValue_);
            bv[controllerInputType_] = ps;
            SetControllerType(Convert.ToUInt16(bv.Data));
        }

        /// <summary>
        /// Does the same read-modify-write on bits 4-7, so SetControllerOutputType(5) turns 0x0123
        /// into 0x0153.
        /// </summary>
        public void SetControllerOutputType(byte ps)
        {
            GetControlTypeBitSession();
            BitVector32 bv = new BitVector32(bvControllerTypeValue_);
            bv[controllerOutputType_] = ps;
            SetControllerType(Convert.ToUInt16(bv.Data));
        }

        /// <summary>
        /// Replaces all 16 bits at once; ControllerType and the three per-field setters all end
        /// here.
        /// </summary>
        public void SetControllerType(UInt16 controllerType)
        {
            bvControllerTypeValue_ = controllerType;
        }

        /// <summary>
        /// Builds three 4-bit sections, each chained after the previous one, which gives offsets 0,
        /// 4 and 8 to match the shifts in the getters. The creation order fixes those offsets.
        /// </summary>
        private void GetControlTypeBitSession()
        {
            if (controllerPowerSupply_.Mask == 0)
            {
                controllerPowerSupply_ = BitVector32.CreateSection(15);
            }
            if (controllerOutputType_.Mask == 0)
            {
                controllerOutputType_ = BitVector32.CreateSection(15, controllerPowerSupply_);
            }
            if (controllerInputType_.Mask == 0)
            {
                controllerInputType_ = BitVector32.CreateSection(15, controllerOutputType_);
            }
        }
        #endregion Methods
    }
}
