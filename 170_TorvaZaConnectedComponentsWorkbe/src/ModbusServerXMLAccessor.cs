/*
 * Reads and writes the XML file that maps controller variables to Modbus server registers, and
 * compares two such files. Writing builds an in-memory DOM from a list of mappings, with one
 * register element per register type that has entries, and saves it to the bound path. Loading
 * parses the file back into mapping objects. Type and array details come from the file when its
 * version is 2.0 or later, and otherwise from the controller variable each entry names. The DOM in
 * the XmlDocument field is shared state: loading replaces it from disk, writing replaces it with a
 * fresh tree, and UpdateVA and ClearVA edit whichever tree is current, reading the file only when
 * none is held. CompareMBConfig builds a separate accessor per file and checks that the target is
 * newer and holds matching register and mapping entries.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Each instance is bound to the one file path given to its constructor and holds at most one
    /// parsed DOM of that file at a time. The static comparison methods create a throwaway instance
    /// per file they read.
    /// </summary>
    public class ModbusServerXMLAccessor
    {
        /// <summary>
        /// Element and attribute names of the file layout. The root modbusServer carries Version
        /// and holds modbusRegister elements named by register type. Each of those holds mapping
        /// elements with variable, parent, dataType, address and optional va attributes. Each
        /// mapping has an MBVarInfo child carrying ElemType, SubElemType and DataTypeSize. Array
        /// types add an MBArrayInfo with ArrayDimension, holding one MBArrayDimensionInfo per
        /// dimension with Index, Upper and Lower.
        /// </summary>
        public const string MODBUS_SERVER_ELEMENT = "modbusServer";
        public const string MODBUS_VERSION_ATTR = "Version";
        public const string MODBUS_REGISTER_ELEMENT = "modbusRegister";
        public const string MODBUS_REGISTER_NAME_ATTR = "name";
        public const string MODBUS_MAPPING_ELEMENT = "mapping";
        public const string MODBUS_MAPPING_VAR_ATTR = "variable";
        public const string MODBUS_MAPPING_PARENT_ATTR = "parent";
        public const string MODBUS_MAPPING_ADDRESS_ATTR = "address";
        public const string MODBUS_MAPPING_VA_ATTR = "va";
        public const string MODBUS_MAPPING_UNKNOWN_PARENT = "{F3C5471C-AF56-4a82-B3F2-867780634428}";
        public const string MODBUS_MAPPING_DATATYPE_ATTR = "dataType";
        public const string MODBUS_MAPPING_DATATYPE_ELEMENT = "MBVarInfo";
        public const string MODBUS_MAPPING_ELEMTYPE_ATTR = "ElemType";
        public const string MODBUS_MAPPING_SUBELEMTYPE_ATTR = "SubElemType";
        public const string MODBUS_MAPPING_DATASIZE_ATTR = "DataTypeSize";
        public const string MODBUS_MAPPING_ARRAYDIMENSION_ATTR = "ArrayDimension";
        public const string MODBUS_MAPPING_ARRAYTYPE_ELEMENT = "MBArrayInfo";
        public const string MODBUS_MAPPING_ARRAYDIMENSIONINFO_ELEMENT = "MBArrayDimensionInfo";
        public const string MODBUS_MAPPING_ARRAYDIMENSIONINDEX_ATTR = "Index";
        public const string MODBUS_MAPPING_ARRAYDIMENSIONUPPER_ATTR = "Upper";
        public const string MODBUS_MAPPING_ARRAYDIMENSIONLOWER_ATTR = "Lower";
        /// <summary>
        /// A file whose root lacks a Version attribute is treated as 1.0. Only files at 2.0 or
        /// above are read for MBVarInfo details, and every file this class creates is stamped 2.0.
        /// </summary>
        public const string MODBUS_MAPPING_VERSION_1 = "1.0";
        public const string MODBUS_MAPPING_VERSION_2 = "2.0";
        /// <summary>
        /// Backing field for the Logger property, shared by all instances and created on first use.
        /// </summary>
        private static SELDALOR.Logger.CCWLogger logger;
        /// <summary>
        /// The current DOM. It is null until a load or rebuild. It is replaced wholesale by
        /// LoadModbusXmlFile and InitRootElement, and edited in place by UpdateVA and ClearVA.
        /// </summary>
        private XmlDocument XmlDocument;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static SELDALOR.Logger.CCWLogger Logger
        {
            get
            {
                // The logger is created on the first access and reused afterwards.
                if (ModbusServerXMLAccessor.logger == null)
                    ModbusServerXMLAccessor.logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                return ModbusServerXMLAccessor.logger;
            }
        }

        /// <summary>
        /// Path used for every load and save this instance performs; it is set once in the
        /// constructor.
        /// </summary>
        private string MappingFileName { get; set; }

        /// <summary>
        /// Format version of the current file. It starts at 2.0, and LoadModbusXmlFile overwrites
        /// it from the root's Version attribute, so it only gates reading after a load.
        /// </summary>
        private Version MBConfigXmlVersion { get; set; }

        /// <summary>
        /// Gives a LINQ to XML view of the file for the comparison code. It loads the file on first
        /// use and returns null when the file cannot be loaded.
        /// </summary>
        private XElement XmlElemRoot
        {
            get
            {
                // If the first load fails, the field is still null, and the following check
                // returns null instead of converting.
                if (this.XmlDocument == null)
                    this.LoadModbusXmlFile(this.MappingFileName);
                if (this.XmlDocument == null)
                    return (XElement)null;
                // Writes the DOM into a new XDocument, so the returned root belongs to a separate
                // tree and edits to it do not reach the XmlDocument field.
                XDocument xdocument = new XDocument();
                using (XmlWriter writer = xdocument.CreateWriter())
                    this.XmlDocument.WriteTo(writer);
                return xdocument.Root;
            }
        }

        public ModbusServerXMLAccessor(string fileName)
        {
            this.MappingFileName = fileName;
            // Defaults to 2.0 so a freshly created accessor treats the file as carrying type info
            // until a load reads the real version.
            this.MBConfigXmlVersion = new Version(ModbusServerXMLAccessor.MODBUS_MAPPING_VERSION_2);
        }

        /// <summary>
        /// Discards any loaded DOM and starts a new one containing only the root element. Writers
        /// must call this before adding register elements, because
        /// GenerateModbusXmlRegisterElements appends under the document element.
        /// </summary>
        private bool InitRootElement()
        {
            bool flag = false;
            this.XmlDocument = new XmlDocument();
            if (this.XmlDocument != null)
            {
                // Produces the text <modbusServer Version="2.0"></modbusServer>, so new files are
                // always marked with the version that enables type-info reading.
                this.XmlDocument.LoadXml(string.Format("<{0} {1}=\"{2}\"></{0}>", (object)ModbusServerXMLAccessor.MODBUS_SERVER_ELEMENT, (object)ModbusServerXMLAccessor.MODBUS_VERSION_ATTR, (object)ModbusServerXMLAccessor.MODBUS_MAPPING_VERSION_2));
                flag = true;
            }
            else
                ModbusServerXMLAccessor.Logger.Error((object)"Failed to create XmlDocument object");
            return flag;
        }

        /// <summary>
        /// Appends one modbusRegister element per register type that has at least one mapping.
        /// Types with no mappings get no element, and a null table or missing DOM returns false
        /// before anything is added.
        /// </summary>
        private bool GenerateModbusXmlRegisterElements(List<ModbusServerMapping> mappingTable)
        {
            if (this.XmlDocument == null || mappingTable == null)
                return false;
            bool flag = true;
            XmlElement documentElement = this.XmlDocument.DocumentElement;
            // Register elements are written in the enum's declared order, not in the table's
            // order. Within each register, Where keeps the table's order of mappings.
            foreach (ModbusServerRegisterType serverRegisterType in Enum.GetValues(typeof(ModbusServerRegisterType)))
            {
                IEnumerable<ModbusServerMapping> mappings = mappingTable.Where<ModbusServerMapping>((Func<ModbusServerMapping, bool>)(g => g.RegisterType == serverRegisterType));
                // For example, a table with only holding-type entries yields a single register
                // element; the other types are skipped entirely.
                if (mappings.Count<ModbusServerMapping>() > 0)
                {
                    XmlElement root = this.XmlDocument.CreateElement(ModbusServerXMLAccessor.MODBUS_REGISTER_ELEMENT);
                    root.SetAttribute(ModbusServerXMLAccessor.MODBUS_REGISTER_NAME_ATTR, serverRegisterType.ToString());
                    documentElement.AppendChild((XmlNode)root);
                    if (!this.GenerateModbusXmlMappingsElements(this.XmlDocument, mappings, ref root))
                        flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Creates one mapping element per entry, with its attributes and an MBVarInfo child, and
        /// appends each under the given register element.
        /// </summary>
        private bool GenerateModbusXmlMappingsElements(
          XmlDocument xmlDoc,
          IEnumerable<ModbusServerMapping> mappingTable,
          ref XmlElement root)
        {
            bool flag = true;
            foreach (ModbusServerMapping mapping in mappingTable)
            {
                XmlElement xel = xmlDoc.CreateElement(ModbusServerXMLAccessor.MODBUS_MAPPING_ELEMENT);
                xel.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_VAR_ATTR, mapping.VariableName);
                xel.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_PARENT_ATTR, mapping.ParentName);
                xel.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_DATATYPE_ATTR, mapping.VariableDataType);
                xel.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_ADDRESS_ATTR, mapping.ModbusAddress);
                // The va attribute is written only for a non-zero VA, as lowercase hex with a 0x
                // prefix. For example, VA 4096 becomes "0x1000", while VA 0 leaves the attribute
                // out.
                if (mapping.VA != 0U)
                {
                    string str = string.Format("0x{0:x}", (object)mapping.VA);
                    xel.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_VA_ATTR, str);
                }
                // The type element is added after the attributes so that LoadVarTypeInfo can find
                // it as a child node when reading the file back.
                ModbusServerXMLAccessor.GenerateDataTypeElement(xmlDoc, mapping, xel);
                root.AppendChild((XmlNode)xel);
            }
            return flag;
        }

        /// <summary>
        /// Re-reads the file from disk, replacing the current DOM. It then turns every child of
        /// every register element into a ModbusServerMapping appended to the caller's list. The
        /// list is not cleared first, so loading into a non-empty list adds to its contents.
        /// </summary>
        public bool LoadMappingTable(SortableBindingList<ModbusServerMapping> mappingTable)
        {
            bool flag = true;
            // A missing or unreadable file returns false without touching the list.
            if (this.LoadModbusXmlFile(this.MappingFileName))
            {
                try
                {
                    XmlNodeList registerNodes = this.GetModbusRegisterNodes();
                    if (registerNodes != null)
                    {
                        foreach (XmlNode xmlNode in registerNodes)
                        {
                            XmlNodeList childNodes = xmlNode.ChildNodes;
                            if (childNodes.Count > 0)
                            {
                                foreach (XmlNode mappingNode in childNodes)
                                    this.LoadMappingNode(mappingTable, mappingNode);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Entries added before the exception stay in the list; the false result only
                    // reports that the walk stopped early.
                    ModbusServerXMLAccessor.Logger.Error((object)("LoadMappingTable failed :" + ex.Message));
                    flag = false;
                }
            }
            else
                flag = false;
            return flag;
        }

        /// <summary>
        /// Builds one mapping from a file entry by one of three routes. It uses the saved type info
        /// when present and initialized. Failing that, it uses the live controller variable when it
        /// exists, is not deleted and is not a sub-element. Otherwise it uses the raw attributes
        /// with the placeholder type info.
        /// </summary>
        private void LoadMappingNode(SortableBindingList<ModbusServerMapping> mappingTable, XmlNode mappingNode)
        {
            if (mappingTable == null || mappingNode == null)
                return;
            string parentName = string.Empty;
            string dataType = string.Empty;
            string address = string.Empty;
            // Fallback name used only when the entry has no variable attribute.
            string variableName = mappingNode.ToString();
            XmlAttribute varAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_VAR_ATTR];
            XmlAttribute parentAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_PARENT_ATTR];
            XmlAttribute dataTypeAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_DATATYPE_ATTR];
            XmlAttribute addressAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ADDRESS_ATTR];
            if (varAttr != null)
                variableName = varAttr.Value;
            if (parentAttr != null)
            {
                parentName = parentAttr.Value;
                IAcfResource micro800Resource = Micro800Utility.GetMicro800Resource();
                // A plain name (without '@') whose parent differs from the current Micro800
                // resource name, compared case-insensitively, is moved to that resource. For
                // example, variable "Motor1" with parent "OldRes" under resource "Prog" gets
                // parent "Prog". Names containing '@' keep the parent from the file.
                if (!((IEnumerable<char>)variableName).Contains<char>('@') && !parentName.Equals(micro800Resource.Name, StringComparison.CurrentCultureIgnoreCase))
                    parentName = micro800Resource.Name;
            }
            if (dataTypeAttr != null)
                dataType = dataTypeAttr.Value;
            if (addressAttr != null)
                address = addressAttr.Value;
            IMBVarTypeInfo MBVarInfo;
            // Saved type info wins over the live variable, so a 2.0 file keeps the types it was
            // written with.
            if (this.LoadVarTypeInfo(mappingNode, dataType, out MBVarInfo) && MBVarInfo.Initialized)
            {
                // VA is set to 0 on every route here; the va attribute in the file is never read
                // back into the table.
                mappingTable.Add(new ModbusServerMapping(variableName, parentName, dataType, MBVarInfo, address, 0U));
                return;
            }
            // Reached for 1.0 files and for entries whose saved info did not load or is not
            // initialized; the controller project is queried by name and parent.
            IAcfVariable rootVariable = Micro800Utility.GetRootIAcfVariable(variableName, parentName);
            if (rootVariable != null && rootVariable.Status != AcfElementStatus.Deleted && !MappingUtility.IsSubElement(variableName))
            {
                mappingTable.Add(new ModbusServerMapping(dataType, address, rootVariable));
                return;
            }
            // Last resort: MBVarInfo is the placeholder built by LoadVarTypeInfo, with Unknown
            // element types and zero sizes.
            mappingTable.Add(new ModbusServerMapping(variableName, parentName, dataType, MBVarInfo, address, 0U));
        }

        /// <summary>
        /// Returns true only when it built type info from the node. On every other path, out
        /// receives a placeholder so callers always get a non-null value.
        /// </summary>
        private bool LoadVarTypeInfo(
          XmlNode mappingNode,
          string varDataType,
          out IMBVarTypeInfo mbVarInfo)
        {
            bool flag = false;
            // Placeholder with the declared data type, Unknown element and sub-element types, size
            // "0" and no array bounds.
            mbVarInfo = (IMBVarTypeInfo)new MBVariableInfo(varDataType, AcfStandardDataType.Unknown.ToString(), AcfStandardDataType.Unknown.ToString(), "0", "0", (MBArrayDimensionInfo[])null);
            // Version 1.0 files and entries with no child nodes keep the placeholder and return
            // false.
            if (this.IsVarTypeInfoSupported() && mappingNode.HasChildNodes)
            {
                try
                {
                    // The path is relative, so only a direct MBVarInfo child of this mapping
                    // element matches.
                    XmlNode xmlNode = mappingNode.SelectSingleNode(ModbusServerXMLAccessor.MODBUS_MAPPING_DATATYPE_ELEMENT);
                    string elemType = string.Empty;
                    string subElemType = string.Empty;
                    string dataTypeSize = string.Empty;
                    string elemCount = string.Empty;
                    MBArrayDimensionInfo[] arrayDimInfo = (MBArrayDimensionInfo[])null;
                    if (xmlNode != null)
                    {
                        elemType = xmlNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ELEMTYPE_ATTR].Value;
                        subElemType = xmlNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_SUBELEMTYPE_ATTR].Value;
                        dataTypeSize = xmlNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_DATASIZE_ATTR].Value;
                        // Its return value is not used: on failure arrayDimInfo stays null, and
                        // the variable is built as having no array bounds.
                        this.LoadArrayTypeInfo(xmlNode, out arrayDimInfo);
                    }
                    // The element count passed on is the number of dimensions. For example, a
                    // two-dimensional array gives "2", while a non-array leaves it empty.
                    if (arrayDimInfo != null)
                        elemCount = ((IEnumerable<MBArrayDimensionInfo>)arrayDimInfo).Count<MBArrayDimensionInfo>().ToString();
                    mbVarInfo = (IMBVarTypeInfo)new MBVariableInfo(varDataType, elemType, subElemType, dataTypeSize, elemCount, arrayDimInfo);
                    flag = true;
                }
                catch (XPathException ex)
                {
                    ModbusServerXMLAccessor.Logger.DebugFormat("Exception occur when parse <MBVarInfo> node of modbus mapping xml:{0}", new object[1]
                    {
            (object) ex.Message
                    });
                }
            }
            return flag;
        }

        /// <summary>
        /// Reads the array bounds under an MBArrayInfo child. It returns true when there is nothing
        /// to read, with the out array left null, and false only when a parse exception was caught.
        /// </summary>
        private bool LoadArrayTypeInfo(XmlNode dataTypeNode, out MBArrayDimensionInfo[] arrayDimensionInfo)
        {
            arrayDimensionInfo = (MBArrayDimensionInfo[])null;
            if (dataTypeNode != null && dataTypeNode.HasChildNodes)
            {
                try
                {
                    XmlNode xmlNode = dataTypeNode.SelectSingleNode(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYTYPE_ELEMENT);
                    if (xmlNode != null)
                    {
                        int dimensionCount = Utility.IntParse(xmlNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSION_ATTR].Value);
                        // A count of zero or less leaves the out array null, the same as a
                        // non-array.
                        if (dimensionCount > 0)
                        {
                            arrayDimensionInfo = new MBArrayDimensionInfo[dimensionCount];
                            for (int index = 0; index < dimensionCount; ++index)
                            {
                                long upperValue = 0;
                                long lowerValue = 0;
                                // A dimension with no matching Index entry leaves its slot null.
                                // For example, ArrayDimension="2" with Index 0 (Upper 9, Lower 0)
                                // and Index 1 (Upper 3, Lower 1) fills slot 0 with (9, 0) and slot
                                // 1 with (3, 1).
                                if (this.LoadArrayDimensionInfo(xmlNode, index, out upperValue, out lowerValue))
                                    arrayDimensionInfo[index] = new MBArrayDimensionInfo(upperValue, lowerValue);
                            }
                        }
                    }
                    return true;
                }
                catch (XPathException ex)
                {
                    ModbusServerXMLAccessor.Logger.DebugFormat("Exception occur when parse <MBArrayInfo> node of modbus mapping xml:{0}", new object[1]
                    {
            (object) ex.Message
                    });
                    return false;
                }
                catch (ArgumentException ex)
                {
                    ModbusServerXMLAccessor.Logger.DebugFormat("Exception occur when parsing array dimension count value of modbus mapping xml:{0}", new object[1]
                    {
            (object) ex.Message
                    });
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Scans the MBArrayDimensionInfo children for the first whose Index equals the requested
        /// index and returns its bounds. It returns false when none matches, leaving both bounds at
        /// 0.
        /// </summary>
        private bool LoadArrayDimensionInfo(
          XmlNode arrayDataTypeNode,
          int index,
          out long upperValue,
          out long lowerValue)
        {
            upperValue = 0L;
            lowerValue = 0L;
            if (arrayDataTypeNode != null && arrayDataTypeNode.HasChildNodes)
            {
                try
                {
                    foreach (XmlNode childNode in arrayDataTypeNode.ChildNodes)
                    {
                        // The scan restarts for each index, so reading n dimensions walks the
                        // children up to n times, and child order in the file does not matter.
                        if (childNode != null && Utility.IntParse(childNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONINDEX_ATTR].Value) == index)
                        {
                            string upperText = childNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONUPPER_ATTR].Value;
                            string lowerText = childNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONLOWER_ATTR].Value;
                            // Each bound falls back to 0 on its own, so a bad Upper does not
                            // discard a good Lower; the match still returns true.
                            try
                            {
                                upperValue = Utility.Int64Parse(upperText);
                            }
                            catch (Exception)
                            {
                                upperValue = 0L;
                            }
                            try
                            {
                                lowerValue = Utility.Int64Parse(lowerText);
                            }
                            catch (Exception)
                            {
                                lowerValue = 0L;
                            }
                            return true;
                        }
                    }
                }
                catch (XPathException ex)
                {
                    ModbusServerXMLAccessor.Logger.DebugFormat("Exception occur when parse <MBArrayDimensionInfo> node of modbus mapping xml:{0}", new object[1]
                    {
            (object) ex.Message
                    });
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when a version is set and it is 2.0 or higher. For example, "1.0" gives false
        /// and "2.1" gives true.
        /// </summary>
        private bool IsVarTypeInfoSupported()
        {
            return !(this.MBConfigXmlVersion == (Version)null) && this.MBConfigXmlVersion >= new Version(ModbusServerXMLAccessor.MODBUS_MAPPING_VERSION_2);
        }

        /// <summary>
        /// Overwrites the bound file with a root-only document stamped 2.0; the results of both
        /// steps are not reported to the caller.
        /// </summary>
        public void CreateEmptyMBConfigFile()
        {
            this.InitRootElement();
            this.SaveTo(this.MappingFileName);
        }

        /// <summary>
        /// Rebuilds the whole file from the given list, discarding any DOM loaded earlier, and
        /// saves it to the bound path. Save exceptions propagate to the caller; the other failures
        /// are logged and return false.
        /// </summary>
        public bool WriteMappingTableToFile(List<ModbusServerMapping> mappingTable)
        {
            bool flag = true;
            if (this.InitRootElement())
            {
                if (this.GenerateModbusXmlRegisterElements(mappingTable))
                {
                    flag = this.SaveTo(this.MappingFileName);
                }
                else
                {
                    flag = false;
                    ModbusServerXMLAccessor.Logger.ErrorFormat("Failed to save modbus mapping table to {0}: Error in generating XML elements", new object[1]
                    {
            (object) this.MappingFileName
                    });
                }
            }
            else
            {
                flag = false;
                ModbusServerXMLAccessor.Logger.ErrorFormat("Failed to save modbus mapping table to {0}: Error in XML dom", new object[1]
                {
          (object) this.MappingFileName
                });
            }
            return flag;
        }

        /// <summary>
        /// Saves the current DOM. It returns false without writing when no DOM is held or the path
        /// is null.
        /// </summary>
        private bool SaveTo(string fileName)
        {
            bool flag = false;
            if (this.XmlDocument != null)
            {
                try
                {
                    if (fileName != null)
                    {
                        this.XmlDocument.Save(fileName);
                        flag = true;
                    }
                }
                catch (Exception ex)
                {
                    ModbusServerXMLAccessor.Logger.ErrorFormat("Failed to save modbus mapping file {0}:\r\n{1}", new object[2]
                    {
            (object) (fileName == null ? string.Empty : fileName),
            (object) ex
                    });
                    // After logging, the exception is rethrown, so callers of SaveTo see I/O
                    // errors as exceptions, never as a false result.
                    throw;
                }
            }
            return flag;
        }

        /// <summary>
        /// Finds the first table entry whose name, parent, data type and address all equal the
        /// given strings exactly. Comparison is ordinal and case-sensitive, and the result is null
        /// when nothing matches.
        /// </summary>
        private static ModbusServerMapping FindMappingItem(
          IEnumerable<ModbusServerMapping> mappingTable,
          string varName,
          string varParent,
          string varDataType,
          string mbAddr)
        {
            if (mappingTable == null)
                return (ModbusServerMapping)null;
            IEnumerable<ModbusServerMapping> source = mappingTable.Where<ModbusServerMapping>((Func<ModbusServerMapping, bool>)(mappingItem => mappingItem.VariableName == varName && mappingItem.ParentName == varParent && mappingItem.VariableDataType == varDataType && mappingItem.ModbusAddress == mbAddr));
            if (source != null)
                return source.FirstOrDefault<ModbusServerMapping>();
            return (ModbusServerMapping)null;
        }

        /// <summary>
        /// Writes each matching table entry's VA into the held DOM and saves the file. The file is
        /// read only if no DOM is held, so this acts on whatever the last load or write left in
        /// memory. A null table returns false without saving.
        /// </summary>
        public bool UpdateVA(IEnumerable<ModbusServerMapping> mappingTable)
        {
            bool flag = true;
            // For example, after WriteMappingTableToFile the same instance updates the tree it
            // just wrote, without re-reading the file.
            if (this.XmlDocument == null)
                flag = this.LoadModbusXmlFile(this.MappingFileName);
            if (mappingTable == null)
                flag = false;
            if (flag)
            {
                XmlNodeList registerNodes = this.GetModbusRegisterNodes();
                if (registerNodes != null)
                {
                    foreach (XmlNode xmlNode in registerNodes)
                    {
                        XmlNodeList childNodes = xmlNode.ChildNodes;
                        if (childNodes != null)
                        {
                            foreach (XmlNode mappingNode in childNodes)
                            {
                                XmlAttribute varAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_VAR_ATTR];
                                XmlAttribute parentAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_PARENT_ATTR];
                                XmlAttribute dataTypeAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_DATATYPE_ATTR];
                                XmlAttribute vaAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_VA_ATTR];
                                XmlAttribute addressAttr = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_ADDRESS_ATTR];
                                // Every mapping element gets a va attribute, even one with no
                                // matching table entry; in that case the attribute stays empty.
                                if (vaAttr == null)
                                {
                                    vaAttr = this.XmlDocument.CreateAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_VA_ATTR);
                                    mappingNode.Attributes.Append(vaAttr);
                                }
                                if (varAttr != null && parentAttr != null && (addressAttr != null && dataTypeAttr != null))
                                {
                                    ModbusServerMapping mappingItem = ModbusServerXMLAccessor.FindMappingItem(mappingTable, varAttr.Value, parentAttr.Value, dataTypeAttr.Value, addressAttr.Value);
                                    if (mappingItem != null)
                                        vaAttr.Value = string.Format("0x{0:x}", (object)mappingItem.VA);
                                }
                            }
                        }
                    }
                    // Saving happens only when the root is a modbusServer element; otherwise no
                    // file is written and true is returned.
                    flag = this.SaveTo(this.MappingFileName);
                }
            }
            return flag;
        }

        /// <summary>
        /// Blanks every existing va attribute in the held DOM, loading the file first if none is
        /// held, and saves it.
        /// </summary>
        public bool ClearVA()
        {
            bool flag = true;
            if (this.XmlDocument == null)
                flag = this.LoadModbusXmlFile(this.MappingFileName);
            if (flag)
            {
                XmlNodeList registerNodes = this.GetModbusRegisterNodes();
                if (registerNodes != null)
                {
                    foreach (XmlNode xmlNode in registerNodes)
                    {
                        XmlNodeList childNodes = xmlNode.ChildNodes;
                        if (childNodes != null)
                        {
                            foreach (XmlNode mappingNode in childNodes)
                            {
                                XmlAttribute attribute = mappingNode.Attributes[ModbusServerXMLAccessor.MODBUS_MAPPING_VA_ATTR];
                                if (attribute != null)
                                    attribute.Value = string.Empty;
                            }
                        }
                    }
                    flag = this.SaveTo(this.MappingFileName);
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns the children of the root element when it is named modbusServer, and null
        /// otherwise. The list is live, so the VA methods edit the DOM directly through it.
        /// </summary>
        private XmlNodeList GetModbusRegisterNodes()
        {
            XmlNodeList xmlNodeList = (XmlNodeList)null;
            if (this.XmlDocument != null)
            {
                XmlNode xmlNode = this.XmlDocument.SelectSingleNode(ModbusServerXMLAccessor.MODBUS_SERVER_ELEMENT);
                if (xmlNode != null)
                    xmlNodeList = xmlNode.ChildNodes;
            }
            return xmlNodeList;
        }

        /// <summary>
        /// Two register elements are equal when their name attributes match and their mapping lists
        /// match under CompareMappingEntries. A missing name on either side gives false.
        /// </summary>
        private static bool CompareRegisterNode(XElement src, XElement target, bool checkVA)
        {
            bool flag = false;
            if (src != null && target != null)
            {
                XAttribute srcNameAttr = src.Attribute((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_NAME_ATTR);
                XAttribute targetNameAttr = target.Attribute((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_NAME_ATTR);
                if (srcNameAttr != null && targetNameAttr != null && srcNameAttr.Value == targetNameAttr.Value)
                {
                    IEnumerable<XElement> xeDestMapEntries = target.Elements((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_ELEMENT);
                    flag = ModbusServerXMLAccessor.CompareMappingEntries(src.Elements((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_ELEMENT), xeDestMapEntries, checkVA);
                }
            }
            return flag;
        }

        /// <summary>
        /// Checks that every source mapping has a target mapping with the same variable, parent and
        /// address, and, with checkVA, that the first such target has a non-blank va. The data type
        /// is not compared.
        /// </summary>
        private static bool CompareMappingEntries(
          IEnumerable<XElement> xeSrcMapEntries,
          IEnumerable<XElement> xeDestMapEntries,
          bool checkVA)
        {
            // Equal counts are required first, because the lookup below runs only from source to
            // target.
            if (xeSrcMapEntries == null || xeDestMapEntries == null || xeSrcMapEntries.Count<XElement>() != xeDestMapEntries.Count<XElement>())
                return false;
            bool flag = true;
            foreach (XElement xeSrcMapEntry in xeSrcMapEntries)
            {
                XAttribute varNameAttr = xeSrcMapEntry.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_VAR_ATTR);
                XAttribute parentNameAttr = xeSrcMapEntry.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_PARENT_ATTR);
                XAttribute mbAddrAttr = xeSrcMapEntry.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_ADDRESS_ATTR);
                if (varNameAttr != null && parentNameAttr != null && mbAddrAttr != null)
                {
                    // Matching is by lookup, not one-to-one. For example, sources [A, A] against
                    // targets [A, B] pass, since both A entries find the same target.
                    IEnumerable<XElement> source = xeDestMapEntries.Where<XElement>((Func<XElement, bool>)(elem =>
                        elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_VAR_ATTR) != null && elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_VAR_ATTR).Value == varNameAttr.Value
                        && elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_PARENT_ATTR) != null && elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_PARENT_ATTR).Value == parentNameAttr.Value
                        && elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_ADDRESS_ATTR) != null && elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_ADDRESS_ATTR).Value == mbAddrAttr.Value));
                    if (source != null && source.Count<XElement>() > 0)
                    {
                        if (checkVA)
                        {
                            // Only the first matching target is checked for a VA, even when
                            // several targets share the same key.
                            XAttribute xeDestMapEntryAttr = source.FirstOrDefault<XElement>().Attribute((XName)ModbusServerXMLAccessor.MODBUS_MAPPING_VA_ATTR);
                            if (xeDestMapEntryAttr == null || xeDestMapEntryAttr.Value.Trim().Length == 0)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        flag = false;
                        break;
                    }
                }
                else
                    ModbusServerXMLAccessor.Logger.DebugFormat("Attribute absent from MB mapping item: {0}", new object[1]
                    {
            (object) xeSrcMapEntry.ToString()
                    });
            }
            return flag;
        }

        /// <summary>
        /// True when the target file exists, is newer than the source, and holds every named source
        /// register with matching mappings and no extra registers. A missing source with an empty
        /// target also counts as a match.
        /// </summary>
        public static bool CompareMBConfig(string src, string target, bool checkVA)
        {
            bool flag = false;
            if (!File.Exists(target))
                return false;
            // This case needs no timestamp or content check.
            if (!File.Exists(src) && MappingUtility.IsEmptyMBConfigFile(target))
            {
                flag = true;
            }
            else
            {
                flag = true;
                // The source must be strictly older than the target. If the target is older or has
                // the same write time, the result is false without reading either file.
                if (File.GetLastWriteTime(src) < File.GetLastWriteTime(target))
                {
                    XElement srcRoot = new ModbusServerXMLAccessor(src).XmlElemRoot;
                    XElement targetRoot = new ModbusServerXMLAccessor(target).XmlElemRoot;
                    if (srcRoot == null || targetRoot == null)
                        return false;
                    IEnumerable<XElement> srcRegisters = srcRoot.Elements((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_ELEMENT);
                    IEnumerable<XElement> targetRegisters = targetRoot.Elements((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_ELEMENT);
                    // A source with no register elements skips the content check and returns true
                    // as long as the timestamp test passed.
                    if (srcRegisters != null && srcRegisters.Count<XElement>() > 0)
                    {
                        foreach (XElement xeSrcRgstrEntry in srcRegisters)
                        {
                            XAttribute registerNameAttr = xeSrcRgstrEntry.Attribute((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_NAME_ATTR);
                            if (registerNameAttr != null)
                            {
                                IEnumerable<XElement> xeDestRgstrEntries = targetRegisters.Where<XElement>((Func<XElement, bool>)(elem =>
                                    elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_NAME_ATTR) != null && elem.Attribute((XName)ModbusServerXMLAccessor.MODBUS_REGISTER_NAME_ATTR).Value == registerNameAttr.Value));
                                if (xeDestRgstrEntries != null && xeDestRgstrEntries.Count<XElement>() > 0)
                                {
                                    if (ModbusServerXMLAccessor.CompareRegisterNode(xeSrcRgstrEntry, xeDestRgstrEntries.FirstOrDefault<XElement>(), checkVA))
                                        continue;
                                    flag = false;
                                    break;
                                }
                                flag = false;
                                break;
                            }
                            // A source register without a name is logged and skipped; it does not
                            // fail the comparison.
                            ModbusServerXMLAccessor.Logger.Debug((object)"Name attribute absent from <modbusRegister> node");
                        }
                        // The count check catches target registers that no source register asked
                        // for. For example, a 2-register source against a 3-register target gives
                        // false, even when both source registers match.
                        if (flag && srcRegisters.Count<XElement>() < targetRegisters.Count<XElement>())
                            flag = false;
                    }
                }
                else
                    flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Adds the MBVarInfo child read back by LoadVarTypeInfo. All three attributes are always
        /// written, as empty strings when the mapping has no type info, and bounds are added only
        /// for array element types.
        /// </summary>
        private static void GenerateDataTypeElement(
          XmlDocument xmlDoc,
          ModbusServerMapping mapping,
          XmlElement xel)
        {
            XmlElement element = xmlDoc.CreateElement(ModbusServerXMLAccessor.MODBUS_MAPPING_DATATYPE_ELEMENT);
            string elemType = string.Empty;
            string subElemType = string.Empty;
            string dataTypeSize = string.Empty;
            if (mapping.MBVarInfo != null)
            {
                elemType = mapping.MBVarInfo.ElemDataType.ToString();
                subElemType = mapping.MBVarInfo.SubElemDataType.ToString();
                dataTypeSize = mapping.MBVarInfo.DataTypeSize.ToString();
            }
            else
                ModbusServerXMLAccessor.Logger.DebugFormat("null reference of ModbusServerMapping.MBVarInfo: {0},{1}", new object[2]
                {
          (object) mapping.VariableName,
          (object) mapping.ModbusAddress
                });
            element.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_ELEMTYPE_ATTR, elemType);
            element.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_SUBELEMTYPE_ATTR, subElemType);
            element.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_DATASIZE_ATTR, dataTypeSize);
            // Only reached with non-null type info, which GenerateArrayTypeElement relies on when
            // it reads the dimension count in its loop.
            if (mapping.MBVarInfo != null && mapping.MBVarInfo.ElemDataType == AcfStandardDataType.AnyArray)
                ModbusServerXMLAccessor.GenerateArrayTypeElement(xmlDoc, mapping, element);
            xel.AppendChild((XmlNode)element);
        }

        /// <summary>
        /// Writes the ArrayDimension count and one MBArrayDimensionInfo child per dimension,
        /// indexed from 0. LoadArrayTypeInfo reads these back in the same shape.
        /// </summary>
        private static void GenerateArrayTypeElement(
          XmlDocument xmlDoc,
          ModbusServerMapping mapping,
          XmlElement xel)
        {
            XmlElement root = xmlDoc.CreateElement(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYTYPE_ELEMENT);
            string str = string.Empty;
            if (mapping.MBVarInfo != null && mapping.MBVarInfo.ArrayDimensionInfo != null)
                str = mapping.MBVarInfo.ArrayDimension.ToString();
            else
                ModbusServerXMLAccessor.Logger.DebugFormat("null reference of ModbusServerMapping.MBVarInfo: {0},{1}", new object[2]
                {
          (object) mapping.VariableName,
          (object) mapping.ModbusAddress
                });
            root.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSION_ATTR, str);
            // For example, a two-dimensional array yields ArrayDimension="2" with children Index 0
            // and Index 1.
            for (int indexNum = 0; indexNum < mapping.MBVarInfo.ArrayDimension; ++indexNum)
                ModbusServerXMLAccessor.GenerateArrayInfoElement(xmlDoc, mapping, root, indexNum);
            xel.AppendChild((XmlNode)root);
        }

        /// <summary>
        /// Writes one dimension's Index, Upper and Lower as decimal strings. For example, index 0
        /// with bounds 9 and 0 becomes Index="0" Upper="9" Lower="0", which LoadArrayDimensionInfo
        /// parses back as longs.
        /// </summary>
        private static void GenerateArrayInfoElement(
          XmlDocument xmlDoc,
          ModbusServerMapping mapping,
          XmlElement xel,
          int indexNum)
        {
            XmlElement root = xmlDoc.CreateElement(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONINFO_ELEMENT);
            string indexText = string.Empty;
            string upperText = string.Empty;
            string lowerText = string.Empty;
            if (mapping.MBVarInfo != null && mapping.MBVarInfo.ArrayDimensionInfo != null)
            {
                indexText = indexNum.ToString();
                upperText = mapping.MBVarInfo.ArrayDimensionInfo[indexNum].Upper.ToString();
                lowerText = mapping.MBVarInfo.ArrayDimensionInfo[indexNum].Lower.ToString();
            }
            else
                ModbusServerXMLAccessor.Logger.DebugFormat("null reference of ModbusServerMapping.MBVarInfo: {0},{1}", new object[2]
                {
          (object) mapping.VariableName,
          (object) mapping.ModbusAddress
                });
            root.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONINDEX_ATTR, indexText);
            root.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONUPPER_ATTR, upperText);
            root.SetAttribute(ModbusServerXMLAccessor.MODBUS_MAPPING_ARRAYDIMENSIONLOWER_ATTR, lowerText);
            xel.AppendChild((XmlNode)root);
        }

        /// <summary>
        /// Replaces the current DOM with the file's contents and records its format version. On a
        /// load failure the DOM becomes null and false is returned.
        /// </summary>
        private bool LoadModbusXmlFile(string fileName)
        {
            bool flag = true;
            // The field is overwritten even on failure, so a failed reload drops any DOM held
            // before.
            this.XmlDocument = MappingUtility.LoadXmlFile(fileName);
            if (this.XmlDocument == null)
            {
                ModbusServerXMLAccessor.Logger.DebugFormat("Failed to load modbus mapping configuration file {0}", new object[1]
                {
          (object) fileName
                });
                flag = false;
            }
            else
            {
                XmlAttribute attribute = this.XmlDocument.DocumentElement.Attributes[ModbusServerXMLAccessor.MODBUS_VERSION_ATTR];
                // Without a Version attribute the file is taken as 1.0, which turns off reading of
                // MBVarInfo details. A malformed value makes the Version constructor throw, and
                // that exception leaves this method.
                if (attribute == null)
                    this.MBConfigXmlVersion = new Version(ModbusServerXMLAccessor.MODBUS_MAPPING_VERSION_1);
                else
                    this.MBConfigXmlVersion = new Version(attribute.Value);
            }
            return flag;
        }
    }
}
