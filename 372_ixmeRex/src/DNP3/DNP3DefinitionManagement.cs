/*
 * Holds DNP3 object definitions read from an XML file and offers lookups and byte-layout
 * conversions over them. LoadDefinition deserializes the file into a DNP3Definitions, whose
 * DNP3GroupItem objects each hold DNP3VariationItem entries, and ExportDefinitionToFile writes
 * such a tree back out with the same XmlSerializer type. Lookups find the group first, by number
 * or by FullName text, then the variation by code, and return null, 0 or a marker text when either
 * step finds nothing. A variation's PadPattern number selects a matching pair of PadData and
 * UnpadData routines. These insert or drop filler bytes, or swap an 8-byte double for a 4-byte
 * float, and GetVariationPadPatternPadCount gives the resulting change in length.
 */
using System;
using System.Collections.Generic;
using System.Text;

using telvoTor.Utility;

using System.IO;
using System.Xml.Serialization;

using System.Reflection;

using System.ComponentModel;

namespace ixmeRex.DNP3
{
    /// <summary>
    /// Static entry points that move a DNP3Definitions tree between an XML file and memory; both
    /// build their XmlSerializer for the DNP3Definitions type, so they share one document layout.
    /// </summary>
    [XmlIncludeAttribute(typeof(DNP3VariationItem))]
    [XmlIncludeAttribute(typeof(DNP3GroupItem))]
    public static class DNP3DefinitionManagement
    {
        /// <summary>
        /// Reports progress through status: "Loading" while working, "Ok" on success, or the
        /// exception message on any failure, in which case it returns null instead of throwing.
        /// Callers must check for null before using the result.
        /// </summary>
        public static DNP3Definitions LoadDefinition(ref string status)
        {
            try
            {
                status = "Loading";
                // The file's directory comes from the entry assembly's location, not the working
                // directory, and the name DNP3Definition.xml is appended with a backslash
                // separator.
                System.Reflection.Assembly assemblyInfo = Assembly.GetEntryAssembly();
                string ECISiteDir = assemblyInfo.Location;
                string DNPDefinitionFileName = StringHelper.ExtractDirectoryFromFilePath(ECISiteDir) + @"\DNP3Definition.xml";
                Console.WriteLine("Defintiion Path fileName = " + DNPDefinitionFileName);
                XmlSerializer serializer = new XmlSerializer(typeof(DNP3Definitions));
                // Opened read-only with FileShare.Read, so other readers may hold the file at the
                // same time; a missing file makes FileMode.Open throw, which the catch turns into
                // a null result.
                FileStream fs = new FileStream(DNPDefinitionFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                DNP3Definitions defList = (DNP3Definitions)serializer.Deserialize(fs);
                fs.Close();
                status = "Ok";
                return defList;
            }
            catch (Exception ex)
            {
                status = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Serializes the definitions to filepath, creating the file or overwriting an existing
        /// one. Unlike LoadDefinition it catches nothing, so any I/O or serialization exception
        /// reaches the caller, and true is returned only once writing has finished.
        /// </summary>
        public static bool ExportDefinitionToFile(DNP3Definitions dnp3Definition, string filepath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DNP3Definitions));
            TextWriter textWriter = new StreamWriter(filepath);
            serializer.Serialize(textWriter, dnp3Definition);
            textWriter.Close();
            return true;
        }
    }

    /// <summary>
    /// Root of the XML document: a version text plus the list of object groups. XmlSerializer runs
    /// the parameterless constructor before reading, so a file without a Version element keeps
    /// "(default)".
    /// </summary>
    [XmlIncludeAttribute(typeof(DNP3VariationItem))]
    [XmlIncludeAttribute(typeof(DNP3GroupItem))]
    public class DNP3Definitions
    {
        private string version;
        private List<DNP3GroupItem> objectGroups;

        public string Version { get { return version; } set { version = value; } }
        public List<DNP3GroupItem> ObjectGroups { get { return objectGroups; } set { objectGroups = value; } }

        ///////////////////////////////
        //Other class members
        //Constructor
        public DNP3Definitions()
        {
            // Starts with an empty list so lookups and additions work on a fresh object without a
            // null check.
            objectGroups = new List<DNP3GroupItem>();
            version = "(default)";
        }

