/*
 * Holds the settings of one DNP3 outstation and converts them to and from a flat byte image kept
 * in RawData, with the public properties exposed for XML serialization. Encode first rebuilds the
 * device-attribute list from the current map items and user strings. It then lays out a 139-byte
 * fixed header followed by a mapping block and an attribute block, each opening with a 2-byte item
 * count and a 2-byte payload length. Decode reads back the header and the mapping block only,
 * handing each 20-byte item slice to IXMSDNP3OutstationMapItem.Decode; both directions need an
 * IsaSymbolFile to translate between tag names and tag addresses. The Convert methods map the
 * security enums to and from their Description text, with fixed fallbacks for unknown text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using ixmeRex.WorkBench;
using ixmeRex.DNP3;
using telvoTor.Utility;

namespace ixmeRex.DNP3Config
{
    public class IXMSDNP3OutstationConfig
    {
        /// <summary>
        /// Caps how many map items EncodeOutstationMapping writes; DecodeTagMapItems also uses it
        /// as the byte size of each item slice, and BuildDeviceAttributeConfiguration casts it to a
        /// group number, so changing it affects all three.
        /// </summary>
        const int outstationMaxItems = 20;

        /// <summary>
        /// Holds the image last produced by Encode, or the image Decode will parse; the property is
        /// excluded from XML, so only the parsed fields are saved.
        /// </summary>
        byte[] rawData;
        bool outstationEnabled;
        UInt16 nodeAddress;
        bool securityEnabled;
        DNPMACAlgorithm dNPMACAlgorithm;
        DNPKeyWrapAlgorithm dNPKeyWrapAlgorithm;
        bool aggressiveMode;
        DNP3CriticalFunctionList dNP3CriticalFunctionList;
        string userLocationName;
        string userIDCode;
        string userDeviceName;

        List<IXMSDNP3OutstationMapItem> outstationItems;

        List<DNP3DeviceAttribute> deviceAttributes;

        [XmlIgnore]
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("OutstationEnabled")]
        public bool OutstationEnabled
        {
            get { return outstationEnabled; }
            set { outstationEnabled = value; }
        }

        [XmlAttribute("NodeAddress")]
        public UInt16 NodeAddress
        {
            get { return nodeAddress; }
            set { nodeAddress = value; }
        }
        [XmlAttribute("SecurityEnabled")]
        public bool SecurityEnabled
        {
            get { return securityEnabled; }
            set { securityEnabled = value; }
        }
        [XmlAttribute("MACAlgorithm")]
        [Browsable(false)]
        public DNPMACAlgorithm DNPMACAlgorithm
        {
            get { return dNPMACAlgorithm; }
            set { dNPMACAlgorithm = value; }
        }
        [XmlAttribute("KeyWrapAlgorithm")]
        [Browsable(false)]
        public DNPKeyWrapAlgorithm DNPKeyWrapAlgorithm
        {
            get { return dNPKeyWrapAlgorithm; }
            set { dNPKeyWrapAlgorithm = value; }
        }
        [XmlAttribute("AggressiveMode")]
        [Browsable(false)]
        public bool AggressiveMode
        {
            get { return aggressiveMode; }
            set { aggressiveMode = value; }
        }

        [XmlAttribute("UserLocationName")]
        [Browsable(false)]
        public string UserLocationName
        {
            get { return userLocationName; }
            set { userLocationName = value; }
        }

        [XmlAttribute("UserIDCode")]
        [Browsable(false)]
        public string UserIDCode
        {
            get { return userIDCode; }
            set { userIDCode = value; }
        }


        [XmlAttribute("UserDeviceName")]
        [Browsable(false)]
        public string UserDeviceName
        {
            get { return userDeviceName; }
            set { userDeviceName = value; }
        }
        /// <summary>
        /// Having no XmlAttribute mark, this complex value is written by XmlSerializer as a child
        /// element, as are the two lists below.
        /// </summary>
        [Browsable(false)]
        public DNP3CriticalFunctionList DNP3CriticalFunctionList
        {
            get { return dNP3CriticalFunctionList; }
            set { dNP3CriticalFunctionList = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public int OutstationMaxItems
        {
            get { return outstationMaxItems; }
        }
        [Browsable(false)]
        public List<IXMSDNP3OutstationMapItem> OutstationItems
        {
            get { return outstationItems; }
            set { outstationItems = value; }
        }

        [Browsable(false)]
        public List<DNP3DeviceAttribute> DeviceAttributes
        {
            get { return deviceAttributes; }
            set { deviceAttributes = value; }
        }
        
        /// <summary>
        /// The MAC and key-wrap defaults equal the fallbacks of the text converters. The lists and
        /// the critical list start non-null, which Encode, EncodeOutstationMapping and the group
        /// lookups rely on, and the user strings start empty so the string encoders always get a
        /// value.
        /// </summary>
        public IXMSDNP3OutstationConfig()
        {
            // Set default values
            nodeAddress = 1;
            securityEnabled = false;
            dNPMACAlgorithm = DNPMACAlgorithm.HMACSHA1_10;
            dNPKeyWrapAlgorithm = DNPKeyWrapAlgorithm.AES128;
            aggressiveMode = false;
            dNP3CriticalFunctionList = new DNP3CriticalFunctionList();
            outstationItems = new List<IXMSDNP3OutstationMapItem>();
            deviceAttributes = new List<DNP3DeviceAttribute>();

            userLocationName = "";
            userIDCode = "";
            userDeviceName = "";
        }

        public void Encode(DNP3Definitions dNP3Definitions,IsaSymbolFile isaSymbolFile)
        {
            int i = 0;

            // Rebuilds deviceAttributes from the current map items and user strings so the
            // attribute block written below reflects them; the result only triggers a console
            // message and encoding continues either way.
            if (!BuildDeviceAttributeConfiguration())
            {
                Console.WriteLine("BuildDeviceAttributeConfiguration FAILED");
            }

            // encode outstaion map config
            byte[] outstationMappingData = EncodeOutstationMapping(dNP3Definitions, isaSymbolFile);
            // encode device attributes
            byte[] deviceAttributeData = EncodeDeviceAttributes();

            // The fixed header is 139 bytes: 7 bytes of flags, address and algorithms, 8 reserved
            // bytes, string slots of 33, 17 and 33 bytes, one count byte and a 40-byte
            // critical-list slot (7 + 8 + 33 + 17 + 33 + 1 + 40 = 139).
            int length = 139 + outstationMappingData.Length + deviceAttributeData.Length;
            byte[] data = new byte[length];

            data[i++] = outstationEnabled ? (byte)1 : (byte)0;
            // The node address takes bytes 1-2 in BitConverter's machine byte order; Decode reads
            // it back with BitConverter.ToUInt16 at the same offset.
            Buffer.BlockCopy(BitConverter.GetBytes(nodeAddress), 0, data, i, 2);
            i = i + 2;
            data[i++] = securityEnabled ? (byte)1 : (byte)0;
            // The algorithm enums are written as single bytes, so their values must fit in 0-255;
            // Decode casts the bytes straight back to the enums.
            data[i++] = (byte)dNPMACAlgorithm;
            data[i++] = (byte)dNPKeyWrapAlgorithm;
            data[i++] = aggressiveMode ? (byte)1 : (byte)0;
            // Bytes 7-14 are left zero; Decode skips the same 8 bytes.
            i += 8;
            byte[] userLocationArray = ArrayHelper.ShortStringToArray(userLocationName);
            // The location slot starts at byte 15 and is 33 bytes wide, but at most 32 bytes are
            // copied, so its last byte always stays zero from the new array and a longer string is
            // cut at 32 bytes.
            Buffer.BlockCopy(userLocationArray, 0, data, i, Math.Min(userLocationArray.Length, 32));
            i += 33;
            byte[] userIDCodeArray = ArrayHelper.ShortStringToArray(userIDCode);
            // The ID slot covers bytes 48-64; at most 16 bytes are copied, so byte 64 stays zero.
            Buffer.BlockCopy(userIDCodeArray, 0, data, i, Math.Min(userIDCodeArray.Length, 16));
            i += 17;
            byte[] userDeviceNameArray = ArrayHelper.ShortStringToArray(userDeviceName);
            // The device-name slot covers bytes 65-97; at most 32 bytes are copied.
            Buffer.BlockCopy(userDeviceNameArray, 0, data, i, Math.Min(userDeviceNameArray.Length, 32));
            i += 33;

            // The critical list is encoded just before use; its byte length goes into byte 98 and
            // its bytes start at 99.
            dNP3CriticalFunctionList.Encode();
            data[i++] = (byte)dNP3CriticalFunctionList.RawData.Length;
            Buffer.BlockCopy(dNP3CriticalFunctionList.RawData, 0, data, i, dNP3CriticalFunctionList.RawData.Length);
            // Advances past the whole 40-byte slot whatever the list's actual length, so the
            // mapping block always starts at byte 139.
            i = i + 40;


            // The mapping block and then the attribute block follow directly; each carries its own
            // count and length header, so no extra length is stored here.
            Buffer.BlockCopy(outstationMappingData, 0, data, i, outstationMappingData.Length);
            i = i + outstationMappingData.Length;
            Buffer.BlockCopy(deviceAttributeData, 0, data, i, deviceAttributeData.Length);
            i = i + deviceAttributeData.Length;

            rawData = data;
        }

        /// <summary>
        /// Parses rawData in the order Encode wrote it and overwrites the header fields as it goes;
        /// on a short buffer or a failed sub-decode it returns false, leaving the fields parsed so
        /// far already changed.
        /// </summary>
        public bool Decode(ixmeRex.WorkBench.IsaSymbolFile isaSymbolFile)
        {
            // Buffers below this size are rejected before any field is touched.
            if (rawData.Length < 144)
            {
                return false;
            }

            int i = 0;

            // Only a byte of exactly 1 counts as enabled here, while aggressiveMode below treats
            // any nonzero byte as true.
            outstationEnabled = (rawData[i] == 1 ? true : false);
            i++;

            nodeAddress = BitConverter.ToUInt16(rawData, i);
            i = i + 2;

            securityEnabled = (rawData[i] == 1 ? true : false);
            i++;
            dNPMACAlgorithm = (DNPMACAlgorithm)rawData[i++];
            dNPKeyWrapAlgorithm = (DNPKeyWrapAlgorithm)rawData[i++];
            aggressiveMode = (rawData[i++] == 0 ? false : true);
            i += 8; // skip unused

            // How far ShortStringFromArray advances i decides where the count byte is read; Encode
            // placed it at byte 98, after slots of 33, 17 and 33 bytes.
            userLocationName = ArrayHelper.ShortStringFromArray(rawData, ref i, 32);
            userIDCode = ArrayHelper.ShortStringFromArray(rawData, ref i, 16);
            userDeviceName = ArrayHelper.ShortStringFromArray(rawData, ref i, 32);

            // A count of 0-40 matches the 40-byte slot Encode reserves; the list bytes are taken
            // from just after the count byte.
            int critcalListCount = (int)rawData[i++];
            if (critcalListCount < 0 || critcalListCount > 40)
            {
                Console.WriteLine("Critical List Length invalid");
                return false;
            }

            byte[] critcalListData = new byte[critcalListCount];
            Buffer.BlockCopy(rawData, i, critcalListData, 0, critcalListCount);

            // A fresh list replaces the previous one before decoding, so the old entries are
            // dropped even if this decode fails.
            dNP3CriticalFunctionList = new DNP3CriticalFunctionList();
            dNP3CriticalFunctionList.RawData = critcalListData;
            if(!dNP3CriticalFunctionList.Decode())
            {
                Console.WriteLine("Unable to decode Critical List");
                return false;
            }

            // Skips the whole 40-byte slot, not just critcalListCount bytes, mirroring Encode.
            i += 40;

            // Mapping block header: the item count and then the payload byte length, each a 2-byte
            // signed value as EncodeOutstationMapping writes them.
            int outstationMapTotalItemCount = BitConverter.ToInt16(rawData, i);
            i = i + 2;
            int tagMapItemLength = BitConverter.ToInt16(rawData, i);
            i = i + 2;

            byte[] tagMapItemDatas = new byte[tagMapItemLength];

            // Guards the copy below; with i at 143 as Encode lays the image out, a payload length
            // of 60 needs rawData to hold at least 203 bytes.
            if (rawData.Length < tagMapItemLength + i)
            {
                Console.WriteLine("TagMapItems Insufficent data");
                return false;
            }

            Buffer.BlockCopy(rawData, i, tagMapItemDatas, 0, tagMapItemLength);
            // Advances past the mapping block; the device-attribute block that follows is not
            // parsed, and deviceAttributes is rebuilt on the next Encode instead.
            i += + tagMapItemLength;
            // Items are appended to outstationItems without clearing it, so decoding into an
            // object that already holds items keeps the old ones ahead of the new.
            if(!DecodeTagMapItems(tagMapItemDatas, outstationMapTotalItemCount,isaSymbolFile))
            {
                Console.WriteLine("DecodeTagMapItems failed.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cuts data into count consecutive 20-byte slices and decodes each into a new map item
        /// appended to outstationItems; e.g. count 3 needs 60 bytes, and with only 50 the third
        /// slice fails the length check, so false is returned after two items were already added.
        /// </summary>
        bool DecodeTagMapItems(byte[] data, int count,IsaSymbolFile isaSymbolFile)
        {
            int offset = 0;
            for(int i=0;i<count;i++)
            {
                // The slice size reuses outstationMaxItems, whose value 20 equals the record size
                // IXMSDNP3OutstationMapItem writes.
                int itemLength = outstationMaxItems;

                byte[] itemData = new byte[itemLength];

                if (data.Length < offset + itemLength)
                {
                    return false;
                }

                Buffer.BlockCopy(data, offset, itemData, 0, itemLength);
                offset += itemLength;
                IXMSDNP3OutstationMapItem outstationMapItem = new IXMSDNP3OutstationMapItem();
                outstationMapItem.RawData = itemData;
                if (outstationMapItem.Decode(isaSymbolFile))
                {
                    outstationItems.Add(outstationMapItem);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns the member whose Description equals the trimmed text; only the input is trimmed,
        /// the match is case-sensitive, and unmatched text yields PreShared. Members are tried in
        /// Enum.GetValues order, so if two share a description the first one in that order wins.
        /// </summary>
        public DNPKeyChangeMethod ConvertTextToKeyChangeMethod(string keyChangeText)
        {
            foreach (DNPKeyChangeMethod item in Enum.GetValues(typeof(DNPKeyChangeMethod)))
            {
                // Get the DNPKeyChangeMethod text description
                System.Reflection.FieldInfo fi = (typeof(DNPKeyChangeMethod)).GetField(item.ToString());
                DescriptionAttribute attributes =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (attributes.Description == keyChangeText.Trim())
                {
                    return item;
                }
            }
            return DNPKeyChangeMethod.PreShared;
        }

        /// <summary>
        /// Reverse of ConvertTextToKeyChangeMethod: reads the Description on the enum field whose
        /// name is the value's ToString.
        /// </summary>
        public string ConvertKeyChangeMethodToText(DNPKeyChangeMethod keyChange)
        {
            System.Reflection.FieldInfo fi = (typeof(DNPKeyChangeMethod)).GetField(keyChange.ToString());
            DescriptionAttribute attributes =
                (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
            return attributes.Description;
        }

        /// <summary>
        /// Same lookup as ConvertTextToKeyChangeMethod, applied to MAC algorithms; unmatched text
        /// falls back to HMACSHA1_10, which is also the constructor's default.
        /// </summary>
        public DNPMACAlgorithm ConvertTextToMACAlgoritm(string macAlgorithmText)
        {
            foreach (DNPMACAlgorithm item in Enum.GetValues(typeof(DNPMACAlgorithm)))
            {
                // Get the DNPMACAlgorithm text description
                System.Reflection.FieldInfo fi = (typeof(DNPMACAlgorithm)).GetField(item.ToString());
                DescriptionAttribute attributes =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (attributes.Description == macAlgorithmText.Trim())
                {
                    return item;
                }
            }
            return DNPMACAlgorithm.HMACSHA1_10;
        }

        /// <summary>
        /// Gives the Description text that ConvertTextToMACAlgoritm accepts back for the same
        /// member.
        /// </summary>
        public string ConvertMACAlgorithmToText(DNPMACAlgorithm macAlgorithm)
        {
            System.Reflection.FieldInfo fi = (typeof(DNPMACAlgorithm)).GetField(macAlgorithm.ToString());
            DescriptionAttribute attributes =
                (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
            return attributes.Description;
        }

        /// <summary>
        /// Same lookup for key-wrap algorithms; unmatched text falls back to AES128, the
        /// constructor's default.
        /// </summary>
        public DNPKeyWrapAlgorithm ConvertTextToKeyWrapAlgorithm(string keyWrapAlgorithmText)
        {
            foreach (DNPKeyWrapAlgorithm item in Enum.GetValues(typeof(DNPKeyWrapAlgorithm)))
            {
                // Get the DNPKeyWrapAlgorithm text description
                System.Reflection.FieldInfo fi = (typeof(DNPKeyWrapAlgorithm)).GetField(item.ToString());
                DescriptionAttribute attributes =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (attributes.Description == keyWrapAlgorithmText.Trim())
                {
                    return item;
                }
            }
            return DNPKeyWrapAlgorithm.AES128;
        }

        public string ConvertKeyWrapAlgorithmToText(DNPKeyWrapAlgorithm keyWrapAlgorithm)
        {
            System.Reflection.FieldInfo fi = (typeof(DNPKeyWrapAlgorithm)).GetField(keyWrapAlgorithm.ToString());
            DescriptionAttribute attributes =
                (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
            return attributes.Description;
        }

        /// <summary>
        /// Discards and recreates deviceAttributes on each call, so repeated Encode calls do not
        /// pile up duplicates. Integer attributes become 4 BitConverter bytes and string ones ASCII
        /// bytes; the group-based entries are derived from outstationItems, so the map must be
        /// filled before this runs. It always returns true.
        /// </summary>
        public bool BuildDeviceAttributeConfiguration()
        {
            deviceAttributes = new List<DNP3DeviceAttribute>();

            CreateDeviceAttributeInt(209, "Secure Authentication Version", DNP3DeviceAttributeDataType.UINT, 5);
            CreateDeviceAttributeInt(210, "Number of Security Statistics per Association", DNP3DeviceAttributeDataType.UINT, 0);
            CreateDeviceAttributeString(211, "Identification of Support for User-specific Attributes", "");
            CreateDeviceAttributeInt(212, "Number of Master-defined data set Prototypes", DNP3DeviceAttributeDataType.UINT, 0);
            CreateDeviceAttributeInt(213, "Number of Outstation-defined data set Prototypes", DNP3DeviceAttributeDataType.UINT, 0);
            CreateDeviceAttributeInt(214, "Number of Master-defined data sets", DNP3DeviceAttributeDataType.UINT, 0);
            CreateDeviceAttributeInt(215, "Number of Outstation-defined data sets", DNP3DeviceAttributeDataType.UINT, 0);
            CreateDeviceAttributeInt(216, "Maximum number of Binary Output objects per request", DNP3DeviceAttributeDataType.UINT, 0x0780);
            CreateDeviceAttributeInt(217, "Local Timing Accuracy", DNP3DeviceAttributeDataType.UINT, 0x00186a0);
            CreateDeviceAttributeInt(218, "Duration of Time Accuracy", DNP3DeviceAttributeDataType.UINT, 0x00186a0);
           
            //Variation 41 Analog Output Status Static Object Attributes
            CreateDeviceAttributeInt(219, "Support For Analog Output Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(42));
            CreateDeviceAttributeInt(220, "Maximum Analog Output Index", DNP3DeviceAttributeDataType.UINT, GetMapGroupMaximumItemIndex(41));
            CreateDeviceAttributeInt(221, "Number of Analog Outputs", DNP3DeviceAttributeDataType.UINT, GetMapGroupItemCount(41));

            //Variation 11 Binary Output Event Static Object Attributes
            CreateDeviceAttributeInt(222, "Support For Binary Output Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(11));
            CreateDeviceAttributeInt(223, "Maximum Binary Output Index", DNP3DeviceAttributeDataType.UINT, GetMapGroupMaximumItemIndex(10));
            CreateDeviceAttributeInt(224, "Number of Binary Outputs", DNP3DeviceAttributeDataType.UINT, GetMapGroupItemCount(10));

            //Variation 23 & 21 Frozen Counter Static Attributes
            CreateDeviceAttributeInt(225, "Support For Frozen Counter Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(23));
            CreateDeviceAttributeInt(226, "Support For Frozen Counters", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(21));
            //Variation 22 Static and Event Object Attributes
            CreateDeviceAttributeInt(227, "Support For Counter Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(22));
            // The group passed here is outstationMaxItems cast to byte, i.e. 20, so the counter
            // figures come from items whose DNPGroup is 20.
            CreateDeviceAttributeInt(228, "Maximum Counter Index", DNP3DeviceAttributeDataType.UINT, GetMapGroupMaximumItemIndex((byte)outstationMaxItems));
            CreateDeviceAttributeInt(229, "Number Of Counter Points", DNP3DeviceAttributeDataType.UINT, GetMapGroupItemCount((byte)outstationMaxItems));

            //Variation 31,32 Analog Input Static Object Attribute
            CreateDeviceAttributeInt(230, "Support For Frozen Analog Inputs", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(31));
            CreateDeviceAttributeInt(231, "Support For Analog Input Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(32));
            CreateDeviceAttributeInt(232, "Maximum Analog Input Index", DNP3DeviceAttributeDataType.UINT, GetMapGroupMaximumItemIndex(30));
            CreateDeviceAttributeInt(233, "Number Of Analog Input Points", DNP3DeviceAttributeDataType.UINT, GetMapGroupItemCount(30));

            //Variation 4 Double-Bit Binary Input Group 4 Variation 4
            CreateDeviceAttributeInt(234, "Support For Double Bit Binary Input Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(4));
            CreateDeviceAttributeInt(235, "Maximum Double Bit Binary Index", DNP3DeviceAttributeDataType.UINT, GetMapGroupMaximumItemIndex(3));
            CreateDeviceAttributeInt(236, "Number Of Double Bit Binary Input Points", DNP3DeviceAttributeDataType.UINT, GetMapGroupItemCount(3));

            //Variation 2 Binary Input Group 2 Variation 2
            CreateDeviceAttributeInt(237, "Support For Binary Input Events", DNP3DeviceAttributeDataType.INT, GetMapGroupSupport(2));
            CreateDeviceAttributeInt(238, "Maximum Binary Input Index", DNP3DeviceAttributeDataType.UINT, GetMapGroupMaximumItemIndex(1));
            CreateDeviceAttributeInt(239, "Number Of Binary Input Points", DNP3DeviceAttributeDataType.UINT, GetMapGroupItemCount(1));


            CreateDeviceAttributeInt(240, "Maximum Transmit Fragment Size", DNP3DeviceAttributeDataType.UINT, 999);
            CreateDeviceAttributeInt(241, "Maximum Receive Fragment Size", DNP3DeviceAttributeDataType.UINT, 999);
            // The three user strings are read from the current fields, so Encode, which calls this
            // method first, always writes their present values.
            CreateDeviceAttributeString(245, "User Assigned Location Name", this.userLocationName);
            CreateDeviceAttributeString(246, "User Assigned ID Code", this.userIDCode);
            CreateDeviceAttributeString(247, "User Assigned Device Name", this.userDeviceName);
            CreateDeviceAttributeString(249, "DNP3 Subset And Conformance", "0:2012");
            CreateDeviceAttributeString(250, "Device Manufacturers Product Name and Model", "iXMS");
            CreateDeviceAttributeString(252, "Device Manufacturers Name", "aldeDor");
            return true;
        }

        /// <summary>
        /// Highest DNP index covered by any item of the group, computed as start + count - 1; e.g.
        /// items at start 0 with 5 points and at start 10 with 3 points give max(4, 12) = 12. No
        /// matching items and a single point at index 0 both give 0.
        /// </summary>
        int GetMapGroupMaximumItemIndex(byte groupID)
        {
            int maximumIndex = 0;
            if (outstationItems == null)
            {
                return maximumIndex;
            }
            foreach (IXMSDNP3OutstationMapItem item in outstationItems)
            {
                if (item.DNPGroup == groupID)
                {
                    // An item with a count of zero at start 0 gives -1, which never raises the
                    // maximum above its initial 0.
                    int itemMaximumIndex = (int)(item.DNPIndexStart + (int)item.DNPIndexCount) -1 ;
                    if (itemMaximumIndex > maximumIndex)
                    {
                        maximumIndex = itemMaximumIndex;
                    }
                }
            }
            return maximumIndex;
        }

        /// <summary>
        /// Sums DNPIndexCount over the group's items; e.g. counts of 5 and 3 give 8. A null list
        /// gives 0.
        /// </summary>
        int GetMapGroupItemCount(byte groupID)
        {
            int count = 0;
            if (outstationItems == null)
            {
                return 0;
            }
            foreach (IXMSDNP3OutstationMapItem item in outstationItems)
            {
                if (item.DNPGroup == groupID)
                {
                    count = count + item.DNPIndexCount;
                }
            }
            return count;
        }

        /// <summary>
        /// Reduces the point count to a 0/1 flag for the support attributes.
        /// </summary>
        int GetMapGroupSupport(byte groupID)
        {
            return (GetMapGroupItemCount(groupID) > 0 ? 1 : 0);
        }

        /// <summary>
        /// BitConverter.GetBytes on an int always yields 4 bytes, so every integer attribute has
        /// length 4, in the machine's byte order.
        /// </summary>
        void CreateDeviceAttributeInt(byte variation, string description, DNP3DeviceAttributeDataType dataType, int value)
        {
            byte[] data = BitConverter.GetBytes(value);
            CreateDeviceAttribute(variation, description, dataType, data);
        }

        /// <summary>
        /// Encoding.ASCII turns characters outside 7-bit ASCII into '?', and an empty string gives
        /// zero data bytes.
        /// </summary>
        void CreateDeviceAttributeString(byte variation, string description, string value)
        {
            byte[] data = Encoding.ASCII.GetBytes(value);
            DNP3DeviceAttributeDataType dataType = DNP3DeviceAttributeDataType.VSTR;
            CreateDeviceAttribute(variation, description, dataType, data);
        }

        /// <summary>
        /// Stores the data type both as its enum name and as its numeric code, and the data as a
        /// string made by StringHelper; the recorded length is a single byte, so its range is
        /// 0-255.
        /// </summary>
        void CreateDeviceAttribute(byte variation, string description, DNP3DeviceAttributeDataType dataType, byte[] data)
        {
            DNP3DeviceAttribute deviceAttribute = new DNP3DeviceAttribute();
            deviceAttribute.VariationCode = variation;
            deviceAttribute.Description = description;
            deviceAttribute.DataType = dataType.ToString();
            deviceAttribute.DataTypeCode = (byte)dataType;
            if (data == null)
            {
                deviceAttribute.Data = "";
            }
            else
            {
                deviceAttribute.Data = telvoTor.Utility.StringHelper.ConvertByteArrayToString(data);
            }                
            deviceAttribute.Length = (byte)data.Length;
            deviceAttributes.Add(deviceAttribute);
        }

        /// <summary>
        /// Builds the mapping block: a 4-byte header with the item count and total payload length
        /// as Int16 values, then each item's 20-byte record. Only the first 20 items are written
        /// and later ones are ignored; e.g. 3 items give count 3, length 60 and a 64-byte array.
        /// </summary>
        byte[] EncodeOutstationMapping(DNP3Definitions dNP3Definitions, IsaSymbolFile isaSymbolFile)
        {
            byte[] data = new byte[4];
            short dataLength = 0;
            short itemCount = (short)outstationItems.Count;

            if (itemCount > outstationMaxItems)
            {
                itemCount = (short)outstationMaxItems;
            }
            byte[] itemCountArray = BitConverter.GetBytes(itemCount);
            Buffer.BlockCopy(itemCountArray, 0, data, 0, 2);

            for (int i = 0; i < itemCount; i++)
            {
                IXMSDNP3OutstationMapItem item = outstationItems[i];
                item.TagVA = 0x79F9;
                // Each item is re-encoded here, so its record reflects the current definitions and
                // symbol file rather than any earlier RawData.
                item.Encode(dNP3Definitions,isaSymbolFile);
                dataLength = (short)(dataLength + item.RawData.Length);
                ArrayHelper.AppendToArray(ref data, item.RawData);
            }
            // The length slot is filled only after the loop, once the payload size is known.
            byte[] dataLengthArray = BitConverter.GetBytes(dataLength);
            Buffer.BlockCopy(dataLengthArray, 0, data, 2, 2);
            return data;
        }

        /// <summary>
        /// Uses the same header layout as the mapping block but with no item limit; each attribute
        /// encodes itself before its bytes are appended.
        /// </summary>
        byte[] EncodeDeviceAttributes()
        {
            byte[] data = new byte[4];
            Int16 dataLength = 0;
            Int16 itemCount = (Int16)deviceAttributes.Count;
            byte[] itemCountArray = BitConverter.GetBytes(itemCount);
            Buffer.BlockCopy(itemCountArray, 0, data, 0, 2);
            for (int i = 0; i < itemCount; i++)
            {
                DNP3DeviceAttribute item = deviceAttributes[i];
                item.Encode();
                dataLength = (Int16)(dataLength + item.RawData.Length);
                ArrayHelper.AppendToArray(ref data, item.RawData);
            }
            byte[] dataLengthArray = BitConverter.GetBytes(dataLength);
            Buffer.BlockCopy(dataLengthArray, 0, data, 2, 2);
            return data;
            
        }

        
    }
}
