/*
 * Holds one expansion-module entry of an IO auto-configuration packet as plain 16-bit and byte
 * values. The constructor zeroes every property, and FromPacket then fills them from a reader in a
 * fixed 26-byte layout, keeping only the low bit of the data-echo byte. Equals and GetHashCode
 * both use all thirteen properties, so two entries read from identical bytes compare equal and
 * hash alike.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// Auto Expansion IO Configuration Structure Element
    /// </summary>
    [Serializable]
    public sealed class AutoExpansionIOConfigurationStructureElement
    {
        #region Constructor

        /// <summary>
        /// Constructor for AutoConfigurationStructureElement
        /// </summary>
        public AutoExpansionIOConfigurationStructureElement()
        {
            // These zero defaults stand until FromPacket runs, so any two entries that were never
            // read compare equal.
            this.ModuleNumber = 0;
            this.NumberOfInputWords = 0;
            this.NumberOfDiscreteInputBits = 0;
            this.DataEcho = 0;
            this.NumberOfOutputWords = 0;
            this.NumberOfDiscreteOutputWords = 0;
            this.NumberOfConfigurationWords = 0;
            this.VendorID = 0;
            this.ProductType = 0;
            this.ProductCode = 0;
            this.SeriesRevision = 0;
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
        /// Gets/Sets NumberOfInputWords
        /// </summary>
        public UInt16 NumberOfInputWords { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfDiscreteInputBits
        /// </summary>
        public UInt16 NumberOfDiscreteInputBits { get; set; }

        /// <summary>
        /// Gets/Sets DataEcho
        /// </summary>
        public byte DataEcho { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfOutputWords
        /// </summary>
        public UInt16 NumberOfOutputWords { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfDiscreteOutputWords
        /// </summary>
        public UInt16 NumberOfDiscreteOutputWords { get; set; }

        /// <summary>
        /// Gets/Sets NumberOfConfigurationWords
        /// </summary>
        public UInt16 NumberOfConfigurationWords { get; set; }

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
        /// Gets/Sets FeaturesWord0
        /// </summary>
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 FeaturesWord0 { get; set; }

        /// <summary>
        /// Gets/Sets FeaturesWord1
        /// </summary>
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 FeaturesWord1 { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Consumes 26 bytes: three 16-bit words, one skipped byte, the echo byte, then nine 16-bit
        /// words. The caller must position the reader at the start of the element, and the
        /// following element in the packet begins right after the last word read here. The byte
        /// order depends on the reader that is passed in.
        /// </summary>
        public void FromPacket(BinaryReader reader) 
        {
            this.ModuleNumber = reader.ReadUInt16();
            this.NumberOfInputWords = reader.ReadUInt16();
            this.NumberOfDiscreteInputBits = reader.ReadUInt16();
            // This byte is discarded; the byte after it is the one that carries the echo bit.
            reader.ReadByte();

            // Masking with 0x01 keeps only bit 0, so a raw 0x03 gives 1 and a raw 0x02 gives 0.
            // DataEcho is therefore always 0 or 1.
            this.DataEcho = (byte)((reader.ReadByte() & 0x01));

            this.NumberOfOutputWords = reader.ReadUInt16();
            this.NumberOfDiscreteOutputWords = reader.ReadUInt16();
            this.NumberOfConfigurationWords = reader.ReadUInt16();
            this.VendorID = reader.ReadUInt16();
            this.ProductType = reader.ReadUInt16();
            this.ProductCode = reader.ReadUInt16();
            this.SeriesRevision = reader.ReadUInt16();
            this.FeaturesWord0 = reader.ReadUInt16();
            this.FeaturesWord1 = reader.ReadUInt16();
        }

        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash code value for type</returns>
        public override int GetHashCode()
        {
            // XORs all thirteen properties, shifting every second one into the upper 16 bits so
            // that consecutive words land in separate halves. DataEcho, being 0 or 1, lands at bit
            // 16. Values that cancel under XOR can share a hash, and Equals settles those cases.
            return ModuleNumber ^ (NumberOfInputWords << 16) ^ NumberOfDiscreteInputBits ^ (DataEcho << 16) ^
                   NumberOfOutputWords ^ (NumberOfDiscreteOutputWords << 16) ^ NumberOfConfigurationWords ^
                   (VendorID << 16) ^ ProductType ^ (ProductCode << 16) ^ SeriesRevision ^
                   (FeaturesWord0 << 16) ^ FeaturesWord1;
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

            AutoExpansionIOConfigurationStructureElement sep = obj as AutoExpansionIOConfigurationStructureElement;
            if (sep == null)
            {
                return false;
            }

            // Checks the same thirteen properties that the hash uses, so equal elements always
            // hash alike.
            return ModuleNumber == sep.ModuleNumber &&
                   NumberOfInputWords == sep.NumberOfInputWords &&
                   NumberOfDiscreteInputBits == sep.NumberOfDiscreteInputBits &&
                   DataEcho == sep.DataEcho &&
                   NumberOfOutputWords == sep.NumberOfOutputWords &&
                   NumberOfDiscreteOutputWords == sep.NumberOfDiscreteOutputWords &&
                   NumberOfConfigurationWords == sep.NumberOfConfigurationWords &&
                   VendorID == sep.VendorID &&
                   ProductType == sep.ProductType &&
                   ProductCode == sep.ProductCode &&
                   SeriesRevision == sep.SeriesRevision &&
                   FeaturesWord0 == sep.FeaturesWord0 &&
                   FeaturesWord1 == sep.FeaturesWord1;
        }

    }
}
