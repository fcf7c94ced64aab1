/*
 * Holds the raw I/O data words of one expansion module, along with editor flags that mark invalid
 * configuration. Its byte count follows SizeOfIOData on the owner's config element. ToPacket
 * writes that many words from Data, and FromPacket reads that many from the word offset the config
 * element supplies, so the config element's FromPacket has to run first. After XML
 * deserialization, PostXmlDeserialization must restore the owner and the fixup table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class ExpansionIODataElement : PacketElement
    {
        private IOObjectExpansion expansion_;
        /// <summary>
        /// Raw data bytes, two per word. It starts as an empty array so Equals sees an array even
        /// before initialization.
        /// </summary>
        private byte[] data_ = new byte[0];
        private Boolean isInvalidConfigData_ = false;
        private String invalidConfigDataString_ = null;
        private int? invalidGenericConfigRadioIndex_ = null;
        /// <summary>
        /// Kept out of both binary and XML serialization. IOObjectExpansion.SetConfigItemValue
        /// copies it across by hand when it replaces this element.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private int? validGenericConfigRadioIndex_ = null;

        public ExpansionIODataElement()
            : base(null)
        {
        }

        public ExpansionIODataElement(IOObjectExpansion expansion, IDictionary<string, object> configData)
            : base(expansion.FixupTable)
        {
            expansion_ = expansion;

            // Set data to 0
            Size = 0;

            data_ = new byte[0];

            Initialize( configData );
            ClearInvalidConfig();
        }

        private void Initialize( IDictionary<string, object> configData )
        {
            // For SizeOfIOData 4 this gives Size 8.
            Size = Int32.Parse( configData["SizeOfIOData"].ToString() ) * 2; // Size is in bytes, and SizeOfIOData is in words

            // Cloned so later changes to the caller's array do not reach this element. The Data
            // key must hold a byte[], or the cast throws.
            byte[] data = (byte[]) ( (byte[]) configData["Data"]).Clone();
            data_ = data;

            ClearInvalidConfig();
        }
      
        // This is a workaround for XmlSerializer bug in dot net
        public void PostXmlDeserialization(IOObjectExpansion expansionIO)
        {
            expansion_ = expansionIO;
            fixup_ = expansionIO.FixupTable;
        }

        public int Size
        {
            get;
            set;
        }

        /// <summary>
        /// Returns and stores the array itself, so callers share it with this element.
        /// </summary>
        public byte[] Data
        {
            get { return data_; }
            set { data_ = value; }
        }    

        // Extended device properties
        public Boolean IsInvalidConfigData
        {
            get { return isInvalidConfigData_; }
            set { isInvalidConfigData_ = value; }
        }

        public String InvalidConfigDataString
        {
            get { return invalidConfigDataString_; }
            set { invalidConfigDataString_ = value; }
        }

        public int? InvalidGenericConfigRadioIndex
        {
            get { return invalidGenericConfigRadioIndex_; }
            set { invalidGenericConfigRadioIndex_ = value; }
        }

        [XmlIgnore]
        public int? ValidGenericConfigRadioIndex
        {
            get { return validGenericConfigRadioIndex_; }
            set { validGenericConfigRadioIndex_ = value; }
        }

        /// <summary>
        /// Resets the three invalid-configuration properties but leaves
        /// ValidGenericConfigRadioIndex as it is.
        /// </summary>
        private void ClearInvalidConfig()
        {
            IsInvalidConfigData = false;
            InvalidConfigDataString = null;
            InvalidGenericConfigRadioIndex = null;
        }

        public override void ToPacket(OptimusWriter writer)
        {
            // Size is recomputed from the config element on every write, so Data must hold at
            // least 2 × SizeOfIOData bytes.
            Size = expansion_.ConfigElement.SizeOfIOData * 2;   // SizeOfIOData is in words

            if (Size > 0)
            {
                for (int i = 0; i < expansion_.ConfigElement.SizeOfIOData; ++i)
                {
                    // Bytes are paired in machine order, mirroring how FromPacket splits each word
                    // with GetBytes.
                    UInt16 word = BitConverter.ToUInt16(data_, i * 2);
                    writer.Add(word);
                }
            }
        }

        public override void FromPacket(OptimusReader reader)
        {
            // Each read starts by clearing the invalid-configuration flags.
            ClearInvalidConfig();

            reader.BaseStream.Seek(expansion_.GetConfigElement().AddressOffset * 2, SeekOrigin.Begin); //AddressOffset is using word when fill into configurationElement, so we * 2
            Size = expansion_.ConfigElement.SizeOfIOData * 2;  // SizeOfIOData is in words so * 2

            // The old array is replaced rather than resized; with SizeOfIOData 0 it becomes empty.
            data_ = new byte[Size];
            
            for (int i = 0; i < expansion_.ConfigElement.SizeOfIOData; ++i)
            {
                byte[] data = BitConverter.GetBytes( reader.ReadUInt16() );
                data_[i * 2] = data[0];
                data_[i * 2 + 1] = data[1];
            }

            
        }

        /// <summary>
        /// Size of the I/O Data in bytes
        /// </summary>
        /// <param name="size"></param>
        /// <param name="reader"></param>
        public void SetData(int size, OptimusReader reader)
        {
            Size = size;
            FromPacket(reader);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;
            ExpansionIODataElement other = obj as ExpansionIODataElement;
            if (other == null)
                return false;
            // Compares Size and the data bytes; the invalid-configuration properties are not part
            // of equality.
            return this.Size == other.Size && Utility.ArrayCompare(this.Data, other.Data);
        }
    }
}
