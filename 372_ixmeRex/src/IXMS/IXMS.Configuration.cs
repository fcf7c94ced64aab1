/*
 * Converts IXMS device configuration and statistics between objects and flat byte arrays. Each
 * class keeps its packed form in RawData: Encode builds it from the fields, and Decode, which
 * needs RawData set first, fills the fields from it and returns false on short or malformed input.
 * IXMSConfig encodes its General, DNP3, Standard Modbus, Enron and WMP sections, wraps each in an
 * IXMSApplicationSegment with an 8-byte header, and concatenates them; decoding splits the bytes
 * back into segments and hands each payload to its section. Multi-byte values go through
 * BitConverter, so they use the host's byte order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ixmeRex.DNP3;
using ixmeRex.DNP3Config;
using ixmeRex.EnronModbusIXMS;
using ixmeRex.StandardModbus;
using ixmeRex.WMP;
using ixmeRex.WorkBench;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// Holds fourteen 32-bit receive/transmit counters, one pair per channel. The class has no
    /// encoder; the counters are filled by Decode from a packed block or through the setters.
    /// </summary>
    public class EthernetStatistics
    {
        /// <summary>
        /// Fourteen counters of four bytes each, so Decode needs at least 56 bytes; any bytes past
        /// the 56th are ignored.
        /// </summary>
        public const Byte numberOfBytes = sizeof(uint) * 14;

        /// <summary>
        /// Field order here is not wire order: Decode reads the EnIP pair before the UDP browse
        /// pair.
        /// </summary>
        private uint rXModTcpCount;
        UInt32 tXModTcpCount;
        UInt32 rXEnronTcpCount;
        UInt32 tXEnronTcpCount;
        UInt32 rXDNP3TcpCount;
        UInt32 tXDNP3TcpCount;
        UInt32 rXDNP3UdpCount;
        UInt32 tXDNP3UdpCount;
        UInt32 rXUDPBrowseCount;
        UInt32 tXUDPBrowseCount;
        UInt32 rXEnipCount;
        UInt32 tXEnipCount;

        UInt32 rXMasterTcpCount;
        UInt32 tXMasterTcpCount;

        /// <summary>
        /// Packed counter block, to be assigned before Decode is called.
        /// </summary>
        Byte[] rawData;
        public Byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public UInt32 RXModTcpCount
        {
            get { return rXModTcpCount; }
            set { rXModTcpCount = value; }
        }

        public UInt32 TXModTcpCount
        {
            get { return tXModTcpCount; }
            set { tXModTcpCount = value; }
        }

        public UInt32 RXEnronTcpCount
        {
            get { return rXEnronTcpCount; }
            set { rXEnronTcpCount = value; }
        }

        public UInt32 TXEnronTcpCount
        {
            get { return tXEnronTcpCount; }
            set { tXEnronTcpCount = value; }
        }

        public UInt32 RXDNP3TcpCount
        {
            get { return rXDNP3TcpCount; }
            set { rXDNP3TcpCount = value; }
        }

        public UInt32 TXDNP3TcpCount
        {
            get { return tXDNP3TcpCount; }
            set { tXDNP3TcpCount = value; }
        }

        public UInt32 RXDNP3UdpCount
        {
            get { return rXDNP3UdpCount; }
            set { rXDNP3UdpCount = value; }
        }

        public UInt32 TXDNP3UdpCount
        {
            get { return tXDNP3UdpCount; }
            set { tXDNP3UdpCount = value; }
        }

        public UInt32 RXUDPBrowseCount
        {
            get { return rXUDPBrowseCount; }
            set { rXUDPBrowseCount = value; }
        }

        public UInt32 TXUDPBrowseCount
        {
            get { return tXUDPBrowseCount; }
            set { tXUDPBrowseCount = value; }
        }

        public UInt32 RXEnipCount
        {
            get { return rXEnipCount; }
            set { rXEnipCount = value; }
        }

        public UInt32 TXEnipCount
        {
            get { return tXEnipCount; }
            set { tXEnipCount = value; }
        }

        public UInt32 TXMasterTcpCount
        {
            get { return tXMasterTcpCount; }
            set { tXMasterTcpCount = value; }
        }

        public UInt32 RXMasterTcpCount
        {
            get { return rXMasterTcpCount; }
            set { rXMasterTcpCount = value; }
        }

        public EthernetStatistics()
        {
            rXModTcpCount = 0;
            tXModTcpCount = 0;
            rXEnronTcpCount = 0;
            tXEnronTcpCount = 0;
            rXDNP3TcpCount = 0;
            tXDNP3TcpCount = 0;
            rXDNP3UdpCount = 0;
            tXDNP3UdpCount = 0;
            rXUDPBrowseCount = 0;
            tXUDPBrowseCount = 0;
            rXEnipCount = 0;
            tXEnipCount = 0;
            tXMasterTcpCount = 0;
            rXMasterTcpCount = 0;
        }

        /// <summary>
        /// Reads the counters as consecutive UInt32 values, advancing index by four each time, so
        /// pair n (counting from zero) starts at offset 8*n. For example, DNP3 UDP is the fourth
        /// pair and is read from offsets 24 and 28. Returns false, leaving every counter unchanged,
        /// when fewer than 56 bytes are present.
        /// </summary>
        public bool Decode()
        {
            if (rawData.Length < numberOfBytes)
            {
                return false;
            }

            Int32 index = 0;

            // ModTCPServer
            rXModTcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            tXModTcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            // Enron TCP
            rXEnronTcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            tXEnronTcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            // DNP3 TCP
            rXDNP3TcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            tXDNP3TcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            // DNP3 UDP
            rXDNP3UdpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            tXDNP3UdpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            // EnIP
            rXEnipCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            tXEnipCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            // UDP Browse
            rXUDPBrowseCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            tXUDPBrowseCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            // ModTCPMaster
            rXMasterTcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);
            // Read from offset 52; after this step index reaches 56, equal to numberOfBytes.
            tXMasterTcpCount = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            return true;
        }
    }

    #region "Application Segments"

    /// <summary>
    /// Frames one configuration section for transport. The frame is an 8-byte header followed by
    /// the payload: two 0xAC marker bytes, a UInt16 segment type at offset 2, and an Int32 payload
    /// length at offset 4. IXMSConfig creates one segment per section when encoding and reads a
    /// chain of them back when decoding.
    /// </summary>
    public class IXMSApplicationSegment
    {
        /// <summary>
        /// Framed form, header plus payload; Encode writes it, and Decode reads it even when it is
        /// longer than one segment.
        /// </summary>
        private Byte[] rawData;

        IXMSApplicationSegmentType segmentType;
        /// <summary>
        /// Payload only, without the header; starts empty, so Size is 0 on a new instance.
        /// </summary>
        Byte[] data;

        public Byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public IXMSApplicationSegmentType SegmentType
        {
            get { return segmentType; }
            set { segmentType = value; }
        }

        public Byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Payload length, not framed length. The framed segment occupies Size + 8 bytes, which
        /// ExtractAllApplicationSegments uses to step to the next segment.
        /// </summary>
        public Int32 Size
        {
            get { return this.data.Length; }
        }

        public IXMSApplicationSegment()
        {
            this.data = new Byte[0];
            this.segmentType = IXMSApplicationSegmentType.General;
        }

        /// <summary>
        /// Rebuilds RawData from scratch on each call. Example: a 3-byte payload gives an 11-byte
        /// array. It holds AC AC, then the type as two bytes, then 03 00 00 00 on a little-endian
        /// host, then the 3 payload bytes.
        /// </summary>
        public void Encode()
        {
            Int32 dataLengthBytes = 0;
            if (data != null)
            {
                dataLengthBytes = data.Length;
            }

            // Data for header and segment type and length.
            Int32 rawDataLength = 8 + dataLengthBytes;

            // Create the raw data buffer.
            rawData = new Byte[rawDataLength];

            // Write the header.
            rawData[0] = 0xAC;
            // Both marker bytes must be 0xAC, or Decode rejects the segment.
            rawData[1] = 0xAC;

            // Write the type.
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)this.segmentType), 0, rawData, 2, sizeof(UInt16));

            // Write the length.
            Buffer.BlockCopy(BitConverter.GetBytes((Int32)dataLengthBytes), 0, rawData, 4, sizeof(Int32));

            if (rawDataLength > 0)
            {
                // The payload is placed directly after the 8-byte header.
                Buffer.BlockCopy(data, 0, rawData, 8, data.Length);
            }
        }

        /// <summary>
        /// Parses the header at the start of RawData and copies out only the declared number of
        /// payload bytes. Anything after them is left unread, which lets a caller pass the whole
        /// remainder of a larger stream. Data is reset to empty first, so after any false return
        /// Size is 0. Example: a 20-byte buffer declaring length 12 is accepted exactly, while one
        /// declaring 13 fails because only 12 bytes follow the header.
        /// </summary>
        public bool Decode()
        {
            Int32 index = 0;

            this.data = new Byte[0];

            if (rawData.Length < 8)
            {
                Console.WriteLine(" Decode Application Segment - Insufficient Data for Header");
                return false;
            }

            if ((rawData[0] != 0xAC) || (rawData[1] != 0xAC))
            {
                Console.WriteLine(" Decode Application Segment - Header Failed");
                return false;
            }

            // The type is cast without a range check, so an unknown value still decodes here;
            // IXMSConfig rejects it later by comparing with the type it expects at that position.
            segmentType = (IXMSApplicationSegmentType)BitConverter.ToUInt16(rawData, index + 2);

            Int32 dataLensgthBytes = BitConverter.ToInt32(rawData, index + 4);

            // A negative length, or one running past the end of the buffer, fails; zero is allowed
            // and yields an empty payload.
            if ((dataLensgthBytes < 0) || (dataLensgthBytes > (rawData.Length - 8)))
            {
                Console.WriteLine(" Decode Application Segment - Insufficient Data");
                return false;
            }

            this.data = new Byte[dataLensgthBytes];

            Buffer.BlockCopy(rawData, 8, data, 0, dataLensgthBytes);

            return true;
        }
    }

    #endregion

    #region "Assemblies"

    /// <summary>
    /// Packs an assembly description into 4 bytes: instance at offset 0, type at 1, and size as a
    /// UInt16 at 2. Description travels only as an XML attribute and has no place in the packed
    /// form.
    /// </summary>
    public class IXMSAssembly
    {
        private Byte[] rawData;

        private Byte instance;
        private String description;
        private IXMSAssemblyType type;
        private UInt16 size;

        public Byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("Instance")]
        public Byte Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        [XmlAttribute("Description")]
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlAttribute("Type")]
        public IXMSAssemblyType Type
        {
            get { return type; }
            set { type = value; }
        }

        [XmlAttribute("Size")]
        public UInt16 Size
        {
            get { return size; }
            set { size = value; }
        }

        public IXMSAssembly()
        {
            instance = 0;
            description = "";
            type = IXMSAssemblyType.Input;
            size = 0;
        }

        /// <summary>
        /// Type is stored as a single byte, so only the low 8 bits of the enum value are kept,
        /// while Size keeps all 16 bits. Example: instance 100 and size 32 give the bytes 64, the
        /// type byte, then 20 00 on a little-endian host.
        /// </summary>
        public void Encode()
        {
            // Instance        - 1 Byte
            // Type            - 1 Byte
            // Size            - 2 Byte
            // Total           - 4 Bytes

            Int32 length = 0;
            Int32 numBytes = 4;

            // Allocate space.
            Byte[] buffer = new Byte[numBytes];

            buffer[length] = instance;
            length++;

            buffer[length] = (Byte)type;
            length++;

            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)size), 0, buffer, length, sizeof(UInt16));
            length += sizeof(UInt16);

            // Store the generated buffer.
            rawData = buffer;
        }

        /// <summary>
        /// Returns false without touching any field when fewer than 4 bytes are present; longer
        /// buffers are accepted and the extra bytes ignored. Description is not restored.
        /// </summary>
        public bool Decode()
        {
            if (rawData.Length < 4)
            {
                return false;
            }

            Int32 index = 0;

            instance = rawData[index];
            index++;

            type = (IXMSAssemblyType)rawData[index];
            index++;

            size = BitConverter.ToUInt16(rawData, index);
            index += sizeof(UInt16);

            return true;
        }
    }

    #endregion

    #region "Assembly Maps"

    /// <summary>
    /// Maps a run of bytes inside an assembly to a tag. It records the assembly instance, the byte
    /// offset and size within that assembly, and the tag both as a name and as a 32-bit address
    /// (TagVA). Only the address is packed; the name is recovered through the symbol file.
    /// </summary>
    public class IXMSAssemblyMapItem
    {
        private Byte[] rawData;

        private IXMSAssemblyInstanceType assemblyInstance;
        private UInt16 assemblyOffset;
        private UInt16 size;
        private UInt32 tagVA;
        /// <summary>
        /// Not set by the constructor, so it stays null until it is assigned or filled by Decode.
        /// </summary>
        private String tagname;

        [XmlIgnore]
        public Byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("AssemblyInstance")]
        public IXMSAssemblyInstanceType AssemblyInstance
        {
            get { return assemblyInstance; }
            set { assemblyInstance = value; }
        }

        [XmlAttribute("AssemblyOffset")]
        public UInt16 AssemblyOffset
        {
            get { return assemblyOffset; }
            set { assemblyOffset = value; }
        }

        [XmlAttribute("Size")]
        public UInt16 Size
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
        public String Tagname
        {
            get { return tagname; }
            set { tagname = value; }
        }

        public IXMSAssemblyMapItem()
        {
            assemblyInstance = IXMSAssemblyInstanceType.Input100;
            assemblyOffset = 0;
            size = 0;
            tagVA = 0;
        }

        /// <summary>
        /// Builds a 10-byte layout: instance at 0, a reserved byte at 1 left zero by the fresh
        /// array, offset at 2, size at 4 and TagVA at 6. TagVA is looked up from Tagname here and
        /// overwrites whatever the property held, so the name, not any stored address, decides what
        /// is written.
        /// </summary>
        public void Encode(IsaSymbolFile isaSymbolFile)
        {
            // AssemblyInstance - 1 Byte
            // Reserved         - 1 Byte
            // AssemblyOffset   - 2 Byte
            // Size             - 2 Byte
            // TagVA            - 4 Byte
            // Total            - 10 Bytes

            Int32 length = 0;
            Int32 numBytes = 10;

            // Allocate space.
            Byte[] buffer = new Byte[numBytes];

            buffer[length] = (Byte)assemblyInstance;
            length++;

            // This byte is reserved.
            length++;

            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)assemblyOffset), 0, buffer, length, sizeof(UInt16));
            length += sizeof(UInt16);

            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)size), 0, buffer, length, sizeof(UInt16));
            length += sizeof(UInt16);

            this.tagVA = isaSymbolFile.GetTagVAFromTagname(tagname);

            Buffer.BlockCopy(BitConverter.GetBytes((UInt32)this.tagVA), 0, buffer, length, sizeof(UInt32));
            length += sizeof(UInt32);

            // Store the generated buffer.
            rawData = buffer;
        }

        /// <summary>
        /// Reads the layout Encode writes: instance, a skipped reserved byte, offset, size and
        /// address. It then sets Tagname from the symbol file's lookup of that address. Input
        /// shorter than 10 bytes returns false with all fields unchanged.
        /// </summary>
        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            if (rawData.Length < 10)
            {
                return false;
            }

            Int32 index = 0;

            assemblyInstance = (IXMSAssemblyInstanceType)rawData[index];
            index++;

            // This byte is reserved.
            index++;

            assemblyOffset = BitConverter.ToUInt16(rawData, index);
            index += sizeof(UInt16);

            size = BitConverter.ToUInt16(rawData, index);
            index += sizeof(UInt16);

            this.tagVA = BitConverter.ToUInt32(rawData, index);
            index += sizeof(UInt32);

            this.tagname = isaSymbolFile.GetTagnameFromTagVA(this.tagVA);

            return true;
        }
    }

    #endregion

    /// <summary>
    /// Top-level device configuration made of five sections in a fixed order: General, DNP3
    /// outstation, Standard Modbus, Enron Modbus and WMP. The constructor creates an empty instance
    /// of each section, so Encode can run on a new object.
    /// </summary>
    public class IXMSConfig
    {
        private Byte[] rawData;

        public IXMSConfig()
        {
            iXMSGeneralConfig = new IXMSGeneralConfig();
            iXMSDNP3OutstationConfig = new IXMSDNP3OutstationConfig();
            iXMSStandardModbusConfig = new IXMSStandardModbusConfig();
            iXMSEnronModbusConfig = new IXMSEnronModbusConfig();
            this.wMPConfig = new WMPConfig();
        }

        private String dummy;
        public String Dummy
        {
            get { return dummy; }
            set { dummy = value; }
        }

        [XmlIgnore]
        public Byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        private IXMSGeneralConfig iXMSGeneralConfig;
        public IXMSGeneralConfig IXMSGeneralConfig
        {
            get { return iXMSGeneralConfig; }
            set { iXMSGeneralConfig = value; }
        }

        private IXMSDNP3OutstationConfig iXMSDNP3OutstationConfig;
        public IXMSDNP3OutstationConfig IXMSDNP3OutstationConfig
        {
            get { return iXMSDNP3OutstationConfig; }
            set { iXMSDNP3OutstationConfig = value; }
        }

        private IXMSStandardModbusConfig iXMSStandardModbusConfig;
        public IXMSStandardModbusConfig IXMSStandardModbusConfig
        {
            get { return iXMSStandardModbusConfig; }
            set { iXMSStandardModbusConfig = value; }
        }

        private IXMSEnronModbusConfig iXMSEnronModbusConfig;
        public IXMSEnronModbusConfig IXMSEnronModbusConfig
        {
            get { return iXMSEnronModbusConfig; }
            set { iXMSEnronModbusConfig = value; }
        }

        private WMPConfig wMPConfig;
        public WMPConfig WMPConfig
        {
            get { return wMPConfig; }
            set { wMPConfig = value; }
        }

        /// <summary>
        /// Each section builds its own RawData first, and that payload is then framed as a segment
        /// of the matching type. The framed segments are joined in the order General, DNP3, Modbus,
        /// Enron, WMP, the order Decode insists on. Total length is the sum of the payloads plus 8
        /// header bytes per section. For example, payloads of 10, 20, 0, 5 and 3 bytes give 38 + 40
        /// = 78 bytes.
        /// </summary>
        public void Encode(DNP3Definitions dNP3Definitions, IsaSymbolFile isaSymbolFile)
        {
            iXMSGeneralConfig.Encode(isaSymbolFile);
            IXMSApplicationSegment iXMSGeneralApplicationSegment = new IXMSApplicationSegment();
            iXMSGeneralApplicationSegment.Data = iXMSGeneralConfig.RawData;
            iXMSGeneralApplicationSegment.SegmentType = IXMSApplicationSegmentType.General;
            iXMSGeneralApplicationSegment.Encode();

            iXMSDNP3OutstationConfig.Encode(dNP3Definitions, isaSymbolFile);
            IXMSApplicationSegment iXMSDNP3ApplicationSegment = new IXMSApplicationSegment();
            iXMSDNP3ApplicationSegment.Data = iXMSDNP3OutstationConfig.RawData;
            iXMSDNP3ApplicationSegment.SegmentType = IXMSApplicationSegmentType.DNP3;
            iXMSDNP3ApplicationSegment.Encode();

            Console.WriteLine(" ");

            iXMSStandardModbusConfig.Encode(isaSymbolFile);
            IXMSApplicationSegment iXMSStandardModbusApplicationSegment = new IXMSApplicationSegment();
            iXMSStandardModbusApplicationSegment.Data = iXMSStandardModbusConfig.RawData;
            iXMSStandardModbusApplicationSegment.SegmentType = IXMSApplicationSegmentType.Modbus;
            iXMSStandardModbusApplicationSegment.Encode();

            Console.WriteLine(" ");

            iXMSEnronModbusConfig.Encode(isaSymbolFile);
            IXMSApplicationSegment iXMSEnronApplicationSegment = new IXMSApplicationSegment();
            iXMSEnronApplicationSegment.Data = iXMSEnronModbusConfig.RawData;
            iXMSEnronApplicationSegment.SegmentType = IXMSApplicationSegmentType.Enron;
            iXMSEnronApplicationSegment.Encode();

            Console.WriteLine(" ");

            this.WMPConfig.Encode();
            IXMSApplicationSegment iXMSWMPApplicationSegment = new IXMSApplicationSegment();
            iXMSWMPApplicationSegment.Data = wMPConfig.RawData;
            iXMSWMPApplicationSegment.SegmentType = IXMSApplicationSegmentType.WMP;
            iXMSWMPApplicationSegment.Encode();

            // index is the write position; after the last copy it equals length.
            Int32 index = 0;
            Int32 length = iXMSGeneralApplicationSegment.RawData.Length +
                           iXMSDNP3ApplicationSegment.RawData.Length +
                           iXMSStandardModbusApplicationSegment.RawData.Length +
                           iXMSEnronApplicationSegment.RawData.Length +
                           iXMSWMPApplicationSegment.RawData.Length;
            Byte[] buffer = new Byte[length];

            Buffer.BlockCopy(iXMSGeneralApplicationSegment.RawData, 0, buffer, index, iXMSGeneralApplicationSegment.RawData.Length);
            index += iXMSGeneralApplicationSegment.RawData.Length;

            Buffer.BlockCopy(iXMSDNP3ApplicationSegment.RawData, 0, buffer, index, iXMSDNP3ApplicationSegment.RawData.Length);
            index += iXMSDNP3ApplicationSegment.RawData.Length;

            Buffer.BlockCopy(iXMSStandardModbusApplicationSegment.RawData, 0, buffer, index, iXMSStandardModbusApplicationSegment.RawData.Length);
            index += iXMSStandardModbusApplicationSegment.RawData.Length;

            Buffer.BlockCopy(iXMSEnronApplicationSegment.RawData, 0, buffer, index, iXMSEnronApplicationSegment.RawData.Length);
            index += iXMSEnronApplicationSegment.RawData.Length;

            Buffer.BlockCopy(iXMSWMPApplicationSegment.RawData, 0, buffer, index, iXMSWMPApplicationSegment.RawData.Length);
            index += iXMSWMPApplicationSegment.RawData.Length;

            rawData = buffer;
        }

        /// <summary>
        /// Splits RawData into segments and checks that the first five have the expected types, in
        /// order. Each payload is decoded into a newly created section object, and segments past
        /// the fifth are ignored. Sections are replaced one at a time, so a failure partway leaves
        /// earlier sections already replaced and later ones as they were.
        /// </summary>
        public bool Decode(DNP3Definitions dNP3Definitions, IsaSymbolFile isaSymbolFile)
        {
            // This check only rules out very short input. Five empty segments already need 40
            // bytes, and the segment count check below enforces that.
            if (rawData.Length < 4)
            {
                return false;
            }

            // Extract the application segments.
            // ---------------------------------
            
            List<IXMSApplicationSegment> applicationSegments;

            if (!this.ExtractAllApplicationSegments(rawData, out applicationSegments))
            {
                return false;
            }

            Console.WriteLine("Decoded " + applicationSegments.Count.ToString() + " application segments");

            // Each section is taken by position below, so fewer than five segments cannot supply
            // all of them.
            if (applicationSegments.Count < 5)
            {
                Console.WriteLine("Too few application segments " + applicationSegments.Count.ToString());
                return false;
            }

            // General.
            // --------
            if (applicationSegments[0].SegmentType != IXMSApplicationSegmentType.General)
            {
                Console.WriteLine("No General segment");
                return false;
            }

            this.iXMSGeneralConfig = new IXMSGeneralConfig();
            // The segment's payload, without its header, becomes the section's packed input.
            this.iXMSGeneralConfig.RawData = applicationSegments[0].Data;

            if (!this.iXMSGeneralConfig.Decode(isaSymbolFile))
            {
                Console.WriteLine("General segment decode failed.");
                return false;
            }

            // DNP3.
            // -----
            if (applicationSegments[1].SegmentType != IXMSApplicationSegmentType.DNP3)
            {
                Console.WriteLine("No DNP3 segment");
                return false;
            }

            this.iXMSDNP3OutstationConfig = new IXMSDNP3OutstationConfig();
            this.iXMSDNP3OutstationConfig.RawData = applicationSegments[1].Data;

            if (!this.iXMSDNP3OutstationConfig.Decode(isaSymbolFile))
            {
                Console.WriteLine("DNP3 segment decode failed.");
                return false;
            }

            // Standard Modbus.
            // ----------------
            if (applicationSegments[2].SegmentType != IXMSApplicationSegmentType.Modbus)
            {
                Console.WriteLine("No Standard Modbus segment");
                return false;
            }
            // Assigned through the property rather than the field; the property writes the same
            // field, so the effect matches the other sections.
            IXMSStandardModbusConfig = new IXMSStandardModbusConfig();
            IXMSStandardModbusConfig.RawData = applicationSegments[2].Data;
            if (!IXMSStandardModbusConfig.Decode(isaSymbolFile))
            {
                Console.WriteLine("Standard Modbus segment decode failed.");
                return false;
            }

            // ENRON.
            // ------
            if (applicationSegments[3].SegmentType != IXMSApplicationSegmentType.Enron)
            {
                Console.WriteLine("No ENRON segment");
                return false;
            }

            this.iXMSEnronModbusConfig = new IXMSEnronModbusConfig();
            this.iXMSEnronModbusConfig.RawData = applicationSegments[3].Data;

            if (!this.iXMSEnronModbusConfig.Decode(isaSymbolFile))
            {
                Console.WriteLine("ENRON segment decode failed.");
                return false;
            }

            // WMP.
            // ----
            if (applicationSegments[4].SegmentType != IXMSApplicationSegmentType.WMP)
            {
                Console.WriteLine("No WMP segment");
                return false;
            }

            this.wMPConfig = new WMPConfig();
            this.wMPConfig.RawData = applicationSegments[4].Data;

            if (!this.wMPConfig.Decode())
            {
                Console.WriteLine("WMP segment decode failed.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the buffer as a chain of framed segments. Each pass copies everything from index
        /// to the end, lets IXMSApplicationSegment.Decode read the first segment in that copy, and
        /// advances by payload size plus 8. Example: with payloads of 10 and 4 bytes in a 30-byte
        /// buffer, segments start at 0 and 18, and index 30 ends the loop. A tail shorter than 8
        /// bytes is skipped silently. A segment that fails to decode makes the call return false,
        /// with earlier segments still in the list.
        /// </summary>
        private bool ExtractAllApplicationSegments(Byte[] data, out List<IXMSApplicationSegment> applicationSegments)
        {
            Int32 index = 0;

            applicationSegments = new List<IXMSApplicationSegment>();

            // Requires room for a full header; a well-formed stream ends the loop exactly at its
            // last byte.
            while (data.Length >= (index + 8))
            {
                IXMSApplicationSegment applicationSegment = new IXMSApplicationSegment();
                Byte[] buffer = new Byte[data.Length - index];
                System.Buffer.BlockCopy(data, index, buffer, 0, buffer.Length);
                applicationSegment.RawData = buffer;

                if (!applicationSegment.Decode())
                {
                    return false;
                }

                applicationSegments.Add(applicationSegment);
                // Size is the payload length, so adding the 8 header bytes lands on the next
                // segment's first marker byte.
                index = index + applicationSegment.Size + 8;
            }

            return true;
        }
    }
}
