/*
 * Turns an L5X XML controller export into trees of VariableVM tags. ImportTagsFromL5XFile loads
 * the file, then rejects it unless SoftwareRevision is at most 31.00 and TargetType is
 * "Controller". It reads module I/O tags first and then controller and program tags into
 * importedTagData. Each tag's decorated Data is walked recursively: GetChildren sends named
 * members to ReadGeneralChildrenData and index-only elements to ReadNoNameNodeChildrenData, and
 * both call GetChildren again for nested content. Comment text is held in the shared
 * descriptionDictionary between calls. Tags are then filtered by DataTypes.Transform2PvcDataType
 * and copied into the caller's collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using JALROTIX.PVcTagEditorPackage.VM;

namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// Holds state between calls, so one instance should not run two imports at the same time.
    /// </summary>
    public class ReadDataFromL5X : IReadDataFromL5X
    {
        /// <summary>
        /// Maps a comment Operand such as ".speed" or "[3]" to its text. It is filled per tag by
        /// ReadSubTagsInfo and ReadArrayData, and read when sub-members are built. It is cleared
        /// only when a tag has a Comments element, so otherwise it keeps the previous tag's
        /// entries.
        /// </summary>
        private Dictionary<string, string> descriptionDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Every accepted top-level tag, in read order: I/O tags first, then controller and program
        /// tags. ImportTagsFromL5XFile clears it at the start of each import.
        /// </summary>
        private ObservableCollection<VariableVM> importedTagData = new ObservableCollection<VariableVM>();
        /// <summary>
        /// SoftwareRevision values above this make CheckVesion reject the file. Example: "31.00"
        /// passes and "32.11" fails.
        /// </summary>
        private const double Supported5000Version = 31.00;
        /// <summary>
        /// Fills tag's name, address, comment, type and access from raw attribute values, and
        /// returns false if the tag should be dropped. An empty name, data type or access string
        /// rejects the tag. Example: scope "MainProgram" and name "Speed" give TagName
        /// "MainProgram.Speed" and Address "Program:MainProgram.Speed". Fields are set before the
        /// access check, so a rejected tag may be partly filled, and callers then discard it.
        /// </summary>
        public bool GetValidTagInfo(string scope, string name, string description, string datatype, string access,
            ref VariableVM tag)
        {
            if (name == string.Empty || datatype == string.Empty || access == string.Empty)
                return false;
            if (scope == string.Empty)
            {
                tag.TagName = name;
                tag.Address = tag.TagName;
            }
            else
            {
                tag.TagName = scope + "." + name;
                tag.Address = "Program:" + tag.TagName;
            }
            tag.Comment = description;
            tag.DataType = datatype;
            // Access is matched by substring. Any value other than Read/Write or Read Only, such
            // as "None", rejects the tag.
            if (access.Contains("Read/Write"))
            {
                tag.Access = PVcTagEditorPkgStrRes.ReadWrite;
            }
            else if (access.Contains("Read Only"))
            {
                tag.Access = PVcTagEditorPkgStrRes.Read;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string rather than null when the element or the attribute is missing.
        /// This lets callers pass the result of Element(...) directly and test only for empty.
        /// </summary>
        public string GetAttributeValue(XElement xle, string name)
        {
            if (xle == null)
                return string.Empty;
            XAttribute attribute = xle.Attribute(name);
            if (attribute == null)
                return string.Empty;
            return attribute.Value;
        }

        /// <summary>
        /// A missing revision fails the check. The value is parsed with the invariant culture, so
        /// "." is always the decimal separator whatever the machine's locale.
        /// </summary>
        public bool CheckVesion(XElement xleElement)
        {
            string revision = GetAttributeValue(xleElement, "SoftwareRevision");
            if (string.IsNullOrEmpty(revision))
            {
                return false;
            }
            if (Convert.ToDouble(revision, CultureInfo.InvariantCulture) > Supported5000Version)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so any target type other than "Controller"
        /// fails.
        /// </summary>
        public bool CheckTargetType(XElement xleElement)
        {
            string targetType = GetAttributeValue(xleElement, "TargetType");
            if (string.IsNullOrEmpty(targetType))
            {
                return false;
            }
            if (targetType != "Controller")
            {
                return false;
            }
            return true;
        }

        public Dictionary<string, string> DescriptionDictionary
        {
            get { return descriptionDictionary; }
            set { descriptionDictionary = value; }
        }
        public ObservableCollection<VariableVM> ImportedTagData
        {
            get { return importedTagData; }
            set { importedTagData = value; }
        }

        /// <summary>
        /// Builds a child for an element that has no Name attribute, usually an array Element
        /// carrying an Index such as "[3]". It adds the child to tag.Variables and then walks its
        /// contents. The child is skipped, and nothing is added, when the parent has no DataType,
        /// when Index is missing, or when a STRING has no LEN member.
        /// </summary>
        public void ReadNoNameNodeChildrenData(string parentName, XElement des, ref VariableVM tag)
        {

            if (tag.DataType == null)
                return;
            string scope = "";
            // Elements under a Program element get the "Program:" address prefix, matching how
            // program-scoped tag addresses are built in GetValidTagInfo.
            var ancestors = from anc in des.Ancestors("Program")
                            select anc;
            if (ancestors.Any())
            {
                scope = "Program:";
            }

            string dataType = tag.DataType;
            // Removes the array suffix from the parent's type to get the element type. Example:
            // "DINT[10]" becomes "DINT".
            if (dataType.IndexOf("[", StringComparison.Ordinal) != -1)
                dataType = dataType.Substring(0, dataType.IndexOf("[", StringComparison.Ordinal));

            VariableVM sub_variable = new VariableVM();

            string Index = GetAttributeValue(des, "Index");
            if (string.IsNullOrEmpty(Index))
                return;

            // Index already includes its brackets, so "Arr" plus "[3]" gives "Arr[3]".
            sub_variable.TagName = parentName + Index;
            sub_variable.Address = scope + sub_variable.TagName;

            // A STRING's address gets ".Data/" followed by the LEN value. Example: with LEN 12,
            // "Program:Str[0]" becomes "Program:Str[0].Data/12".
            if (tag.DataType.Contains("STRING"))
            {
                XElement tagLen =
                        (from dataValue in des.Descendants("DataValueMember")
                         where GetAttributeValue(dataValue, "Name") == "LEN"
                         select dataValue).Select(r => r).FirstOrDefault();
                if (tagLen == null)
                    return;
                sub_variable.Address = sub_variable.Address + ".Data/" + GetAttributeValue(tagLen, "Value");
            }

            // A nested Structure's DataType takes precedence over the type derived from the
            // parent.
            if (string.IsNullOrEmpty(GetAttributeValue(des.Element("Structure"), "DataType")))
            {
                sub_variable.DataType = dataType;
            }
            else
            {
                sub_variable.DataType = GetAttributeValue(des.Element("Structure"), "DataType");
            }
            string description = string.Empty;

            // The lookup key is the name suffix from the first "." or, when a "[" exists, from the
            // first "[", in lower case. Example: "Tag.Arr[2]" gives "[2]". The same key is
            // computed on every pass, and an empty key ends the search with no comment.
            foreach (KeyValuePair<string, string> p in descriptionDictionary)
            {
                string s = string.Empty;
                if (sub_variable.TagName.Contains("."))
                {
                    s = sub_variable.TagName.Substring(sub_variable.TagName.IndexOf(".", StringComparison.Ordinal),
                        sub_variable.TagName.Length - sub_variable.TagName.IndexOf(".", StringComparison.Ordinal))
                        .ToLower();
                }
                if (sub_variable.TagName.Contains("["))
                {
                    s = sub_variable.TagName.Substring(sub_variable.TagName.IndexOf("[", StringComparison.Ordinal),
                        sub_variable.TagName.Length - sub_variable.TagName.IndexOf("[", StringComparison.Ordinal))
                        .ToLower();
                }
                if (s == string.Empty)
                    break;
                if (p.Key.ToLower().Equals(s))
                {
                    description = p.Value;
                    break;
                }
            }

            sub_variable.Comment = description;

            sub_variable.Access = tag.Access;

            tag.Variables.Add(sub_variable);

            // Only a plain "STRING" stops here, because its LEN and DATA members are already
            // folded into the address.
            if (string.CompareOrdinal(sub_variable.DataType, "STRING") == 0)
            {
                return;
            }

            // Descendants() returns every level below this element. Members named DATA or LEN, or
            // with no name, inside a StructureMember are skipped. Every other element becomes a
            // child of sub_variable through GetChildren.
            XElement[] subElements = des.Descendants().ToArray();
            foreach (XElement se in subElements)
            {
                var ancestors1 = from anc in se.Ancestors("StructureMember")
                                 select anc;
                if (ancestors1.Any())
                {
                    string sdsd = GetAttributeValue(se, "Name");
                    if (sdsd == string.Empty || sdsd == "DATA" || sdsd == "LEN")
                    {
                        continue;
                    }
                }
                GetChildren(sub_variable.TagName, se, ref sub_variable);
            }
        }

        /// <summary>
        /// Builds a child for a named member such as DataValueMember, StructureMember or
        /// ArrayMember. The name is formed as parent + "." + Name, for example "Motor" plus "Speed"
        /// gives "Motor.Speed". It then recurses into structure or array content. A member with a
        /// blank DataType, or a STRING with no LEN member, is skipped.
        /// </summary>
        public void ReadGeneralChildrenData(string parentName, XElement des, ref VariableVM tag)
        {
            string scope = "";
            var ancestors = from anc in des.Ancestors("Program")
                            select anc;
            if (ancestors.Any())
            {
                scope = "Program:";
            }

            VariableVM subVariable = new VariableVM();
            subVariable.TagName = parentName + "." + GetAttributeValue(des, "Name");
            subVariable.Address = scope + subVariable.TagName;
            subVariable.Access = tag.Access;

            subVariable.DataType = GetAttributeValue(des, "DataType");
            if (string.IsNullOrWhiteSpace(subVariable.DataType))
            {
                return;
            }

            // The STRING test runs before Dimensions is appended, so a STRING array also gets the
            // LEN suffix on its address.
            if (subVariable.DataType.Contains("STRING"))
            {
                XElement tagLen =
                        (from dataValue in des.Descendants("DataValueMember")
                         where GetAttributeValue(dataValue, "Name") == "LEN"
                         select dataValue).Select(r => r).FirstOrDefault();

                if (tagLen == null)
                    return;
                subVariable.Address = subVariable.Address + ".Data/" + GetAttributeValue(tagLen, "Value");
            }

            // Example: DataType "REAL" with Dimensions "4" becomes "REAL[4]".
            string dimensions = GetAttributeValue(des, "Dimensions");
            if (!string.IsNullOrWhiteSpace(dimensions))
            {
                subVariable.DataType = subVariable.DataType + "[" + dimensions + "]";
            }

            string description = string.Empty;

            // Same suffix-key comment lookup as in ReadNoNameNodeChildrenData.
            foreach (KeyValuePair<string, string> p in descriptionDictionary)
            {
                string s = string.Empty;
                string s2 = subVariable.TagName;
                if (s2.Contains("."))
                {
                    s = s2.Substring(s2.IndexOf(".", StringComparison.Ordinal),
                        s2.Length - s2.IndexOf(".", StringComparison.Ordinal))
                        .ToLower();
                }
                if (s2.Contains("["))
                {
                    s = s2.Substring(s2.IndexOf("[", StringComparison.Ordinal),
                        s2.Length - s2.IndexOf("[", StringComparison.Ordinal))
                        .ToLower();
                }
                if (s == string.Empty)
                    break;
                if (p.Key.ToLower().Equals(s))
                {
                    description = p.Value;
                    break;
                }
            }

            subVariable.Comment = description;

            subVariable.Access = tag.Access;

            tag.Variables.Add(subVariable);

            // The exact match means "STRING[4]" is not stopped here and goes on to read its
            // elements.
            if (string.CompareOrdinal(subVariable.DataType, "STRING") == 0)
            {
                return;
            }

            // For a StructureMember, every descendant is passed to GetChildren with the new child
            // as the parent.
            if (des.Name == "StructureMember")
            {
                XElement[] subElementsOfStructMember = des.Descendants().ToArray();
                foreach (XElement se in subElementsOfStructMember)
                {
                    GetChildren(subVariable.TagName, se, ref subVariable);
                }
            }

            // For an ArrayMember, only Element descendants are read. Each has no Name, so it goes
            // through ReadNoNameNodeChildrenData and gets an index name such as "Arr[1]".
            if (des.Name == "ArrayMember")
            {
                XElement[] subElementsOfArrayMember = des.Descendants("Element").ToArray();
                foreach (XElement se in subElementsOfArrayMember)
                {
                    GetChildren(subVariable.TagName, se, ref subVariable);
                }
            }
        }

        /// <summary>
        /// The Name attribute decides the path. Both paths call back into this method, so recursion
        /// ends when an element has no further descendants or hits an early return.
        /// </summary>
        public void GetChildren(string parentName, XElement des, ref VariableVM tag)
        {
            if (des.Attribute("Name") == null)
            {
                ReadNoNameNodeChildrenData(parentName, des, ref tag);
                return;
            }
            ReadGeneralChildrenData(parentName, des, ref tag);
        }

        /// <summary>
        /// Rebuilds descriptionDictionary from the tag's Comment elements, keyed by Operand. A
        /// repeated Operand makes Dictionary.Add throw an ArgumentException. It then adds the
        /// members of the first decorated Data's Structure under tag.
        /// </summary>
        public void ReadSubTagsInfo(XElement sub, ref VariableVM tag)
        {
            if (sub.Element("Comments") != null)
            {
                descriptionDictionary.Clear();
                foreach (XElement comment in sub.Descendants("Comment"))
                {
                    if (comment.Attribute("Operand") != null)
                    {
                        descriptionDictionary.Add(GetAttributeValue(comment, "Operand"), comment.Value);
                    }
                }
            }
            // Only the first Data with Format "Decorated" is used. If that element has no
            // Structure child, for example because it holds an Array, nothing is read here.
            XElement decoratedData =
                (from ele in sub.Descendants("Data")
                 where GetAttributeValue(ele, "Format") == "Decorated"
                 select ele).Select(r => r.Element("Structure")).FirstOrDefault();
            if (decoratedData == null)
                return;
            XElement[] des = decoratedData.Descendants().ToArray();
            foreach (XElement subElement in des)
            {
                // Only members that are not inside a StructureMember or ArrayMember are read here.
                // Deeper members are reached through GetChildren's own recursion.
                var ancestors = from anc in subElement.Ancestors("StructureMember")
                                select anc;
                var ancestorsForArrayMember = from anc in subElement.Ancestors("ArrayMember")
                                              select anc;
                if (!ancestors.Any() && !ancestorsForArrayMember.Any())
                {
                    GetChildren(tag.TagName, subElement, ref tag);
                }
            }
        }

        /// <summary>
        /// Collects the Config, Input and Output tags of each module whose EKey State is
        /// "CompatibleModule". A module is skipped unless it has a Communications element, a
        /// ParentModule and a first Port Address.
        /// </summary>
        public void ReadIOTagsFromL5X(XElement xleElement)
        {
            XElement[] modules = xleElement.Descendants("Module").ToArray();
            foreach (XElement module in modules)
            {
                XElement ekey = module.Element("EKey");
                if (ekey == null || ekey.Attribute("State") == null)
                    continue;
                if (GetAttributeValue(ekey, "State") != "CompatibleModule")
                    continue;
                XElement communications = module.Element("Communications");
                if (communications == null)
                    continue;
                string parentModule = GetAttributeValue(module, "ParentModule");
                string port = null;
                XElement ports = module.Element("Ports");
                if (ports != null)
                {
                    port = GetAttributeValue(ports.Element("Port"), "Address");
                }
                if (string.IsNullOrWhiteSpace(parentModule) || string.IsNullOrWhiteSpace(port))
                    continue;
                string deviceName;
                // A module whose parent is "CommModule" is named by its own Name alone. Any other
                // module uses parent and port. Example: ParentModule "Local" and port "1" give
                // "Local:1:", so its InputTag becomes "Local:1:I".
                if (parentModule == "CommModule")
                {
                    parentModule = GetAttributeValue(module, "Name");
                    if (string.IsNullOrWhiteSpace(parentModule))
                        continue;
                    deviceName = parentModule + ":";
                }
                else
                {
                    deviceName = parentModule + ":" + port + ":";
                }
                // Only descendants that have an ExternalAccess attribute are candidates. Among
                // them, only ConfigTag, InputTag and OutputTag are kept.
                var tags = from ele in communications.Descendants()
                           where ele.Attribute("ExternalAccess") != null
                           select ele;
                foreach (XElement tag in tags)
                {
                    VariableVM item = new VariableVM();
                    string tagName;
                    if (tag.Name == "ConfigTag")
                    {
                        tagName = deviceName + "C";
                    }
                    else if (tag.Name == "InputTag")
                    {
                        tagName = deviceName + "I";
                    }
                    else if (tag.Name == "OutputTag")
                    {
                        tagName = deviceName + "O";
                    }
                    else
                        continue;
                    XElement subElement = (from ele in tag.Elements("Data")
                                           where GetAttributeValue(ele, "Format") == "Decorated"
                                           select ele).FirstOrDefault();
                    if (subElement == null)
                        continue;
                    // The tag's type comes from the Structure under its direct decorated Data
                    // child. A blank type drops the tag.
                    string dataType =
                        GetAttributeValue(subElement.Element("Structure"), "DataType");
                    string description = null;
                    XElement descriptionElement = tag.Element("Description");
                    if (descriptionElement != null)
                    {
                        description = descriptionElement.Value;
                    }
                    if (string.IsNullOrWhiteSpace(dataType))
                        continue;
                    // Empty scope makes the address equal to the tag name.
                    if (!GetValidTagInfo("", tagName, description, dataType, GetAttributeValue(tag, "ExternalAccess"),
                        ref item))
                        continue;

                    // The tag is added before its members are read. ReadSubTagsInfo then fills
                    // item.Variables, which appear under the tag already in the list.
                    importedTagData.Add(item);

                    ReadSubTagsInfo(tag, ref item);
                }
            }
        }

        /// <summary>
        /// Reads every non-Alias Tag element at any depth. Tags inside a Program get that program's
        /// Name as their scope.
        /// </summary>
        public void ReadLocalAndGloalTagsFromL5X(XElement xleElement)
        {
            var tags = from ele in xleElement.Descendants("Tag")
                       where GetAttributeValue(ele, "TagType") != "Alias"
                       select ele;

            foreach (XElement tag in tags)
            {
                VariableVM item = new VariableVM();
                string scope = "";
                var ancestors = from anc in tag.Ancestors("Program")
                                select anc;
                if (ancestors.Any())
                {
                    // First() throws InvalidOperationException when no Program ancestor has a
                    // Name. ImportTagsFromL5XFile catches this as a format error.
                    scope = ancestors.Attributes("Name").First().Value;
                }
                string description = tag.Element("Description") == null ? null : tag.Element("Description").Value;
                string dataType = GetAttributeValue(tag, "DataType");
                if (string.IsNullOrWhiteSpace(dataType))
                    continue;
                // Example: DataType "DINT" with Dimensions "10" becomes "DINT[10]". This happens
                // before GetValidTagInfo, so the bracketed type is the one stored.
                string dimensions = GetAttributeValue(tag, "Dimensions");
                if (!string.IsNullOrWhiteSpace(dimensions))
                {
                    dataType = dataType + "[" + dimensions + "]";
                }
                if (tag.Attribute("Name") == null || tag.Attribute("ExternalAccess") == null)
                {
                    continue;
                }
                if (!GetValidTagInfo(scope, GetAttributeValue(tag, "Name"), description, dataType,
                    GetAttributeValue(tag, "ExternalAccess"), ref item))
                {
                    continue;
                }
                // The length comes from the first descendant carrying a Length attribute. If none
                // is found, the address is left without a ".Data/" suffix.
                if (dataType.Contains("STRING"))
                {
                    XElement tagLen =
                        (from tagde in tag.Descendants()
                         where tagde.Attribute("Length") != null
                         select tagde).FirstOrDefault();

                    if (tagLen != null)
                        item.Address = item.Address + ".Data/" + GetAttributeValue(tagLen, "Length");
                }
                importedTagData.Add(item);

                // Array data is read first and structure data second. Both rebuild
                // descriptionDictionary from the same Comments, and each reads a different kind of
                // decorated Data.
                ReadArrayData(tag, ref item);
                ReadSubTagsInfo(tag, ref item);
            }
        }
        /// <summary>
        /// Adds the elements of the tag's first decorated Data's Array under tag, using the same
        /// comment refresh as ReadSubTagsInfo.
        /// </summary>
        public void ReadArrayData(XElement sub, ref VariableVM tag)
        {
            if (sub.Element("Comments") != null)
            {
                descriptionDictionary.Clear();
                foreach (XElement comment in sub.Descendants("Comment"))
                {
                    if (comment.Attribute("Operand") != null)
                    {
                        descriptionDictionary.Add(GetAttributeValue(comment, "Operand"), comment.Value);
                    }
                }
            }
            XElement decoratedData =
                (from ele in sub.Descendants("Data")
                 where GetAttributeValue(ele, "Format") == "Decorated"
                 select ele).Select(r => r.Element("Array")).FirstOrDefault();
            if (decoratedData == null)
                return;
            XElement[] des = decoratedData.Descendants().ToArray();
            foreach (XElement subElement in des)
            {
                // Elements inside a Structure are skipped here. The enclosing array Element
                // reaches them through ReadNoNameNodeChildrenData. For example, an Element with
                // Index "[0]" under tag "Arr" becomes "Arr[0]".
                var ancestors = from anc in subElement.Ancestors("Structure")
                                select anc;
                if (ancestors.Any())
                {
                    continue;
                }
                GetChildren(tag.TagName, subElement, ref tag);
            }
        }

        /// <summary>
        /// A type counts as supported when Transform2PvcDataType maps it to a non-empty string.
        /// </summary>
        public bool DatatypeCheck(string str)
        {
            bool flag = DataTypes.Transform2PvcDataType(str) != string.Empty;
            return flag;
        }

        /// <summary>
        /// Copies supported entries from variables into vmtag.Variables as new VariableVM objects,
        /// so the input tree is left as it was. An unsupported entry is kept only if the recursion
        /// finds at least one supported descendant, and then it keeps only those. A supported entry
        /// is copied without its children.
        /// </summary>
        public void GetSupportDatatypeVminPv800(ObservableCollection<VariableVM> variables, ref VariableVM vmtag)
        {
            foreach (VariableVM vm in variables)
            {
                VariableVM vTag = new VariableVM();
                if (DatatypeCheck(vm.DataType) == false)
                {
                    if (vm.Variables.Count == 0) continue;
                    GetSupportDatatypeVminPv800(vm.Variables, ref vTag);
                    if (vTag.Variables.Count == 0) continue;
                }
                vTag.TagName = vm.TagName;
                vTag.Address = vm.Address;
                vTag.Comment = vm.Comment;
                vTag.DataType = vm.DataType;
                vTag.Access = vm.Access;
                vmtag.Variables.Add(vTag);
            }
        }

        /// <summary>
        /// Runs a full import and appends the results to dataCollection, which is not cleared.
        /// Returns false after showing an error box when the version or target type check fails, or
        /// when an XmlException or InvalidOperationException occurs. isOfflineFile only chooses
        /// which message text to show. Other exception types are not caught here.
        /// </summary>
        public bool ImportTagsFromL5XFile(string filePath,bool isOfflineFile,ref ObservableCollection<VariableVM> dataCollection)
        {
            importedTagData.Clear();
            try
            {
                XElement xleElement;
                // Ignoring the DTD and setting a null resolver means no DTD is processed and no
                // external entities are fetched while the file is read.
                System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings
                {
                    DtdProcessing = System.Xml.DtdProcessing.Ignore,
                    XmlResolver = null
                };
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filePath, readerSettings))
                {
                    xleElement = XElement.Load(reader);
                }
                if (CheckVesion(xleElement) == false)
                {
                    if (isOfflineFile)
                    {
                        System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.OfflineFileCheckL5XVersion, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.CheckL5XVersion, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    } 
                    return false;
                }
                if (CheckTargetType(xleElement) == false)
                {
                    if (isOfflineFile)
                    {
                        System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.OfflineFileCheckL5XTargetType, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.CheckL5XTargetType, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }   
                    return false;
                }
                // I/O tags are read before controller and program tags, and this fixes the order
                // of entries in importedTagData.
                ReadIOTagsFromL5X(xleElement);
                ReadLocalAndGloalTagsFromL5X(xleElement);

                // Applies the same filter as GetSupportDatatypeVminPv800 to the top-level tags. A
                // top-level tag whose type is unsupported is kept only when it has supported
                // members.
                foreach (VariableVM vm in importedTagData)
                {
                    VariableVM vTag = new VariableVM();
                    if (DatatypeCheck(vm.DataType) == false)
                    {
                        if (vm.Variables.Count == 0) continue;
                        GetSupportDatatypeVminPv800(vm.Variables, ref vTag);
                        if (vTag.Variables.Count == 0) continue;
                    }
                    vTag.TagName = vm.TagName;
                    vTag.Address = vm.Address;
                    vTag.Comment = vm.Comment;
                    vTag.DataType = vm.DataType;
                    vTag.Access = vm.Access;
                    dataCollection.Add(vTag);
                }
                
                return true;
            }
            catch (System.Xml.XmlException)
            {
                if (isOfflineFile)
                {
                    System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.OfflineFileFormatIncorrect, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.XmlFileFormatIncorrect, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                return false;
            }
            catch (InvalidOperationException)
            {
                if (isOfflineFile)
                {
                    System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.OfflineFileFormatIncorrect, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(PVcTagEditorPkgStrRes.XmlFileFormatIncorrect, JALROTIX.CommonLibrary.Designtime.SystemInfo.CurrentApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                return false;
            }
        }
    }
}
