/*
 * Names used while reading CIP configuration XML: element and attribute names such as DataType,
 * Item, Offset, Min and MaxLength, and the DataType texts, such as STRING, STRUCT or ARRAY, that
 * decide which object gets built. The creators look these names up through the fields instead of
 * literals, so changing a value changes which XML name they match.
 */
namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// The fields are static readonly rather than const, so their values are read at run time and
    /// are not copied into code that uses them.
    /// </summary>
    public static class CIPXMLConsts
    {
        public static readonly string ClassCode = "ClassCode";
        public static readonly string InstanceID = "InstanceID";
        public static readonly string Categories = "Categories";
        public static readonly string IsSafetyConfig = "IsSafetyConfig";
        public static readonly string ProcessorType = "ProcessorType";
        public static readonly string FileKind = "FileKind";

        public static readonly string ClassAttributes = "ClassAttributes";
        public static readonly string InstanceAttributes = "InstanceAttributes";
        public static readonly string DataContent = "DataContent";
        public static readonly string CIPField = "CIPField";

        public static readonly string CIPDataSize = "DataSize";
        public static readonly string MinDataSize = "MinDataSize";
        public static readonly string MaxDataSize = "MaxDataSize";

        public static readonly string SupportedServices = "SupportedServices";

        public static readonly string CIPAttribute = "CIPAttribute";

        public static readonly string CIPService = "CIPService";

        public static readonly string ServiceCode = "ServiceCode";

        public static readonly string ServiceName = "ServiceName";

        public static readonly string Name = "Name";

        public static readonly string AttrID = "AttrID";

        public static readonly string BufferSize = "BufferSize";

        /// <summary>
        /// Serves both as the attribute that holds a type's text and as the converter key in the
        /// field and struct creators.
        /// </summary>
        public static readonly string DataType = "DataType";

        public static readonly string DataTypeArray = "ARRAY";

        public static readonly string DataTypeEnum = "ENUM";

        public static readonly string DataTypeGuid = "GUID";

        /// <summary>
        /// The struct creator looks for a child element of this name and builds one item per Item
        /// child, indexed from zero.
        /// </summary>
        public static readonly string DataTypeStruct = "STRUCT";

        /// <summary>
        /// STRING, STRING2 and SHORT_STRING select CIPString, CIPString2 and CIPShortString in the
        /// string creator; matching is ordinal and case-sensitive.
        /// </summary>
        public static readonly string DataTypeString = "STRING";

        public static readonly string DataTypeString2 = "STRING2";

        public static readonly string DataTypeShortString = "SHORT_STRING";


        public static readonly string DataTypeStringI = "STRINGI";

        public static readonly string DataTypeCompositor = "COMPOSITOR";

        public static readonly string Section = "Section";

        public static readonly string AccessRule = "AccessRule";

        public static readonly string AccessRuleReadOnly = "RO";

        public static readonly string AccessRuleReadWrite = "RW";


        public static readonly string DefaultValue = "DefaultValue";

        public static readonly string Downloadable = "Downloadable";

        public static readonly string Item = "Item";

        public static readonly string Value = "Value";

        public static readonly string Text = "Text";

        /// <summary>
        /// Min and Max text is converted to the digital type's ValueType and set on the matching
        /// CipDigital property of that type.
        /// </summary>
        public static readonly string Min = "Min";

        public static readonly string Max = "Max";

        /// <summary>
        /// MinLength and MaxLength are read as UInt32 by both string creators, and an absent
        /// attribute leaves the bound at 0.
        /// </summary>
        public static readonly string MinLength = "MinLength";

        public static readonly string MaxLength = "MaxLength";

        public static readonly string Encode = "Encode";

        public static readonly string Unicode = "Unicode";

        public static readonly string ASCII = "ASCII";

        public static readonly string Count = "Count";


        public static readonly string Start = "Start";

        public static readonly string End = "End";

        /// <summary>
        /// The field creator parses Offset text into an Int32 and stores it on an ICIPField.
        /// </summary>
        public static readonly string Offset = "Offset";

        public static readonly string IsReadOnly = "IsReadOnly";

        // for dynamic data type arrays.
        public static readonly string StaticDataBlock = "STATICDATABLOCK";

        public static readonly string DynamicDataBlock = "DYNAMICDATABLOCK";

        public static readonly string DyncDataBlockWithDyncSize = "DYNCDATABLOCKWITHDYNCSIZE";

        public static readonly string DyncDataBlockLengthBytesSizeType = "LengthBytesSizeType";

        public static readonly string DyncDataBlockLengthBytesValueType = "LengthBytesValueType";
    }
}
