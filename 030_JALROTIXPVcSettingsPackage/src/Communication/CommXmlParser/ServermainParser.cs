/*
 * Reads the embedded servermain.xml schema and turns its channel, device, diagnostics and
 * write-optimization sections into CustPropDesc trees. Each descriptor holds a semicolon-separated
 * property path, a display name, a default, limits, enumeration entries and sub-properties.
 * Process drives everything. It first fills a string table from TextDataRes.servermain, keyed by
 * "parent;element" with any xs-sequence wrapper skipped. It then finds each section with
 * GetElementByName and walks it through GetCustProps and ParsingNode, which call CreatePropDesc
 * for every element. Results stay in the public lists and fields for callers to read after Process
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Diagnostics;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    public class ServermainParser
    {
        #region Fields
        /// <summary>
        /// Each list gets one entry per member of its section's first xs-sequence, minus the names
        /// ParsingNode skips. The lists are only appended to, so calling Process again adds the
        /// same descriptors a second time.
        /// </summary>
        public List<CustPropDesc> EthernetProps = new List<CustPropDesc>();
        public List<CustPropDesc> SerialProps = new List<CustPropDesc>();
        public List<CustPropDesc> EthernetEncapsulationProps = new List<CustPropDesc>();
        public List<CustPropDesc> DiagnosticsProps = new List<CustPropDesc>();
        public List<CustPropDesc> DeviceProps = new List<CustPropDesc>();
        /// <summary>
        /// Replaced as a whole by the quoted tokens that follow NoSaveIfDisabled in the
        /// CHMIProperties text.
        /// </summary>
        public List<String> TokensNoSaveIfDisabled = new List<string>();
        
        /// <summary>
        /// Maps "parent;element" to the element's text attribute, with its first letter uppercased.
        /// The first occurrence of a key wins. _keys holds the same keys in insertion order and is
        /// what IsKeyExist scans.
        /// </summary>
        private readonly Dictionary<string, string> _stringTable = new Dictionary<string, string>();
        private readonly List<string> _keys = new List<string>();
        /// <summary>
        /// Becomes true when the Ethernet noconfig attribute contains "true" or "True" anywhere in
        /// its value. It is left unchanged if the attribute is absent.
        /// </summary>
        public bool IsEthernetNoConfig { get; set; }
        /// <summary>
        /// The single descriptor that ParsingNode builds from the UnsolicitedEthernetEncapsulation
        /// element itself. It stays null when that section is missing.
        /// </summary>
        public CustPropDesc UnsolicitedEthernetEncapsulationProps = null;
        /// <summary>
        /// Set from a NetworkAdapter noconfig attribute, which must be exactly "true" or "True".
        /// This differs from the substring test used for Ethernet.
        /// </summary>
        public bool IsUnsolocitedEENoConfig = false;
        /// <summary>
        /// Like UnsolicitedEthernetEncapsulationProps, a single descriptor taken from the
        /// WriteOptimizations element, or null.
        /// </summary>
        public CustPropDesc WriteOptimizationsProps = null;
        #endregion
      
        public void Process()
        {
            //Ethernet, Serial, EthernetEncapsulation
            XmlDocument confDoc = new XmlDocument();
            // The schema is an embedded resource under the MetaData namespace. When the stream is
            // not found, nothing is loaded into confDoc.
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JALROTIX.PVcSettingsPackage.Communication.MetaData." + "servermain.xml");
            if(xmlStream!=null)
            {
               confDoc.Load(xmlStream);
               xmlStream.Close();
            }
            XmlElement confDocEle = confDoc.DocumentElement;
            // Must run before any section is parsed, because CreatePropDesc and ParsingNode read
            // _stringTable for display names.
            LoadStringTable();
            ExtractorListsOfChoices(confDocEle);

            //write optimizations
            XmlElement woCfgEle = null;
            // ParsingNode is given the WriteOptimizations element itself rather than its sequence.
            // It yields at most one descriptor, whose path is
            // "Project;ChannelList;Channel;WriteOptimizations" and whose sequence members become
            // its SubProperties.
            GetElementByName(confDocEle, "WriteOptimizations", ref woCfgEle);
            if (woCfgEle != null)
            {                     
                string keys = "Project;ChannelList;Channel";
                XmlNode node = woCfgEle;
                List<CustPropDesc> props = new List<CustPropDesc>();
                ParsingNode(props, keys, node);
                if(props.Count>0)
                    WriteOptimizationsProps = props[0];
            }
            //diagnostics
            XmlElement diagEle = null;
            GetElementByName(confDocEle, "Diagnostics", ref diagEle);
            if (diagEle != null)
            {
                string superPath = "Project;ChannelList;Channel";
                // GetCustProps extends the path with each element it passes on the way to the
                // first xs-sequence. If the sequence is the first child of Diagnostics, the
                // properties end up under "Project;ChannelList;Channel;Diagnostics".
                GetCustProps(diagEle, DiagnosticsProps,superPath);
            }

            //device
            XmlElement deviceEle = null;
            GetElementByName(confDocEle, "Device", ref deviceEle);
            if (deviceEle != null)
            {
                String superPath = "Project;ChannelList;Channel;DeviceList";
                GetCustProps(deviceEle, DeviceProps, superPath);

                //additional description
                string name = "CHMIDeviceDesc";
                // This descriptor does not come from the schema; it is added after the parsed
                // device properties. GetCustProps extended only its own copy of superPath, so the
                // Device segment is added here by hand, giving
                // "Project;ChannelList;Channel;DeviceList;Device;CHMIDeviceDesc;value".
                CustPropDesc prop = new CustPropDesc(name, EnumValueType.XS_STRING);
                prop.DispName = PVcSettingsPkgStrRes.Description;
                prop.DefaultValue = "";
                prop.Value = "";
                prop.PropPath = superPath + ";" + "Device" + ";" + name + ";" + "value";
                DeviceProps.Add(prop);
            }

            //get tokens for NoSaveIfDisabled custom attribute
            XmlElement rulesEle = null;
            GetElementByName(confDocEle, "CHMIProperties", ref rulesEle);
            GetTokensOfNoSaveIfDisabled(rulesEle);
        }

        /// <summary>
        /// Fills the channel-kind lists and the noconfig flags. Ethernet, Serial and
        /// EthernetEncapsulation each go through GetCustProps, so their lists hold the members of
        /// the first xs-sequence. A section that is not found leaves its list empty.
        /// </summary>
        private void ExtractorListsOfChoices(XmlElement confDocEle)
        {
            string superPath = "Project;ChannelList;Channel";
            //Ethernet
            XmlElement ethernetEle = null;
            GetElementByName(confDocEle, "Ethernet", ref ethernetEle);
            if (ethernetEle != null)
            {
                if (ethernetEle.HasAttribute("noconfig"))
                {
                    IsEthernetNoConfig = ethernetEle.GetAttribute("noconfig").Contains("true") || ethernetEle.GetAttribute("noconfig").Contains("True");
                }
                GetCustProps(ethernetEle, EthernetProps, superPath);
            }

            //Serial
            XmlElement serialEle = null;
            GetElementByName(confDocEle, "Serial", ref serialEle);
            if (serialEle != null)
            {
                GetCustProps(serialEle, SerialProps, superPath);
            }

            //EthernetEncapsulation
            XmlElement ethernetEncEle = null;
            GetElementByName(confDocEle, "EthernetEncapsulation", ref ethernetEncEle);
            if (ethernetEncEle != null)
            {
                GetCustProps(ethernetEncEle, EthernetEncapsulationProps, superPath);
            }

            //UnsolicitedEthernetEncapsulation
            XmlElement unEthernetEncEle = null;
            GetElementByName(confDocEle, "UnsolicitedEthernetEncapsulation", ref unEthernetEncEle);
            if (unEthernetEncEle != null)
            {
                XmlNode node = unEthernetEncEle;
                List<CustPropDesc> props = new List<CustPropDesc>();
                // The whole element is parsed as one node, as for WriteOptimizations, so its
                // sequence members become SubProperties of a single descriptor.
                ParsingNode(props,superPath, node);
                if (props.Count > 0)
                    UnsolicitedEthernetEncapsulationProps = props[0];
                string path = superPath;
                // The sequence is searched again only to reach NetworkAdapter. The path passed in
                // is a throwaway copy that gets extended along the way.
                XmlElement xsSequence = GetTheFirstXSSequenceElement(unEthernetEncEle, ref path);
                foreach (XmlNode child in xsSequence.ChildNodes)
                {
                    if (child.Name == "NetworkAdapter")
                    {
                        XmlElement childEle = (XmlElement)child;
                        if (childEle.HasAttribute("noconfig"))
                        {
                            string value = childEle.GetAttribute("noconfig");
                            IsUnsolocitedEENoConfig = (value == "true" || value == "True");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts an enumeration's value attribute to the CLR type that matches valueType:
        /// string, bool or UInt32. Other types, and a null or empty value, keep the raw string. For
        /// example, "9600" with XS_UNSIGNEDINT becomes 9600u, while "yes" with XS_BOOLEAN makes
        /// Convert.ChangeType throw a FormatException.
        /// </summary>
        private object GetObjectValueOfString(string value, EnumValueType valueType)
        {
            object result = value;
            if (!string.IsNullOrEmpty(value))
            {
                Type convType = null;
                if (!valueType.Equals(EnumValueType.NONE))
                {
                    switch (valueType)
                    {
                        case EnumValueType.XS_STRING:
                            convType = typeof(string);
                            break;
                        case EnumValueType.XS_BOOLEAN:
                            convType = typeof(bool);
                            break;
                        case EnumValueType.XS_UNSIGNEDINT:
                            convType = typeof(UInt32);
                            break;
                    }
                }
                if (convType != null)
                {
                    result = Convert.ChangeType(value, convType);
                }
            }
            return result;
        }

        /// <summary>
        /// Only a text node that is the element's first child is examined. If the keyword is
        /// missing, the previous token list is kept. The method takes the first '[' after the
        /// keyword and the first ']' after that, brackets included, and passes the span to
        /// GetTokens. For example, NoSaveIfDisabled = ["A","B"] yields A and B.
        /// </summary>
        private void GetTokensOfNoSaveIfDisabled(XmlElement rulesEle)
        {
            XmlText text = rulesEle.FirstChild as XmlText;
            if (text == null)
            {
                return;
            }
            string value = text.InnerText;
            int offset = value.IndexOf("NoSaveIfDisabled", StringComparison.Ordinal);
            if (offset == -1)
            {
                return;
            }
            int lBracketPos = value.IndexOf('[', offset+1);
            int rBracketPos = value.IndexOf(']', lBracketPos+1);
            string tokensLine = value.Substring(lBracketPos, rBracketPos - lBracketPos + 1);
            TokensNoSaveIfDisabled = GetTokens(tokensLine);
        }

        /// <summary>
        /// Collects each substring enclosed by a pair of double quotes. Every quote toggles
        /// collection, and characters outside pairs are ignored. Quotes cannot be escaped, an empty
        /// pair "" yields an empty token, and a final unmatched quote drops its partial text.
        /// </summary>
        private List<string> GetTokens(string input)
        {
            List<string> result = new List<string>();
            bool begin = false;
            StringBuilder sb = new StringBuilder();
            foreach (char tch in input)
            {
                if (tch == '\"')
                {
                    if (!begin)
                    {
                        begin = true;
                    }
                    else
                    {
                        begin = false;
                        result.Add(sb.ToString());
                        sb.Clear();
                    }
                    continue;
                }
                if (begin)
                {
                    sb.Append(tch);
                }
            }

            return result;
        }

        /// <summary>
        /// The value type comes from the type attribute, else base, else an empty string, and is
        /// run through EnumValueTypeConverter. Min and max prefer the xs-minLength/xs-maxLength
        /// limits over xs-minInclusive/xs-maxInclusive, and stay empty if neither is present. Value
        /// starts out equal to the default.
        /// </summary>
        private CustPropDesc CreatePropDesc(XmlElement propEle,string superPath)
        {
            string name = propEle.Name;
            string baseAttr = "";
            if (propEle.HasAttribute("type"))
            {
                baseAttr = propEle.GetAttribute("type");
            }
            else if (propEle.HasAttribute("base"))
            {
                baseAttr = propEle.GetAttribute("base");
            }
            EnumValueTypeConverter typeConv = new EnumValueTypeConverter();
            EnumValueType type = (EnumValueType)typeConv.ConvertFrom(baseAttr);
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
            else if(propEle.HasAttribute("xs-minInclusive"))
            {
                minValue = propEle.GetAttribute("xs-minInclusive");
            }
            string maxValue = string.Empty;
            if (propEle.HasAttribute("xs-maxLength"))
            {
                maxValue = propEle.GetAttribute("xs-maxLength");
            }
            else if(propEle.HasAttribute("xs-maxInclusive"))
            {
                maxValue = propEle.GetAttribute("xs-maxInclusive");
            }
            
            //prop path,disp name and default value
            CustPropDesc result = new CustPropDesc(name, type);
            XmlNode curNode = propEle;
            // The display name is looked up under "parent;name", with an xs-sequence parent
            // skipped. It falls back to the element name when neither that key nor the bare name
            // is in the table.
            XmlNode parentNode = GetParentNode(curNode);
            string curName = curNode.Name;
            bool bExist = IsKeyExist(curNode.Name) || IsKeyExist(parentNode.Name + ";" + curNode.Name);
            if (bExist)
            {
                curName = parentNode == null ? _stringTable[curNode.Name] : _stringTable[parentNode.Name + ";" + curNode.Name];
            }
            result.DispName = curName;
            result.DefaultValue = defaultValue;
            result.Value = defaultValue;
            // ModelInfo gets an extra Model segment, for example "...;Device;ModelInfo;Model".
            // Every other element's path is superPath plus its own name.
            result.PropPath = name == "ModelInfo" ? superPath + ";" + name + ";" + "Model" : superPath + ";" + name;
            result.MaxValue = maxValue;
            result.MinValue = minValue;

            return result;
        }
        /// <summary>
        /// Skips one xs-sequence wrapper, so that lookups use the same "parent;name" keys that
        /// ExtractString built.
        /// </summary>
        private XmlNode GetParentNode(XmlNode enumNode)
        {
            XmlNode parentNode = enumNode.ParentNode;
            if (parentNode!=null && parentNode.Name == "xs-sequence")
            {
                parentNode = parentNode.ParentNode;
            }
            return parentNode;
        }
        /// <summary>
        /// Depth-first search of the child elements for target. Once result is set, later children
        /// are no longer descended into, and the match is also returned. Callers start with a null
        /// result, because a non-null one stops all descent.
        /// </summary>
        protected XmlElement GetElementByName(XmlElement docEle, string target,ref XmlElement result)
        {
            XmlNodeList childNodes = docEle.ChildNodes;
            int length = childNodes.Count;
            for (int i = 0;i<length; ++i)
            {
                XmlElement curEle = (XmlElement)childNodes[i];
                string name = curEle.Name;
                if (name == target)
                {
                    result = curEle;
                }
                if (result==null)
                {
                    XmlElement temp = GetElementByName(curEle, target,ref result);
                }
            }
            return result;
        }
        /// <summary>
        /// The display-name table comes from a separate XML text resource, not from the embedded
        /// schema that Process parses.
        /// </summary>
        protected void LoadStringTable()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(TextDataRes.servermain);
            XmlElement docEle = doc.DocumentElement;
            ExtractString(docEle);
        }
        /// <summary>
        /// Recursively records each element that has a text attribute, under "parent;name" with an
        /// xs-sequence parent skipped. For the root element the parent is the XmlDocument, so the
        /// key starts with "#document;". SLCModule takes its parent's text attribute instead of its
        /// own uppercased text. A key that already exists keeps its first text.
        /// </summary>
        protected void ExtractString(XmlElement element)
        {
            if (element.HasAttribute("text"))
            {
                string name = element.Name;
                string text = element.GetAttribute("text");
                text = UppercaseFirst(text); //transform first letter to uppercase
                XmlNode parentNode = element.ParentNode;
                if (parentNode!=null)
                {
                    if (parentNode.Name == "xs-sequence")
                    {
                        parentNode = parentNode.ParentNode;
                    }
                    if (name == "SLCModule")
                    {
                        XmlElement ele = (XmlElement)parentNode;
                        text = ele.GetAttribute("text");
                    }
                    name = parentNode.Name + ";" + name;
                }
                bool bExist = IsKeyExist(name);
                if (!bExist)
                {
                    _stringTable.Add(name, text);
                    _keys.Add(name);
                }
            }
            XmlNodeList childNodes = element.ChildNodes;
            foreach (XmlNode node in childNodes)
            {
                XmlElement childEle = node as XmlElement;
                if (childEle != null)
                {
                    ExtractString((XmlElement) node);
                }
            }
        }
        /// <summary>
        /// Capitalises only the first character, so "device name" becomes "Device name". Null or
        /// empty input returns an empty string.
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
        /// Linear, case-sensitive scan of _keys, which holds the same keys as _stringTable.
        /// </summary>
        private bool IsKeyExist(string key)
        {
            bool result = false;
            foreach (string keyItem in _keys)
            {
                if (keyItem.Equals(key))
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// superPath is extended with every element passed on the way to the sequence. For example,
        /// "Project;ChannelList;Channel" plus Serial gives "Project;ChannelList;Channel;Serial" as
        /// the prefix of every property path. An element without children adds nothing.
        /// </summary>
        private void GetCustProps(XmlElement custDevPropEle, List<CustPropDesc> custProps,string superPath)
        {
            if(custDevPropEle.HasChildNodes)
            {
                XmlElement xsSequence = GetTheFirstXSSequenceElement(custDevPropEle, ref superPath);
                XmlNodeList custDevPropList = xsSequence.ChildNodes;
                foreach (XmlNode node in custDevPropList)
                {
                    ParsingNode(custProps,superPath, node);
                }
            }
        }

        /// <summary>
        /// Turns one schema element into a descriptor and appends it to custProps; the six names
        /// tested here never become properties. A childless element becomes a simple property. An
        /// element whose first child is an enumeration becomes a list of choices. Any other element
        /// is treated as a container, whose children each become a sub-property. A sub-property may
        /// in turn hold an enumeration, a grid sequence, or a protocol choice whose alternatives
        /// are parsed further through GetCustProps.
        /// </summary>
        private void ParsingNode(List<CustPropDesc> custProps,string superPath, XmlNode node)
        {
            if (!(node.Name.Equals("CustomDeviceProperties")) && !(node.Name.Equals("Enabled")) && !(node.Name.Equals("Simulated")) && !(node.Name.Equals("ManualRTSRaiseMS")) && !(node.Name.Equals("ManualRTSDropMS")) && !(node.Name.Equals("ManualRTSDelayMS")))
            {
                string path = superPath;
                XmlElement custDevPropEle = node as XmlElement;
                if (custDevPropEle.HasChildNodes)
                {
                    if (custDevPropEle.FirstChild.Name == "enumeration")
                    {
                        CustPropDesc custPropDesc = CreatePropDesc(custDevPropEle, path);

                        // Each entry keeps the element name as InternalName and its value
                        // attribute converted to the property's type. Its display name is looked
                        // up as in CreatePropDesc.
                        List<EnumPropDef> enumProps = custPropDesc.EnumList;

                        XmlNodeList enumChilds = custDevPropEle.FirstChild.ChildNodes;
                        foreach (XmlNode enumNode in enumChilds)
                        {
                            XmlElement enumEle = enumNode as XmlElement;
                            EnumPropDef enumPropDef = new EnumPropDef();
                            string interName = enumNode.Name;
                            enumPropDef.InternalName = interName;
                            object enumValue = GetObjectValueOfString(enumEle.GetAttribute("value"),
                                custPropDesc.ValueType);
                            enumPropDef.Value = enumValue;
                            XmlNode parentNode = GetParentNode(enumNode);
                            string curName = enumNode.Name;
                            bool bExist = IsKeyExist(enumNode.Name) || IsKeyExist(parentNode.Name + ";" + enumNode.Name);
                            if (bExist)
                            {
                                curName = parentNode == null
                                    ? _stringTable[enumNode.Name]
                                    : _stringTable[parentNode.Name + ";" + enumNode.Name];
                            }
                            enumPropDef.DisplayName = curName;
                            enumProps.Add(enumPropDef);
                        }

                        // FlowControl loses its last enumeration entry in schema order. ID loses
                        // every entry, leaving it with an empty list.
                        if (custPropDesc.Name == "FlowControl")
                        {
                            enumProps.RemoveAt(enumProps.Count - 1);
                        }
                        if (custPropDesc.Name == "ID")
                        {
                            int size = enumProps.Count;
                            for (int i = size - 1; i >= 0; --i)
                            {
                                enumProps.RemoveAt(i);
                            }
                        }
                        custProps.Add(custPropDesc);
                    }
                    else
                    {
                        CustPropDesc custPropDesc = CreatePropDesc(custDevPropEle, path);
                        // Timing and AutoDemotion are forced to show as popup panels that hold a
                        // sequence. Other containers keep what CreatePropDesc gave them.
                        if (custPropDesc.Name.Equals("Timing") || custPropDesc.Name.Equals("AutoDemotion"))
                        {
                            custPropDesc.DispStyle = EnumDisplayStyle.POPUP_PANEL;
                            custPropDesc.ValueType = EnumValueType.SEQUENCE;
                        }
                        custProps.Add(custPropDesc);
                        {
                            {
                                string curPath = custPropDesc.PropPath;
                                List<CustPropDesc> subProps = custPropDesc.SubProperties;
                                {
                                    // Children are read from the container's first child. Each
                                    // child's path is the container's PropPath plus the child's
                                    // own name.
                                    XmlNodeList childNodes = custDevPropEle.FirstChild.ChildNodes;
                                    foreach (XmlNode childNode in childNodes)
                                    {
                                        XmlElement childEle = childNode as XmlElement;
                                        CustPropDesc childPropDesc = CreatePropDesc(childEle, curPath);
                                        if (childEle.HasChildNodes)
                                        {
                                            XmlNode firstNode = childEle.FirstChild;
                                            // A nested enumeration fills the child's EnumList the
                                            // same way as the top-level enumeration branch.
                                            if (firstNode.Name == "enumeration")
                                            {
                                                List<EnumPropDef> childEnumProps = childPropDesc.EnumList;
                                                XmlNodeList grandchildNodes = firstNode.ChildNodes;
                                                foreach (XmlNode grandchildNode in grandchildNodes)
                                                {
                                                    XmlElement grandchildEle = grandchildNode as XmlElement;
                                                    EnumPropDef enumPropDef = new EnumPropDef();
                                                    string interName = grandchildEle.Name;
                                                    enumPropDef.InternalName = interName;
                                                    object enumValue = GetObjectValueOfString(grandchildEle.GetAttribute("value"), childPropDesc.ValueType);
                                                    enumPropDef.Value = enumValue;
                                                    XmlNode parentNode = GetParentNode(grandchildNode);
                                                    string curName = grandchildNode.Name;
                                                    bool bExist = IsKeyExist(grandchildNode.Name) || IsKeyExist(parentNode.Name + ";" + grandchildNode.Name);
                                                    if (bExist)
                                                    {
                                                        curName = parentNode == null ? _stringTable[grandchildNode.Name] : _stringTable[parentNode.Name + ";" + grandchildNode.Name];
                                                    }
                                                    enumPropDef.DisplayName = curName;
                                                    childEnumProps.Add(enumPropDef);
                                                }
                                            }
                                            else if (firstNode.Name == "xs-sequence")
                                            {
                                                ///special cases for SLC slots
                                                string childPath = childPropDesc.Name == "SLCModule" ? childPropDesc.PropPath + ";" + childPropDesc.Name : childPropDesc.PropPath;
                                                // For SLCModule, the grandchildren's paths repeat
                                                // that name, as in "...;SLCModule;SLCModule;member".
                                                // A nested sequence is shown as a popup grid, and
                                                // each grandchild is built by CreatePropDesc alone.
                                                childPropDesc.ValueType = EnumValueType.SEQUENCE;
                                                childPropDesc.DispStyle = EnumDisplayStyle.POPUP_GRID;
                                                List<CustPropDesc> childsubProps = childPropDesc.SubProperties;
                                                XmlNodeList grandchildNodes = firstNode.ChildNodes;
                                                foreach (XmlNode grandchildNode in grandchildNodes)
                                                {
                                                    XmlElement grandchildEle = grandchildNode as XmlElement;
                                                    CustPropDesc grandPropDesc = CreatePropDesc(grandchildEle, childPath);
                                                    childsubProps.Add(grandPropDesc);
                                                }
                                            }
                                            else if (firstNode.Name == "xs-choice")
                                            {
                                                string childPath = childPropDesc.PropPath;
                                                List<EnumPropDef> choiceProps = childPropDesc.EnumList;
                                                // Each xs-choice alternative becomes an enumeration
                                                // entry whose value and internal name are both the
                                                // element name. Its own sequence is parsed by
                                                // GetCustProps into the shared SubProperties list,
                                                // with the alternative's name added to the path, as
                                                // in "...;choice;alternative;member".
                                                childPropDesc.DispStyle = EnumDisplayStyle.PROTOCOL_CHOICE;
                                                List<CustPropDesc> choiceProps2 = childPropDesc.SubProperties;
                                                XmlNodeList choiceNodes = firstNode.ChildNodes;
                                                foreach (XmlNode choiceNode in choiceNodes)
                                                {
                                                    XmlElement choiceEle = choiceNode as XmlElement;
                                                    EnumPropDef enumPropDef = new EnumPropDef();
                                                    string attrType = choiceEle.Name;
                                                    enumPropDef.InternalName = attrType;
                                                    enumPropDef.Value = attrType;
                                                    XmlNode parentNode = GetParentNode(choiceNode);
                                                    string curName = choiceNode.Name;
                                                    bool bExist = IsKeyExist(choiceNode.Name) || IsKeyExist(parentNode.Name + ";" + choiceNode.Name);
                                                    if (bExist)
                                                    {
                                                        curName = parentNode == null ? _stringTable[choiceNode.Name] : _stringTable[parentNode.Name + ";" + choiceNode.Name];
                                                    }
                                                    enumPropDef.DisplayName = curName;
                                                    choiceProps.Add(enumPropDef);
                                                    childPath = childPropDesc.PropPath;
                                                    GetCustProps(choiceEle,choiceProps2,childPath);
                                                }

                                            }
                                            else
                                            {
                                                // Any other shape is only reported through Trace;
                                                // the child is still added with just its attribute
                                                // data.
                                                Trace.WriteLine("!!! unhandled property definition: " + childEle.Name);
                                            }
                                        }
                                        // Added after any nested parsing, whichever branch ran.
                                        subProps.Add(childPropDesc);
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // A childless element becomes a simple property under superPath.
                    CustPropDesc custPropDesc = CreatePropDesc(custDevPropEle, superPath);
                    custProps.Add(custPropDesc);
                }
            }
        }

        /// <summary>
        /// Follows the chain of first children until it reaches an xs-sequence, adding the name of
        /// each element passed to superPath but not the sequence's own name. If the chain ends
        /// first, it returns null with superPath already extended. For Diagnostics whose first
        /// child is the sequence, the path gains ";Diagnostics" and that sequence is returned.
        /// </summary>
        private XmlElement GetTheFirstXSSequenceElement(XmlElement custDevPropEle,ref string superPath)
        {
            XmlElement result = null;
            if (custDevPropEle.Name == "xs-sequence")
            {
                return custDevPropEle;
            }
            else
            {
                if(custDevPropEle.HasChildNodes)
                {
                    superPath = superPath + ";" + custDevPropEle.Name;
                    result =  GetTheFirstXSSequenceElement(custDevPropEle.FirstChild as XmlElement, ref superPath);
                }
                
            }
            return result;
        }
    }
}
