/*
 * Holds one embedded-IO entry of an auto-configuration packet, plus a packed 16-bit controller
 * type built from four 4-bit fields. The constructor stacks four BitVector32 sections and writes
 * defaults into them through SetControllerTypeBitField, which recomputes ControllerType from the
 * whole vector after every write. FromPacket then sets ControllerType and the other properties
 * directly from the reader, so after a read the bit sections keep their constructor values and no
 * longer agree with ControllerType. Equals and GetHashCode both use the seven public values other
 * than ReservedWord5.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// Auto for Embedded IO Configuration Structure Element
    /// </summary>
    [Serializable]
    public sealed class AutoEmbeddedIOConfigurationStructureElement
    {
        #region PowerSupply
        public enum ePS
        {
            Unknown = 0,
            _24VDC_B = 0x1,
        }
        #endregion

        #region eOutputType
        public enum eOutputType
        {
            Unknown = 0,
            Relay_W = 0x1,
            _24VDC_Source_B = 0x2,
            _24VDC_Sink_V = 0x3,
            _24VDC_SourceAndRelay_X = 0x4,
            _24VDC_SinkAndRelay_Y = 0x5,
        }
        #endregion

        #region eInputType
        public enum eInputType
        {
            Unknown = 0,
            AC_A = 0x1,
            _24VDC_Q = 0x2,
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for AutoConfigurationStructureElement
        /// </summary>
        public AutoEmbeddedIOConfigurationStructureElement()
        {
            // A mask of 15 makes each section four bits wide, and chaining each one to the
            // previous places them from the low bits up: power supply in bits 0-3, output type in
            // bits 4-7, input type in bits 8-11 and controller type in bits 12-15. The sections
            // must be created before any SetControllerTypeBitField call, because the calls below
            // write through them.
            controllerPowerSupply_  = BitVector32.CreateSection(15);
            controllerOutputType_   = BitVector32.CreateSection(15, controllerPowerSupply_);
            controllerInputType_    = BitVector32.CreateSection(15, controllerOutputType_);
            controllerType_         = BitVector32.CreateSection(15, controllerInputType_);

            // Writes 0 into the controller type section and 1 into the other three; each call
            // refreshes ControllerType. Afterwards it reads 0x0111 (273): 1 + (1 << 4) + (1 << 8).
            SetControllerTypeBitField(this.controllerType_, 0);
            SetControllerTypeBitField(this.controllerInputType_, 1);
            SetControllerTypeBitField(this.controllerOutputType_, 1);
            SetControllerTypeBitField(this.controllerPowerSupply_, 1);

            // Defaults of one input channel and one output channel hold only until FromPacket
            // replaces them.
            this.NumberOfDigitInputChannel = 1;
            this.NumberOfDigitOutputChannel = 1;
            this.NumOfEIIInput = 0;
            this.NumberOfLatchGroups = 0;
            this.NumberOfInputFilterGroups = 0;
            // Starts with every bit set; HexTypeConverter shows the value in hex.
            this.ReservedWord5 = 0xFFFF;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets ControllerType
        /// </summary>
        [ReadOnly(true)]
        public UInt16 ControllerType { get; set; }

        /// <summary>
        /// Gets/Sets Series
        /// </summary>
        public UInt16 Series { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfDigitInputChannel
        /// </summary>
        public byte NumberOfDigitInputChannel { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfDigitOutputChannel
        /// </summary>
        public byte NumberOfDigitOutputChannel { get; set; }

        /// <summary>
        /// Gets/Sets NumOfEIIInput
        /// </summary>
        public byte NumOfEIIInput { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfInputFilterGroups
        /// </summary>
        public byte NumberOfInputFilterGroups { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfLatchGroups
        /// </summary>
        public byte NumberOfLatchGroups { get; set; }

        /// <summary>
        /// Gets/Sets ReservedWord5
        /// </summary>
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 ReservedWord5 { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Consumes 12 bytes in a fixed order: two 16-bit words, the output count before the input
        /// count, one skipped byte, three count bytes, then a 16-bit word. The caller must position
        /// the reader at the start of the element, and the next element begins right after.
        /// ControllerType is taken as read rather than rebuilt from the bit sections.
        /// </summary>
        public void FromPacket(BinaryReader reader)
        {
            this.ControllerType = reader.ReadUInt16();
            this.Series = reader.ReadUInt16();
            this.NumberOfDigitOutputChannel = (byte)reader.ReadByte();
            this.NumberOfDigitInputChannel = (byte)reader.ReadByte();
            // The byte is read and dropped only so that the fields after it stay aligned.
            reader.ReadByte(); //NumOfRTCChannels
            this.NumOfEIIInput = reader.ReadByte();
            this.NumberOfLatchGroups = reader.ReadByte();
            this.NumberOfInputFilterGroups = reader.ReadByte();
            this.ReservedWord5 = reader.ReadUInt16();
        }
        #endregion        
        
        #region BitField Operations
        /// <summary>
        /// Stores value into one section of the packed vector, then recomputes ControllerType from
        /// the whole vector, so ControllerType reflects every section after each call.
        /// </summary>
        public void SetControllerTypeBitField(BitVector32.Section section, byte value)
        {
            this.bvControllerType_[section] = value;
            this.UpdateControllerType();
        }

        /// <summary>
        /// Updates controller type data member value based on bit vectors values.
        /// </summary>
        private void UpdateControllerType()
        {
            // Four 4-bit sections fill at most 16 bits, so the data stays within 0..65535 and the
            // conversion to UInt16 cannot overflow.
            this.ControllerType = Convert.ToUInt16(this.bvControllerType_.Data);
        }
        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash code value for type</returns>
        public override int GetHashCode()
        {
            // Puts ControllerType in the low half and Series in the high half, packs the four
            // count bytes into one int at byte offsets 0, 8, 16 and 24, XORs the two, and mixes in
            // the latch-group count shifted by 4. ReservedWord5 is left out, matching Equals.
            return (this.ControllerType | (this.Series << 16)) ^
                   (this.NumberOfDigitInputChannel | (this.NumberOfDigitOutputChannel << 8) |
                    (this.NumOfEIIInput << 16) | (this.NumberOfInputFilterGroups << 24)) ^
                   (this.NumberOfLatchGroups << 4);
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

            AutoEmbeddedIOConfigurationStructureElement sep = obj as AutoEmbeddedIOConfigurationStructureElement;
            if (sep == null)
            {
                return false;
            }

            // Compares field by field. ReservedWord5 and the private bit vector take no part, so
            // elements that differ only there are equal.
            return this.ControllerType == sep.ControllerType &&
                   this.Series == sep.Series &&
                   this.NumberOfDigitInputChannel == sep.NumberOfDigitInputChannel &&
                   this.NumberOfDigitOutputChannel == sep.NumberOfDigitOutputChannel &&
                   this.NumOfEIIInput == sep.NumOfEIIInput &&
                   this.NumberOfInputFilterGroups == sep.NumberOfInputFilterGroups &&
                   this.NumberOfLatchGroups == sep.NumberOfLatchGroups;
        }

        /// <summary>
        /// Binary serialization skips these fields, and deserialization does not run the
        /// constructor. A deserialized instance therefore has default sections and an empty vector,
        /// and only a constructed instance has the stacked layout.
        /// </summary>
        [NonSerialized]
        private BitVector32.Section controllerPowerSupply_;
        [NonSerialized]
        private BitVector32.Section controllerOutputType_;
        [NonSerialized]
        private BitVector32.Section controllerInputType_;
        [NonSerialized]
        private BitVector32.Section controllerType_;
        [NonSerialized]
        private BitVector32 bvControllerType_ = new BitVector32(0);

    }
}
