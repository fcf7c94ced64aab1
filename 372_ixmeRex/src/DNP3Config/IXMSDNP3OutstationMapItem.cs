/*
 * Represents one outstation map entry that ties a DNP group, variation and index range to a tag,
 * and converts it to and from a fixed 20-byte record. Encode fills the record, writing a bit
 * length and pad pattern taken from DNP3Definitions and a tag address looked up from Tagname in
 * the IsaSymbolFile. Decode reads the fields back, skips those two derived bytes, and restores
 * Tagname from the stored address.
 */
using System;
using System.Text;
using ixmeRex.DNP3;
using ixmeRex.WorkBench;
using System.Xml.Serialization;

namespace ixmeRex.DNP3Config
{
    public class IXMSDNP3OutstationMapItem
    {
        /// <summary>
        /// Record size; IXMSDNP3OutstationConfig.DecodeTagMapItems cuts slices of the same 20
        /// bytes, so the two must change together.
        /// </summary>
        const int outstationMapItemLength = 20;

        byte[] rawData;
        byte dNPGroup;
        byte dNPVariation;
        ReformattingType dNPReformat;
        UInt32 statusSource;
        UInt32 dNPIndexStart;
        ushort dNPIndexCount;
        ushort size;
        UInt32 tagVA;
        string tagname;

        [XmlIgnore]
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }
        [XmlAttribute("DNPGroup")]
        public byte DNPGroup
        {
            get { return dNPGroup; }
            set { dNPGroup = value; }
        }
        [XmlAttribute("DNPVariation")]
        public byte DNPVariation
        {
            get { return dNPVariation; }
            set { dNPVariation = value; }
        }
        [XmlAttribute("DNPReformat")]
        public ReformattingType DNPReformat
        {
            get { return dNPReformat; }
            set { dNPReformat = value; }
        }
        [XmlAttribute("StatusSource")]
        public UInt32 StatusSource
        {
            get { return statusSource; }
            set { statusSource = value; }
        }
        [XmlAttribute("DNPIndexStart")]
        public UInt32 DNPIndexStart
        {
            get { return dNPIndexStart; }
            set { dNPIndexStart = value; }
        }
        [XmlAttribute("DNPIndexCount")]
        public ushort DNPIndexCount
        {
            get { return dNPIndexCount; }
            set { dNPIndexCount = value; }
        }
        [XmlAttribute("Size")]
        public ushort Size
        {
            get { return size; }
            set { size = value; }
        }
        [XmlAttribute("TagVA")]
        public UInt32 TagVA
        {
            get { return tagVA; }
            set { tagVA = value; }
        }
        [XmlAttribute("Tagname")]
        public string Tagname
        {
            get { return tagname; }
            set { tagname = value; }
        }
        

        public IXMSDNP3OutstationMapItem()
        {
            dNPGroup = 0;
            dNPVariation = 0;
            dNPReformat = ReformattingType.Normal;
            statusSource = 0;
            dNPIndexStart = 0;
            dNPIndexCount = 0;
            size = 0;
            tagVA = 0;
            tagname = "";
        }

        /// <summary>
        /// Layout: group at 0, variation at 1, reformat code at 2 and again at 3, status source at
        /// 4-7, index start at 8-11, index count at 12-13, bit length at 14, pad pattern at 15 and
        /// tag address at 16-19, all multi-byte values in BitConverter byte order.
        /// </summary>
        public void Encode(DNP3Definitions dNP3Definitions, IsaSymbolFile isaSymbolFile)
        {
            int i = 0;
            int length = outstationMapItemLength;
            byte[] data = new byte[length];
            data[i] = dNPGroup;
            i++;
            data[i] = dNPVariation;
            i++;
            data[i] = (byte)dNPReformat;
            i++;
            data[i] = (byte)dNPReformat;
            i++;
            Buffer.BlockCopy(BitConverter.GetBytes(statusSource), 0, data, i, 4);
            i = i + 4;
            Buffer.BlockCopy(BitConverter.GetBytes(dNPIndexStart), 0, data, i, 4);
            i = i + 4;
            Buffer.BlockCopy(BitConverter.GetBytes(dNPIndexCount), 0, data, i, 2);
            i = i + 2;
            // The bit length is cast to one byte, so only values 0-255 are kept intact.
            byte zalvelialength = (byte)dNP3Definitions.GetVariationDataBitLength(dNPGroup, dNPVariation);
            data[i] = zalvelialength;
            i++;
            byte PaddingPattern = dNP3Definitions.GetVariationZalveLiaPadPattern(dNPGroup, dNPVariation);
            data[i] = PaddingPattern;
            i++;
           
            // Any TagVA set earlier is replaced by this lookup, so Tagname, not TagVA, decides the
            // encoded address.
            tagVA = isaSymbolFile.GetTagVAFromTagname(tagname);
            
            Buffer.BlockCopy(BitConverter.GetBytes(tagVA), 0, data, i, 4);
            i = i + 4;
            rawData = data;
        }

        /// <summary>
        /// Returns false only when the record is shorter than 20 bytes; any byte values are
        /// accepted as they are.
        /// </summary>
        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            if (rawData.Length < outstationMapItemLength)
            {
                return false;
            }

            int i = 0;

            dNPGroup = rawData[i];
            i++;
            dNPVariation = rawData[i];
            i++;
            dNPReformat = (ReformattingType)rawData[i];
            i++;
            // Byte 3, the second copy of the reformat code, is skipped.
            i++;

            statusSource = BitConverter.ToUInt32(rawData, i);
            i = i + 4;
            dNPIndexStart = BitConverter.ToUInt32(rawData, i);
            i = i + 4;
            dNPIndexCount = BitConverter.ToUInt16(rawData, i);
            i = i + 2;
            i++;// skip length
            i++;// skip patten

            tagVA = BitConverter.ToUInt32(rawData, i);
            // Tagname is rebuilt from the address, so the symbol file passed in must be the one
            // whose addresses were used when encoding.
            tagname = isaSymbolFile.GetTagnameFromTagVA(tagVA);

            i = i + 4;
            return true;
        }
    }
}
