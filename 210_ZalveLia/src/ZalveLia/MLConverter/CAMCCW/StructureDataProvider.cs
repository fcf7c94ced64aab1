/*
 * Builds CCW data type definitions for the MicroLogix structs and arrays from an XML resource and
 * tracks them inside a converted project. The static side loads
 * CCWProjectTemplateResource.StructDefination once into the shared xmlDoc and reads its
 * root/Struct and root/Array nodes, taking struct names from the ElementNameMapping singleton.
 * MappingNameProvider.GetStructureDefinitions uses this side to assemble the full set. The
 * instance side needs XmlProject set first: the setter appends that set to the project's DataTypes
 * and caches it in ProjectDataTypes, which the struct lookup properties then search by mapped
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Globalization;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// This class use for get the data for struct from ToolSupport.xml
    /// </summary>
    public class StructureDataProvider
    {
        /// <summary>
        /// To minimize typing mistakes.
        /// </summary>
        public const string PlsNode = "Pls";
        public const string RiNode = "Ri";
        public const string RixNode = "Rix";
        public const string PidNode = "Pid";
        public const string MgNode = "Mg";
        public const string TimerNode = "Timer";
        public const string CounterNode = "Counter";
        public const string ControlNode = "Control";

        /// <summary>
        /// XML node names
        /// </summary>
        private Project xmlProject;
        /// <summary>
        /// These are child element names read from each data node in GetElements. XPath matching is
        /// exact, so the XML must use this casing.
        /// </summary>
        private const string NameValue = "NameValue";
        private const string StringSize = "StringSize";
        private const string DataType = "DataType";
        private const string ArrayLength = "ArrayLen";
        private const string Comment = "Comment";
        private const string Order = "order";
        private const string TokenArrayID = "TokenArrayID";
        private const string TokenBitID = "TokenBitID";
        /// <summary>
        /// Access value given to every definition built here, whether struct or array.
        /// </summary>
        private const string UserDefinedAccess = "UserDefined";
        private const string Lower = "Lower";
        private const string Upper = "Upper";

        /// <summary>
        /// A dictionary of structure names. It is filled by SetStructNames.
        /// First value is like "Pls" (as in MicroLogix project), second value is the corresponding CCW struct name.
        /// </summary>
        private static Dictionary<string, string> structName;

        /// <summary>
        /// Project data types
        /// </summary>
        public ProjectDataTypesDataType[] ProjectDataTypes;

        /// <summary>
        /// xml file
        /// </summary>
        private static XmlDocument xmlDoc;

        /// <summary>
        /// Get array definition form xml string
        /// </summary>
        /// <param name="arrayName">The name of the array to look for data in.</param>
        /// <returns>The array definition.</returns>        
        public static ProjectDataTypesDataType GetArrayDefinition(string arrayName)
        {
            // Each field is a separate XPath lookup under root/Array[@name = arrayName]. An
            // unknown arrayName gives empty strings for every field rather than null, so a
            // definition with an empty Name is still returned. The Name comes from the NameValue
            // element, not from arrayName.
            String arrayComment = GetXmlForArray(arrayName, "Comment");

            //Get value from xml file
            ProjectDataTypesDataTypeArrayDimension dimension = new ProjectDataTypesDataTypeArrayDimension
            {
                Lower = StructureDataProvider.GetXmlForArray(arrayName, "Lower"),
                Upper = StructureDataProvider.GetXmlForArray(arrayName, "Upper")
            };
            //Set value to raw 
            ProjectDataTypesDataTypeArray rawArray = new ProjectDataTypesDataTypeArray
            {
                Order = StructureDataProvider.GetXmlForArray(arrayName, "order"),
                DataType = GetXmlForArray(arrayName, "DataType"),
                Dimension = new[] { dimension },
                StringSize = StructureDataProvider.GetXmlForArray(arrayName, "StringSize")
            };

            // The definition holds exactly one array entry with one dimension. Lower and Upper
            // stay as the strings read from the XML and are not parsed.
            ProjectDataTypesDataType arrayDef = new ProjectDataTypesDataType
            {
                Name = StructureDataProvider.GetXmlForArray(arrayName, "NameValue"),
                Array = new[] { rawArray },
                Access = UserDefinedAccess,
                Comment = arrayComment
            };

            return arrayDef;
        }

        /// <summary>
        /// Set the structure names
        /// </summary>
        private static void SetStructNames()
        {
            // The table is rebuilt from scratch on every call, so it reflects the current
            // ElementNameMapping names. Each value becomes the Name of the generated struct.
            structName = new Dictionary<string, string>()
            {
                { ControlNode, Singleton<Mapping.ElementNameMapping>.Instance.ControlStructName },
                { CounterNode, Singleton<Mapping.ElementNameMapping>.Instance.CounterStructName },
                { TimerNode, Singleton<Mapping.ElementNameMapping>.Instance.TimerStructName },
                { MgNode, Singleton<Mapping.ElementNameMapping>.Instance.MgStructName },
                { PlsNode, Singleton<Mapping.ElementNameMapping>.Instance.PlsStructName },
                { PidNode, Singleton<Mapping.ElementNameMapping>.Instance.PidStructName },
                { RiNode, Singleton<Mapping.ElementNameMapping>.Instance.RiStructName },
                { RixNode, Singleton<Mapping.ElementNameMapping>.Instance.RixStructName }
            };
        }

        /// <summary>
        /// Get struct definition form xml file
        /// </summary>
        /// <param name="node">Structure node.</param>
        /// <remarks>Parse xml file from ToolSupport.xml</remarks>
        public static ProjectDataTypesDataType GetStructureDefinition(string node)
        {
            // Rebuilding the table here means the method needs no setup. A node outside the eight
            // constants returns null instead of a definition.
            SetStructNames();
            if (!structName.ContainsKey(node))
                return null;

            string structComment;
            //Get elements from ToolSupport.xml and add to Struct
            List<ProjectDataTypesDataTypeStructVariable> elements = GetElements(node, out structComment);
            //Initialize array to variable
            ProjectDataTypesDataTypeStruct[] variable = new ProjectDataTypesDataTypeStruct[1];
            // The definition always wraps a single ProjectDataTypesDataTypeStruct holding all
            // elements in XML document order.
            variable[0] = new ProjectDataTypesDataTypeStruct
            {
                Variable = elements.ToArray()
            };

            //Add variable and name to customDataType 
            ProjectDataTypesDataType structDefinition = new ProjectDataTypesDataType
            {
                Name = structName[node],
                Struct = variable,
                Access = UserDefinedAccess,
                Comment = structComment
            };

            return structDefinition;
        }

        public static bool IsStructByName(string dataTypeName)
        {
            // This static check needs no project. It compares exactly and case-sensitively with
            // the eight mapped struct names, so a name differing only in casing returns false.
            return dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.ControlStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.CounterStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.TimerStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.PidStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.MgStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.PlsStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.RiStructName
                || dataTypeName == Singleton<Mapping.ElementNameMapping>.Instance.RixStructName;
        }

        /// <summary>
        /// Set Project ML1000 from project CCW
        /// </summary>
        public Project XmlProject
        {
            // Assigning runs GetProjectTypes at once, which changes the given project's DataTypes.
            // Every struct property below reads the ProjectDataTypes filled here.
            set
            {
                xmlProject = value;
                GetProjectTypes();
            }
        }

        public ProjectDataTypesDataType TimerStruct
        {
            //Find "Timer" value in project
            get
            {
                // Each access searches the cached ProjectDataTypes again and returns the first
                // type whose Name exactly equals the mapped timer name, or null. The project's own
                // types come before the appended ones, so a project type with the same name is
                // found instead of the generated one.
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.TimerStructName));
            }
        }

        /// <summary>
        /// Find counter value in the project data types
        /// </summary>
        private ProjectDataTypesDataType CounterStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.CounterStructName));
            }
        }

        /// <summary>
        /// Find control value in the project data types
        /// </summary>
        private ProjectDataTypesDataType CountrolStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.ControlStructName));
            }
        }

        /// <summary>
        /// Find Pid value in the project data types
        /// </summary>
        private ProjectDataTypesDataType PidStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.PidStructName));
            }
        }

        private ProjectDataTypesDataType MgStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.MgStructName));
            }
        }

        private ProjectDataTypesDataType PlsStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.PlsStructName));
            }
        }

        /// <summary>
        /// Find Ri value in 'DataTypes' in xml file of CCW
        /// </summary>
        private ProjectDataTypesDataType RiStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.RiStructName));
            }
        }

        private ProjectDataTypesDataType RixStruct
        {
            get
            {
                return ProjectDataTypes.FirstOrDefault(v => v.Name.Equals(Singleton<Mapping.ElementNameMapping>.Instance.RixStructName));
            }
        }

        /// <summary>
        /// Check whether dataTypeName is struct
        /// </summary>
        /// <param name="dataTypeName">Data type name</param>
        public bool IsStructDataType(string dataTypeName)
        {
            // Unlike IsStructByName, this compares against the Name of each struct found in
            // ProjectDataTypes. Every property is dereferenced, so all eight must be present,
            // which IsNullStruct reports.
            return dataTypeName.Equals(this.TimerStruct.Name) || dataTypeName.Equals(this.CounterStruct.Name) || dataTypeName.Equals(this.CountrolStruct.Name) || dataTypeName.Equals(this.PidStruct.Name) || dataTypeName.Equals(this.MgStruct.Name) || dataTypeName.Equals(this.PlsStruct.Name) || dataTypeName.Equals(this.RiStruct.Name) || dataTypeName.Equals(this.RixStruct.Name);
        }

        /// <summary>
        /// Get current struct value
        /// </summary>
        /// <param name="dataTypeName">Data type name</param>
        public ProjectDataTypesDataType GetCurrentStruct(string dataTypeName)
        {
            // The structs are tested in a fixed order: timer, counter, control, PID, MG, PLS, RI,
            // RIX. The first whose name equals dataTypeName exactly is returned, and each test and
            // return re-runs that property's search. An unmatched name returns null, and all eight
            // structs must exist.
            if (dataTypeName.Equals(this.TimerStruct.Name))
                return this.TimerStruct;

            if (dataTypeName.Equals(this.CounterStruct.Name))
                return this.CounterStruct;

            if (dataTypeName.Equals(this.CountrolStruct.Name))
                return this.CountrolStruct;

            if (dataTypeName.Equals(this.PidStruct.Name))
                return this.PidStruct;

            if (dataTypeName.Equals(this.MgStruct.Name))
                return this.MgStruct;

            if (dataTypeName.Equals(this.PlsStruct.Name))
                return this.PlsStruct;

            if (dataTypeName.Equals(this.RiStruct.Name))
                return this.RiStruct;

            if (dataTypeName.Equals(this.RixStruct.Name))
                return this.RixStruct;

            return null;
        }

        /// <summary>
        /// Check whether project is include struct or not
        /// </summary>
        public bool IsNullStruct()
        {
            //Check whether any of the structs is missing
            return this.TimerStruct == null || this.CounterStruct == null || this.CountrolStruct == null || this.PidStruct == null || this.MgStruct == null || this.PlsStruct == null || this.RiStruct == null || this.RixStruct == null;
        }

        /// <summary>
        /// Get project data type
        /// </summary>
        private void GetProjectTypes()
        {
            // The project's own data types are kept first and the generated definitions are
            // appended after them. A null DataTypes starts from an empty list. No duplicate check
            // is made, so setting XmlProject twice on the same project adds a second copy of every
            // generated type.
            List<ProjectDataTypesDataType> types_list = new List<ProjectDataTypesDataType>();
            if (xmlProject.DataTypes != null)
            {
                types_list = xmlProject.DataTypes.ToList();
            }
            types_list.AddRange(MappingNameProvider.GetStructureDefinitions());
            xmlProject.DataTypes = types_list.ToArray();
            // ProjectDataTypes refers to the same array that is now stored in the project.
            ProjectDataTypes = xmlProject.DataTypes;
        }

        /// <summary>
        /// Get xmlNode Value by dataValue
        /// </summary>
        /// <param name="node">node</param>
        /// <param name="dataValue">data</param>
        private static string GetNodeValue(XmlNode node, string dataValue)
        {
            // A null node or a missing child both give an empty string, never null.
            if (node != null)
            {
                XmlNode xmlNode = node.SelectSingleNode(dataValue);
                if (xmlNode == null) return string.Empty;
                return xmlNode.InnerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// Number of values of each structure type.
        /// </summary>
        public static readonly Dictionary<MicroLogix1000Parser.MicroLogixVariableType, int> StructValueCount = new Dictionary<MicroLogix1000Parser.MicroLogixVariableType, int>
        {
            {  MicroLogix1000Parser.MicroLogixVariableType.Pls , 4 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Mg , 25 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Pid , 21 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Timer , 3 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Control , 3 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Counter , 3 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Ri , 19 },
            {  MicroLogix1000Parser.MicroLogixVariableType.Rix , 24 }
        };

        /// <summary>
        /// Get xml value array from xml file
        /// </summary>
        /// <param name="arrayName">Array name</param>
        /// <param name="item">item</param>
        private static string GetXmlForArray(string arrayName, string item)
        {
            // The XML is loaded lazily on first use and then shared by every later call. The
            // result is the inner text of the item child under the named Array node, or an empty
            // string when either node is missing.
            if (xmlDoc == null)
            {
                GetXmlDocument();
            }
            string xmlValue = string.Empty;
            if (xmlDoc == null)
            {
                return null;
            }
            // Matching on the name attribute is exact. If several Array nodes share a name,
            // SelectSingleNode takes the first.
            XmlNode arrayNode = xmlDoc.SelectSingleNode("root/Array[@name = '" + arrayName + "']");
            if (arrayNode != null)
            {
                XmlNode valueNode = arrayNode.SelectSingleNode(item);
                if (valueNode != null)
                {
                    xmlValue = valueNode.InnerText;
                }
            }
            return xmlValue;
        }

        /// <summary>
        /// Get xml document
        /// </summary>
        private static void GetXmlDocument()
        {
            // xmlDoc is assigned before LoadXml. A parse failure therefore throws out of the
            // caller but leaves an empty document in place, and later calls see it as already
            // loaded.
            string xml = CCWProjectTemplateResource.StructDefination;
            xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
        }

        /// <summary>
        /// Get elements in struct
        /// </summary>
        /// <param name="dataType">Name of structure</param>
        /// <param name="comment">Comment of structure</param>
        /// <returns>Struct definition element</returns>
        private static List<ProjectDataTypesDataTypeStructVariable> GetElements(string dataType, out string comment)
        {
            // GetElements shares the lazily loaded document with GetXmlForArray. The comment out
            // parameter is set before any return.
            if (xmlDoc == null)
            {
                GetXmlDocument();
            }

            List<ProjectDataTypesDataTypeStructVariable> elements = new List<ProjectDataTypesDataTypeStructVariable>();
            comment = string.Empty;
            if (xmlDoc == null)
            {
                return null;
            }

            // The first Struct node whose name attribute equals dataType exactly is used. If none
            // exists, the empty list and empty comment are returned.
            XmlNode xmlNode = xmlDoc.SelectSingleNode("root/Struct[@name = '" + dataType + "']");
            if (xmlNode != null)
            {
                XmlNode commentNode = xmlNode.SelectSingleNode(Comment);
                if (commentNode != null)
                {
                    comment = commentNode.InnerText;
                }

                // Only the first Element child is read, so data nodes under any further Element
                // children are ignored.
                XmlNode elementNode = xmlNode.SelectSingleNode("Element");
                if (elementNode == null)
                {
                    return elements;
                }

                XmlNodeList dataNodes = elementNode.SelectNodes("data");
                if (dataNodes != null)
                    for (int i = 0; i < dataNodes.Count; i++)
                    {
                        XmlNode nodeData = dataNodes.Item(i);
                        string dataType2 = GetNodeValue(nodeData, DataType);
                        // STRING members get a fixed size of 80 and every other type gets a null
                        // StringSize. Array length is parsed only for members typed RixACP, RiACP
                        // or IOI and is -1 for all others. For example, DataType IOI with ArrayLen
                        // 8 gives ArrayLength 8, while a BOOL member gives -1.
                        string stringSize  = dataType2 == "STRING" ? "80" : null;
                        int arrayLength = dataType2 == "RixACP" || dataType2 == "RiACP" || dataType2 == "IOI" ? Int16.Parse(GetNodeValue(nodeData, ArrayLength)) : -1;

                        // TokenArrayID and TokenBitID are parsed with Int16.Parse. A data node
                        // lacking either one yields an empty string, and the resulting
                        // FormatException aborts the whole struct definition.
                        ProjectDataTypesDataTypeStructVariable structElement = new ProjectDataTypesDataTypeStructVariable
                        {
                            Name = GetNodeValue(nodeData, NameValue),
                            DataType = dataType2,
                            Comment = GetNodeValue(nodeData, Comment),
                            Order = GetNodeValue(nodeData, Order).ToString(CultureInfo.InvariantCulture),
                            TokenArrayID = Int16.Parse(GetNodeValue(nodeData, TokenArrayID)),
                            TokenBitID = Int16.Parse(GetNodeValue(nodeData, TokenBitID)),
                            StringSize = stringSize,
                            ArrayLength = arrayLength,
                        };
                        // Elements keep the order of the data nodes in the XML.
                        elements.Add(structElement);
                    }
            }

            return elements;
        }
    }
}
