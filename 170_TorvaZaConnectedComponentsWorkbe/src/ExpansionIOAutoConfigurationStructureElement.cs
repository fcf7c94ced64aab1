/*
 * Holds one expansion-module entry read from an expansion auto-configuration file. The constructor
 * sets every property to zero, false or NoEcho. FromPacket then reads a fixed 24-byte record,
 * drops the reserved and unnamed slots, and turns bit 1 of one byte into the DataEcho enum.
 * IsOptionalModule is not read from the packet, so it keeps false unless a caller sets it, and it
 * takes no part in Equals or GetHashCode.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// Expansion IO Auto Configuration Structure Element
    /// </summary>
    [Serializable]
    public sealed class ExpansionIOAutoConfigurationStructureElement
    {
        /// <summary>
        /// EchoOn equals 2, the same bit that FromPacket tests, but FromPacket chooses the value by
        /// branching rather than by casting the masked byte.
        /// </summary>
        public enum eDataEcho
        {
            NoEcho = 0,
            EchoOn = 2,
        }

        #region Constructor

        /// <summary>
        /// Constructor for AutoConfigurationStructureElement
        /// </summary>
        public ExpansionIOAutoConfigurationStructureElement()
        {
            // These defaults hold until FromPacket runs. IsOptionalModule stays false even after a
            // read, because the packet does not supply it.
            this.ModuleNumber = 0;
            this.NumberOfOutputChannel = 0;
            this.NumberOfInputChannel = 0;
            this.NumberOfWord = 0;
            this.IsOptionalModule = false;
            this.VendorID = 0;
            this.ProductType = 0;
            this.ProductCode = 0;
            this.SeriesRevision = 0;
            this.DataEcho = eDataEcho.NoEcho;
            this.FeaturesWord0 = 0;
            this.FeaturesWord1 = 0;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets/Sets ModuleNumber
        /// </summary>
        [ReadOnly(true)]
        public UInt16 ModuleNumber { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfOutputChannel
        /// </summary>
        public byte NumberOfOutputChannel { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfInputChannel
        /// </summary>
        public byte NumberOfInputChannel { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfWord
        /// </summary>
        public UInt16 NumberOfWord { get; set; }

        /// <summary>
        /// Gets/Sets IsOptionalModule
        /// </summary>
        public bool IsOptionalModule { get; set; }

        /// <summary>
        /// Gets/Sets VendorID
        /// </summary>
        public UInt16 VendorID { get; set; }

        /// <summary>
        /// Gets/Sets ProductType
        /// </summary>
        public UInt16 ProductType { get; set; }

        /// <summary>
        /// Gets/Sets ProductCode
        /// </summary>
        public UInt16 ProductCode { get; set; }

        /// <summary>
        /// Gets/Sets SeriesRevision
        /// </summary>
        public UInt16 SeriesRevision { get; set; }

        /// <summary>
        /// Gets/Sets DataEcho
        /// </summary>
        public eDataEcho DataEcho { get; set; }

        /// <summary>
        /// Gets/Sets FeaturesWord0
        /// </summary>
        public UInt16 FeaturesWord0 { get; set; }

        /// <summary>
        /// Gets/Sets FeaturesWord1
        /// </summary>
        public UInt16 FeaturesWord1 { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Consumes 24 bytes: a word, two count bytes, a word, a reserved word, four identity
        /// words, two flag bytes, two feature words and a final reserved word. The dropped reads
        /// keep the later fields aligned, and the caller's next read begins right after this
        /// record.
        /// </summary>
        public void FromPacket(BinaryReader reader)
        {
            this.ModuleNumber = reader.ReadUInt16();
            this.NumberOfOutputChannel = (byte)reader.ReadByte();
            this.NumberOfInputChannel = (byte)reader.ReadByte();
            this.NumberOfWord = reader.ReadUInt16();
            reader.ReadUInt16(); //reserved;
            this.VendorID = reader.ReadUInt16();
            this.ProductType = reader.ReadUInt16();
            this.ProductCode = reader.ReadUInt16();
            this.SeriesRevision = reader.ReadUInt16();
            // This byte is discarded; the following byte carries the echo flag.
            reader.ReadByte();
            // Only bit 1 counts: raw 0x02 or 0x03 gives EchoOn, while 0x01 gives NoEcho.
            this.DataEcho = ((reader.ReadByte() & 0x02) == 0 ? eDataEcho.NoEcho : eDataEcho.EchoOn);
            this.FeaturesWord0 = reader.ReadUInt16();
            this.FeaturesWord1 = reader.ReadUInt16();
            reader.ReadUInt16();//reserved
        }

        #endregion Methods

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash code value for type</returns>
        public override int GetHashCode()
        {
            // Multiplies and adds over the same eleven fields that Equals compares. The unchecked
            // block lets the products wrap instead of throwing in a checked build. For example,
            // with ModuleNumber 3 and every other field 0, the first step gives 17 * 31 + 3 = 530.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + ModuleNumber;
                hash = hash * 31 + NumberOfOutputChannel;
                hash = hash * 31 + NumberOfInputChannel;
                hash = hash * 31 + NumberOfWord;
                hash = hash * 31 + VendorID;
                hash = hash * 31 + ProductType;
                hash = hash * 31 + ProductCode;
                hash = hash * 31 + SeriesRevision;
                hash = hash * 31 + (int)DataEcho;
                hash = hash * 31 + FeaturesWord0;
                hash = hash * 31 + FeaturesWord1;
                return hash;
            }
        }

        /// <summary>
        /// Determines whether object specified is equal to current object.
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>True, if both objects are equal, otherwise; false</returns>
        public override bool Equals(object obj)
        {

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            ExpansionIOAutoConfigurationStructureElement sep = obj as ExpansionIOAutoConfigurationStructureElement;

            if (sep == null)
            {
                return false;
            }

            // IsOptionalModule is left out, so entries that differ only in that flag are equal.
            return (ModuleNumber == sep.ModuleNumber &&
                    NumberOfOutputChannel == sep.NumberOfOutputChannel &&
                    NumberOfInputChannel == sep.NumberOfInputChannel &&
                    NumberOfWord == sep.NumberOfWord &&
                    VendorID == sep.VendorID &&
                    ProductType == sep.ProductType &&
                    ProductCode == sep.ProductCode &&
                    SeriesRevision == sep.SeriesRevision &&
                    DataEcho == sep.DataEcho &&
                    FeaturesWord0 == sep.FeaturesWord0 &&
                    FeaturesWord1 == sep.FeaturesWord1);
        }
    }
}