        ////////////////////////////////////////////
        //DNP3GroupItem
        public DNP3GroupItem GetGroupItemFromString(string groupString)
        {
            // Linear search comparing the text exactly and case-sensitively with each group's
            // FullName, e.g. "G001 Abc"; the first match wins, and null means no match or a list
            // set to null.
            if (objectGroups == null) return null;

            for (int cnter = 0; cnter < objectGroups.Count; cnter++)
            {
                if (objectGroups[cnter].FullName == groupString) return objectGroups[cnter];
            }
            return null;
        }

        public DNP3GroupItem GetGroupItemFromID(byte id)
        {
            // Returns the first group whose Group number equals id, so if a number appears twice
            // the later entry is never reached.
            if (objectGroups == null) return null;

            for (int cnter = 0; cnter < objectGroups.Count; cnter++)
            {
                if (objectGroups[cnter].Group == id) return objectGroups[cnter];
            }
            return null;
        }

        public int GetVariationDataBitLength(byte groupID, byte variationID)
        {
            // Returns 0 for an unknown group, an unknown variation and a variation whose BitLength
            // is 0 alike, so callers cannot tell those cases apart.
            DNP3GroupItem gItem = GetGroupItemFromID(groupID);
            if (gItem == null) return 0;
            DNP3VariationItem vItem = gItem.GetVariantItemFromID(variationID);
            if (vItem == null) return 0;
            return vItem.BitLength;
        }

        public string GetGroupVariationString(byte groupID, byte variationID)
        {
            // Builds "<group description> (<variation short name>)". An unknown group yields an
            // empty string, and a known group with an unknown variation yields the description
            // followed by " (?)".
            string outstring = "";

            DNP3GroupItem gItem = GetGroupItemFromID(groupID);
            if (gItem == null) return outstring;
            outstring = gItem.Description;

            DNP3VariationItem vItem = gItem.GetVariantItemFromID(variationID);
            if (vItem == null)
            {
                outstring += " (?)";
                return outstring;
            }
            outstring += " (" + vItem.ShortName + ")";
            return outstring;
        }

        public byte GetVariationPadPattern(byte groupID, byte variationID)
        {
            // Returns the variation's PadPattern, or 0 when the group or variation is missing; 0
            // falls to the default branch of PadData and UnpadData, which hand the data back
            // unchanged.
            DNP3GroupItem gItem = GetGroupItemFromID(groupID);
            if (gItem == null) return 0;
            DNP3VariationItem vItem = gItem.GetVariantItemFromID(variationID);
            if (vItem == null) return 0;
            return vItem.PadPattern;
        }

        public byte GetVariationZalveLiaPadPattern(byte groupID, byte variationID)
        {
            // Same two-step lookup as GetVariationPadPattern but reads ZalveLiaPadPattern; 0 again
            // also stands for no match.
            DNP3GroupItem gItem = GetGroupItemFromID(groupID);
            if (gItem == null) return 0;
            DNP3VariationItem vItem = gItem.GetVariantItemFromID(variationID);
            if (vItem == null) return 0;
            return vItem.ZalveLiaPadPattern;
        }

        public int GetVariationPadPatternPadCount(byte groupID, byte variationID)
        {
            // Looks up the variation's PadPattern and passes it to the byte overload, so an
            // unknown group or variation gives a change of 0.
            DNP3GroupItem gItem = GetGroupItemFromID(groupID);
            if (gItem == null) return 0;
            DNP3VariationItem vItem = gItem.GetVariantItemFromID(variationID);
            if (vItem == null) return 0;
            return GetVariationPadPatternPadCount(vItem.PadPattern);
        }

