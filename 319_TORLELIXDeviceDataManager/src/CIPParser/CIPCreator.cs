/*
 * Builds in-memory CIP data-type objects from XML definition elements through a family of creators
 * that share one pattern. Build asks the concrete creator for an empty instance through
 * CreateInstance, then walks the element's attributes and passes each one whose local name has a
 * registered handler to that handler. Each constructor adds its handlers to the dictionary that
 * Build reads, so the set of attributes a creator understands is fixed when it is constructed.
 * Data-type attributes are resolved through a static name-to-creator-key table and
 * ConfigObjectFactory, so one creator can start another for a nested definition. Most created
 * types are also registered in the map of the ConfigObject found by walking up the parent chain.
 */
namespace TORLELIX.DeviceDataManager.CIPParser
{
    using System;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using ModelInterface.Common;
    using DeviceConfiguration;
    using Utility;
    using DeviceConfiguration.CIPDataType;
    using System.Reflection;
    using System.Diagnostics;
    using Logger;

    /// <summary>
    /// Base for every creator. Handlers run in the order the attributes appear in the XML, and
    /// attributes with no registered handler are skipped without error.
    /// </summary>
    public abstract class CIPCreator : ICIPCreator
    {
        /// <summary>
        /// Each creator class keeps its own lazily created static logger. GetCurrentMethod inside
        /// the getter resolves to the class that declares it, so log entries carry that class's
        /// name.
        /// </summary>
        private static BELMEMEXLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BELMEMEXLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Static, so one table is shared by every creator instance and is filled on first access
        /// from any of them. Keys are data-type names from the XML; values are the keys handed to
        /// ConfigObjectFactory.GetCreator.
        /// </summary>
        private static Dictionary<string, string> dictDataType_;
        protected Dictionary<string, string> DictDataType
        {
            get
            {
                if (dictDataType_ == null)
                {
                    dictDataType_ = new Dictionary<string, string>();
                    InitDataTypes();
                }
                return dictDataType_;
            }
        }

        /// <summary>
        /// Per-instance handler table, keyed by attribute local name. Build reads the backing field
        /// directly, which is non-null because every constructor fills it through the property.
        /// </summary>
        private Dictionary<string, Action<XElement, string, ICIPElement>> dictConvertMethods_;
        protected Dictionary<string, Action<XElement, string, ICIPElement>> DictConvertMethods
        {
            get
            {
                if (dictConvertMethods_ == null)
                {
                    dictConvertMethods_ = new Dictionary<string, Action<XElement, string, ICIPElement>>();
                }
                return dictConvertMethods_;
            }
        }

