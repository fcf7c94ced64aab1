/*
 * Holds one module's I/O configuration entry parsed from a binary packet, with value equality over
 * all eight properties. FromPacket needs a reader positioned at the start of an entry. It consumes
 * a fixed 18 bytes and leaves the reader just past them, so consecutive entries can be parsed from
 * one stream. Equals and GetHashCode cover the same eight properties, so equal entries hash alike
 * and work as dictionary keys.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public sealed class AutoUniversalPortIOConfigurationStructureElement
    {
        /// <summary>
        /// Every property starts at zero, so two unparsed elements compare equal.
        /// </summary>
        public AutoUniversalPortIOConfigurationStructureElement()
        {
            ModuleNumber = 0;
            NumberOfInputChannel = 0;
            NumberOfOutputChannel = 0;
            NumberOfConfigurationBytes = 0;
            VendorID = 0;
            ProductType = 0;
            ProductCode = 0;
            SeriesRevision = 0;
        }
        /// <summary>
        /// Layout as BinaryReader reads it, little-endian: module number (2), output channels (1),
        /// input channels (1), configuration byte count (2), 2 skipped, then vendor, product type,
        /// product code and series revision (2 each), then 2 skipped, for 18 bytes in all. A short
        /// stream throws EndOfStreamException partway through, and properties read before that
        /// point keep their new values.
        /// </summary>
        public void FromPacket(BinaryReader reader)
        {

            ModuleNumber = reader.ReadUInt16();
            // The output count comes before the input count on the wire, the reverse of the
            // property order.
            NumberOfOutputChannel = reader.ReadByte();
            NumberOfInputChannel = reader.ReadByte();
            NumberOfConfigurationBytes = reader.ReadUInt16();
            reader.ReadUInt16(); //Do not delete this line. Backup for data overlapping.
            VendorID = reader.ReadUInt16();
            ProductType = reader.ReadUInt16();
            ProductCode = reader.ReadUInt16();
            SeriesRevision = reader.ReadUInt16();
            reader.ReadUInt16(); //Do not delete this line. Backup for data overlapping.
        }

        [ReadOnly(true)]
        public UInt16 ModuleNumber { get; set; }
        public byte NumberOfInputChannel { get; set; }
        public byte NumberOfOutputChannel { get; set; }
        public UInt16 NumberOfConfigurationBytes { get; set; }
        public UInt16 VendorID { get; set; }
        public UInt16 ProductType { get; set; }
        public UInt16 ProductCode { get; set; }
        public UInt16 SeriesRevision { get; set; }

        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication by 31 wrap instead of throwing in a
            // checked build; for example ModuleNumber 1 and NumberOfInputChannel 2 give 33 after
            // two steps, and the six further multiplications can push far past the int range.
            unchecked
            {
                int hash = ModuleNumber;
                hash = hash * 31 + NumberOfInputChannel;
                hash = hash * 31 + NumberOfOutputChannel;
                hash = hash * 31 + NumberOfConfigurationBytes;
                hash = hash * 31 + VendorID;
                hash = hash * 31 + ProductType;
                hash = hash * 31 + ProductCode;
                hash = hash * 31 + SeriesRevision;
                return hash;
            }
        }
        public override bool Equals(System.Object obj)
        {
            // Both operands are reference types without an overloaded operator here, so this is a
            // reference-identity shortcut.
            if (this == obj) return true;

            // as yields null for a null argument or any other type, so both of those compare
            // unequal.
            AutoUniversalPortIOConfigurationStructureElement other = obj as AutoUniversalPortIOConfigurationStructureElement;
            if (null == other) return false;

            return (ModuleNumber == other.ModuleNumber &&
                NumberOfInputChannel == other.NumberOfInputChannel &&
                NumberOfOutputChannel == other.NumberOfOutputChannel &&
                NumberOfConfigurationBytes == other.NumberOfConfigurationBytes &&
                VendorID == other.VendorID &&
                ProductType == other.ProductType &&
                ProductCode == other.ProductCode &&
                SeriesRevision == other.SeriesRevision);
        }
        
    }

}
