/*
 * Builds and parses the binary block that describes one report table: a 20-byte header followed by
 * one 4-byte entry per field. Encode first has each IXMSEnronReportFieldItem encode itself. It
 * then writes the register reference, the virtual addresses of the base and date tags (looked up
 * in the IsaSymbolFile), the array bounds, the record size and the field count, and stores the
 * result in RawData. Decode reverses this: it turns the addresses back into tag names and rebuilds
 * field items from 4-byte slices. The string and numeric properties are XML attributes, and
 * RawData is left out of serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using ixmeRex.WorkBench;

namespace ixmeRex.EnronModbusIXMS
{
    public class IXMSEnronReport
    {
        /// <summary>
        /// Binary form produced by Encode or consumed by Decode. It must be set before Decode is
        /// called, because Decode reads its Length first.
        /// </summary>
        private byte[] rawData;
        private string reportName;
        private UInt32 registerReference;
        private string baseTag;
        private string dateTimeTag;
        /// <summary>
        /// Encode overwrites the array bounds and the record size from the base tag's symbol.
        /// Values set through the properties or loaded from XML therefore last only until the next
        /// Encode.
        /// </summary>
        private UInt16 arrayIndexStart;
        private UInt16 arrayIndexEnd;
        private UInt16 recordSize;
        /// <summary>
        /// Kept in field order. An item's position in this list is its position in the encoded
        /// block.
        /// </summary>
        private List<IXMSEnronReportFieldItem> fields;
        /// <summary>
        /// XmlSerializer skips this property, so a configuration saved to XML does not carry the
        /// binary image; Encode has to rebuild it.
        /// </summary>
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
        [XmlAttribute("ReportName")]
        public string ReportName
        {
            get
            {
                return this.reportName;
            }
            set
            {
                this.reportName = value;
            }
        }
        [XmlAttribute("RegisterReference")]
        public UInt32 RegisterReference
        {
            get
            {
                return this.registerReference;
            }
            set
            {
                this.registerReference = value;
            }
        }
        [XmlAttribute("BaseTag")]
        public string BaseTag
        {
            get
            {
                return this.baseTag;
            }
            set
            {
                this.baseTag = value;
            }
        }
        [XmlAttribute("DateTimeTag")]
        public string DateTimeTag
        {
            get
            {
                return this.dateTimeTag;
            }
            set
            {
                this.dateTimeTag = value;
            }
        }
        [XmlAttribute("ArrayIndexStart")]
        public UInt16 ArrayIndexStart
        {
            get
            {
                return this.arrayIndexStart;
            }
            set
            {
                this.arrayIndexStart = value;
            }
        }
        [XmlAttribute("ArrayIndexEnd")]
        public UInt16 ArrayIndexEnd
        {
            get
            {
                return this.arrayIndexEnd;
            }
            set
            {
                this.arrayIndexEnd = value;
            }
        }
        [XmlAttribute("RecordSize")]
        public UInt16 RecordSize
        {
            get
            {
                return this.recordSize;
            }
            set
            {
                this.recordSize = value;
            }
        }
        /// <summary>
        /// Without an Xml attribute, XmlSerializer writes this list as one child element that holds
        /// an element for each field item.
        /// </summary>
        public List<IXMSEnronReportFieldItem> Fields
        {
            get
            {
                return this.fields;
            }
            set
            {
                this.fields = value;
            }
        }
        /// <summary>
        /// Starts with empty strings and an empty field list. Encode on a fresh report therefore
        /// yields a 20-byte block with a field count of zero.
        /// </summary>
        public IXMSEnronReport()
        {
            this.reportName = "";
            this.registerReference = 0;
            this.arrayIndexStart = 0;
            this.arrayIndexEnd = 0;
            this.recordSize = 0;
            this.baseTag = "";
            this.dateTimeTag = "";
            this.fields = new List<IXMSEnronReportFieldItem>();
        }
        public void Encode(IsaSymbolFile isaSymbolFile)
        {

            int bytePtr = 0; ;
            // Fields are encoded first because the total length and the field count depend on
            // them. This step also refreshes each item's FieldTagVA and RawData.
            byte[] fieldBytes = EncodeFields(isaSymbolFile);
            // Example: three fields give 20 + 3 * 4 = 32 bytes.
            int len = 4 + 4 + 4 + 2 + 2 + 2 + 2 + fieldBytes.Length;
            // 4: registerReference
            // 4: Enron Table base tag (as VA).
            // 4: tagVA of the Date tag that indicates timestamp of table
            // 2: arrayIndexStart 
            // 2: arrayIndexEnd 
            // 2: recordSize 
            // 2: Field count
            // n: fields encoded as bytes each field 4bytes.
            byte[] bytes = new byte[len];
            // Multi-byte values go through BitConverter, so they are laid out in the byte order of
            // the running machine, and Decode has to read them with the same order.
            Buffer.BlockCopy(BitConverter.GetBytes(this.registerReference), 0, bytes, bytePtr, 4);
            bytePtr += 4;
            // The base tag is stored as its virtual address, not its name. Decode maps it back
            // with GetTagnameFromTagVA.
            uint tagVA = isaSymbolFile.GetTagVAFromTagname(this.baseTag);
            Buffer.BlockCopy(BitConverter.GetBytes(tagVA), 0, bytes, bytePtr, 4);
            bytePtr += 4;
            uint dateTagVA = isaSymbolFile.GetTagVAFromTagname(this.dateTimeTag);
            Buffer.BlockCopy(BitConverter.GetBytes(dateTagVA), 0, bytes, bytePtr, 4);
            bytePtr += 4;
            // The base tag's own symbol supplies the record layout: the Size of its first member
            // becomes the record size, and its first dimension gives the index range.
            ZalveLia.ZalveLiaTag zalveLiaTag = isaSymbolFile.GetTagFromTagname(this.baseTag);
            // Defaults used when the base tag is not found in the symbol file: a record size of 1
            // and an index range of 0 to 0.
            recordSize = 1;
            arrayIndexStart = 0;
            arrayIndexEnd = 0;
            if (zalveLiaTag != null)
            {
                ZalveLia.ZalveLiaTag memberTag = zalveLiaTag.Members[0];
                if (memberTag != null)
                {
                    // The cast keeps only the low 16 bits of Size; for example, 70000 is stored as
                    // 4464.
                    recordSize = (UInt16)memberTag.Size;
                }
            }
            // iXMS table is always a single dimension array.
            if (zalveLiaTag != null)
            {
                // Only the first dimension is read, and any further dimensions are ignored.
                if (zalveLiaTag.Dimensions.Count > 0)
                {
                    arrayIndexStart = (UInt16)zalveLiaTag.Dimensions[0].Start;
                    arrayIndexEnd = (UInt16)zalveLiaTag.Dimensions[0].End;
                }
            }
            Buffer.BlockCopy(BitConverter.GetBytes(this.arrayIndexStart), 0, bytes, bytePtr, 2);
            bytePtr += 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.arrayIndexEnd), 0, bytes, bytePtr, 2);
            bytePtr += 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.recordSize), 0, bytes, bytePtr, 2);
            bytePtr += 2;
            // The field count is the last header value, written immediately before the field
            // entries that Decode reads.
            UInt16 recordCount = (UInt16)this.fields.Count;
            Buffer.BlockCopy(BitConverter.GetBytes(recordCount), 0, bytes, bytePtr, 2);
            bytePtr += 2;
            Buffer.BlockCopy(fieldBytes, 0, bytes, bytePtr, fieldBytes.Length);
            bytePtr += fieldBytes.Length;
            // The finished block replaces RawData. Apart from the three layout fields above and
            // each item's own encoding, nothing else changes.
            this.rawData = bytes;
        }
        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            // 20 bytes is the fixed header size (4 + 4 + 4 + 2 + 2 + 2 + 2), and shorter data is
            // rejected before anything is read.
            if (this.rawData.Length < 20) return false;
            int bytePtr = 0;
            this.registerReference = BitConverter.ToUInt32(this.rawData, bytePtr);
            bytePtr += 4;
            uint tagVA = BitConverter.ToUInt32(this.rawData, bytePtr);
            // The address is resolved against the symbol file passed in. The name recovered
            // depends on that file matching the one Encode used.
            this.baseTag = isaSymbolFile.GetTagnameFromTagVA(tagVA);
            bytePtr += 4;
            uint dateTagVA = BitConverter.ToUInt32(this.rawData, bytePtr);
            this.dateTimeTag = isaSymbolFile.GetTagnameFromTagVA(dateTagVA);
            bytePtr += 4;
            this.arrayIndexStart = BitConverter.ToUInt16(this.rawData, bytePtr);
            bytePtr += 2;
            this.arrayIndexEnd = BitConverter.ToUInt16(this.rawData, bytePtr);
            bytePtr += 2;
            this.recordSize = BitConverter.ToUInt16(this.rawData, bytePtr);
            bytePtr += 2;
            // Read as an unsigned 16-bit value, so the count ranges from 0 to 65535.
            int fieldCount = BitConverter.ToUInt16(this.rawData, bytePtr);
            bytePtr += 2;
            // Example: a count of 3 needs at least 20 + 12 = 32 bytes. On failure the header
            // values decoded above stay in place, but the field list is emptied.
            if (rawData.Length < bytePtr + ( 4 * fieldCount))
            {
                Console.WriteLine(@"Insufficient data to match field count");
                this.fields = new List<IXMSEnronReportFieldItem>();
                return false;
            }
            // Each decoded item is appended to the current Fields list, which this loop does not
            // clear beforehand.
            for(int i = 0; i < fieldCount; i++)
            {
                // A fresh 4-byte array is made for each item, so each field item owns its own copy
                // of its slice.
                byte[] fieldBytes = new byte[4];
                // Subset of bytes
                Buffer.BlockCopy(this.rawData, bytePtr, fieldBytes, 0, 4);
                bytePtr += 4;
                IXMSEnronReportFieldItem fieldItem = new IXMSEnronReportFieldItem();
                fieldItem.RawData = fieldBytes;
                fieldItem.Decode(isaSymbolFile);
                this.fields.Add(fieldItem);
            }
            return true;
        }
        /// <summary>
        /// Concatenates the 4-byte encodings of all field items in list order; an empty list gives
        /// an empty array.
        /// </summary>
        byte[] EncodeFields(IsaSymbolFile isaSymbolFile)
        {
            byte[] fieldBytes = new byte[this.fields.Count * 4];
            int fieldPtr = 0;
            foreach(IXMSEnronReportFieldItem item in this.fields)
            {
                item.Encode(isaSymbolFile);
                Buffer.BlockCopy(item.RawData, 0, fieldBytes, fieldPtr, 4);
                fieldPtr += 4;
            }
            return fieldBytes;
        }
    }
}