        /// <summary>
        /// Registers the Name handler in every creator. Derived constructors run after this and add
        /// their own keys; Dictionary.Add throws on a duplicate key, so a subclass cannot register
        /// Name again.
        /// </summary>
        public CIPCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.Name, ConvertName);
        }

        /// <summary>
        /// Several type names map to one creator key. For example, all seven digital integer types,
        /// such as UINT or DWORD, map to CIPDIGITAL, and the three data-block variants all map to
        /// CIPDATABLOCK.
        /// </summary>
        private void InitDataTypes()
        {
            dictDataType_.Add(SupportedCIPDataTypes.USINT, "CIPDIGITAL");
            dictDataType_.Add(SupportedCIPDataTypes.UINT , "CIPDIGITAL");
            dictDataType_.Add(SupportedCIPDataTypes.UDINT, "CIPDIGITAL");
            dictDataType_.Add(SupportedCIPDataTypes.WORD , "CIPDIGITAL");
            dictDataType_.Add(SupportedCIPDataTypes.DWORD, "CIPDIGITAL");
            dictDataType_.Add(SupportedCIPDataTypes.LWORD, "CIPDIGITAL");
            dictDataType_.Add(SupportedCIPDataTypes.BYTE , "CIPDIGITAL");

            dictDataType_.Add(CIPXMLConsts.DataTypeArray   , "CIPARRAY");
            dictDataType_.Add(CIPXMLConsts.DataTypeEnum    , "CIPENUM");
            dictDataType_.Add(CIPXMLConsts.DataTypeGuid    , "CIPGuid");    //Guid data type
            dictDataType_.Add(CIPXMLConsts.DataTypeStruct  , "CIPSTRUCT");
            dictDataType_.Add(CIPXMLConsts.DataTypeString  , "CIPSTRING");
            dictDataType_.Add(CIPXMLConsts.DataTypeString2 , "CIPSTRING");
            dictDataType_.Add(CIPXMLConsts.DataTypeShortString , "CIPSTRING");
            dictDataType_.Add(CIPXMLConsts.DataTypeStringI , "CIPSTRINGI");
            dictDataType_.Add(CIPXMLConsts.DataTypeCompositor, "CIPCOMPOSITOR");
            dictDataType_.Add(CIPXMLConsts.StaticDataBlock, "CIPDATABLOCK");
            dictDataType_.Add(CIPXMLConsts.DynamicDataBlock, "CIPDATABLOCK");
            dictDataType_.Add(CIPXMLConsts.DyncDataBlockWithDyncSize, "CIPDATABLOCK");
        }

        protected virtual void ConvertName(XElement element, string value, ICIPElement cipElement)
        {
            if (cipElement == null)
            {
                return;
            }
            cipElement.Name = value;
        }

        /// <summary>
        /// The number parsed from the attribute text is copied into BuffSize. A null element is
        /// ignored rather than reported.
        /// </summary>
        protected virtual void ConvertBufferSize(XElement element, string value, ICIPElement cipElement)
        {
            if (cipElement == null)
            {
                return;
            }
            int v;
            ConvertUtil.StringToNumber(value, out v);
            cipElement.BuffSize = v;
        }

        protected virtual void ConvertAccessRule(XElement element, string value, ICIPElement cipElement)
        {
            if (cipElement == null)
            {
                return;
            }
            // Only an exact, case-sensitive match with the read-only constant sets IsReadOnly; any
            // other text, including a different casing, leaves the element writable.
            cipElement.IsReadOnly = value == CIPXMLConsts.AccessRuleReadOnly;
        }

        /// <summary>
        /// Stores the raw attribute text as both DefaultValue and the current Value without
        /// conversion. Elements that are not ICIPDataType, including null, cause a
        /// NullReferenceException.
        /// </summary>
        protected virtual void ConvertDefaultValue(XElement element, string value, ICIPElement cipElement)
        {
            ICIPDataType datatype = cipElement as ICIPDataType;
            if (datatype == null)
            {
                throw new NullReferenceException();
            }

            datatype.DefaultValue = value;
            datatype.Value = value;
        }

        /// <summary>
        /// Resolves a nested data type. The same XML element is passed to the nested creator, so
        /// that creator reads its own definition child from this element and again applies any
        /// attributes it handles, such as Name.
        /// </summary>
        protected virtual void ConvertDataType(XElement element, string value, ICIPElement cipElement)
        {
            if(cipElement == null)
            {
                return;
            }

            ICIPCreator creator = null;
            // A name missing from the type table is reported as unsupported before any creator is
            // requested.
            if (DictDataType.ContainsKey(value))
            {
                creator = ConfigObjectFactory.GetCreator(DictDataType[value.ToUpper()]);
            }
            else
            {
                throw new Exception(string.Format("Unsupported data type: {0}", value));
            }
            
            if (creator != null)
            {
                // The new element is built with cipElement as its parent, which lets GetRootParent
                // reach the ConfigObject later. A built object that is not an ICIPDataType is
                // stored as null.
                cipElement.DataType = creator.Build(element, cipElement) as ICIPDataType;
            }
            else
            {
                throw new Exception(string.Format("Failed to get the creator for type: {0}", value));
            }
        }

        /// <summary>
        /// The instance is created before any attribute is processed, so handlers can rely on state
        /// that CreateInstance sets, such as ValueType, whatever order the attributes come in.
        /// </summary>
        public ICIPElement Build(XElement element, object parent)
        {
            ICIPElement cipElement = this.CreateInstance(element, parent);
            foreach (XAttribute attribute in element.Attributes())
            {
                if (string.IsNullOrEmpty(attribute.Name.LocalName))
                {
                    throw new Exception("Name of attribute is not valid.");
                }

                if (dictConvertMethods_.ContainsKey(attribute.Name.LocalName))
                {
                    // Conver attributes in the dictionary.
                    dictConvertMethods_[attribute.Name.LocalName](element, attribute.Value, cipElement);
                }
            }
            return cipElement;
        }

        protected abstract ICIPElement CreateInstance(XElement element, object parent);

        /// <summary>
        /// Walks up the Parent chain recursively and returns the first ancestor that is a
        /// ConfigObject.
        /// </summary>
        public static ConfigObject GetRootParent(ICIPElement element)
        {
            if (element == null)
            {
                return null;
            }
            object parent = element.Parent;
            if (parent != null)
            {
                if (parent is ConfigObject)
                {
                    return parent as ConfigObject;
                }

                // A parent that is neither a ConfigObject nor an ICIPElement becomes null here,
                // and the recursive call then returns null without logging.
                return GetRootParent(parent as ICIPElement);
            }

            // Reached only when an element in the chain has no parent at all.
            Logger.ErrorFormat("Failed to find parent for element {0}.", element.Name);
            return null;
        }
    }

    /// <summary>
    /// Builds an array whose items are all created from the same array definition.
    /// </summary>
    public class CIPArrayCreator : CIPCreator
    {
        public CIPArrayCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.DataType, ConvertDataType);
        }

        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            return new CIPArray(parent);
        }

        /// <summary>
        /// Replaces the base data-type handling. The attribute value becomes the array's TypeName,
        /// and the items are described by the array definition child element.
        /// </summary>
        protected override void ConvertDataType(XElement element, string value, ICIPElement cipElement)
        {
            CIPArray array = cipElement as CIPArray;
            if (element == null || array == null)
            {
                throw new ArgumentNullException();
            }

            array.TypeName = value;
            XElement dataTypeElement = element.Element(CIPXMLConsts.DataTypeArray);
            if (dataTypeElement == null)
            {
                throw new Exception("Faild to find the Array definition.");
            }

            // Attribute returns null for a missing attribute, so a definition without DataType or
            // Count throws here.
            string arrayTypeValue = dataTypeElement.Attribute(CIPXMLConsts.DataType).Value;
            string attrCountValue = dataTypeElement.Attribute(CIPXMLConsts.Count).Value;

            uint count;
            ConvertUtil.StringToNumber(attrCountValue, out count);

            if (DictDataType.ContainsKey(arrayTypeValue))
            {
                ICIPCreator itemCreator = ConfigObjectFactory.GetCreator(DictDataType[arrayTypeValue]) as ICIPCreator;
                // One item is built per count, keyed 0 to count-1; Count="3" gives items 0, 1 and
                // 2. Each item is built from the definition element with the array as its parent.
                for (uint i = 0; i < count; i++ )
                {
                    array.AddItem(i, itemCreator.Build(dataTypeElement, array) as ICIPDataType);
                }
            }
            else
            {
                throw new Exception(string.Format("Unsupported data type:{0}", arrayTypeValue));
            }
        }
    }

    /// <summary>
    /// Builds attributes. Besides Name, these handle buffer size, access rule, attribute id and a
    /// nested data type through the base ConvertDataType.
    /// </summary>
    public class CIPAttributeCreator : CIPCreator
    {
        public CIPAttributeCreator()
            : base()
        {
            DictConvertMethods.Add(CIPXMLConsts.BufferSize, ConvertBufferSize);
            DictConvertMethods.Add(CIPXMLConsts.AccessRule, ConvertAccessRule);
            DictConvertMethods.Add(CIPXMLConsts.DataType, ConvertDataType);
            DictConvertMethods.Add(CIPXMLConsts.AttrID, ConvertAttrID);
        }

        /// <summary>
        /// Elements that are not ICIPAttribute are skipped without error.
        /// </summary>
        private void ConvertAttrID(XElement element, string value, ICIPElement attr)
        {
            ICIPAttribute cipAttr = attr as ICIPAttribute;
            if(cipAttr != null)
            {
                int id;
                ConvertUtil.StringToNumber(value, out id);
                cipAttr.AttrID = id;
            }
        }

        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            return new CIPAttribute(parent);
        }
    }

    public class CIPCompositorCreator : CIPCreator
    {
        private static BELMEMEXLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BELMEMEXLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        /// <summary>
        /// Registers DataType before DefaultValue, but their calls follow the order of the
        /// attributes in the XML, not the order of these registrations.
        /// </summary>
        public CIPCompositorCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.DataType, ConvertDataType);
            DictConvertMethods.Add(CIPXMLConsts.DefaultValue, ConvertDefaultValue);
        }

        /// <summary>
        /// The compositor's ValueType comes from the DataType attribute of the compositor
        /// definition child, not of the outer element.
        /// </summary>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }
    
            XElement dataTypeElement = element.Element(CIPXMLConsts.DataTypeCompositor);
            if (dataTypeElement == null)
            {
                Logger.Debug("Failed to find the Compositor definition.");
                throw new Exception("Failed to find the Compositor definition.");
            }

            string dataType = dataTypeElement.Attribute(CIPXMLConsts.DataType).Value;
            
            Type compositorType = SupportedCIPDataTypes.GetDataType(dataType);
            return new CIPCompositor(parent)
            {
                ValueType = compositorType,
            };
        }

        /// <summary>
        /// Turns each Section child of the compositor definition into a section item. Sections are
        /// numbered from 0 in document order and inherit the compositor's ValueType.
        /// </summary>
        protected override void ConvertDataType(XElement element, string value, ICIPElement cipElement)
        {
            CIPCompositor compositor = cipElement as CIPCompositor;

            if (element == null || compositor == null)
            {
                throw new ArgumentNullException();
            }

            compositor.TypeName = value;

            XElement dataTypeElement = element.Element(CIPXMLConsts.DataTypeCompositor);
            if (dataTypeElement == null)
            {
                Logger.Debug("Failed to find the COMPOSITOR definition.");
                throw new Exception("Failed to find the COMPOSITOR definition.");
            }

            uint itemNum = 0;
            // Looked up once before the loop, since every section shares the same compositor
            // parent.
            ConfigObject co = GetRootParent(cipElement);
            foreach (XElement section in dataTypeElement.Elements(CIPXMLConsts.Section))
            {
                uint start, end;
                ConvertUtil.StringToNumber(section.Attribute(CIPXMLConsts.Start).Value, out start);
                ConvertUtil.StringToNumber(section.Attribute(CIPXMLConsts.End).Value, out end);
                // Start and End are parsed from the section's attributes; a section missing Start,
                // End or Name throws when its Value is read.
                CIPCompositor.Section sectionObj = new CIPCompositor.Section(compositor)
                {
                    Name = section.Attribute(CIPXMLConsts.Name).Value,
                    Start = start,
                    End = end,
                };
                ICIPDataType dataType = sectionObj as ICIPDataType;
                dataType.ValueType = compositor.ValueType;
                // The post-increment keys the first section 0 and the next 1.
                compositor.AddItem(itemNum++, dataType);
                if (co != null)
                {
                    co.AddToCIPDataTypeMap(dataType.FullName, dataType);
                }
            }
        }

        /// <summary>
        /// Converts the text to the compositor's ValueType, then to a byte array of BuffSize
        /// length, and loads it into the buffer.
        /// </summary>
        protected override void ConvertDefaultValue(XElement element, string value, ICIPElement cipElement)
        {
            ICIPComposeDataType cipComp = cipElement as ICIPComposeDataType;
            if (cipComp == null)
            {
                throw new ArgumentNullException();
            }

            // Set related bytes based on the default value.
            try
            {
                object valueObj = ConvertUtil.ToType(value, cipComp.ValueType);
                byte[] valueBytes = ConvertUtil.ToBytes(valueObj, cipComp.BuffSize);
                cipComp.SetBuffer(valueBytes);
            }
            catch
            {
                // Any failure in conversion or SetBuffer is replaced by this one message, so the
                // original exception is not kept.
                string srMessage = string.Format("Invalid default value defined in xml for data type: {0}", cipComp.FullName);
                Logger.DebugFormat(srMessage);
                throw new Exception(srMessage);
            }
            // DefaultValue is stored only after the buffer was set successfully.
            cipComp.DefaultValue = value;
        }
    }

    /// <summary>
    /// Builds the three data-block kinds. Min and max lengths and a default value are read from
    /// attributes.
    /// </summary>
    public class CIPDataBlockCreator : CIPCreator
    {
        public CIPDataBlockCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.BufferSize, ConvertBufferSize);
            DictConvertMethods.Add(CIPXMLConsts.DefaultValue, ConvertDefaultValue);
            DictConvertMethods.Add(CIPXMLConsts.MinLength, ConvertMin);
            DictConvertMethods.Add(CIPXMLConsts.MaxLength, ConvertMax);
        }

        /// <summary>
        /// The kind is chosen by the element's own DataType attribute, compared as exact strings
        /// with the three block constants.
        /// </summary>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            string dataType = element.Attribute(CIPXMLConsts.DataType).Value;

            ICIPDataType dataBlock = null;
            if (dataType == CIPXMLConsts.StaticDataBlock)
            {
                dataBlock = new CIPStaticDataBlock(parent);
            }
            if (dataType == CIPXMLConsts.DynamicDataBlock)
            {
                dataBlock = new CIPDynamicDataBlock(parent);
            }
            if (dataType == CIPXMLConsts.DyncDataBlockWithDyncSize)
            {
                // The dynamic-size variant also needs two attributes naming the types of its
                // length prefix, each mapped to a .NET type.
                string sizeType = element.Attribute(CIPXMLConsts.DyncDataBlockLengthBytesSizeType).Value;
                string sizeValueType = element.Attribute(CIPXMLConsts.DyncDataBlockLengthBytesValueType).Value;

                dataBlock = new CIPDyncDataBlockWithDyncSize(SupportedCIPDataTypes.GetDataType(sizeType),
                                                             SupportedCIPDataTypes.GetDataType(sizeValueType),
                                                             parent);
            }

            if (dataBlock == null)
            {
                throw new Exception(string.Format("Data Type {0} can't be created.", dataType));
            }

            // This is for byte []
            dataBlock.ValueType = typeof(byte[]);

            dataBlock.TypeName = dataType;
            // Registration uses FullName, which is read after TypeName and the parent are set.
            ConfigObject co = GetRootParent(dataBlock);
            if (co != null)
            {
                co.AddToCIPDataTypeMap(dataBlock.FullName, dataBlock);
            }
            return dataBlock;
        }

        /// <summary>
        /// Ignores the passed value and reads the attribute again from the element. When called
        /// from Build the attribute exists, so the reset to 0 is always overwritten by the parsed
        /// result.
        /// </summary>
        protected void ConvertMin(XElement element, string value, ICIPElement cipElement)
        {
            CIPDataBlockBase db = cipElement as CIPDataBlockBase;
            if (db == null)
            {
                throw new NullReferenceException();
            }
            db.MinLength = 0;
            XAttribute attr = element.Attribute(CIPXMLConsts.MinLength);
            if (attr != null)
            {
                db.MinLength = ConvertUtil.ParseAsUInt32(attr.Value, 0, false);
            }
        }

        /// <summary>
        /// Mirrors ConvertMin for MaxLength: it resets the value to 0, then parses the attribute
        /// from the element.
        /// </summary>
        protected void ConvertMax(XElement element, string value, ICIPElement cipElement)
        {
            CIPDataBlockBase db = cipElement as CIPDataBlockBase;
            if (db == null)
            {
                throw new NullReferenceException();
            }
            db.MaxLength = 0;
            XAttribute attr = element.Attribute(CIPXMLConsts.MaxLength);
            if (attr != null)
            {
                db.MaxLength = ConvertUtil.ParseAsUInt32(attr.Value, 0, false);
            }
        }

        /// <summary>
        /// Unlike the base handler, Value is not assigned here. The string is stored and the
        /// block's SetDefaultValue is called after it.
        /// </summary>
        protected override void ConvertDefaultValue(XElement element, string value, ICIPElement cipElement)
        {
            CIPDataBlockBase db = cipElement as CIPDataBlockBase;
            if (db == null)
            {
                throw new NullReferenceException();
            }

            // DefaultValue will replace the value in buffer
            db.DefaultValue = value;
            db.SetDefaultValue();
        }
    }

    /// <summary>
    /// Builds generic CipEnum&lt;T&gt; instances, where T is the underlying value type named in the
    /// enum definition.
    /// </summary>
    public class CIPEnumCreator : CIPCreator
    {
        private static BELMEMEXLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BELMEMEXLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        public CIPEnumCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.DefaultValue, ConvertDefaultValue);
            DictConvertMethods.Add(CIPXMLConsts.DataType, ConvertEnumValues);
        }

        /// <summary>
        /// Requires an enum definition child. Its DataType attribute picks T, while TypeName is
        /// taken from the outer element's DataType attribute.
        /// </summary>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }

            XElement enumElement = element.Element(CIPXMLConsts.DataTypeEnum);

            // Check if the enumElement is null.
            if (enumElement == null)
            {
                string swMessage = "Failed to find the ENUM definition.";
                Logger.DebugFormat(swMessage);

                throw new Exception(swMessage);
            }

            // Data type like UINT
            string dataType = enumElement.Attribute(CIPXMLConsts.DataType).Value;

            Type dataValueType = SupportedCIPDataTypes.GetDataType(dataType);
            Type genType = typeof(CipEnum<>);
            Type[] composedType = { dataValueType };
            // Reflection closes CipEnum<> over the value type and calls a constructor that takes
            // the parent as its only argument.
            ICIPDataType cipEnum = ConvertUtil.CreateGenericTypeInstanse(genType, composedType, new object[]{ parent}) as ICIPDataType;
            cipEnum.ValueType = dataValueType;

            // Type name will be passed in.
            cipEnum.TypeName = element.Attribute(CIPXMLConsts.DataType).Value;

            ConfigObject co = GetRootParent(cipEnum);
            if (co != null)
            {
                co.AddToCIPDataTypeMap(cipEnum.FullName, cipEnum);
            }
            return cipEnum;
        }

        /// <summary>
        /// Registered under DataType, so it runs when that attribute is met. By then CreateInstance
        /// has already set data.ValueType, which selects the AddEnumItem overload.
        /// </summary>
        private void ConvertEnumValues(XElement element, string value, ICIPElement cipElement)
        {
            ICIPDataType data = cipElement as ICIPDataType;
            if (data == null)
            {
                throw new NullReferenceException();
            }

            XElement enumElement = element.Element(CIPXMLConsts.DataTypeEnum);
            if (enumElement == null)
            {
                string swMessage = "Failed to find the ENUM definition.";
                Logger.DebugFormat(swMessage);

                throw new Exception(swMessage);
            }

            // Generic class instance
            Type genType = ConvertUtil.CreateGenericType(typeof(CipEnum<>), new Type[] { data.ValueType });

            // enumType has to be dataValueType.
            MethodInfo mi = genType.GetMethod("AddEnumItem", new Type[] { typeof(string), data.ValueType });
            
            // If no AddEnumItem(string, T) is found, no items are added and no error is raised.
            if (mi != null)
            {
                // Add elements to enumeration.
                foreach (XElement ele in enumElement.Elements(CIPXMLConsts.Item))
                {
                    object itemValue;
                    // Each Item's Value text is converted to T and passed with its Text to
                    // AddEnumItem on this instance, which CreateInstance created with the same T.
                    itemValue = ConvertUtil.ToType(ele.Attribute(CIPXMLConsts.Value).Value, data.ValueType);
                    object[] args = { ele.Attribute(CIPXMLConsts.Text).Value, itemValue };
                    mi.Invoke(cipElement, args);
                }
            }
        }

        /// <summary>
        /// Validates the default by converting it to the enum's value type.
        /// </summary>
        protected override void ConvertDefaultValue(XElement element, string value, ICIPElement cipElement)
        {
            ICIPDataType cipEnum = cipElement as ICIPDataType;

            if (cipEnum == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                object objVal = ConvertUtil.ToType(value, cipEnum.ValueType);
                // The stored default is the converted value's ToString form, not the raw XML text.
                value = objVal.ToString();
            }
            catch (Exception)
            {
                string srMessage = string.Format("Invalid default value defined in xml for data type: {0}", cipEnum.FullName);
                Logger.DebugFormat(srMessage);
                throw new Exception(srMessage);
            }
            cipEnum.DefaultValue = value;
            cipEnum.Value = value;
        }
    }
    
    /// <summary>
    /// Builds GUID data types and checks their defaults.
    /// </summary>
    public class CIPGuidCreator : CIPCreator
    {
        private static BELMEMEXLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BELMEMEXLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        public CIPGuidCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.DefaultValue, ConvertDefaultValue);
        }

        /// <summary>
        /// The GUID type is registered in the root ConfigObject map as soon as it is created.
        /// </summary>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            string dataType = element.Attribute(CIPXMLConsts.DataType).Value;
            CIPGuid guidDataType = new CIPGuid(parent)
                {
                    ValueType = typeof(Guid),
                    TypeName = dataType,
                };
            ConfigObject co = GetRootParent(guidDataType);
            if(co != null)
            {
                co.AddToCIPDataTypeMap(guidDataType.FullName, guidDataType);
            }
            return guidDataType;
        }


        protected override void ConvertDefaultValue(XElement element, string value, ICIPElement cipElement)
        {
            // Data posted does not necessarily comply to GUID format so need to check it.
            ICIPDataType dataType = cipElement as ICIPDataType;
            if (dataType == null)
            {
                Logger.Debug("cipElement is not an ICIPDataType.");
                throw new NullReferenceException();
            }
            // A missing, empty or whitespace default is replaced by Guid.Empty's string form
            // before parsing.
            string guidString = string.IsNullOrWhiteSpace(value) ? Guid.Empty.ToString() : value;
            Guid iid;
            // Guid.TryParse accepts several layouts, for example with or without braces and
            // hyphens.
            bool parseResult = Guid.TryParse(guidString, out iid);
            if (!parseResult)
            {
                string srMessage = string.Format("Invalid default value {0} defined in xml for data type: {1}.", value, dataType.FullName);
                Logger.Debug(srMessage);
                throw new Exception(srMessage);
            }
            // The accepted text is stored as written, so a braced GUID keeps its braces rather
            // than being normalized.
            dataType.DefaultValue = guidString;
            dataType.Value = guidString;
        }
    }
}
