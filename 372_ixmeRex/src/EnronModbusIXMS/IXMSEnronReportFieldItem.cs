/*
 * One field entry of a report table, stored in binary as a single 4-byte tag virtual address.
 * Encode looks the address up from FieldTagName in the IsaSymbolFile, and Decode turns it back
 * into a name. The name and the address are only as consistent as the symbol file passed in.
 * IXMSEnronReport calls both methods for each item in its field list.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using ixmeRex.WorkBench;

namespace ixmeRex.EnronModbusIXMS
{
    public class IXMSEnronReportFieldItem
    {
        private byte[] rawData;
        /// <summary>
        /// Not touched by Encode or Decode; its value comes only through the property, for example
        /// from XML.
        /// </summary>
        private int index;
        private string fieldTagName;
        private uint fieldTagVA;
        [XmlIgnore]
        public byte[] RawData
        {
            get
            {
                return this.rawData;
            }
            set
            {
                this.rawData = value;
            }
        }
        [XmlAttribute("Index")]
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
        [XmlAttribute("FieldTagName")]
        public string FieldTagName
        {
            get
            {
                return this.fieldTagName;
            }
            set
            {
                this.fieldTagName = value;
            }
        }
        [XmlAttribute("FieldTagVA")]
        public uint FieldTagVA
        {
            get
            {
                return this.fieldTagVA;
            }
            set
            {
                this.fieldTagVA = value;
            }
        }
        public IXMSEnronReportFieldItem()
        {
            this.index = 0;
            this.fieldTagName = "";
            this.fieldTagVA = 0;
        }
        /// <summary>
        /// Overwrites FieldTagVA from the current name on every call, so a VA set directly is
        /// replaced.
        /// </summary>
        public void Encode(IsaSymbolFile isaSymbolFile)
        {

            int bytePtr = 0; ;
            int len = 4;
            // 4: fieldTagVA
            byte[] bytes = new byte[len];
            this.fieldTagVA = isaSymbolFile.GetTagVAFromTagname(this.fieldTagName);
            Buffer.BlockCopy(BitConverter.GetBytes(this.fieldTagVA), 0, bytes, bytePtr, 4);
            bytePtr += 4;
            this.rawData = bytes;
        }
        /// <summary>
        /// Note that the fieldTagVA will match to the tag the field is mapped to on the IXMS device. 
        /// </summary>
        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            // Only the first 4 bytes are read; longer data is accepted and the rest is ignored.
            if (this.rawData.Length < 4) return false;
            int bytePtr = 0;
            this.fieldTagVA = BitConverter.ToUInt32(this.rawData, bytePtr);
            // CHange tag to match symbol file
            this.fieldTagName = isaSymbolFile.GetTagnameFromTagVA(this.fieldTagVA);
            return true;
        }
    }
}
