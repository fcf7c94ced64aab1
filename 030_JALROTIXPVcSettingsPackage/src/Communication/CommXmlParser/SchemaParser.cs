/*
 * Loads an XML schema embedded in the assembly, chosen by communication protocol, together with a
 * matching string table. It turns the schema into channel and device property descriptors, a list
 * of controller model types, and a set of boolean feature flags. Process is the entry point. It
 * fills the string table first, because every descriptor builder then looks up display names in
 * it. It then walks ModelInfo, the custom channel and device sections, and CHMIProperties.
 * Descriptors are built recursively by GetCustProps and the xs-sequence, xs-choice and enumeration
 * helpers, all through CreatePropDesc, which builds semicolon-separated property paths.
 * CHMIProperties is scanned as plain text for JSON fragments that supply the flags, the
 * NoSaveIfDisabled tokens and the popup-panel device properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    /// <summary>
    /// Construct with a protocol, call Process, then read the results. A second Process call
    /// appends again to the channel and device property lists, since they are never cleared, and
    /// keeps string-table entries from the first call.
    /// </summary>
    public class SchemaParser
    {
        /// <summary>
        /// Replaced wholesale by Process with the ModelInfo enumeration; empty until then.
        /// </summary>
        private List<EnumPropDef> _controllerTypes = new List<EnumPropDef>();
        private readonly List<CustPropDesc> _custDevProps = new List<CustPropDesc>();
        private readonly List<CustPropDesc> _custChnlProps = new List<CustPropDesc>();
        private readonly EnumCommProtocol _commProtocol;
        /// <summary>
        /// Display-name table keyed as "parentName;elementName", where an xs-sequence parent is
        /// skipped. Values are the elements' "text" attributes with the first letter uppercased.
        /// </summary>
        private readonly Dictionary<string, string> _stringTable = new Dictionary<string, string>();
        /// <summary>
        /// Holds the same keys as _stringTable, in insertion order; IsKeyExist scans this list
        /// instead of the dictionary.
        /// </summary>
        private readonly List<string> _keys = new List<string>();
        /// <summary>
        /// Each flag stays false until Process reads it from CHMIProperties, and it also stays
        /// false when that section or the key is absent.
        /// </summary>
        public bool HasTiming { get; set; }
        /// <summary>
        /// Set only when the CustomChannelProperties element carries a "noconfig" attribute;
        /// otherwise it keeps its prior value.
        /// </summary>
        public bool IsChannelPropsNoConfig { get; set; }
        public bool HasAutoDem { get; set; }
        public bool EnableConnectTimeOutInFlags { get; set; }
        /// <summary>
        /// Static, so every instance sees the value from the most recent Process call on any
        /// instance.
        /// </summary>
        public static bool EnableInterRequest { get; set; }
        public bool IsEencaps { get; set; }
        public bool IsUeencaps { get; set; }
        public bool HasManualRTS { get; set; }
        public bool EnableConnectTimeOutInEEFlags { get; set; }
        public static bool EnableConnectTimeOut { get; set; }

        /// <summary>
        /// Stays an empty list unless the CHMIProperties text contains a NoSaveIfDisabled array; in
        /// that case the list is replaced by that array's quoted strings.
        /// </summary>
        public List<string> TokensNoSaveIfDisabled = new List<string>();

        public SchemaParser(EnumCommProtocol commProtocol)
        {
            this._commProtocol = commProtocol;
        }

        public void Process()
        {
            var schemaXMLDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources that the document refers
            // to.
            schemaXMLDoc.XmlResolver = null;

            Stream xmlStream;

            // Each protocol maps to one manifest resource name. GetManifestResourceStream returns
            // null when no resource has that name, which leaves the document unloaded.
            switch (this._commProtocol)
            {
                case EnumCommProtocol.AB_DH485:
                    xmlStream =
                        Assembly.GetExecutingAssembly()
                                .GetManifestResourceStream(
                                    "JALROTIX.PVcSettingsPackage.Communication.MetaData.allenbradley_dh485.xml");
                    break;
                case EnumCommProtocol.AB_ETHERNET:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.allenbradley_ethernet.xml");
                    break;
                case EnumCommProtocol.CONTROLLOGIX_ETHERNET:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.controllogix_ethernet.xml");
                    break;
                case EnumCommProtocol.COMPACTLOGIX_ETHERNET:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.compactlogix_ethernet.xml");
                    break;
                case EnumCommProtocol.DF1:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.df1.xml");
                    break;
                case EnumCommProtocol.MODBUS:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.modbus.xml");
                    break;
                case EnumCommProtocol.MODBUS_ASCII:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.modbus_ascii.xml");
                    break;
                case EnumCommProtocol.MODBUS_ETHERNET:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.modbus_ethernet.xml");
                    break;
                case EnumCommProtocol.MODBUS_UNSOLICITED:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.modbus_unsolicited.xml");
                    break;
                case EnumCommProtocol.AB_MICRO800_ETHERNET:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.allenbradley_micro800_ethernet.xml");
                    break;
                case EnumCommProtocol.AB_MICRO800_SERIAL:
                    xmlStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "JALROTIX.PVcSettingsPackage.Communication.MetaData.allenbradley_micro800_serial.xml");
                    break;
                // An unmapped protocol leaves the document empty. The steps below then see null
                // elements, and Process ends with empty lists and every flag false.
                default:
                    xmlStream = null;
                    break;
            }

            if (xmlStream != null)
            {
                schemaXMLDoc.Load(xmlStream);
                // The stream is closed as soon as the document is parsed, because nothing reads it
                // afterwards.
                xmlStream.Close();
            }

            // Null when nothing was loaded; GetElementByName treats a null parent as having no
            // children.
            XmlElement schemaEle = schemaXMLDoc.DocumentElement;
            // Must run before any extraction below, because ExtractModelTypes, CreatePropDesc and
            // the enumeration and choice helpers all take display names from the string table.
            LoadStringTable(_commProtocol);

            XmlElement modelEle = GetElementByName(schemaEle, "ModelInfo");
            _controllerTypes = ExtractModelTypes(modelEle);
            // Unbraced if: the whole foreach below is its body, so the display-name replacement
            // happens only for this protocol.
            if (_commProtocol == EnumCommProtocol.COMPACTLOGIX_ETHERNET)

                foreach (EnumPropDef controllerType in _controllerTypes)
                {
                    if (controllerType.DisplayName == "CompactLogix 5300")
                    {
                        controllerType.DisplayName = "CompactLogix 5370";
                    }
                }

            XmlElement custChnlEle = GetElementByName(schemaEle, "CustomChannelProperties");
            if (custChnlEle != null)
            {
                if (custChnlEle.HasAttribute("noconfig"))
                {
                    // Substring test, so "true" or "True" sets the flag, while "TRUE" or "false"
                    // clears it.
                    IsChannelPropsNoConfig = custChnlEle.GetAttribute("noconfig").Contains("true") ||
                                             custChnlEle.GetAttribute("noconfig").Contains("True");
                }

                // Root of the channel property paths. GetTheFirstXSSequenceElement then appends
                // the names of the elements it descends through, including this one. For example,
                // a property Foo directly inside the first xs-sequence yields
                // "Project;ChannelList;Channel;CustomChannelProperties;Foo".
                string custChnlSuperPath = "Project;ChannelList;Channel";
                GetCustProps(custChnlEle, _custChnlProps, custChnlSuperPath);
            }

            XmlElement custDevEle = GetElementByName(schemaEle, "CustomDeviceProperties");
            if (custDevEle != null)
            {
                string custDevSuperPath = "Project;ChannelList;Channel;DeviceList;Device";
                GetCustProps(custDevEle, _custDevProps, custDevSuperPath);
            }

            var chmiEle = GetElementByName(schemaEle, "CHMIProperties");
            // Only device properties are checked for popup panels, and this must follow the device
            // extraction above so the list is already filled.
            SetDisplayOptions(chmiEle, _custDevProps);
            GetTokensOfNoSaveIfDisabled(chmiEle);
            // The flag name is passed with its quotes so the search matches the quoted JSON key
            // exactly. The leading quote means "\"Flags\"" cannot match inside "\"EEFlags\"".
            HasTiming = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "stdTimeout");
            HasAutoDem = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "autoDem");
            EnableConnectTimeOutInFlags = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "connectTimeout");
            EnableInterRequest = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "interRequest");
            IsEencaps = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "eencaps");
            IsUeencaps = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "ueencaps");
            HasManualRTS = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"Flags\"",
                "manualRTS");
            // Same property name as the earlier connectTimeout call, but read from the EEFlags
            // object rather than Flags.
            EnableConnectTimeOutInEEFlags = GetBoolValueByFlagNameAndCHMIPropertyName(chmiEle, "\"EEFlags\"",
                "connectTimeout");
        }

        /// <summary>
        /// Slices the JSON object that follows flagName out of the CHMI text and parses it with
        /// Newtonsoft. It returns true only when propName exists and its text is "1"; a missing
        /// object, missing key or any other value gives false. JObject.Parse throws if the slice is
        /// not valid JSON.
        /// </summary>
        private bool GetBoolValueByFlagNameAndCHMIPropertyName(XmlElement rulesEle, string flagName, string propName)
        {
            bool value = false;

            string valueAssertions = GetStringOfCHMIFlagsOrCHMIEEFlags(rulesEle, flagName);

            if (!string.IsNullOrEmpty(valueAssertions))
            {
                var jobj = Newtonsoft.Json.Linq.JObject.Parse(valueAssertions);
                var v = jobj[propName];
                if (v != null)
                {
                    var tempvalue = v.ToString();
                    value = tempvalue.Equals("1");
                }
            }
            return value;
        }

        /// <summary>
        /// Reads only the element's first child, and only when that child is a text node. The slice
        /// runs from the first '{' after the name to the first '}' after that, so the object must
        /// be flat. For example, `"Flags": {"autoDem": 1}` yields `{"autoDem": 1}`. If the name is
        /// not found, the result is an empty string.
        /// </summary>
        private string GetStringOfCHMIFlagsOrCHMIEEFlags(XmlElement rulesEle, string propName)
        {
            if (rulesEle != null)
            {
                var txtEle = rulesEle.FirstChild as XmlText;
                if (txtEle != null)
                {
                    string inputString = txtEle.InnerText;
                    int startIndex = inputString.IndexOf(propName);
                    if (startIndex == -1)
                        return string.Empty;

                    int jsonStart = inputString.IndexOf('{', startIndex + 1);
                    int jsonEnd = inputString.IndexOf('}', jsonStart + 1);
                    string jsonBody = inputString.Substring(jsonStart, jsonEnd - jsonStart + 1);
                    return jsonBody;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same text scan as the flag lookup, but it slices a bracketed array after
        /// "NoSaveIfDisabled" and keeps its quoted strings. For example, `["A","B"]` gives A and B.
        /// </summary>
        private void GetTokensOfNoSaveIfDisabled(XmlElement rulesEle)
        {
            if (rulesEle != null)
            {
                var txtEle = rulesEle.FirstChild as XmlText;
                if (txtEle != null)
                {
                    string inputString = txtEle.InnerText;
                    int startIndex = inputString.IndexOf("NoSaveIfDisabled",
                        StringComparison.Ordinal);
                    if (startIndex == -1)
                        return;

                    int jsonStart = inputString.IndexOf('[', startIndex + 1);
                    int jsonEnd = inputString.IndexOf(']', jsonStart + 1);
                    string nosaveifTokens = inputString.Substring(jsonStart, jsonEnd - jsonStart + 1);
                    TokensNoSaveIfDisabled = GetTokens(nosaveifTokens);
                }
            }
        }

        /// <summary>
        /// Returns the live list that Process fills, not a copy, so callers' changes are visible
        /// here.
        /// </summary>
        public List<CustPropDesc> CustDevProperties { get { return _custDevProps; } }

        public List<CustPropDesc> CustChannelProperties { get { return _custChnlProps; } }

        /// <summary>
        /// Takes the quoted strings in the DevicePropPanels array and matches each one against the
        /// top-level property names by suffix. For example, a token "Device;Bar" marks property
        /// Bar, which becomes a popup panel with a sequence value type. Sub-properties are not
        /// checked.
        /// </summary>
        private void SetDisplayOptions(XmlElement rulesEle, List<CustPropDesc> custProps)
        {
            if (rulesEle != null)
            {
                var txtEle = rulesEle.FirstChild as XmlText;
                if (txtEle != null)
                {
                    string inputString = txtEle.InnerText;
                    int startIndex = inputString.IndexOf("DevicePropPanels",
                        StringComparison.Ordinal);
                    if (startIndex == -1)
                        return;

                    int jsonStart = inputString.IndexOf('[', startIndex + 1);
                    int jsonEnd = inputString.IndexOf(']', jsonStart + 1);
                    string custPropPanels = inputString.Substring(jsonStart, jsonEnd - jsonStart + 1);
                    List<string> tokens = GetTokens(custPropPanels);
                    foreach (string token in tokens)
                    {
                        foreach (CustPropDesc prop in custProps)
                        {
                            if (token.EndsWith(prop.Name))
                            {
                                prop.DispStyle = EnumDisplayStyle.POPUP_PANEL;
                                prop.ValueType = EnumValueType.SEQUENCE;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the text between each pair of double quotes and ignores everything outside
        /// quotes. For example, `["A", "B"]` gives "A" and "B". Escaped quotes are not recognised,
        /// and text after an unmatched final quote is dropped.
        /// </summary>
        private List<string> GetTokens(string input)
        {
            var tokens = new List<string>();

            bool quotestart = false;
            var builder = new StringBuilder();
            foreach (char t in input)
            {
                if (t == '\"')
                {
                    if (!quotestart)
                    {
                        quotestart = true;
                    }
                    else
                    {
                        quotestart = false;
                        tokens.Add(builder.ToString());
                        builder.Clear();
                    }
                }
                else if (quotestart)
                {
                    builder.Append(t);
                }
            }

            return tokens;
        }

        /// <summary>
        /// Converts schema text to string, bool or uint for those three value types, using
        /// Convert.ChangeType; for example, "502" with XS_UNSIGNEDINT becomes 502u. Null or empty
        /// text, NONE, and every other type return the input string unchanged.
        /// </summary>
        private object GetObjectValueOfString(string value, EnumValueType valueType)
        {
            object ret = value;

            if (!string.IsNullOrEmpty(value))
            {
                Type retType = null;
                if (!valueType.Equals(EnumValueType.NONE))
                {
                    if (valueType == EnumValueType.XS_STRING)
                    {
                        retType = typeof (string);
                    }
                    else if (valueType == EnumValueType.XS_BOOLEAN)
                    {
                        retType = typeof (bool);
                    }
                    else if (valueType == EnumValueType.XS_UNSIGNEDINT)
                    {
                        retType = typeof (uint);
                    }
                }

                if (retType != null)
                {
                    ret = Convert.ChangeType(value, retType);
                }
            }

            return ret;
        }

        /// <summary>
        /// Follows the chain of first children down to the first xs-sequence element. Each element
        /// passed on the way, except the sequence itself, is appended to superPath, which the
        /// caller then uses as the base for property paths. Returns null if the chain ends first.
        /// </summary>
        private XmlElement GetTheFirstXSSequenceElement(XmlElement custDevPropEle, ref string superPath)
        {
            //search first child that is sequense.
            if (custDevPropEle.Name == "xs-sequence")
                return custDevPropEle;
            if (custDevPropEle.HasChildNodes)
            {
                superPath = superPath + ";" + custDevPropEle.Name;
                return GetTheFirstXSSequenceElement((XmlElement) custDevPropEle.FirstChild, ref superPath);
            }
            return null;
        }

        /// <summary>
        /// Each element child of the first xs-sequence becomes one descriptor. A child whose first
        /// child is an enumeration becomes an enum property. A child with other content becomes a
        /// compound property with sub-properties. A childless element becomes a plain property.
        /// </summary>
        private void GetCustProps(XmlElement custDevPropEle, List<CustPropDesc> custProps, string superPath)
        {
            if (custDevPropEle.HasChildNodes)
            {
                XmlElement xsSequenceEle = GetTheFirstXSSequenceElement(custDevPropEle, ref superPath);

                XmlNodeList propNodeList = xsSequenceEle.ChildNodes;
                foreach (XmlNode propEle in propNodeList)
                {
                    var propElement = propEle as XmlElement;
                    if ((propElement != null) && (propElement.HasChildNodes))
                    {
                        if (propElement.FirstChild.Name == "enumeration")
                        {
                            CustPropDesc prop = CreatePropDesc(propElement, superPath);
                            GetCustPropDescForEnumeration(prop, propElement.FirstChild);
                            custProps.Add(prop);
                        }
                        else
                        {
                            CustPropDesc prop = CreatePropDesc(propElement, superPath);
                            custProps.Add(prop);
                            // Sub-property paths are rooted at the parent's own path, so a
                            // sub-property Y under X gets "…;X;Y".
                            string subcustPropsSuperPath = prop.PropPath;
                            XmlNode subCustPropEle = propElement.FirstChild;

                            // A choice placed directly under the property turns the property
                            // itself into a protocol choice; its options' properties become its
                            // sub-properties.
                            if (subCustPropEle.Name == "xs-choice")
                            {
                                GetCustPropDescForXSChioce(prop, subCustPropEle);
                            }
                            else
                            {
                                // Otherwise the first child is a container, and each of its
                                // children is one sub-property whose own first child decides its
                                // shape.
                                XmlNodeList subCustPropNodeList = subCustPropEle.ChildNodes;
                                foreach (XmlNode subNode in subCustPropNodeList)
                                {
                                    var subEle = subNode as XmlElement;
                                    CustPropDesc subProp = CreatePropDesc(subEle, subcustPropsSuperPath);

                                    if ((subEle != null) && subEle.HasChildNodes)
                                    {
                                        XmlNode leafNode = subEle.FirstChild;
                                        if (leafNode.Name == "enumeration")
                                        {
                                            GetCustPropDescForEnumeration(subProp, leafNode);
                                        }
                                        else if (leafNode.Name == "xs-sequence")
                                        {
                                            GetCustPropDescForXSSequence(subProp, leafNode);
                                        }
                                        else if (leafNode.Name == "xs-choice")
                                        {
                                            GetCustPropDescForXSChioce(subProp, leafNode);
                                        }
                                        else
                                        {
                                            Trace.WriteLine("!!! unhandled property definition: " + subEle.Name);
                                        }
                                    }
                                    // Added even when the sub-element is childless or its shape
                                    // was unhandled, so it still appears with the attributes
                                    // CreatePropDesc read.
                                    prop.SubProperties.Add(subProp);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached for childless elements and for non-element nodes.
                        CustPropDesc prop = CreatePropDesc(propElement, superPath);
                        custProps.Add(prop);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the property into a grid of sub-properties, one per child of the sequence.
        /// CreatePropDesc leaves "SLCModule" out of that property's own path, so it is added back
        /// here for its children. For example, SLCModule created under "P" has path "P", and its
        /// child C gets "P;SLCModule;C".
        /// </summary>
        private void GetCustPropDescForXSSequence(CustPropDesc prop, XmlNode typeNode)
        {
            string superPath = prop.Name == "SLCModule"
                ? prop.PropPath + ";" + prop.Name
                : prop.PropPath;
            prop.ValueType = EnumValueType.SEQUENCE;
            prop.DispStyle = EnumDisplayStyle.POPUP_GRID;
            List<CustPropDesc> subProps = prop.SubProperties;
            XmlNodeList propNodeList = typeNode.ChildNodes;
            foreach (XmlNode node in propNodeList)
            {
                var propEle = node as XmlElement;
                CustPropDesc subProp = CreatePropDesc(propEle, superPath);
                subProps.Add(subProp);
            }
        }

        /// <summary>
        /// Each child of the enumeration becomes one entry. Its value is the "value" attribute
        /// converted with the property's value type, and its display name comes from the string
        /// table under "parent;name"; without a key, the raw element name is shown.
        /// </summary>
        private void GetCustPropDescForEnumeration(CustPropDesc prop, XmlNode typeNode)
        {
            List<EnumPropDef> enumDefs = prop.EnumList;
            XmlNodeList enumList = typeNode.ChildNodes;
            foreach (XmlNode node in enumList)
            {
                var enumEle = node as XmlElement;
                var enumDef = new EnumPropDef();
                if (enumEle != null)
                {
                    enumDef.InternalName = enumEle.Name;
                    object value = GetObjectValueOfString(enumEle.GetAttribute("value"), prop.ValueType);
                    enumDef.Value = value;
                }
                XmlNode parent = GetParentNode(node);
                string displayName = node.Name;
                bool hasKey = IsKeyExist(node.Name) || IsKeyExist(parent.Name + ";" + node.Name);
                if (hasKey)
                {
                    displayName = parent == null ? _stringTable[node.Name] : _stringTable[parent.Name + ";" + node.Name];
                }
                enumDef.DisplayName = displayName;
                enumDefs.Add(enumDef);
            }
        }

        /// <summary>
        /// Skips one xs-sequence wrapper, matching how ExtractString builds keys, so lookups here
        /// and entries there use the same parent name.
        /// </summary>
        private XmlNode GetParentNode(XmlNode enumNode)
        {
            XmlNode parentEnumNode = enumNode.ParentNode;
            if ((parentEnumNode != null) && (parentEnumNode.Name == "xs-sequence"))
            {
                parentEnumNode = parentEnumNode.ParentNode;
            }
            return parentEnumNode;
        }

        /// <summary>
        /// Each element under the choice becomes one option whose Value is its element name. That
        /// option's own properties are appended to the property's sub-properties. GetCustProps
        /// prefixes their paths with the option's name, and this method recurses back into
        /// GetCustProps.
        /// </summary>
        private void GetCustPropDescForXSChioce(CustPropDesc prop, XmlNode typeNode)
        {
            string superPath = prop.PropPath;
            List<EnumPropDef> enumDefs = prop.EnumList;
            prop.DispStyle = EnumDisplayStyle.PROTOCOL_CHOICE;
            List<CustPropDesc> subProps = prop.SubProperties;
            XmlNodeList choiceNodes = typeNode.ChildNodes;
            foreach (XmlNode node in choiceNodes)
            {
                var choiceEle = node as XmlElement;
                var enumDef = new EnumPropDef();
                if (choiceEle != null)
                {
                    enumDef.InternalName = choiceEle.Name;
                    enumDef.Value = choiceEle.Name;
                    XmlNode parent = GetParentNode(node);
                    string displayName = node.Name;
                    bool hasKey = IsKeyExist(node.Name) || IsKeyExist(parent.Name + ";" + node.Name);
                    if (hasKey)
                    {
                        displayName = parent == null
                            ? _stringTable[node.Name]
                            : _stringTable[parent.Name + ";" + node.Name];
                    }
                    enumDef.DisplayName = displayName;
                    enumDefs.Add(enumDef);

                    // Only the entries appended for this option are tagged with its name. For
                    // example, option A adding two entries and B adding one gives Tags A, A, B at
                    // indices 0 to 2. An option with no child nodes adds nothing.
                    int oldCount = subProps.Count;
                    GetCustProps(choiceEle, subProps, superPath);
                    int newCount = subProps.Count;
                    for (int i = newCount - 1; i >= oldCount; i--)
                        subProps[i].Tag = choiceEle.Name;
                }
            }
        }

        /// <summary>
        /// Builds one descriptor from an element's attributes. The value type comes from "type",
        /// else "base", else an empty string. The minimum comes from xs-minLength, else
        /// xs-minInclusive, and the maximum works the same way. Both limits are kept as text, and
        /// an empty string means not given.
        /// </summary>
        private CustPropDesc CreatePropDesc(XmlElement propEle, string superPath)
        {
            string propName = propEle.Name;
            string typeName = "";
            if (propEle.HasAttribute("type"))
            {
                typeName = propEle.GetAttribute("type");
            }
            else if (propEle.HasAttribute("base"))
            {
                typeName = propEle.GetAttribute("base");
            }

            var typeConverter = new EnumValueTypeConverter();
            EnumValueType valueType = (EnumValueType) typeConverter.ConvertFrom(typeName);


            string defaultValue = string.Empty;
            if (propEle.HasAttribute("default"))
            {
                defaultValue = propEle.GetAttribute("default");
            }

            string minValue = string.Empty;
            if (propEle.HasAttribute("xs-minLength"))
            {
                minValue = propEle.GetAttribute("xs-minLength");
            }
            else if (propEle.HasAttribute("xs-minInclusive"))
            {
                minValue = propEle.GetAttribute("xs-minInclusive");
            }

            string maxValue = string.Empty;
            if (propEle.HasAttribute("xs-maxLength"))
            {
                maxValue = propEle.GetAttribute("xs-maxLength");
            }
            else if (propEle.HasAttribute("xs-maxInclusive"))
            {
                maxValue = propEle.GetAttribute("xs-maxInclusive");
            }

            var desc = new CustPropDesc(propName, valueType);

            XmlNode node = propEle;
            XmlNode parent = GetParentNode(node);
            string string_name = node.Name;
            bool hasKey = IsKeyExist(node.Name) || IsKeyExist(parent.Name + ";" + node.Name);
            if (hasKey)
            {
                string_name = parent == null ? _stringTable[node.Name] : _stringTable[parent.Name + ";" + node.Name];
            }
            desc.DispName = string_name;
            desc.DefaultValue = defaultValue;
            // The current value starts equal to the default.
            desc.Value = defaultValue;
            // The path is superPath plus the element name, except for SLCModule, which takes
            // superPath unchanged. For example, superPath
            // "Project;ChannelList;Channel;CustomChannelProperties" and name Timeout give
            // "…;CustomChannelProperties;Timeout".
            desc.PropPath = propName == "SLCModule" ? superPath : superPath + ";" + propName;
            desc.MaxValue = maxValue;
            desc.MinValue = minValue;
            return desc;
        }

        /// <summary>
        /// Descends first children from ModelInfo to the enumeration element. The last "base"
        /// attribute seen on the way sets the value type, which defaults to xs-string. Each
        /// enumeration child then becomes one controller type with a converted value and a display
        /// name from the string table. A null element gives an empty list.
        /// </summary>
        protected List<EnumPropDef> ExtractModelTypes(XmlElement modelEle)
        {
            string valueTypeStr = "xs-string";
            var controllerTypes = new List<EnumPropDef>();

            XmlNode leaf = modelEle;
            if (leaf != null)
            {
                while (!leaf.Name.Equals("enumeration") && leaf != null)
                {
                    var temp = (XmlElement) leaf;
                    if (temp.HasAttribute("base"))
                    {
                        valueTypeStr = temp.GetAttribute("base");
                    }
                    leaf = leaf.FirstChild;
                }

                var typeConverter = new EnumValueTypeConverter();
                EnumValueType valueType = (EnumValueType) typeConverter.ConvertFrom(valueTypeStr);
                XmlNodeList typeList = leaf.ChildNodes;
                foreach (XmlNode node in typeList)
                {
                    var typeEle = node as XmlElement;
                    var typeDef = new EnumPropDef();
                    typeDef.InternalName = typeEle.Name;

                    string value = typeEle.GetAttribute("value");
                    object objValue = value;

                    if (!valueTypeStr.Equals(EnumValueType.NONE))
                    {
                        objValue = GetObjectValueOfString(value, valueType);
                    }
                    typeDef.Value = objValue;

                    XmlNode node1 = node;
                    XmlNode parent = GetParentNode(node1);
                    string displayName = node1.Name;
                    bool hasKey = IsKeyExist(node1.Name) || IsKeyExist(parent.Name + ";" + node1.Name);
                    if (hasKey)
                    {
                        displayName = parent == null
                            ? _stringTable[node1.Name]
                            : _stringTable[parent.Name + ";" + node1.Name];
                    }
                    typeDef.DisplayName = displayName;
                    controllerTypes.Add(typeDef);
                }
            }
            return controllerTypes;
        }

        /// <summary>
        /// Looks only at direct children and returns the first one whose name equals target
        /// exactly. Returns null when there is none or when docEle is null.
        /// </summary>
        protected XmlElement GetElementByName(XmlElement docEle, string target)
        {
            if (docEle != null)
            {
                XmlNodeList nodes = docEle.ChildNodes;

                int nCount = nodes.Count;

                for (int i = 0; i < nCount; i++)
                {
                    var leaf = (XmlElement) nodes[i];
                    string name = leaf.Name;
                    if (name == target)
                    {
                        return leaf;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the string resource for the protocol. An unmapped protocol loads nothing, so the
        /// root is null and the table stays as it was.
        /// </summary>
        protected void LoadStringTable(EnumCommProtocol commProtocol)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            switch (commProtocol)
            {
                case EnumCommProtocol.AB_DH485:
                    xmlDoc.LoadXml(TextDataRes.miledex_dh485);
                    break;
                case EnumCommProtocol.AB_ETHERNET:
                    xmlDoc.LoadXml(TextDataRes.miledex_ethernet);
                    break;
                case EnumCommProtocol.CONTROLLOGIX_ETHERNET:
                    xmlDoc.LoadXml(TextDataRes.controllogix_ethernet);
                    break;
                case EnumCommProtocol.COMPACTLOGIX_ETHERNET:
                    xmlDoc.LoadXml(TextDataRes.compactlogix_ethernet);
                    break;
                case EnumCommProtocol.DF1:
                    xmlDoc.LoadXml(TextDataRes.df1);
                    break;
                case EnumCommProtocol.MODBUS:
                    xmlDoc.LoadXml(TextDataRes.modbus);
                    break;
                case EnumCommProtocol.MODBUS_ASCII:
                    xmlDoc.LoadXml(TextDataRes.modbus_ascii);
                    break;
                case EnumCommProtocol.MODBUS_ETHERNET:
                    xmlDoc.LoadXml(TextDataRes.modbus_ethernet);
                    break;
                case EnumCommProtocol.MODBUS_UNSOLICITED:
                    xmlDoc.LoadXml(TextDataRes.modbus_unsolicited);
                    break;
                case EnumCommProtocol.AB_MICRO800_SERIAL:
                    xmlDoc.LoadXml(TextDataRes.miledex_micro800_serial);
                    break;
                case EnumCommProtocol.AB_MICRO800_ETHERNET:
                    xmlDoc.LoadXml(TextDataRes.miledex_micro800_ethernet);
                    break;
            }

            XmlElement root = xmlDoc.DocumentElement;
            ExtractString(root);
        }

        /// <summary>
        /// Walks every element recursively. Each element with a "text" attribute adds the key
        /// "parent;name" with that text, first letter uppercased. For example,
        /// &lt;Channel&gt;&lt;Timeout text="timeout"/&gt;&lt;/Channel&gt; adds "Channel;Timeout" →
        /// "Timeout". The root's parent is the document node, so its key is prefixed with that
        /// node's name.
        /// </summary>
        protected void ExtractString(XmlElement element)
        {
            if (element != null)
            {
                if (element.HasAttribute("text"))
                {
                    string name = element.Name;
                    string value = element.GetAttribute("text");
                    value = UppercaseFirst(value);
                    XmlNode parent = element.ParentNode;
                    if (parent != null)
                    {
                        // One xs-sequence level is skipped so the key names the element that owns
                        // the sequence, the same way GetParentNode does.
                        if (parent.Name == "xs-sequence")
                        {
                            parent = parent.ParentNode;
                        }

                        // SLCModule takes its owner's text instead of its own, and that text is
                        // not uppercased.
                        if (name == "SLCModule")
                        {
                            var tempele = (XmlElement) parent;
                            value = tempele.GetAttribute("text");
                        }

                        name = parent.Name + ";" + name;
                    }
                    bool hasKey = IsKeyExist(name);
					// On a duplicate key, the first text found is kept and later ones are ignored.
					if (!hasKey)
					{
						_stringTable.Add(name, value);
						_keys.Add(name);
					}
                }

                // Recurses into element children only; text and other nodes are skipped.
                XmlNodeList children = element.ChildNodes;
				foreach (XmlNode child in children)
				{
					var childEle = child as XmlElement;
					if (childEle != null)
					{
						ExtractString((XmlElement)child);
					}
				}
            }
        }

        /// <summary>
        /// Uppercases only the first character with the current culture, for example "baud rate" →
        /// "Baud rate". Null or empty input gives an empty string.
        /// </summary>
        private static string UppercaseFirst(string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Linear, case-sensitive ordinal comparison over every stored key. It keeps scanning after
        /// a match, which does not change the result.
        /// </summary>
        private bool IsKeyExist(string key)
        {
            bool ret = false;
            foreach (string existKey in this._keys)
            {
                if (existKey.Equals(key))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the live list set by Process; it is empty before Process runs.
        /// </summary>
        public List<EnumPropDef> GetValidTypes()
        {
            return _controllerTypes;
        }
    }
}
