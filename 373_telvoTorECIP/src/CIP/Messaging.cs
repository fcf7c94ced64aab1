/*
 * Builds and parses CIP message frames. Each request class lays out the same frame: a service
 * byte, the path size in 16-bit words, the path bytes, then any payload, and Encode stores the
 * result in RawData. Most request classes build their path as padded logical segments for class,
 * instance and, where present, attribute. EPath holds the raw path bytes and can append or decode
 * port, logical, electronic key and data segments; its PackingType decides whether logical
 * segments carry a pad byte. GenericResponse reads and writes the reply frame, whose service byte
 * carries the 0x80 reply bit and is followed by general and additional status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using telvoTor.Utility;

namespace telvoTor.ECIP.CIP
{
    #region CustomRequest
    //CustomRequest is similar to a GetAttributeSingle, but data can be added to the request payload.  Used for a
    //SetAttributeSingle, Open Forward and Close Forward operations.
    internal class CustomRequest
    {
        #region "Private Member Variables"
        byte[] rawData;
        /// <summary>
        /// Service code that Encode writes into raw[0].
        /// </summary>
        byte service;
        UInt16 classID;
        UInt16 instanceID;
        UInt16 attributeID;
        /// <summary>
        /// Payload copied after the path. The constructor starts it empty so Encode can always read
        /// its length.
        /// </summary>
        byte[] data;

        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public byte Service
        {
            get { return service; }
            set { service = value; }
        }

        public UInt16 ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        public UInt16 InstanceID
        {
            get { return instanceID; }
            set { instanceID = value; }
        }

        public UInt16 AttributeID
        {
            get { return attributeID; }
            set { attributeID = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
        #endregion

        #region "Constructors"
        public CustomRequest()
        {
            service = 0x00;
            classID = 0x0000;
            instanceID = 0x0000;
            attributeID = 0x0000;
            data = new byte[0];
        }
        #endregion

        #region "Encode and Decode Functions"
        //Create a complete RawData array from ClassID, InstanceID, AttributeID and Data
        public void Encode()
        {
            // Class, instance and attribute each become an 8-, 16- or 32-bit logical segment,
            // depending on the size of the value. For example, class 0x02, instance 1 and
            // attribute 3 give 20 02 24 01 30 03, a six-byte path, so raw[1] is 3.
            EPath classInstanceAttributePath = new EPath();
            EPath.EPathLogicalType thisLogicalType;

            // Packing must be chosen before any segment is appended, because each segment's layout
            // is fixed at the moment it is added.
            classInstanceAttributePath.PackingType = EPath.EPathPackingType.Padded;

            //append class id path
            thisLogicalType = EPath.EPathLogicalType.ClassID;
            classInstanceAttributePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(classID));

            //append instance id path
            thisLogicalType = EPath.EPathLogicalType.InstanceID;
            classInstanceAttributePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(instanceID));

            thisLogicalType = EPath.EPathLogicalType.AttributeID;
            classInstanceAttributePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(attributeID));

            int rawLength = 2 + classInstanceAttributePath.RawData.Length + data.Length;
            byte[] raw = new byte[rawLength];
            raw[0] = service;

             //cipData[1] is the path size in words, so /2
            raw[1] = (byte)(classInstanceAttributePath.RawData.Length / 2);

            int i = 2;
            Buffer.BlockCopy(classInstanceAttributePath.RawData, 0, raw, i, classInstanceAttributePath.RawData.Length);
            i += classInstanceAttributePath.RawData.Length;

            // The payload follows the path with no length field of its own; its size is implied by
            // the end of the frame.
            Buffer.BlockCopy(this.data, 0, raw, i, data.Length);

            rawData = raw;
        }

        public bool Decode()
        {
            if (rawData.Length < 2)
            {
                return false;
            }

            return false;
        }
        #endregion
    }
    #endregion

    #region CustomRequestWithEPath
    //CustomRequestWithEPath is similar to a GetAttributeSingle, but data can be added to the request payload.  Used for a
    //SetAttributeSingle, Open Forward and Close Forward operations.
    public class CustomRequestWithEPath
    {
        #region "Private Member Variables"
        byte[] rawData;
        byte service;
        /// <summary>
        /// Path supplied by the caller. The constructor starts it empty, so a request whose path
        /// was never set still encodes with a path size of 0.
        /// </summary>
        EPath ePath;
        byte[] data;

        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public byte Service
        {
            get { return service; }
            set { service = value; }
        }

        public EPath EPath
        {
            get { return ePath; }
            set { ePath = value; }
        }
        
        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
        #endregion

        #region "Constructors"
        public CustomRequestWithEPath()
        {
            service = 0x00;
            ePath = new EPath();
            data = new byte[0];
        }
        #endregion

        #region "Encode and Decode Functions"
        //Create a complete RawData array from Service, EPath and Data
        public void Encode()
        {
            // A null path leaves RawData as it was, which is null on a new object.
            if (ePath == null) return;

            // The word count written to raw[1] is exact only for a path of even length. Padded
            // logical segments, port segments and data segments all keep the length even.
            int rawLength = 2 + ePath.RawData.Length + data.Length;
            byte[] raw = new byte[rawLength];
            raw[0] = service;

            //raw[1] is the path size in words, so /2
            raw[1] = (byte)(ePath.RawData.Length / 2);

            int i = 2;
            Buffer.BlockCopy(ePath.RawData, 0, raw, i, ePath.RawData.Length);
            i += ePath.RawData.Length;

            Buffer.BlockCopy(this.data, 0, raw, i, data.Length);

            rawData = raw;
        }

        //Decode RawData to populate the fields of this Request structure
        public bool Decode()
        {
            if (rawData.Length < 2)
            {
                return false;
            }

            // For example, 0E 03 20 02 24 01 30 03 decodes to service 0x0E, a six-byte path and an
            // empty payload.
            int byteOffset = 0;

            service = rawData[byteOffset];
            byteOffset += 1;

            //rawData[1] is the path size in words, so *2 to get the bytes
            int epathLength = rawData[byteOffset] * 2;
            byteOffset += 1;

            // Rejects a size byte that claims more path than the frame holds. Service has already
            // been overwritten by the time this check runs.
            if (rawData.Length < byteOffset + epathLength)
            {
                return false;
            }

            byte[] epathRaw = new byte[epathLength];
            Buffer.BlockCopy(rawData, byteOffset, epathRaw, 0, epathLength);

            // A fresh EPath replaces the old one. Its PackingType stays at the enum default,
            // Packed, and DecodeLogicalSegment reads that setting to decide whether to skip pad
            // bytes.
            this.ePath = new EPath();
            ePath.RawData = epathRaw;

            byteOffset += epathLength;

            // Every byte after the path is treated as payload.
            int dataLength = rawData.Length - byteOffset;
            if (dataLength > 0)
            {
                data = new byte[dataLength];
                Buffer.BlockCopy(rawData, byteOffset, data, 0, dataLength);
            }
            else
            {
                data = new byte[0];
            }

            return true;
        }
        #endregion
    }
    #endregion

    #region EPath
    /// <summary>
    /// Holds a CIP path as raw bytes and grows it one encoded segment at a time. The decoders walk
    /// the path with a byte offset, and each successful call advances that offset past one segment.
    /// </summary>
    public class EPath
    {
        #region "Public Enums"
        //From the CIP spec, Part 5, Chapter 5, page 117
        public enum EPathSegmentType : byte
        {
            /// <summary>
            /// Segment types occupy the top three bits of a segment's first byte, and
            /// GetSegmentType isolates them with the 0xE0 mask.
            /// </summary>
            Port = 0x00,
            Logical = 0x20,
            Network = 0x40,
            Symbolic = 0x60,
            Data = 0x80,
            ConstructedDataType = 0xA0,
            ElementaryDateType = 0xC0,
            /// <summary>
            /// Not the bit pattern of any segment. GetSegmentType returns it for an offset past the
            /// end of rawData.
            /// </summary>
            Unknown = 0xFF,
        };

        //from the CIP spec, Part 5, Chapter 5, page 117
        public enum EPathLogicalType : byte
        {
            /// <summary>
            /// Logical types fill bits 2 to 4 (mask 0x1C), between the segment type bits and the
            /// two format bits.
            /// </summary>
            ClassID = 0x00,
            InstanceID = 0x04,
            MemberID = 0x08,
            Connectionpoint = 0x0C,
            AttributeID = 0x10,
            Special = 0x14,
            ServiceID = 0x18,
            ExtendedLogical = 0x1C,
        };
        //logical address length is 8, then the length of the address
        public enum EPathLogicalFormat : byte
        {
            /// <summary>
            /// The format fills the two low bits and sets the value width to 1, 2 or 4 bytes.
            /// Reserved has no width: DecodeLogicalSegment rejects it, and AppendLogicalSegment
            /// writes only a header byte for it.
            /// </summary>
            Format8Bit = 0x00,
            Format16Bit = 0x01,
            Format32Bit = 0x02,
            Reserved = 0x03,
        };

        //from the CIP spec, Part 5, Chapter 5, page 118
        public enum EPathDataType : byte
        {
            /// <summary>
            /// These are whole first bytes that already include the 0x80 data segment type, so
            /// ORing them with Data leaves them unchanged.
            /// </summary>
            Simple = 0x80,
            ANSI = 0x91,
        };

        //from the CIP spec, Part 5, Chapter 5, page 116
        public enum EPathPackingType : byte
        {
            /// <summary>
            /// Packed is the first member and therefore the default for a new EPath. Padded inserts
            /// a pad byte after the header of 16- and 32-bit logical segments, so every such
            /// segment has an even length.
            /// </summary>
            Packed,
            Padded
        };
        #endregion

        #region "Private Member Variables"
        /// <summary>
        /// Encoded segments stored back to back. The array starts empty and is null only if RawData
        /// is set to null.
        /// </summary>
        byte[] rawData;
        /// <summary>
        /// Read by the logical segment methods at append and decode time. Changing it later does
        /// not rewrite bytes that were already appended.
        /// </summary>
        EPathPackingType packingType;
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Setting RawData replaces the bytes outright, and the decoders read from whatever array
        /// is held here.
        /// </summary>
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public EPathPackingType PackingType
        {
            get { return packingType; }
            set { packingType = value; }
        }
        #endregion

        #region "Constructors"
        public EPath()
        {
            rawData = new byte[0];
        }
        #endregion

        #region "Encode and Decode Functions"
        //Return the type of the path segment at byteOffset
        public EPathSegmentType GetSegmentType(int byteOffset)
        {
            // An offset at or past the end gives Unknown instead of throwing.
            if (rawData.Length < byteOffset + 1)
            {
                return EPathSegmentType.Unknown;
            }

            try
            {
                // Keeps only the top three bits. A masked value of 0xE0 matches no named member
                // and comes back as that unnamed value, not as Unknown.
                EPathSegmentType segmentType = (EPathSegmentType)(rawData[byteOffset] & 0xE0);
                return segmentType;
            }
            catch
            {
                return EPathSegmentType.Unknown;
            }
        }

        //Append a Port Segment to the RawPath
        public void AppendPortSegment(uint portIdentifier, byte linkAddress)
        {
            byte[] segmentPath;

            //specification says port identifiers between 1 and 15 are reserved.
            if (portIdentifier > 14)
            {
                // Ports 15 and above use the extended form: header 0x0F, the low 16 bits of the
                // port in BitConverter order, then the link byte. For example, port 20 with link 3
                // gives 0F 14 00 03 on a little-endian host.
                segmentPath = new byte[4];
                segmentPath[0] = 0x0F; //extended port type
                byte[] portBytes = BitConverter.GetBytes(portIdentifier);
                Buffer.BlockCopy(portBytes, 0, segmentPath, 1, 2); //16bit port id
                segmentPath[3] = linkAddress;                
            }
            else //port 1 to 14
            {
                // Ports 0 to 14 fit in the header's low nibble, so port 1 with link 0 gives 01 00.
                // Both forms have even length, so no padding is added.
                segmentPath = new byte[2];
                segmentPath[0] = Convert.ToByte(portIdentifier); //8bit port id
                segmentPath[1] = linkAddress;
            }
            
            ArrayHelper.AppendToArray(ref this.rawData, segmentPath);            
        }

        //Append a Port Segment to the RawPath
        public void AppendPortSegment(uint portIdentifier, byte[] linkAddress)
        {
            byte[] segmentPath;

            //specification says port identifiers between 1 and 15 are reserved.
            if (portIdentifier > 14)
            {
                // Bit 0x10 marks a link address whose size byte follows the header. With an
                // extended port, the size byte comes before the two port bytes, so port 20 with 8
                // link bytes starts 1F 08 14 00.
                segmentPath = new byte[4];
                segmentPath[0] = 0x1F; //extended port type and an extra bit for extended link address              
                segmentPath[1] = (byte)linkAddress.Length; //bytes for linkAddress
                byte[] portBytes = BitConverter.GetBytes(portIdentifier);
                Buffer.BlockCopy(portBytes, 0, segmentPath, 2, 2); //16bit port id
                ArrayHelper.AppendToArray(ref segmentPath, linkAddress);
            }
            else //port 1 to 14, should never be an IP address
            {
                segmentPath = new byte[2];
                segmentPath[0] = Convert.ToByte(portIdentifier | 0x10); //8bit port id
                segmentPath[1] = (byte)linkAddress.Length; //fixed size or length of ip address
                ArrayHelper.AppendToArray(ref segmentPath, linkAddress);
            }

            // Pads the segment to an even length. DecodePortSegment relies on this when it skips
            // the pad byte of an odd-length sized-link segment; for example, a 3-byte link gives 5
            // bytes, padded to 6.
            ArrayHelper.PadArrayToEven(ref segmentPath);
            ArrayHelper.AppendToArray(ref rawData, segmentPath);
        }



        //Decode a Port Segment from RawData
        //modifies byteOffset to the end of the path for the next Segment
        public bool DecodePortSegment(ref int byteOffset, ref uint portIdentifier, ref byte[] linkAddress)
        {
            //at least two bytes required
            if (rawData.Length < byteOffset + 2)
            {
                // The same false is returned at the end of the data and on a non-port segment.
                // byteOffset moves only when the call succeeds.
                return false;
            }

            //is this path segment a port type
            if (GetSegmentType(byteOffset) != EPathSegmentType.Port)
            {
                return false;
            }

            // Header bits: 0x10 flags a link address with its own size byte, and a low nibble of
            // 0x0F means a 16-bit port follows.
            bool hasLargeLinkAddress = ((rawData[byteOffset] & 0x10) > 0);
            bool hasLargePort = ((rawData[byteOffset] & 0x0F) == 0x0F);

            int linkAddressLength, llaLengthOffset, byteIncrement;
            // byteIncrement counts the bytes before the link address: the header, plus the size
            // byte when present, plus two port bytes when the port is extended. llaLengthOffset is
            // where those port bytes start.
            if (hasLargeLinkAddress)
            {
                linkAddressLength = rawData[byteOffset + 1];
                llaLengthOffset = 2;
                byteIncrement = 2;
            }
            else
            {
                linkAddressLength = 1;
                llaLengthOffset = 1;
                byteIncrement = 1;
            }

            if (hasLargePort)
            {
                // For example, with 0F 14 00 03 there is no size byte, so the port is read from
                // offset+1 as 20, byteIncrement becomes 3, and the link is the single byte 03.
                portIdentifier = BitConverter.ToUInt16(rawData, byteOffset + llaLengthOffset);
                byteIncrement += 2;
            }
            else
            {
                portIdentifier = (UInt32)(rawData[byteOffset] & 0xf);
            }

            // linkAddress is replaced before the bounds check, so a truncated segment still
            // overwrites the caller's array while returning false.
            linkAddress = new byte[linkAddressLength];
            if (rawData.Length < byteOffset + byteIncrement + linkAddressLength)
            {
                return false;
            }
            Buffer.BlockCopy(rawData, byteOffset + byteIncrement, linkAddress, 0, linkAddressLength);

            int segmentLength = byteIncrement + linkAddressLength;
            // Only sized-link segments carry a pad byte. A five-byte segment 12 03 followed by
            // three link bytes advances the offset by 6.
            if (hasLargeLinkAddress && (segmentLength % 2 > 0)) segmentLength++; //skip pad byte
            byteOffset = byteOffset + segmentLength;
            return true;
        }

        //Append a Logical Segment to the RawPath
        public void AppendLogicalSegment(EPathLogicalType logicalType, UInt32 logicalValue)
        {
            // Chooses the narrowest format that holds the value: up to 255 stays 8-bit, 256 to
            // 65535 takes 16 bits, and anything larger takes 32 bits.
            if (logicalValue > UInt16.MaxValue)
            {
                AppendLogicalSegment(logicalType, EPathLogicalFormat.Format32Bit, logicalValue);
            }
            else if (logicalValue > byte.MaxValue)
            {
                AppendLogicalSegment(logicalType, EPathLogicalFormat.Format16Bit, logicalValue);
            }
            else
            {
                AppendLogicalSegment(logicalType, EPathLogicalFormat.Format8Bit, logicalValue);
            }
        }
        /// <summary>
        /// Builds the header, an optional pad byte and the low 1, 2 or 4 value bytes, then appends
        /// them. A value wider than the chosen format is cut down to its low bytes.
        /// </summary>
        public void AppendLogicalSegment(EPathLogicalType logicalType, EPathLogicalFormat logicalFormat, UInt32 logicalValue)
        {
            // Stays a lone header byte when the format is Reserved, because no branch below
            // replaces it.
            byte[] logicalBytes = new byte[1];
            byte[] valueBytes = BitConverter.GetBytes(logicalValue);

            if (logicalFormat == EPathLogicalFormat.Format8Bit)
            {
                logicalBytes = new Byte[2]; //logical header byte, address byte
                logicalBytes[1] = valueBytes[0];
            }

            if (logicalFormat == EPathLogicalFormat.Format16Bit)
            {
                // For example, class 0x1234 is 21 00 34 12 when padded and 21 34 12 when packed,
                // on a little-endian host.
                if (packingType == EPathPackingType.Padded)
                {
                    logicalBytes = new Byte[4]; //logical header byte, pad byte, 2 bytes address
                    Buffer.BlockCopy(valueBytes, 0, logicalBytes, 2, 2);
                }
                else
                {
                    logicalBytes = new Byte[3]; //logical header byte, 2 bytes address
                    Buffer.BlockCopy(valueBytes, 0, logicalBytes, 1, 2);
                }
            }

            if (logicalFormat == EPathLogicalFormat.Format32Bit)
            {
                // In 32-bit padded form, instance 0x12345 gives 26 00 45 23 01 00.
                if (packingType == EPathPackingType.Padded)
                {
                    //logical header byte, pad byte, 4 bytes address
                    logicalBytes = new Byte[6];
                    Buffer.BlockCopy(valueBytes, 0, logicalBytes, 2, 4);
                }
                else
                {
                    logicalBytes = new Byte[5]; //logical header byte, 4 bytes address
                    Buffer.BlockCopy(valueBytes, 0, logicalBytes, 1, 4);
                }
            }

            byte logicalHeaderByte;
            // The header is segment type 0x20 ORed with the logical type and the format, so an
            // 8-bit AttributeID header is 0x30.
            logicalHeaderByte = (byte)((byte)EPathSegmentType.Logical | (byte)logicalType | (byte)logicalFormat);
            logicalBytes[0] = logicalHeaderByte;

            ArrayHelper.AppendToArray(ref rawData, logicalBytes);
        }

        /// <summary>
        /// Appends a fixed 10-byte electronic key: header 0x34 (logical, Special), key format 4,
        /// then vendor, device type and product code as two bytes each, then major and minor
        /// revision.
        /// </summary>
        public void AppendLogicalKeySegment(UInt16 vendorID, UInt16 deviceType, UInt16 productCode, byte majorRev, byte minorRev, bool allowCompatible)
        {
            byte[] keySegment = new byte[10];
            keySegment[0] = (byte)((byte)EPathSegmentType.Logical | (byte)EPathLogicalType.Special);
            keySegment[1] = 0x04; //electronic key format

            int iPos = 2;

            Buffer.BlockCopy(BitConverter.GetBytes(vendorID), 0, keySegment, iPos, 2);
            iPos += 2;
            Buffer.BlockCopy(BitConverter.GetBytes(deviceType), 0, keySegment, iPos, 2);
            iPos += 2;
            Buffer.BlockCopy(BitConverter.GetBytes(productCode), 0, keySegment, iPos, 2);
            iPos += 2;

            // For example, majorRev 2 with compatibility allowed is written as 0x82.
            if (allowCompatible)
            {
                keySegment[iPos] = (byte)(majorRev | 0x80); //high bit of major rev enables compatible
            }
            else
            {
                keySegment[iPos] = majorRev;
            }
            iPos++;

            keySegment[iPos] = minorRev;

            ArrayHelper.AppendToArray(ref rawData, keySegment);         
        }

        //Decode a Logical Segment from RawData
        //modifies byteOffset to the end of the path for the next Segment
        public bool DecodeLogicalSegment(ref int byteOffset, 
            ref EPathLogicalType logicalType, ref  UInt32 logicalValue,
            ref EPathLogicalFormat logicalFormat , ref byte extendedLogicalType)
        {
            //at least two bytes required
            if (rawData.Length < byteOffset + 2)
            {
                // At least two bytes are required even for an 8-bit value.
                return false;
            }

            //is this path segment a logical type
            if (GetSegmentType(byteOffset) != EPathSegmentType.Logical)
            {
                return false;
            }

            // logicalType and logicalFormat are written here, before the later checks, so they can
            // change even when the call returns false.
            logicalType = (EPathLogicalType)(rawData[byteOffset] & 0x1C);
            logicalFormat = (EPathLogicalFormat)(rawData[byteOffset] & 0x03);

            int preBytes = 1;
            // An extended logical segment carries its subtype in the byte after the header, so its
            // value starts one byte later. Padded 16- and 32-bit values also start after a pad
            // byte.
            if (logicalType == EPathLogicalType.ExtendedLogical)
            {
                extendedLogicalType = rawData[byteOffset + 1];
                preBytes = 2;
            }
            else
            {                
                if (packingType == EPathPackingType.Padded)
                {
                    if ((logicalFormat == EPathLogicalFormat.Format16Bit) 
                        || (logicalFormat == EPathLogicalFormat.Format32Bit))
                    {
                        preBytes = 2;
                    }
                }
            }

            int subTotalBytes = 1;
            // The format sets the value width; Reserved ends decoding with false.
            switch (logicalFormat)
            {
                case EPathLogicalFormat.Format8Bit:
                    subTotalBytes = 1;
                    break;
                case EPathLogicalFormat.Format16Bit:
                    subTotalBytes = 2;
                    break;
                case EPathLogicalFormat.Format32Bit:
                    subTotalBytes = 4;
                    break;
                default:
                    return false;
            }

            int totalBytes = preBytes + subTotalBytes;
            // In padded mode the bounds check rounds the segment up to an even length. byteOffset
            // advances by preBytes + subTotalBytes, which is already even for padded non-extended
            // 8-, 16- and 32-bit segments.
            if (packingType == EPathPackingType.Padded)
            {
                if (totalBytes % 2 > 0) totalBytes++;
            }
            if (rawData.Length < byteOffset + totalBytes)
            {
                return false;
            }

            // A four-byte buffer is used in every case so BitConverter.ToUInt32 can read a full
            // word, with the unused high bytes left at zero.
            byte[] logicalBytes;
            if (subTotalBytes == 1)
            {
                logicalBytes = new byte[4];
            }
            else if (subTotalBytes == 2)
            {
                logicalBytes = new byte[4];
            }
            else
            {
                logicalBytes = new byte[4];
            }

            Buffer.BlockCopy(rawData, byteOffset + preBytes, logicalBytes, 0, subTotalBytes);
            logicalValue = BitConverter.ToUInt32(logicalBytes, 0);

            // For example, padded 21 00 34 12 gives ClassID with value 0x1234 and moves byteOffset
            // by 4, while packed 21 34 12 moves it by 3.
            byteOffset = byteOffset + preBytes + subTotalBytes;
            return true;

        }
        /// <summary>
        /// Same decode, discarding the format and the extended subtype.
        /// </summary>
        public bool DecodeLogicalSegment(ref int byteOffset, ref EPathLogicalType logicalType, ref  UInt32 logicalValue)
        {
            EPathLogicalFormat logicalFormat = EPathLogicalFormat.Reserved;
            byte extendedLogicalType = 0;
            return this.DecodeLogicalSegment(ref byteOffset, ref logicalType, ref logicalValue, ref logicalFormat, ref extendedLogicalType);
        }


        /// <summary>
        /// Walks logical segments from offset 0 and returns the first value of the requested type.
        /// It returns -1 when no match appears before the first segment that fails to decode, so a
        /// path starting with a port or data segment returns -1 at once.
        /// </summary>
        public int DecodesLogicalTypeFromLogicalSegment(EPathLogicalType logicalType)
        {
            int offset = 0;
            bool stillMoreSegments = true;
            EPathLogicalType thisType;
            UInt32 thisValue = 0;

            while (stillMoreSegments)
            {
                thisType = EPathLogicalType.Special;
                stillMoreSegments = this.DecodeLogicalSegment(ref offset, ref thisType, ref thisValue);
                if (stillMoreSegments)
                {
                    //if logicalType is matched return the value
                    if (thisType == logicalType)
                    {
                        return (int)thisValue;
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// Value of the first ClassID segment, or -1 if there is none.
        /// </summary>
        public int DecodesClassID()
        {
            return DecodesLogicalTypeFromLogicalSegment(EPathLogicalType.ClassID);
        }

        //Append a Data Segment to the RawPath
        public void AppendDataSegmentSimple(byte[] data)
        {
            // The data is padded to an even length first because the size byte counts 16-bit
            // words. For example, three bytes become four and are preceded by 80 02.
            ArrayHelper.PadArrayToEven(ref data);
            byte[] dataBytes = new byte[data.Length + 2];
            dataBytes[0] = (byte)((byte)EPathSegmentType.Data | (byte)EPathDataType.Simple);

            dataBytes[1] = (byte)(data.Length / 2);
            Buffer.BlockCopy(data, 0, dataBytes, 2, data.Length);
            ArrayHelper.AppendToArray(ref rawData, dataBytes);
        }

        //Append a Data Segment to the RawPath
        public void AppendDataSegmentANSI(string dataString)
        {
            // Characters outside ASCII become '?' under ASCII encoding. Unlike the simple segment,
            // the size byte counts characters rather than words, and the pad byte goes after the
            // text: an 11-character name gives 13 bytes, padded to 14.
            byte[] stringBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(dataString);
            byte[] dataBytes = new byte[stringBytes.Length + 2];
            dataBytes[0] = (byte)((byte)EPathSegmentType.Data | (byte)EPathDataType.ANSI);

            dataBytes[1] = (byte)stringBytes.Length;
            Buffer.BlockCopy(stringBytes, 0, dataBytes, 2, stringBytes.Length);
            ArrayHelper.PadArrayToEven(ref dataBytes);

            ArrayHelper.AppendToArray(ref rawData, dataBytes);
        }
        #endregion
    }
    #endregion

    #region GenericResponse
    //This class is used to decode responses from encapsulation requests.
    public class GenericResponse
    {
        #region "Private Member Variables"
        byte[] rawData;
        CIPServiceCodes service;
        CIPGeneralStatusCodes generalStatus;
        /// <summary>
        /// Additional status bytes; in the frame their count is given in 16-bit words.
        /// </summary>
        byte[] additionalStatus;
        byte[] data;
        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public CIPServiceCodes Service
        {
            get { return service; }
            set { service = value; }
        }

        public CIPGeneralStatusCodes GeneralStatus
        {
            get { return generalStatus; }
            set { generalStatus = value; }
        }

        public byte[] AdditionalStatus
        {
            get { return additionalStatus; }
            set { additionalStatus = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
        #endregion

        #region "Constructors"
        public GenericResponse()
        {
            service = 0;
            // Stays Unknown until Decode runs or the caller sets a status.
            generalStatus = CIPGeneralStatusCodes.Unknown;
            additionalStatus = new byte[0];
            data = new byte[0];
        }
        #endregion

        #region "Encode and Decode Functions"

        //Create a complete RawData array from Service, GeneralStatus, AdditionalStatus and Data
        public void Encode()
        {
            // Writes the reply service, a zero reserved byte, the general status, the additional
            // status size in words, the additional status bytes, then the data.
            int iPos = 0;
            int rawLength = 4 + additionalStatus.Length + data.Length;
            byte[] raw = new byte[rawLength];

            raw[iPos] = (byte)((byte)service | 0x80); //OR with mask to indicate a reply
            iPos++;
            raw[iPos] = 0; //this byte is reserved and should be 0
            iPos++;
            raw[iPos] = (byte)generalStatus;
            iPos++;
            raw[iPos] = (byte)(additionalStatus.Length / 2);
            iPos++;

            Buffer.BlockCopy(additionalStatus, 0, raw, iPos, additionalStatus.Length);
            iPos += additionalStatus.Length;
            Buffer.BlockCopy(data, 0, raw, iPos, data.Length);

            rawData = raw;
        }

        //Decode RawData to populate the fields of this Response structure
        public bool Decode()
        {
            // Four header bytes are the minimum frame.
            if (rawData.Length < 4)
            {
                return false;
            }

            int i = 0;
            // Without the 0x80 reply bit the frame is rejected, and no field is changed.
            if ((rawData[i] & 0x80) == 0)
            {
                return false;
            }
            // For example, 8E 00 00 00 followed by four bytes gives service 0x0E, general status
            // 0, no additional status and four data bytes.
            service = (CIPServiceCodes)(rawData[i] & 0x7F);
            i += 2; //skip the service byte and reserved byte.

            generalStatus = (CIPGeneralStatusCodes)rawData[i];
            i += 1; 

            //the additional status size is in 16 bit words so *2 for bytes
            int additionalStatusLength = rawData[i] * 2;
            i += 1;
            // Rejects a size that runs past the end of the frame. Service and general status have
            // already been set by this point.
            if (rawData.Length < i + additionalStatusLength)
            {
                return false;
            }
            if (additionalStatusLength > 0)
            {
                additionalStatus = new byte[additionalStatusLength];
                Buffer.BlockCopy(rawData, i, additionalStatus, 0, additionalStatusLength);
                i += additionalStatusLength;
            }
            else
            {
                additionalStatus = new byte[0];
            }

            // Every byte after the additional status is data.
            int dataLength = rawData.Length - i;
            if (dataLength > 0)
            {
                data = new byte[dataLength];
                Buffer.BlockCopy(rawData, i, data, 0, dataLength);
            }
            else
            {
                data = new byte[0];
            }
            return true;
        }
        #endregion//Encode and Decode methods
    }
    #endregion  

    #region GetAttributeAllRequest
    //a request for a GetAttributeAll
    internal class GetAttributeAllRequest
    {
        #region "Private Member Variables"
        byte[] rawData;

        UInt16 classID;
        UInt16 instanceID;
        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public UInt16 ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        public UInt16 InstanceID
        {
            get { return instanceID; }
            set { instanceID = value; }
        }
        #endregion

        #region "Constructors"
        public GetAttributeAllRequest()
        {
            classID = 0x0000;
            instanceID = 0x0000;
        }
        #endregion

        #region "Encode and Decode Functions"
        //Create a complete RawData array from ClassID and InstanceID
        public void Encode()
        {
            // For example, class 1 and instance 1 encode to 01 02 20 01 24 01.
            EPath classInstancePath = new EPath();
            EPath.EPathLogicalType thisLogicalType;

            classInstancePath.PackingType = EPath.EPathPackingType.Padded;

            //append class id path
            thisLogicalType = EPath.EPathLogicalType.ClassID;
            classInstancePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(classID));

            //append instance id path
            thisLogicalType = EPath.EPathLogicalType.InstanceID;
            classInstancePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(instanceID));

            int rawLength = 2 + classInstancePath.RawData.Length;
            byte[] raw = new byte[rawLength];
            //the get attribute all service request is 0x01
            raw[0] = 0x01;
             //cipData[1] is the path size in words, so /2
            raw[1] = (byte)(classInstancePath.RawData.Length / 2);

            Buffer.BlockCopy(classInstancePath.RawData, 0, raw, 2, classInstancePath.RawData.Length);

            rawData = raw;
        }

        public bool Decode()
        {
            if (rawData.Length < 2)
            {
                return false;
            }
            return false;
        }
        #endregion//Encode and Decode methods
    }
    #endregion

    #region GetAttributeListRequest
    //a request for a GetAttributeList
    internal class GetAttributeListRequest
    {
        #region "Private Member Variables"
        byte[] rawData;

        UInt16 classID;
        /// <summary>
        /// Held as 32 bits, so an instance above 65535 becomes a 32-bit logical segment.
        /// </summary>
        UInt32 instanceID;
        /// <summary>
        /// Attribute IDs to request, written in list order after a two-byte count.
        /// </summary>
        List<UInt16> attributeIDList;
        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public UInt16 ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        public UInt32 InstanceID
        {
            get { return instanceID; }
            set { instanceID = value; }
        }

        public List<UInt16> AttributeIDList
        {
            get { return attributeIDList; }
            set { attributeIDList = value; }
        }
        #endregion

        #region "Constructors"
        public GetAttributeListRequest()
        {
            classID = 0;
            instanceID = 0;
            attributeIDList = new List<ushort>();
        }
        #endregion

        #region "Encode and Decode Functions"
        //Create a complete RawData array from ClassID, InstanceID and AttributeIDList
        public void Encode()
        {
            EPath classInstancePath = new EPath();
            EPath.EPathLogicalType thisLogicalType;

            classInstancePath.PackingType = EPath.EPathPackingType.Padded;

            //append class id path
            thisLogicalType = EPath.EPathLogicalType.ClassID;
            classInstancePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(classID));

            //append instance id path
            thisLogicalType = EPath.EPathLogicalType.InstanceID;
            classInstancePath.AppendLogicalSegment(thisLogicalType, instanceID);

            // The frame holds the header, the path, a two-byte count and two bytes for each
            // attribute ID.
            int rawLength = 2 + classInstancePath.RawData.Length + 2 + (2 * attributeIDList.Count);
            byte[] raw = new byte[rawLength];
            // For example, class 1, instance 1 and attributes 1 and 2 give 03 02 20 01 24 01 02 00
            // 01 00 02 00 on a little-endian host.
            raw[0] = 0x03; //get attribute list service code

            //cipData[1] is the path size in words, so /2
            raw[1] = (byte)(classInstancePath.RawData.Length / 2);

            int iPos = 2;
            Buffer.BlockCopy(classInstancePath.RawData, 0, raw, iPos, classInstancePath.RawData.Length);
            iPos += classInstancePath.RawData.Length;
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)attributeIDList.Count), 0, raw, iPos, 2);
            iPos += 2;

            foreach (UInt16 attrb in attributeIDList)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(attrb), 0, raw, iPos, 2);
                iPos += 2;
            }

            rawData = raw;
        }

        public bool Decode()
        {
            if (rawData.Length < 2)
            {
                return false;
            }
            return false;
        }
        #endregion//Encode and Decode methods
    }
    #endregion

    #region GetAttributeSingleRequest
    //a request for a GetAttributeSingle
    internal class GetAttributeSingleRequest
    {
        #region "Private Member Variables"
        byte[] rawData;

        UInt16 classID;
        UInt16 instanceID;
        UInt16 attributeID;
        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        public UInt16 ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        public UInt16 InstanceID
        {
            get { return instanceID; }
            set { instanceID = value; }
        }

        public UInt16 AttributeID
        {
            get { return attributeID; }
            set { attributeID = value; }
        }
        #endregion

        #region "Constructors"
        public GetAttributeSingleRequest()
        {
            classID = 0x0000;
            instanceID = 0x0000;
            attributeID = 0x0000;
        }
        #endregion

        #region "Encode and Decode Functions"
        //Create a complete RawData array from ClassID, InstanceID and AttributeID
        public void Encode()
        {
            // For example, class 1, instance 1 and attribute 7 give 0E 03 20 01 24 01 30 07.
            EPath classInstanceAttributePath = new EPath();
            EPath.EPathLogicalType thisLogicalType;

            classInstanceAttributePath.PackingType = EPath.EPathPackingType.Padded;

            //append class id path
            thisLogicalType = EPath.EPathLogicalType.ClassID;
            classInstanceAttributePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(classID));

            //append instance id path
            thisLogicalType = EPath.EPathLogicalType.InstanceID;
            classInstanceAttributePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(instanceID));

            thisLogicalType = EPath.EPathLogicalType.AttributeID;
            classInstanceAttributePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(attributeID));

            int rawLength = 2 + classInstanceAttributePath.RawData.Length;
            byte[] raw = new byte[rawLength];
            raw[0] = 0x0E;
            //cipData[1] is the path size in words, so /2 to get the
            //path ready to go at the beginning of the frame
            raw[1] = (byte)(classInstanceAttributePath.RawData.Length / 2);

            Buffer.BlockCopy(classInstanceAttributePath.RawData, 0, raw, 2, classInstanceAttributePath.RawData.Length);

            rawData = raw;
        }

        public bool Decode()
        {
            if (rawData.Length < 2)
            {
                return false;
            }

            return false;
        }
        #endregion//Encode and Decode methods
    }
    #endregion

    #region GetInstanceAttributeList
    //Status 0 of 0x00 indicates success
    //Status 0 of 0x14 indicates not all attributes were returned in the response.
    //Status 0 of 0x13 indicates not enough data was returned to complete a response
    class GetInstanceAttributeList
    {
        #region "Private Member Variables"
        byte[] rawData;
        /// <summary>
        /// Optional name placed as an ANSI data segment ahead of the class and instance segments. A
        /// null or empty value adds no segment.
        /// </summary>
        string programString;

        UInt16 classID;
        /// <summary>
        /// Held as 32 bits, so a large instance number gets a 32-bit logical segment.
        /// </summary>
        UInt32 instanceID;
        List<UInt16> attributeIDList;
        #endregion

        #region "Public Properties"
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        //the Get Instance Attribute List large forward open for example has an
        //extended symbolic segment with the controller program name as a prefix
        public string ProgramString
        {
            get { return programString; }
            set { programString = value; }
        }

        public UInt16 ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        public UInt32 InstanceID
        {
            get { return instanceID; }
            set { instanceID = value; }
        }

        public List<UInt16> AttributeIDList
        {
            get { return attributeIDList; }
            set { attributeIDList = value; }
        }
        #endregion

        #region "Constructors"
        public GetInstanceAttributeList()
        {
            classID = 0;
            instanceID = 0;
            programString = "";
            attributeIDList = new List<ushort>();
        }
        #endregion

        #region "Encode and Decode Functions"
        /// <summary>
        /// Uses the same frame layout as GetAttributeListRequest under service 0x55, except that a
        /// non-empty ProgramString puts an ANSI data segment at the front of the path. With no
        /// program name, class 1, instance 0 and no attribute IDs give 55 02 20 01 24 00 00 00.
        /// </summary>
        public void Encode()
        {
            EPath classInstancePath = new EPath();
            EPath.EPathLogicalType thisLogicalType;

            classInstancePath.PackingType = EPath.EPathPackingType.Padded;
            if (programString != null)
            {
                if (programString.Length > 0)
                {
                    // The data segment's bytes count toward the path size written in raw[1].
                    classInstancePath.AppendDataSegmentANSI(programString);
                }
            }

            //append class id path
            thisLogicalType = EPath.EPathLogicalType.ClassID;
            classInstancePath.AppendLogicalSegment(thisLogicalType, Convert.ToUInt32(classID));

            //append instance id path
            thisLogicalType = EPath.EPathLogicalType.InstanceID;
            classInstancePath.AppendLogicalSegment(thisLogicalType, instanceID);

            int rawLength = 2 + classInstancePath.RawData.Length + 2 + (2 * attributeIDList.Count);
            byte[] raw = new byte[rawLength];

            raw[0] = 0x55; //service code  get instance attribute list

            // cipData[1] is the path size in words, so /2
            raw[1] = (byte)(classInstancePath.RawData.Length / 2);
            int iPos = 2;

            Buffer.BlockCopy(classInstancePath.RawData, 0, raw, iPos, classInstancePath.RawData.Length);
            iPos += classInstancePath.RawData.Length;
            // The count is written as a UInt16 ahead of the IDs, and each ID takes two bytes in
            // BitConverter order.
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)attributeIDList.Count), 0, raw, iPos, 2);
            iPos += 2;

            foreach (UInt16 attrb in attributeIDList)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(attrb), 0, raw, iPos, 2);
                iPos += 2;
            }

            rawData = raw;
        }

        public bool Decode()
        {
            if (rawData.Length < 2)
            {
                return false;
            }
            return false;
        }
        #endregion
    }
    #endregion
}