        //Note positive value says you need to pad to make it larger
        public int GetVariationPadPatternPadCount(byte padPattern)
        {
            // Each value equals the length change PadData makes for that pattern and the negation
            // of UnpadData's: pattern 1 turns a 4-byte input into 7 bytes (+3), pattern 5 turns 12
            // bytes into 8 (-4). Any pattern other than 1 to 6 gives 0.
            switch (padPattern)
            {
                case 1:
                    return 3;
                case 2:
                    return 2;
                case 3:
                    return 1;
                case 4:
                    return -1;
                case 5:
                    return -4;
                case 6:
                    return 2;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Any pattern other than 1 to 6, including 0, returns the same array instance, not a copy.
        /// Each routine returns an empty array when the input is shorter than the length it checks.
        /// </summary>
        public byte[] PadData(byte padPattern, byte[] data)
        {
            switch (padPattern)
            {
                case 1:
                    return PadDataPattern1(data);
                case 2:
                    return PadDataPattern2(data);
                case 3:
                    return PadDataPattern3(data);
                case 4:
                    return PadDataPattern4(data);
                case 5:
                    return PadDataPattern5(data);
                case 6:
                    return PadDataPattern6(data);
                default:
                    break;
            }
            return data;
        }

        /// <summary>
        /// Returns the first ReformattingType member, in enum order, whose DescriptionAttribute
        /// text equals the trimmed input, compared case-sensitively; no match gives
        /// ReformattingType.Normal. Each member is expected to carry a DescriptionAttribute, since
        /// the attribute is read without a null check.
        /// </summary>
        public ReformattingType ConvertTextToReformat(string reformatText)
        {
            foreach (ReformattingType function in Enum.GetValues(typeof(ReformattingType)))
            {
                FieldInfo fi = typeof(ReformattingType).GetField(function.ToString());

                DescriptionAttribute attribute
                        = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if (attribute.Description == reformatText.Trim())
                    return (ReformattingType)function;
            }
            return ReformattingType.Normal;
        }

        /// <summary>
        /// Reverse of ConvertTextToReformat: text returned here maps back to the same member as
        /// long as no earlier member shares its description.
        /// </summary>
        public string ConvertReformatToText(ReformattingType function)
        {
            FieldInfo fi = typeof(ReformattingType).GetField(function.ToString());

            DescriptionAttribute attribute
                    = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

            return attribute.Description;
        }

        private byte[] PadDataPattern1(byte[] data)
        {
            // Inserts three zero bytes after the first byte: [A,B,C,D] becomes [A,0,0,0,B,C,D].
            // Inputs under 4 bytes give an empty array.
            if (data.Length < 4) return new byte[0];

            byte[] newdata = new byte[data.Length + 3];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            // Everything from index 1 moves right by 3; bytes 1 to 3 stay zero because a new array
            // starts zeroed.
            Buffer.BlockCopy(data, offset, newdata, offset + 3, data.Length - offset);

            return newdata;
        }

        private byte[] PadDataPattern2(byte[] data)
        {
            // Keeps the first two bytes and inserts two zero bytes after them: [A,B,C,D] becomes
            // [A,B,0,0,C,D].
            if (data.Length < 4) return new byte[0];

            byte[] newdata = new byte[data.Length + 2];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            newdata[offset] = data[offset]; offset++;
            Buffer.BlockCopy(data, offset, newdata, offset + 2, data.Length - offset);

            return newdata;
        }

        private byte[] PadDataPattern3(byte[] data)
        {
            // Inserts one zero byte after the first: [A,B] becomes [A,0,B].
            if (data.Length < 2) return new byte[0];

            byte[] newdata = new byte[data.Length + 1];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            Buffer.BlockCopy(data, offset, newdata, offset + 1, data.Length - offset);

            return newdata;
        }

        private byte[] PadDataPattern4(byte[] data)
        {
            //decrease size by 1
            if (data.Length < 5) return new byte[0];

            // Input is byte 0, an 8-byte double at 1..8, then the rest; output is byte 0, three
            // zero bytes, that value as a 4-byte float at 4..7, then the rest from index 8. A
            // 13-byte input gives 12 bytes.
            byte[] newdata = new byte[data.Length - 1];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            double d1 = BitConverter.ToDouble(data, 1);
            offset += 8;

            // The cast rounds to single precision, so UnpadData pattern 4 restores the float's
            // value, not the original double bits.
            float f1 = (float)d1;
            Buffer.BlockCopy(BitConverter.GetBytes(f1), 0, newdata, 4, 4);

            Buffer.BlockCopy(data, offset, newdata, 8, data.Length - offset);

            return newdata;
        }

        private byte[] PadDataPattern5(byte[] data)
        {
            //decrease size by 4
            if (data.Length < 4) return new byte[0];

            // Replaces a leading 8-byte double with its 4-byte float form and keeps the rest: a
            // 12-byte input gives 8 bytes, with the float at 0..3 and input bytes 8..11 at 4..7.
            byte[] newdata = new byte[data.Length - 4];
            int offset = 0;

            double d1 = BitConverter.ToDouble(data, offset); offset += 8;
            float f1 = (float)d1;
            Buffer.BlockCopy(BitConverter.GetBytes(f1), 0, newdata, 0, 4);

            Buffer.BlockCopy(data, offset, newdata, 4, data.Length - offset);

            return newdata;
        }

        private byte[] PadDataPattern6(byte[] data)
        {
            //increase size by 2
            if (data.Length < 8) return new byte[0];

            // Keeps the first six bytes, inserts two zero bytes at 6..7 and shifts the rest: an
            // 8-byte input gives 10 bytes, with input bytes 6..7 at 8..9.
            byte[] newdata = new byte[data.Length + 2];
            int offset = 0;

            Buffer.BlockCopy(data, 0, newdata, 0, 6); offset += 6;
            Buffer.BlockCopy(data, offset, newdata, offset + 2, data.Length - offset);

            return newdata;
        }
        ///////////////////////////////////////
        public byte[] UnpadData(byte padPattern, byte[] data)
        {
            // Inverse of PadData for the same pattern number. Patterns 1, 2, 3 and 6 drop the
            // inserted positions whatever they hold, so padding then unpadding returns the
            // original bytes, while 4 and 5 return the float value widened back to a double.
            switch (padPattern)
            {
                case 1:
                    return UnpadDataPattern1(data);
                case 2:
                    return UnpadDataPattern2(data);
                case 3:
                    return UnpadDataPattern3(data);
                case 4:
                    return UnpadDataPattern4(data);
                case 5:
                    return UnpadDataPattern5(data);
                case 6:
                    return UnpadDataPattern6(data);
                default:
                    break;
            }
            return data;
        }

        private byte[] UnpadDataPattern1(byte[] data)
        {
            if (data.Length < 4) return new byte[0];

            // Keeps byte 0 and skips input bytes 1 to 3: [A,0,0,0,B,C,D] becomes [A,B,C,D]. The
            // copy count, new length minus 1, equals input length minus 4.
            byte[] newdata = new byte[data.Length - 3];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            Buffer.BlockCopy(data, offset + 3, newdata, offset, newdata.Length - offset);

            return newdata;
        }

        private byte[] UnpadDataPattern2(byte[] data)
        {
            if (data.Length < 4) return new byte[0];

            // [A,B,0,0,C,D] becomes [A,B,C,D]; input bytes 2 and 3 are discarded.
            byte[] newdata = new byte[data.Length - 2];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            newdata[offset] = data[offset]; offset++;

            Buffer.BlockCopy(data, offset + 2, newdata, offset, newdata.Length - offset);

            return newdata;
        }

        private byte[] UnpadDataPattern3(byte[] data)
        {
            if (data.Length < 2) return new byte[0];

            // [A,0,B] becomes [A,B]; input byte 1 is discarded.
            byte[] newdata = new byte[data.Length - 1];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            Buffer.BlockCopy(data, offset + 1, newdata, offset, newdata.Length - offset);
            return newdata;
        }

        private byte[] UnpadDataPattern4(byte[] data)
        {
            //increase size by 1
            if (data.Length < 8) return new byte[0];

            // Reads the float at input 4..7 and writes it widened to a double at output 1..8 after
            // byte 0; input bytes 1..3 are ignored, and input from index 8 follows at 9. A 12-byte
            // input gives 13 bytes.
            byte[] newdata = new byte[data.Length + 1];
            int offset = 0;

            newdata[offset] = data[offset]; offset++;
            float f1 = BitConverter.ToSingle(data, 4);
            double d1 = (double)f1;

            Buffer.BlockCopy(BitConverter.GetBytes(d1), 0, newdata, offset, 8);
            offset += 8;

            Buffer.BlockCopy(data, 8, newdata, offset, newdata.Length - offset);
            return newdata;
        }

        private byte[] UnpadDataPattern5(byte[] data)
        {
            //increase size by 4
            if (data.Length < 4) return new byte[0];

            // Widens the float at bytes 0..3 to a double at 0..7 and places input from index 4 at
            // 8: an 8-byte input gives 12 bytes.
            byte[] newdata = new byte[data.Length + 4];
            int offset = 0;

            float f1 = BitConverter.ToSingle(data, 0);
            double d1 = (double)f1;

            Buffer.BlockCopy(BitConverter.GetBytes(d1), 0, newdata, offset, 8);
            offset += 8;

            Buffer.BlockCopy(data, 4, newdata, offset, newdata.Length - offset);
            return newdata;
        }

        private byte[] UnpadDataPattern6(byte[] data)
        {
            if (data.Length < 8) return new byte[0];

            // Keeps the first six bytes and drops input bytes 6 and 7: a 10-byte input gives 8
            // bytes, with input bytes 8..9 moved to 6..7.
            byte[] newdata = new byte[data.Length - 2];
            int offset = 0;

            Buffer.BlockCopy(data, 0, newdata, 0, 6);
            offset += 6;

            Buffer.BlockCopy(data, offset + 2, newdata, offset, newdata.Length - offset);

            return newdata;
        }
    }

    /// <summary>
    /// Definition of a DNP3 object group
    /// </summary>
    public class DNP3GroupItem
    {
        /// <summary>
        /// Group, ShortName, Description, AllowMaster and AllowOutstation are XML attributes of the
        /// group element, Variations is written as child elements, and FullName is computed and not
        /// stored.
        /// </summary>
        private byte group;
        private string shortName;
        private string description;
        private bool allowMaster;
        private bool allowOutstation;
        private List<DNP3VariationItem> variations;

        [XmlAttribute("Group")]
        public byte Group { get { return group; } set { group = value; } }
        [XmlAttribute("ShortName")]
        public string ShortName { get { return shortName; } set { shortName = value; } }
        /// <summary>
        /// Group number padded to three digits plus the short name: group 1 with short name "Abc"
        /// gives "G001 Abc". GetGroupItemFromString matches this exact text.
        /// </summary>
        [XmlIgnoreAttribute]
        public string FullName { get { return "G" + group.ToString().PadLeft(3, '0') + " " + shortName; } }
        [XmlAttribute("Description")]
        public string Description { get { return description; } set { description = value; } }
        [XmlAttribute("AllowMaster")]
        public bool AllowMaster { get { return allowMaster; } set { allowMaster = value; } }
        [XmlAttribute("AllowOutstation")]
        public bool AllowOutstation { get { return allowOutstation; } set { allowOutstation = value; } }
        public List<DNP3VariationItem> Variations { get { return variations; } set { variations = value; } }

        public DNP3GroupItem()
        {
            // Values kept when a group element omits an attribute: group 255, shown as "G255 None"
            // in FullName, both flags true, and an empty variation list.
            group = 0xFF;
            shortName = "None";
            description = "";
            allowOutstation = true;
            allowMaster = true;
            variations = new List<DNP3VariationItem>();
        }

        #region methods

        public DNP3VariationItem GetVariantItemFromString(string variationString)
        {
            // Matches the variation's FullName exactly; the first match wins, and null means no
            // match or a null list.
            if (variations == null) return null;

            for (int cnter = 0; cnter < variations.Count; cnter++)
            {
                if (variations[cnter].FullName == variationString) return variations[cnter];
            }
            return null;
        }

        public DNP3VariationItem GetVariantItemFromID(byte id)
        {
            // Matches on VariationCode, first match wins.
            if (variations == null) return null;

            for (int cnter = 0; cnter < variations.Count; cnter++)
            {
                if (variations[cnter].VariationCode == id) return variations[cnter];
            }
            return null;
        }

        public bool ContainNonEventVariations()
        {
            // True as soon as one variation's VariationType is anything other than Event; false
            // for a null or empty list or one holding only Event variations.
            if (variations == null) return false;

            for (int cnter = 0; cnter < variations.Count; cnter++)
            {
                if (variations[cnter].VariationType != VariationType.Event) return true;
            }
            return false;
        }

        #endregion methods

    }

    /// <summary>
    /// Definition of a DN3 Variation "member" which has a type and name
    /// </summary>
    public class DNP3MemberItem
    {
        /// <summary>
        /// MemberID, MemberName, BitSize and DataType are XML attributes, while RawData, having no
        /// attribute, becomes a child element that XmlSerializer encodes as base64. The constructor
        /// leaves RawData null.
        /// </summary>
        private byte[] rawData;
        private byte memberID;
        private string memberName;
        private ushort bitSize;
        private DNP3DataType dataType;

        public byte[] RawData { get { return rawData; } set { rawData = value; } }
        [XmlAttribute("MemberID")]
        public byte MemberID { get { return memberID; } set { memberID = value; } }
        [XmlAttribute("MemberName")]
        public string MemberName { get { return memberName; } set { memberName = value; } }
        [XmlAttribute("BitSize")]
        public ushort BitSize { get { return bitSize; } set { bitSize = value; } }
        [XmlAttribute("DataType")]
        public DNP3DataType DataType { get { return dataType; } set { dataType = value; } }

        public DNP3MemberItem()
        {
            memberID = 0;
            memberName = "";
            bitSize = 0;
            dataType = DNP3DataType.Byte;
        }
    }
}
