/*
 * Reads module profile XML into IGenericIOModule objects with LINQ to XML, and writes one module's
 * values back into a profile template with the XmlDocument DOM. Loading starts at GetModules. It
 * caches the Strings/String entries and the root ModuleProfileVersion in fields, then walks each
 * ModuleType that has a MinFWOSVersion attribute, along with its Instances/Instance children and
 * its Identity. It builds an expansion model when Identity/ModuleType is 1 and a plugin model when
 * it is 2, and collects them in a list held in a field. Saving starts at the public
 * SaveValueToXMLFile, which loads the template file and overwrites root attributes, one fixed
 * description String, the MinFWOSVersion attribute, the Identity children and the first Instance,
 * in a fixed order that stops at the first failed step, then writes the file back. Numbers are
 * read into ushort as decimal or 0x-prefixed hex, and default config data is held as bytes but
 * stored as 16-bit words.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ModuleProfileTool.Properties;
using ModuleProfileToolBase;

namespace ModuleProfileTool
{
    /// <summary>
    /// The load walk keeps its working state in the three fields below, which GetModules sets
    /// afresh on each call; nothing here locks them, so overlapping GetModules calls on one
    /// instance would share and clear the same list.
    /// </summary>
    public class ModuleProfileXMLParser
    {
        // name string table constants
        private const string NodeNameStrings = "Strings";
        private const string NodeNameString = "String";
        /// <summary>
        /// String elements are matched on this id attribute both when descriptions are read and
        /// when SaveModuleDescription picks the String to fill.
        /// </summary>
        private const string NodeNameDescriptionId = "id";

        // module desription constants
        private const string NodeNameModuleType = "ModuleType";

        // module profile version
        private const string AttrNameProfileVersion = "ModuleProfileVersion";

        // module profile tool version
        private const string AttrNameModuleProfileToolVersion = "CreatedModuleProfileToolVersion";

        // module FW OS version
        private const string AttrNameMinFwosVersion = "MinFWOSVersion";

        // module instance constants
        private const string NodeNameInstances = "Instances";
        private const string NodeNameInstance = "Instance";
        private const string NodeNameIconImage = "IconImage";
        private const string NodeNameDeviceImage = "DeviceDetailImage";
        /// <summary>
        /// Revision is read and written as an attribute of Instance, not as a child element.
        /// </summary>
        private const string AttrNameRevision = "Revision";

        // module I/O config constants
        private const string NodeNameNumOfInputs = "NumOfInputs";
        private const string NodeNameNumOfOutputs = "NumOfOutputs";
        /// <summary>
        /// Value is the child that holds a channel count under NumOfInputs or NumOfOutputs, and
        /// each 16-bit word under DefaultConfigData.
        /// </summary>
        private const string NodeNameValue = "Value";

        // module default config data constants
        private const string NodeNameDefaultConfigData = "DefaultConfigData";
        private const string NodeNameMaxConfigDataLen = "MaxConfigDataLen";
        /// <summary>
        /// This and NumOfBytes are read and written as attributes of DefaultConfigData, not as
        /// child elements.
        /// </summary>
        private const string NodeNameIsSupportThirdPartyConfigTool = "IsSupportThirdPartyConfigTool";
        private const string NodeNameNumOfBytes = "NumOfBytes";

        // module identity constants
        private const string NodeNameIdentity = "Identity";
        private const string NodeNameVendorId = "VendorID";
        private const string NodeNameProductType = "ProductType";
        private const string NodeNameProductCode = "ProductCode";
        private const string NodeNameCatalogNumber = "CatalogNumber";
        private const string NodeNameVendorName = "VendorName";
        private const string NodeNameProductDescription = "ProductDescription";
        /// <summary>
        /// StringID is an attribute of ProductDescription that names the String entry whose Text
        /// children, keyed by LCID, become the module description.
        /// </summary>
        private const string NodeNameStringId = "StringID";
        private const string NodeNameText = "Text";

        // module help file constants
        private const string NodeNameHelpFiles = "HelpFiles";
        private const string NodeNameHelpFile = "HelpFile";

        // unit of byte to integer
        private const int ByteToIntUnit = 256;

        // module identity node
        private const string ModuleDescriptionIdValue = "cf4c944f-0df1-4f3e-8938-3324269709af";

        // plugin identity constant
        private const string NodeNameModuleId = "ModuleID";
        /// <summary>
        /// Written into Identity/ModuleType on save; IsExpansionIOModuleLoaded and
        /// IsPluginIOModuleLoaded compare against the same digits when loading.
        /// </summary>
        private const string ExpansionModuleType = "1";
        private const string PluginModuleType = "2";
        /// <summary>
        /// Lazy query over the Strings/String children of the current root, set by GetModules and
        /// searched by GetProductModuleDescription; it is null when the root has no Strings
        /// element.
        /// </summary>
        private IEnumerable<XElement> moduleProfileDes;
        /// <summary>
        /// Root ModuleProfileVersion from the last GetModules call, or 0 when it is absent or
        /// unparsable; it is copied into every loaded module's ProfileRevision.
        /// </summary>
        private ushort moduleProfileVersion;
        /// <summary>
        /// Result list of the load walk. GetModules returns this same list object and the next load
        /// clears it, so a caller holding an earlier result sees that list emptied.
        /// </summary>
        private List<IGenericIOModule> moduleList;

        #region Load Profile Related
        public List<IGenericIOModule> GetModules(XElement rootElement, string moduleProfilePath)
        {
            // A null root returns a fresh empty list and leaves the cached fields and the previous
            // moduleList untouched.
            if (null == rootElement)
            {
                return new List<IGenericIOModule>();
            }

            // Both caches must be filled before LoadModuleProfile, because instance loading reads
            // moduleProfileDes for descriptions and moduleProfileVersion for ProfileRevision.
            moduleProfileDes = this.InitModuleDesList(rootElement);

            moduleProfileVersion = this.LoadModuleProfileVersion(rootElement);

            this.LoadModuleProfile(rootElement, moduleProfilePath);

            return this.moduleList;
        }
        #endregion

        #region Save Profile Related
        public CreateProfileResult SaveValueToXMLFile(IGenericIOModule moduleInfo, string moduleProfilePath)
        {
            // This is checked before moduleInfo, so a blank path combined with a null module
            // reports TemplateFileNotFound.
            if (string.IsNullOrWhiteSpace(moduleProfilePath))
            {
                return CreateProfileResult.TemplateFileNotFound;
            }

            if (null == moduleInfo)
            {
                return CreateProfileResult.ModuleInfoError;
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver set, DTD and external entity references in the template are not
            // fetched while the document loads.
            doc.XmlResolver = null;
            try
            {
                // Any load failure, including a missing file, is reported as TemplateFormatError
                // rather than TemplateFileNotFound.
                doc.Load(moduleProfilePath);
            }
            catch (Exception)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            CreateProfileResult saveResult = this.SaveValueToXMLFile(moduleInfo, doc);
            // The file is written back whatever saveResult holds, so edits made before a failing
            // step stay in it; exceptions thrown by Save itself are not caught here.
            doc.Save(moduleProfilePath);

            return saveResult;
        }

        /// <summary>
        /// Steps run in a fixed order, and the first result other than Succeed is returned with the
        /// remaining steps skipped. The template must already contain every attribute and element
        /// that each step writes.
        /// </summary>
        private CreateProfileResult SaveValueToXMLFile(IGenericIOModule moduleInfo, XmlDocument doc)
        {
            XmlElement root = doc.DocumentElement;
            if (null == root)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            // Writes the module's ProfileRevision into the root ModuleProfileVersion attribute,
            // the value GetModules later reads back into moduleProfileVersion.
            CreateProfileResult saveResult = this.SaveModuleProfileVersion(root, moduleInfo.ProfileRevision);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveModuleProfileToolVersion(root);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveModuleDescription(root, moduleInfo.ProductModuleDesciption);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveModuleMinFWOS(root, moduleInfo.MinFWOSVersion);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveModuleIdentityInfo(root, moduleInfo);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveModuleInstanceInfo(root, moduleInfo);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            return CreateProfileResult.Succeed;
        }

        private CreateProfileResult SaveModuleInstanceInfo(XmlElement root, IGenericIOModule moduleInfo)
        {
            // GetElementsByTagName searches every descendant by exact name, so only the first
            // Instance in document order is written, even when the profile held several.
            XmlNodeList instances = root.GetElementsByTagName(NodeNameInstance);
            if (instances.Count <= 0)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            XmlNode instance = instances[0];

            // Each helper failure below is reported as TemplateFormatError, whichever result the
            // helper itself returned.
            if (CreateProfileResult.Succeed != SaveModuleAttribute(instance, AttrNameRevision, moduleInfo.ModuleRevision.ToString()))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            // Image names are written as held, without the Path.GetFileName step applied to help
            // files, so a path built by GetModuleImageFullPath on load is written back in full.
            if (CreateProfileResult.Succeed != SaveChildNodeValue(instance, NodeNameDeviceImage, moduleInfo.ImageResourceInfo.ModuleImageName))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            if (CreateProfileResult.Succeed != SaveChildNodeValue(instance, NodeNameIconImage, moduleInfo.ImageResourceInfo.ModuleIconName))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            if (CreateProfileResult.Succeed != SaveHelpFiles(instance, moduleInfo.HelpFileCollections))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            // MaxNumOfConfigData is written as a decimal string; the loader also accepts 0x hex
            // for this field.
            if (CreateProfileResult.Succeed != SaveChildNodeValue(instance, NodeNameMaxConfigDataLen, moduleInfo.ConfigDataInfo.MaxNumOfConfigData.ToString()))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            // Writes NumOfBytes, the config tool flag and the data words into the
            // DefaultConfigData child of the instance.
            if (CreateProfileResult.Succeed != SaveDefaultConfigData(instance, NodeNameDefaultConfigData, moduleInfo.ConfigDataInfo))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            if (CreateProfileResult.Succeed != this.SaveInputOutputConfig(instance, moduleInfo.ChannelInfo))
            {
                return CreateProfileResult.TemplateFormatError;
            }

            return CreateProfileResult.Succeed;
        }

        private CreateProfileResult SaveInputOutputConfig(XmlNode instanceNode, IModuleChannel moduleChannel)
        {
            CreateProfileResult saveResult = CreateProfileResult.Succeed;
            // A zero count leaves the template untouched and skips the node lookup, so when both
            // counts are zero the method returns Succeed even if NumOfInputs and NumOfOutputs are
            // missing.
            if (0 != moduleChannel.NumOfInputs)
            {
                saveResult = this.SaveChannelInfo(instanceNode, NodeNameNumOfInputs, moduleChannel.NumOfInputs);
            }

            if (0 != moduleChannel.NumOfOutputs)
            {
                saveResult = this.SaveChannelInfo(instanceNode, NodeNameNumOfOutputs, moduleChannel.NumOfOutputs);
            }

            return saveResult;
        }

        private CreateProfileResult SaveChannelInfo(XmlNode instanceNode, string nodeName, ushort value)
        {
            // Both the count node and its Value child must already exist in the template; if
            // either is missing the result is TemplateFormatError.
            XmlNode inputOrOutputNode = this.FindSpecificXmlNode(instanceNode, nodeName);
            if (null == inputOrOutputNode)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            XmlNode valueNode = this.FindSpecificXmlNode(inputOrOutputNode, NodeNameValue);
            if (null == valueNode)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            // Written in decimal, so 16 inputs give a Value of "16".
            valueNode.InnerText = value.ToString();
            return CreateProfileResult.Succeed;
        }

        private CreateProfileResult SaveDefaultConfigData(XmlNode instanceNode, string nodeName, IModuleConfigData configData)
        {
            if (null == configData)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            List<byte> configDataList = configData.DefConfigData;
            XmlNode configDataNode = this.FindSpecificXmlNode(instanceNode, nodeName);
            if (null == configDataNode)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            // The byte count becomes NumOfBytes, which the loader uses to drop the zero byte that
            // is added when an odd count is paired into words.
            CreateProfileResult saveAttributeResult = this.SaveModuleAttribute(configDataNode, NodeNameNumOfBytes, configDataList.Count().ToString());
            if (CreateProfileResult.Succeed != saveAttributeResult)
            {
                return saveAttributeResult;
            }

            // bool.ToString gives "True" or "False", which bool.TryParse in GetSpecTagBooleanValue
            // reads back without regard to case.
            saveAttributeResult = this.SaveModuleAttribute(configDataNode, NodeNameIsSupportThirdPartyConfigTool, configData.IsConfigToolSupported.ToString());
            if (CreateProfileResult.Succeed != saveAttributeResult)
            {
                return saveAttributeResult;
            }

            return this.CreateModuleConfigData(configDataNode, configDataList);
        }

        /// <summary>
        /// Packs bytes two at a time into little-endian words, with the byte at i as the low half
        /// and the byte at i+1 as the high half. For example, bytes 0x34, 0x12, 0xAB give 0x1234
        /// and then 0x00AB, because a trailing odd byte stands alone with a high half of zero.
        /// </summary>
        private CreateProfileResult CreateModuleConfigData(XmlNode configDataNode, List<byte> configDataList)
        {
            XmlDocument doc = configDataNode.OwnerDocument;
            if (null == doc)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            for (int i = 0; i < configDataList.Count; i += 2)
            {
                // Starting from the low byte alone lets an odd trailing byte still produce a word.
                ushort halfWord = configDataList[i];
                if (i + 1 < configDataList.Count)
                {
                    // For example, 0x12 * 256 + 0x34 = 0x1234 (4660).
                    halfWord = (ushort)(configDataList[i + 1] * ByteToIntUnit + configDataList[i]);
                }

                XmlElement xeConfigValue = doc.CreateElement(NodeNameValue);

                // Convert.ToString gives lowercase hex with no leading zeros, so 0xAB becomes
                // "ab", is padded to "00ab" and uppercased to "00AB"; the 0x prefix stays
                // lowercase because it is added after ToUpperInvariant.
                xeConfigValue.InnerText = "0x" + Convert.ToString(halfWord, 16).PadLeft(4, '0').ToUpperInvariant();
                configDataNode.AppendChild(xeConfigValue);
            }

            return CreateProfileResult.Succeed;
        }

        private CreateProfileResult SaveHelpFiles(XmlNode root, IDictionary<string, string> helpFileCollection)
        {
            // HelpFiles must be a direct child of the Instance node; if it is missing, nothing is
            // written and TemplateFormatError is returned.
            XmlNode helpFiles = this.FindSpecificXmlNode(root, NodeNameHelpFiles);
            if (null != helpFiles)
            {
                return this.CreateModuleCollectionInfo(helpFiles, NodeNameHelpFile, helpFileCollection);
            }

            return CreateProfileResult.TemplateFormatError;
        }

        /// <summary>
        /// Searches only the direct children of parentNode, comparing Name without regard to case
        /// and returning the first match, or null. Name includes any prefix, so a prefixed element
        /// matches only when nodeName carries the same prefix.
        /// </summary>
        private XmlNode FindSpecificXmlNode(XmlNode parentNode, string nodeName)
        {
            XmlNodeList nodeList = parentNode.ChildNodes;
            if (nodeList.Count <= 0)
            {
                return null;
            }

            foreach (XmlNode childNode in nodeList)
            {
                if (string.Equals(childNode.Name, nodeName, StringComparison.OrdinalIgnoreCase))
                {
                    return childNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets only an attribute that already exists. A missing one makes the indexer yield null,
        /// the Value access throws, and the catch turns that into TemplateFormatError; attribute
        /// names are matched exactly.
        /// </summary>
        private CreateProfileResult SaveModuleAttribute(XmlNode currentNode, string attributeName, string attributeValue)
        {
            // Attributes is null for nodes that cannot carry attributes, such as text nodes.
            if (null == currentNode.Attributes)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            try
            {
                currentNode.Attributes[attributeName].Value = attributeValue;
                return CreateProfileResult.Succeed;
            }
            catch (Exception)
            {
                return CreateProfileResult.TemplateFormatError;
            }
        }

        private CreateProfileResult SaveModuleIdentityInfo(XmlElement root, IGenericIOModule moduleInfo)
        {
            // Only the first Identity in document order is written.
            XmlNodeList identities = root.GetElementsByTagName(NodeNameIdentity);
            if (identities.Count <= 0)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            XmlNode identityNode = identities[0];

            // Any other IGenericIOModule type gets ModuleInfoError, and the Identity node is left
            // unchanged.
            if (moduleInfo is ModuleProfileDataModel)
            {
                return this.WriteExpansionIOModuleIdentity(identityNode, moduleInfo);
            }

            if (moduleInfo is UPModuleProfileDataModel)
            {
                return this.WritePluginIOModuleIdentity(identityNode, moduleInfo);
            }

            return CreateProfileResult.ModuleInfoError;
        }

        /// <summary>
        /// Writes ModuleType 1 and the identity fields into Identity children that already exist,
        /// stopping at the first missing child. ModuleID is written from PhysicalId here, although
        /// the expansion LoadIdentity overload does not read ModuleID back.
        /// </summary>
        private CreateProfileResult WriteExpansionIOModuleIdentity(XmlNode identityNode, IGenericIOModule moduleDataInfo)
        {
            var module = moduleDataInfo as ModuleProfileDataModel;
            if (null == module)
            {
                return CreateProfileResult.ModuleInfoError;
            }

            CreateProfileResult saveResult = this.SaveChildNodeValue(identityNode, NodeNameModuleType, ExpansionModuleType);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameVendorName, module.VendorName);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameModuleId, module.PhysicalId.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameVendorId, module.VendorID.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameProductType, module.ProductType.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameProductCode, module.ProductCode.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            return this.SaveChildNodeValue(identityNode, NodeNameCatalogNumber, module.CatalogName);
        }

        /// <summary>
        /// Works like the expansion writer except that it writes ModuleType 2 and sets ProductCode
        /// before ProductType; the plugin LoadIdentity overload does read ModuleID back into
        /// PhysicalId.
        /// </summary>
        private CreateProfileResult WritePluginIOModuleIdentity(XmlNode identityNode, IGenericIOModule moduleDataInfo)
        {
            var module = moduleDataInfo as UPModuleProfileDataModel;
            if (null == module)
            {
                return CreateProfileResult.ModuleInfoError;
            }

            CreateProfileResult saveResult = this.SaveChildNodeValue(identityNode, NodeNameModuleType, PluginModuleType);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameVendorName, module.VendorName);
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameModuleId, module.PhysicalId.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameVendorId, module.VendorID.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameProductCode, module.ProductCode.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            saveResult = this.SaveChildNodeValue(identityNode, NodeNameProductType, module.ProductType.ToString());
            if (CreateProfileResult.Succeed != saveResult)
            {
                return saveResult;
            }

            return this.SaveChildNodeValue(identityNode, NodeNameCatalogNumber, module.CatalogName);
        }

        /// <summary>
        /// The child must already exist, and setting InnerText replaces all of its content with a
        /// single text node.
        /// </summary>
        private CreateProfileResult SaveChildNodeValue(XmlNode parentNode, string nodeName, string nodeValue)
        {
            XmlNode childNode = this.FindSpecificXmlNode(parentNode, nodeName);
            if (null == childNode)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            childNode.InnerText = nodeValue;
            return CreateProfileResult.Succeed;
        }

        private CreateProfileResult SaveModuleMinFWOS(XmlElement root, Version version)
        {
            // GetElementsByTagName walks descendants in document order. With the layout the loader
            // reads, the ModuleType under the root that holds Identity comes before the ModuleType
            // inside Identity, so its MinFWOSVersion attribute is the one that is set.
            XmlNodeList moduleTypes = root.GetElementsByTagName(NodeNameModuleType);
            if (moduleTypes.Count <= 0)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            XmlNode firstNodeWithSameName = moduleTypes[0];

            if (null == firstNodeWithSameName.Attributes)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            try
            {
                // Only Major and Minor are kept, so version 2.1.3 is stored as "2.1"; a null
                // version throws inside the try and gives TemplateFormatError.
                firstNodeWithSameName.Attributes[AttrNameMinFwosVersion].Value = string.Format("{0}.{1}", version.Major, version.Minor);
                return CreateProfileResult.Succeed;
            }
            catch (Exception)
            {
                return CreateProfileResult.TemplateFormatError;
            }
        }

        private CreateProfileResult SaveModuleDescription(XmlElement root, IDictionary<string, string> moduleDescription)
        {
            // A null or empty description dictionary is reported as ModuleInfoError before the
            // template is searched.
            if (null == moduleDescription || moduleDescription.Count() <= 0)
            {
                return CreateProfileResult.ModuleInfoError;
            }

            // Searches every String element in the document, not only those under Strings.
            XmlNodeList xnlStrings = root.GetElementsByTagName(NodeNameString);

            XmlNode productDescriptionNode = null;
            foreach (XmlNode xnString in xnlStrings)
            {
                if (null == xnString.Attributes)
                {
                    continue;
                }

                // Ids are compared without regard to case, and the first String whose id equals
                // ModuleDescriptionIdValue receives the Text elements.
                if (string.Equals(xnString.Attributes[NodeNameDescriptionId].Value, ModuleDescriptionIdValue, StringComparison.OrdinalIgnoreCase))
                {
                    productDescriptionNode = xnString;
                    break;
                }
            }

            if (null != productDescriptionNode)
            {
                return this.CreateModuleCollectionInfo(productDescriptionNode, NodeNameText, moduleDescription);
            }

            return CreateProfileResult.TemplateFormatError;
        }

        /// <summary>
        /// Used both for descriptions and for help files. Help file values are cut to
        /// Path.GetFileName, while description text is kept whole. A blank value
        /// becomes an empty element.
        /// </summary>
        private CreateProfileResult CreateModuleCollectionInfo(XmlNode descriptionNode, string nodeName, IDictionary<string, string> moduleInfoCollection)
        {
            XmlDocument doc = descriptionNode.OwnerDocument;
            if (null == doc)
            {
                return CreateProfileResult.TemplateFormatError;
            }

            foreach (KeyValuePair<string, string> multiDefinition in moduleInfoCollection)
            {
                // New elements are created in no namespace and appended after the parent's
                // existing children; none of the existing children are removed.
                XmlElement absorbedDescription = doc.CreateElement(nodeName);
                if (string.IsNullOrWhiteSpace(multiDefinition.Value))
                {
                    absorbedDescription.InnerText = string.Empty;
                }
                else
                {
                    absorbedDescription.InnerText = string.Equals(nodeName, NodeNameHelpFile, StringComparison.Ordinal) ? Path.GetFileName(multiDefinition.Value) : multiDefinition.Value;
                }

                // The dictionary key becomes the LCID attribute, the same key that
                // InitializeProductModuleDescription and InitializeProductModuleHelpCollection
                // read back.
                absorbedDescription.SetAttribute("LCID", multiDefinition.Key);
                descriptionNode.AppendChild(absorbedDescription);
            }

            return CreateProfileResult.Succeed;
        }

        private CreateProfileResult SaveModuleProfileVersion(XmlElement root, ushort moduleProfileVersion)
        {
            try
            {
                // The attribute must already exist on the root, since a missing one throws on
                // Value and becomes TemplateFormatError. The parameter shadows the field of the
                // same name, so the module's value is written, not the last loaded one.
                root.Attributes[AttrNameProfileVersion].Value = moduleProfileVersion.ToString();
                return CreateProfileResult.Succeed;
            }
            catch (Exception)
            {
                return CreateProfileResult.TemplateFormatError;
            }
        }

        private CreateProfileResult SaveModuleProfileToolVersion(XmlElement root)
        {
            try
            {
                // Writes the tool constants as Major.Minor, so constants 3 and 2 would give "3.2".
                root.Attributes[AttrNameModuleProfileToolVersion].Value = string.Format("{0}.{1}", ModuleProfileToolConstants.ModuleProfileToolMajorVersion, ModuleProfileToolConstants.ModuleProfileToolMinorVersion);
                return CreateProfileResult.Succeed;
            }
            catch (Exception)
            {
                return CreateProfileResult.TemplateFormatError;
            }
        }
        #endregion

        #region Common
        /// <summary>
        /// Returns null when the root has no Strings child; otherwise it returns a lazy query over
        /// the String children, which is evaluated again on each enumeration.
        /// </summary>
        private IEnumerable<XElement> InitModuleDesList(XElement moduleRoot)
        {
            if (null == moduleRoot)
            {
                return null;
            }

            XElement stringsRoot = this.GetElementNodeWithNamespace(moduleRoot, NodeNameStrings);
            if (null == stringsRoot)
            {
                return null;
            }

            return this.GetElementsNodeWithNamespace(stringsRoot, NodeNameString);
        }

        /// <summary>
        /// Parses the root ModuleProfileVersion attribute as decimal or 0x hex; a missing, blank,
        /// negative or larger-than-65535 value yields 0.
        /// </summary>
        private ushort LoadModuleProfileVersion(XElement moduleRoot)
        {
            if (null == moduleRoot)
            {
                return 0;
            }
            var moduleProfileVersionAttribute = moduleRoot.Attribute(AttrNameProfileVersion);
            if (null == moduleProfileVersionAttribute)
            {
                return 0;
            }

            ushort? profileVersion = this.ConvertString2UShort(moduleProfileVersionAttribute.Value);

            if (null == profileVersion)
            {
                return 0;
            }

            return profileVersion.Value;
        }

        /// <summary>
        /// tagName becomes an XName with no namespace, so only elements in no namespace match;
        /// returns the first direct child with that name, or null.
        /// </summary>
        private XElement GetElementNodeWithNamespace(XElement parentNode, string tagName)
        {
            if (null == parentNode || string.IsNullOrWhiteSpace(tagName))
            {
                return null;
            }

            return parentNode.Element(tagName);
        }

        /// <summary>
        /// Returns a lazy sequence of direct children in no namespace with that name, which is
        /// empty rather than null when none exist; it is null only for a null parent or a blank
        /// tag.
        /// </summary>
        private IEnumerable<XElement> GetElementsNodeWithNamespace(XElement parentNode, string tagName)
        {
            if (null == parentNode || string.IsNullOrWhiteSpace(tagName))
            {
                return null;
            }

            return parentNode.Elements(tagName);
        }
        #endregion

        #region Load Profile Related
        /// <summary>
        /// Clears moduleList, then loads the instances under each ModuleType child of the root. A
        /// ModuleType without a MinFWOSVersion attribute or without an Instances child is skipped.
        /// </summary>
        private void LoadModuleProfile(XElement moduleInfoRoot, string moduleProfilePath)
        {
            var moduleTypes = this.GetModuleTypes(moduleInfoRoot);

            this.InitializeModuleList();

            foreach (XElement singleModuleType in moduleTypes)
            {
                // new Version throws on malformed text such as "2" or "x.y", which ends the whole
                // load rather than skipping one module type.
                Version moduleMinimumFwosVersion = this.LoadMinFWOSVersion(singleModuleType);
                if (null == moduleMinimumFwosVersion)
                {
                    continue;
                }

                XElement xeInstances = this.GetInstanceRoot(singleModuleType);
                if (null == xeInstances)
                {
                    continue;
                }

                // GetInstances returns null only for a null root, so an Instances element with no
                // Instance children simply gives an empty loop.
                IEnumerable<XElement> instances = this.GetInstances(xeInstances);
                if (null == instances)
                {
                    continue;
                }

                this.LoadModuleProfileInstance(instances, singleModuleType, moduleMinimumFwosVersion, moduleProfilePath);
            }
        }

        /// <summary>
        /// The module kind comes from the ModuleType element's Identity and is read again for each
        /// instance. An instance is added only when both its own data and the shared identity load,
        /// and a ModuleType that is neither 1 nor 2 adds nothing. All instances of one ModuleType
        /// share its MinFWOSVersion, profile version and identity values.
        /// </summary>
        private void LoadModuleProfileInstance(IEnumerable<XElement> instances, XElement moduleProfile, Version moduleVersionControlInfo, string moduleProfilePath)
        {
            foreach (XElement singleInstance in instances)
            {
                if (this.IsExpansionIOModuleLoaded(moduleProfile))
                {
                    ModuleProfileDataModel moduleInstance;
                    if (this.LoadModuleInstance(singleInstance, moduleProfilePath, out moduleInstance))
                    {
                        if (this.LoadIdentityInfo(moduleProfile, ref moduleInstance))
                        {
                            moduleInstance.MinFWOSVersion = moduleVersionControlInfo;
                            moduleInstance.ProfileRevision = this.moduleProfileVersion;
                            moduleInstance.ModuleProfilePath = moduleProfilePath;
                            this.moduleList.Add(moduleInstance);
                        }
                    }
                }
                else if (this.IsPluginIOModuleLoaded(moduleProfile))
                {
                    UPModuleProfileDataModel moduleInstance;
                    if (this.LoadModuleInstance(singleInstance, moduleProfilePath, out moduleInstance))
                    {
                        if (this.LoadIdentityInfo(moduleProfile, ref moduleInstance))
                        {
                            moduleInstance.MinFWOSVersion = moduleVersionControlInfo;
                            moduleInstance.ProfileRevision = this.moduleProfileVersion;
                            moduleInstance.ModuleProfilePath = moduleProfilePath;
                            this.moduleList.Add(moduleInstance);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies identity values into an expansion instance; PhysicalId is not set here because
        /// this LoadIdentity overload does not read ModuleID.
        /// </summary>
        private bool LoadIdentityInfo(XElement moduleProfile, ref ModuleProfileDataModel moduleInstance)
        {
            ushort vendorID;
            ushort productCode;
            ushort productType;
            string descriptionID;
            string catalogName;
            string vendorName;

            if (!this.LoadIdentity(moduleProfile, out vendorID, out productType, out productCode, out catalogName, out vendorName, out descriptionID))
            {
                return false;
            }

            moduleInstance.CatalogName = catalogName;
            moduleInstance.ProductCode = productCode;
            moduleInstance.VendorID = vendorID;
            moduleInstance.VendorName = vendorName;

            moduleInstance.ProductType = productType;
            // The description stays null when no String entry matches descriptionID or the
            // matching entry has no Text children.
            moduleInstance.ProductModuleDesciption = this.GetProductModuleDescription(descriptionID);

            return true;
        }

        /// <summary>
        /// The plugin version also fills PhysicalId from the ModuleID child of Identity.
        /// </summary>
        private bool LoadIdentityInfo(XElement moduleProfile, ref UPModuleProfileDataModel moduleInstance)
        {
            ushort phyicalID;
            ushort vendorID;
            ushort productType;
            ushort productCode;
            string descriptionID;
            string catalogName;
            string vendorName;

            if (!this.LoadIdentity(moduleProfile, out phyicalID, out vendorID, out productCode, out productType, out catalogName, out vendorName, out descriptionID))
            {
                return false;
            }

            moduleInstance.CatalogName = catalogName;
            moduleInstance.VendorID = vendorID;
            moduleInstance.ProductCode = productCode;
            moduleInstance.PhysicalId = phyicalID;
            moduleInstance.VendorName = vendorName;

            moduleInstance.ProductType = productType;
            moduleInstance.ProductModuleDesciption = this.GetProductModuleDescription(descriptionID);

            return true;
        }
        /// <summary>
        /// Scans the cached String entries for the first whose id equals descriptionID, ignoring
        /// case, and maps its Text children by LCID. Returns null when nothing is cached, no entry
        /// matches, or the match has no Text children.
        /// </summary>
        private Dictionary<string, string> GetProductModuleDescription(string descriptionID)
        {
            if (null == this.moduleProfileDes || this.moduleProfileDes.Any() == false)
            {
                return null;
            }

            foreach (XElement singleDescription in this.moduleProfileDes)
            {
                if (string.Equals(singleDescription.Attribute(NodeNameDescriptionId).Value, descriptionID, StringComparison.OrdinalIgnoreCase))
                {
                    IEnumerable<XElement> nodeTextCollections = this.GetElementsNodeWithNamespace(singleDescription, NodeNameText);
                    if (null == nodeTextCollections || !nodeTextCollections.Any())
                    {
                        return null;
                    }

                    return this.InitializeProductModuleDescription(nodeTextCollections);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the instance has no HelpFiles element or HelpFiles has no HelpFile
        /// children; otherwise it returns the map from LCID to file name.
        /// </summary>
        private Dictionary<string, string> GetModuleHelpFileCollections(XElement instanElement, string moduleProfilePath)
        {
            if (null == instanElement)
            {
                return null;
            }

            var helpFilesRoot = this.GetElementNodeWithNamespace(instanElement, NodeNameHelpFiles);
            if (null == helpFilesRoot)
            {
                return null;
            }

            var nodeHelpFileCollections = this.GetElementsNodeWithNamespace(helpFilesRoot, NodeNameHelpFile);
            if (null == nodeHelpFileCollections || !nodeHelpFileCollections.Any())
            {
                return null;
            }

            return this.InitializeProductModuleHelpCollection(nodeHelpFileCollections, moduleProfilePath);
        }

        /// <summary>
        /// Entries with a blank LCID or blank text are skipped, and a repeated LCID makes
        /// Dictionary.Add throw ArgumentException. The text is stored untrimmed.
        /// </summary>
        private Dictionary<string, string> InitializeProductModuleDescription(IEnumerable<XElement> nodeDescriptionCollections)
        {
            Dictionary<string, string> descriptionCollections = new Dictionary<string, string>();

            foreach (XElement singleDescription in nodeDescriptionCollections)
            {
                string lcid = singleDescription.Attribute("LCID").Value;
                string description = singleDescription.Value;

                if (!string.IsNullOrWhiteSpace(lcid) && !string.IsNullOrWhiteSpace(description))
                {
                    descriptionCollections.Add(lcid, description);
                }
            }

            return descriptionCollections;
        }
        /// <summary>
        /// Builds the same mapping as for descriptions, except that it returns an empty map when
        /// moduleProfilePath has no directory part, as with a bare "profile.xml". The path is used
        /// for nothing else, and file names are stored as written, not joined to the directory.
        /// </summary>
        private Dictionary<string, string> InitializeProductModuleHelpCollection(IEnumerable<XElement> nodeDescriptionCollections, string moduleProfilePath)
        {
            Dictionary<string, string> helpfileCollections = new Dictionary<string, string>();

            if (string.IsNullOrWhiteSpace(Path.GetDirectoryName(moduleProfilePath)))
            {
                return helpfileCollections;
            }

            foreach (XElement singleDescription in nodeDescriptionCollections)
            {
                string lcid = singleDescription.Attribute("LCID").Value;
                string description = singleDescription.Value;

                if (!string.IsNullOrWhiteSpace(lcid) && !string.IsNullOrWhiteSpace(description))
                {
                    helpfileCollections.Add(lcid, description);
                }
            }

            return helpfileCollections;
        }

        /// <summary>
        /// Reads the expansion identity. The &amp;&amp; chain stops and returns false at the first
        /// missing or unparsable number, or at a missing VendorName, CatalogNumber or
        /// ProductDescription; the outs are pre-set so fields that are never reached keep these
        /// defaults.
        /// </summary>
        private bool LoadIdentity(XElement moduleProfile, out ushort vendorID, out ushort prodType, out ushort prodCode, out string catalogName, out string vendorName, out string descriptionID)
        {
            vendorID = 0;
            prodType = 0;
            prodCode = 0;
            catalogName = string.Empty;
            vendorName = string.Empty;
            descriptionID = string.Empty;

            if (null == moduleProfile)
            {
                return false;
            }

            XElement identityRoot = this.GetElementNodeWithNamespace(moduleProfile, NodeNameIdentity);
            if (null == identityRoot)
            {
                return false;
            }

            return this.GetSpecTagValue(identityRoot, NodeNameVendorId, true, ref vendorID)
                && this.GetSpecTagValue(identityRoot, NodeNameProductType, true, ref prodType)
                && this.GetSpecTagValue(identityRoot, NodeNameProductCode, true, ref prodCode)
                && this.GetSpecTagValue(identityRoot, NodeNameVendorName, true, out vendorName)
                && this.GetSpecTagValue(identityRoot, NodeNameCatalogNumber, true, out catalogName)
                && this.GetModuleDescriptionID(identityRoot, ref descriptionID);
        }

        /// <summary>
        /// Plugin variant with a leading ModuleID out. Its ushort outs run physical id, vendor,
        /// code, type, unlike the expansion overload's vendor, type, code, so each caller must pass
        /// its locals in that order.
        /// </summary>
        private bool LoadIdentity(XElement moduleProfile, out ushort phyicalID, out ushort vendorID, out ushort prodCode, out ushort prodType, out string catalogName, out string vendorName, out string descriptionID)
        {
            vendorID = 0;
            phyicalID = 0;
            prodType = 0;
            prodCode = 0;
            catalogName = string.Empty;
            vendorName = string.Empty;
            descriptionID = string.Empty;

            if (null == moduleProfile)
            {
                return false;
            }

            XElement identityRoot = this.GetElementNodeWithNamespace(moduleProfile, NodeNameIdentity);
            if (null == identityRoot)
            {
                return false;
            }

            return this.GetSpecTagValue(identityRoot, NodeNameModuleId, true, ref phyicalID)
                && this.GetSpecTagValue(identityRoot, NodeNameProductType, true, ref prodType)
                && this.GetSpecTagValue(identityRoot, NodeNameVendorId, true, ref vendorID)
                && this.GetSpecTagValue(identityRoot, NodeNameProductCode, true, ref prodCode)
                && this.GetSpecTagValue(identityRoot, NodeNameVendorName, true, out vendorName)
                && this.GetSpecTagValue(identityRoot, NodeNameCatalogNumber, true, out catalogName)
                && this.GetModuleDescriptionID(identityRoot, ref descriptionID);
        }

        /// <summary>
        /// Builds the instance part of an expansion module. IconImage and DeviceDetailImage must
        /// exist, though their text may be empty; the Revision attribute must exist and parse;
        /// MaxConfigDataLen may be absent (read as 0) but must parse if present. NumOfInputs,
        /// NumOfOutputs and DefaultConfigData must also exist, and on failure the out parameter
        /// holds a fresh, unfilled model.
        /// </summary>
        public bool LoadModuleInstance(XElement instance, string moduleProfilePath, out ModuleProfileDataModel moduleInstance)
        {
            moduleInstance = new ModuleProfileDataModel();

            ushort revision = 0;
            ushort maxConfigDataLen = 0;

            string deviceImageName;
            string iconImageName;
            if (!this.GetSpecTagValue(instance, NodeNameIconImage, true, out iconImageName)
                 || !this.GetSpecTagValue(instance, NodeNameDeviceImage, true, out deviceImageName)
                 || !this.GetSpecTagValue(instance, AttrNameRevision, false, ref revision)
                 || !this.GetSpecTagValue(instance, NodeNameMaxConfigDataLen, true, ref maxConfigDataLen, true))
            {
                return false;
            }

            // A missing DefaultConfigData or a missing or unparsable flag reads as false here; the
            // instance is rejected later only by LoadDefConfigData.
            bool isConfigToolSupported = this.LoadIsSupportConfigTool(instance);
            IModuleChannel channel = this.LoadIOChannels(instance);
            if (null == channel)
            {
                return false;
            }

            List<byte> configData = this.LoadDefConfigData(instance);
            if (null == configData)
            {
                return false;
            }

            ModuleImageResources imageResources = new ModuleImageResources
            {
                ModuleIconName = this.GetModuleImageFullPath(iconImageName, moduleProfilePath),
                ModuleImageName = this.GetModuleImageFullPath(deviceImageName, moduleProfilePath)
            };

            ModuleConfigData defConfigData = new ModuleConfigData
            {
                DefConfigData = configData,
                MaxNumOfConfigData = maxConfigDataLen,
                IsConfigToolSupported = isConfigToolSupported
            };

            moduleInstance.ModuleRevision = revision;
            moduleInstance.ImageResourceInfo = imageResources;
            moduleInstance.ConfigDataInfo = defConfigData;
            moduleInstance.ChannelInfo = channel;
            // Help files may come back null, unlike images and config data, and a null here does
            // not make loading fail.
            moduleInstance.HelpFileCollections = this.GetModuleHelpFileCollections(instance, moduleProfilePath);

            return true;
        }

        /// <summary>
        /// Follows the same steps as the expansion overload but builds a UPModuleProfileDataModel;
        /// the type of the out argument selects the overload.
        /// </summary>
        public bool LoadModuleInstance(XElement instance, string moduleProfilePath, out UPModuleProfileDataModel moduleInstance)
        {
            moduleInstance = new UPModuleProfileDataModel();

            ushort revision = 0;
            ushort maxConfigDataLen = 0;

            string deviceImageName;
            string iconImageName;
            if (!this.GetSpecTagValue(instance, NodeNameIconImage, true, out iconImageName)
                 || !this.GetSpecTagValue(instance, NodeNameDeviceImage, true, out deviceImageName)
                 || !this.GetSpecTagValue(instance, AttrNameRevision, false, ref revision)
                 || !this.GetSpecTagValue(instance, NodeNameMaxConfigDataLen, true, ref maxConfigDataLen, true))
            {
                return false;
            }

            bool isConfigToolSupported = this.LoadIsSupportConfigTool(instance);
            IModuleChannel channel = this.LoadIOChannels(instance);
            if (null == channel)
            {
                return false;
            }

            List<byte> configData = this.LoadDefConfigData(instance);
            if (null == configData)
            {
                return false;
            }

            ModuleImageResources imageResources = new ModuleImageResources
            {
                ModuleIconName = this.GetModuleImageFullPath(iconImageName, moduleProfilePath),
                ModuleImageName = this.GetModuleImageFullPath(deviceImageName, moduleProfilePath)
            };

            ModuleConfigData defConfigData = new ModuleConfigData
            {
                DefConfigData = configData,
                MaxNumOfConfigData = maxConfigDataLen,
                IsConfigToolSupported = isConfigToolSupported
            };

            moduleInstance.ModuleRevision = revision;
            moduleInstance.ImageResourceInfo = imageResources;
            moduleInstance.ConfigDataInfo = defConfigData;
            moduleInstance.ChannelInfo = channel;
            moduleInstance.HelpFileCollections = this.GetModuleHelpFileCollections(instance, moduleProfilePath);

            return true;
        }

        /// <summary>
        /// Joins imageName to the profile's directory, so C:\p\m.xml and icon.png give
        /// C:\p\icon.png. A path with no directory part gives an empty string, and Path.Combine
        /// returns a rooted imageName unchanged.
        /// </summary>
        private string GetModuleImageFullPath(string imageName, string moduleProfilePath)
        {
            string templateDirPath = Path.GetDirectoryName(moduleProfilePath);
            if (string.IsNullOrWhiteSpace(templateDirPath))
            {
                return string.Empty;
            }

            return Path.Combine(templateDirPath, imageName);
        }

        /// <summary>
        /// DefaultConfigData must exist, otherwise the null result rejects the instance. A
        /// NumOfBytes that is 0, absent or unparsable yields an empty list even when Value words
        /// are present.
        /// </summary>
        private List<byte> LoadDefConfigData(XElement instance)
        {
            if (null == instance)
            {
                return null;
            }

            XElement defConfigRoot = this.GetElementNodeWithNamespace(instance, NodeNameDefaultConfigData);

            if (null == defConfigRoot)
            {
                return null;
            }

            List<string> defConfigDataList = this.GetDefConfigDataList(defConfigRoot);
            ushort defConfigDataNum = this.GetDefConfigDataNum(defConfigRoot);

            if (0 != defConfigDataNum)
            {
                return this.FormatDefConfigDataList(defConfigDataList, defConfigDataNum);
            }

            return new List<byte>();
        }

        private bool LoadIsSupportConfigTool(XElement instance)
        {
            if (null == instance)
            {
                return false;
            }

            XElement defConfigRoot = this.GetElementNodeWithNamespace(instance, NodeNameDefaultConfigData);
            if (null == defConfigRoot)
            {
                return false;
            }

            return this.GetIsSupportConfigTool(defConfigRoot);
        }

        /// <summary>
        /// Expands each Value word into two bytes, pads with zeros up to configDataNum, and cuts
        /// the result to exactly configDataNum bytes. For example, NumOfBytes 3 with 0x1234 and
        /// 0x00AB gives 34 12 AB 00, cut to 34 12 AB on a little-endian host; NumOfBytes 5 with
        /// only 0x0102 gives 02 01 00 00 00.
        /// </summary>
        private List<byte> FormatDefConfigDataList(IList<string> configDataList, ushort configDataNum)
        {
            List<byte> defConfigData = new List<byte>();
            if (null == configDataList || !configDataList.Any())
            {
                defConfigData.AddRange(this.InitByteArray(configDataNum));
            }
            else
            {
                for (int index = 0; index < configDataList.Count(); ++index)
                {
                    // An unparsable word adds no bytes, so the words after it shift down by two
                    // bytes instead of leaving a gap.
                    defConfigData.AddRange(this.FormatDefConfigData(configDataList[index]));
                }

                if (defConfigData.Count < configDataNum)
                {
                    defConfigData.AddRange(this.InitByteArray(configDataNum - defConfigData.Count));
                }
            }

            byte[] resultByteArray = new byte[] { };
            Array.Resize(ref resultByteArray, configDataNum);
            // The padding above guarantees at least configDataNum bytes, which CopyTo needs; any
            // words beyond configDataNum are dropped.
            defConfigData.CopyTo(0, resultByteArray, 0, configDataNum);

            return resultByteArray.ToList();
        }

        /// <summary>
        /// Returns length zero bytes; callers pass either configDataNum or the positive shortfall
        /// below it.
        /// </summary>
        private IEnumerable<byte> InitByteArray(int length)
        {
            byte[] byteArray = new byte[length];
            Array.Clear(byteArray, 0, length);

            return byteArray.ToList();
        }

        /// <summary>
        /// Parses one word as decimal or 0x hex and returns its two bytes from BitConverter in
        /// machine byte order, low byte first on little-endian hosts; an unparsable or out-of-range
        /// word returns an empty list.
        /// </summary>
        private List<byte> FormatDefConfigData(string defConfigData)
        {
            List<byte> defConfigValue = new List<byte>();
            string validValue = defConfigData.Trim();
            ushort? shortValue = this.ConvertString2UShort(validValue);
            if (null == shortValue)
            {
                return defConfigValue;
            }

            ushort value = (ushort)((IConvertible)shortValue).ToType(typeof(ushort), CultureInfo.InvariantCulture.NumberFormat);
            defConfigValue.AddRange(BitConverter.GetBytes(value));

            return defConfigValue;
        }

        /// <summary>
        /// Fails only when ProductDescription is missing; a missing StringID attribute still
        /// succeeds, with descriptionID set to string.Empty.
        /// </summary>
        private bool GetModuleDescriptionID(XElement identyRoot, ref string descriptionID)
        {
            if (null == identyRoot)
            {
                return false;
            }

            XElement descriptionRoot = this.GetElementNodeWithNamespace(identyRoot, NodeNameProductDescription);
            if (null == descriptionRoot)
            {
                return false;
            }

            XAttribute idAttribute = descriptionRoot.Attribute(NodeNameStringId);
            descriptionID = (null == idAttribute) ? string.Empty : idAttribute.Value;
            return true;
        }

        /// <summary>
        /// Collects the raw text of every Value child in order, untrimmed; FormatDefConfigData
        /// trims each one.
        /// </summary>
        private List<string> GetDefConfigDataList(XElement xeDefConfigData)
        {
            if (null == xeDefConfigData)
            {
                return null;
            }

            IEnumerable<XElement> configValues = this.GetElementsNodeWithNamespace(xeDefConfigData, NodeNameValue);
            List<string> defConfigDataList = new List<string>();

            if (null != configValues && configValues.Any())
            {
                defConfigDataList.AddRange(configValues.Where(configValue => configValue != null).Select(configValue => configValue.Value));
            }

            return defConfigDataList;
        }

        /// <summary>
        /// NumOfBytes is an attribute, and a missing or unparsable value returns 0, which
        /// LoadDefConfigData treats as no data.
        /// </summary>
        private ushort GetDefConfigDataNum(XElement xeDefConfigData)
        {
            if (null == xeDefConfigData)
            {
                return 0;
            }

            ushort defConfigDataNum = 0;
            if (!this.GetSpecTagValue(xeDefConfigData, NodeNameNumOfBytes, false, ref defConfigDataNum))
            {
                return 0;
            }

            return defConfigDataNum;
        }

        /// <summary>
        /// The attribute is parsed by bool.TryParse, so "true" or "False" are accepted, while "1",
        /// any other text or a missing attribute read as false.
        /// </summary>
        private bool GetIsSupportConfigTool(XElement xeDefConfigData)
        {
            if (null == xeDefConfigData)
            {
                return false;
            }

            var isSupportThirdPartyConfigTool = false;
            if (!this.GetSpecTagBooleanValue(xeDefConfigData, NodeNameIsSupportThirdPartyConfigTool, false, ref isSupportThirdPartyConfigTool))
            {
                return false;
            }

            return isSupportThirdPartyConfigTool;
        }

        /// <summary>
        /// Both the NumOfInputs and NumOfOutputs elements must exist, or the null result rejects
        /// the instance; their Value children are optional and read as 0 when absent or unparsable.
        /// </summary>
        private IModuleChannel LoadIOChannels(XElement instance)
        {
            if (null == instance)
            {
                return null;
            }

            ushort numOfInputChannel;
            ushort numOfOutputChannel;

            XElement xeInputChannel = this.GetElementNodeWithNamespace(instance, NodeNameNumOfInputs);
            if (null != xeInputChannel)
            {
                numOfInputChannel = this.LoadChannelInfo(xeInputChannel);
            }
            else
            {
                return null;
            }

            XElement xeOutputChannel = this.GetElementNodeWithNamespace(instance, NodeNameNumOfOutputs);

            if (null != xeOutputChannel)
            {
                numOfOutputChannel = this.LoadChannelInfo(xeOutputChannel);
            }
            else
            {
                return null;
            }

            return new ModuleChannel
            {
                NumOfInputs = numOfInputChannel,
                NumOfOutputs = numOfOutputChannel
            };
        }

        private ushort LoadChannelInfo(XElement xeChannel)
        {
            if (null == xeChannel)
            {
                return 0;
            }

            ushort value = 0;
            // The result is ignored. A missing Value leaves 0, and an unparsable one returns false
            // before assignment, which also leaves 0.
            this.GetSpecTagValue(xeChannel, NodeNameValue, true, ref value, true);

            return value;
        }

        /// <summary>
        /// Fetches element text or an attribute value, trimmed. Returns true when the tag is found,
        /// or whenever ignoreNodeExistCase is set, in which case a missing tag leaves value empty.
        /// </summary>
        private bool GetSpecTagValue(XElement parentRootNode, string tagName, bool isNode, out string value, bool ignoreNodeExistCase = false)
        {
            value = string.Empty;

            return (isNode ? this.GetNodeValue(parentRootNode, tagName, out value) : this.GetAttrValue(parentRootNode, tagName, out value)) || ignoreNodeExistCase;
        }

        private bool GetAttrValue(XElement parentRootNode, string tagName, out string value)
        {
            value = string.Empty;
            if (null == parentRootNode || string.IsNullOrWhiteSpace(tagName))
            {
                return false;
            }

            XAttribute element = parentRootNode.Attribute(tagName);
            if (null != element)
            {
                value = element.Value.Trim();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Text that is found but fails to parse returns false even with ignoreNodeExistCase set,
        /// so a MaxConfigDataLen of "abc" rejects the instance. A missing tag returns
        /// ignoreNodeExistCase and leaves value as it was passed in.
        /// </summary>
        public bool GetSpecTagValue(XElement parentRootNode, string tagName, bool isNode, ref ushort value, bool ignoreNodeExistCase = false)
        {
            string stringValue;

            if (isNode ? this.GetNodeValue(parentRootNode, tagName, out stringValue) : this.GetAttrValue(parentRootNode, tagName, out stringValue))
            {
                ushort? shortValue = this.ConvertString2UShort(stringValue);
                if (null == shortValue)
                {
                    return false;
                }

                value = shortValue.Value;
                return true;
            }

            return ignoreNodeExistCase;
        }

        private bool GetSpecTagBooleanValue(XElement parentRootNode, string tagName, bool isNode, ref bool value)
        {
            string stringValue;

            // bool.TryParse sets value to false when it fails, so callers get false either way.
            return ((isNode ? this.GetNodeValue(parentRootNode, tagName, out stringValue) : this.GetAttrValue(parentRootNode, tagName, out stringValue))
                && bool.TryParse(stringValue, out value));
        }

        /// <summary>
        /// Accepts a 0x or 0X prefix for hex and reads anything else as decimal. For example,
        /// "0x1A" and "26" both give 26, while "70000", "-1", a bare "0x" and an unprefixed "1A"
        /// give null.
        /// </summary>
        private ushort? ConvertString2UShort(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string validValue = value.Trim();
            ushort valueInHex;

            if (validValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                validValue = validValue.Substring(2);
                if (!ushort.TryParse(validValue, NumberStyles.HexNumber, null, out valueInHex))
                {
                    return null;
                }
            }
            else if (!ushort.TryParse(validValue, out valueInHex))
            {
                return null;
            }

            return valueInHex;
        }

        /// <summary>
        /// Element.Value joins the text of all descendants before it is trimmed; only direct
        /// children named tagName are found.
        /// </summary>
        private bool GetNodeValue(XElement parentRootNode, string tagName, out string value)
        {
            value = string.Empty;
            if (null == parentRootNode || string.IsNullOrWhiteSpace(tagName))
            {
                return false;
            }

            XElement element = this.GetElementNodeWithNamespace(parentRootNode, tagName);
            if (null != element)
            {
                value = element.Value.Trim();
                return true;
            }

            return false;
        }
        private void InitializeModuleList()
        {
            // The existing list object is reused rather than replaced, which is why an earlier
            // GetModules result is emptied here.
            if (null == this.moduleList)
            {
                this.moduleList = new List<IGenericIOModule>();
            }
            else
            {
                this.moduleList.Clear();
            }
        }

        private IEnumerable<XElement> GetModuleTypes(XElement moduleInfoRoot)
        {
            return null == moduleInfoRoot ? null : this.GetElementsNodeWithNamespace(moduleInfoRoot, NodeNameModuleType);
        }

        /// <summary>
        /// Returns null for a missing attribute so that the ModuleType is skipped; a present value
        /// goes straight to new Version, which needs at least major.minor.
        /// </summary>
        private Version LoadMinFWOSVersion(XElement moduleProfile)
        {
            if (null == moduleProfile)
            {
                return null;
            }

            var moduleMinFwosVersionAttribute = moduleProfile.Attribute(AttrNameMinFwosVersion);
            if (null == moduleMinFwosVersionAttribute)
            {
                return null;
            }

            return new Version(moduleMinFwosVersionAttribute.Value);

        }

        private XElement GetInstanceRoot(XElement moduleInfoRoot)
        {
            return null == moduleInfoRoot ? null : this.GetElementNodeWithNamespace(moduleInfoRoot, NodeNameInstances);
        }

        /// <summary>
        /// Returns the Instance children of the Instances element, an empty sequence when there are
        /// none, and null only for a null instanceRoot.
        /// </summary>
        public IEnumerable<XElement> GetInstances(XElement instanceRoot)
        {
            return null == instanceRoot ? null : this.GetElementsNodeWithNamespace(instanceRoot, NodeNameInstance);
        }

        /// <summary>
        /// Reads Identity/ModuleType as a number, so "1", "01" and "0x1" all count as expansion. A
        /// missing or unparsable value stays 0 and matches neither this method nor
        /// IsPluginIOModuleLoaded.
        /// </summary>
        public bool IsExpansionIOModuleLoaded(XElement xElement)
        {
            XElement identityRoot = this.GetElementNodeWithNamespace(xElement, NodeNameIdentity);
            if (null == identityRoot)
            {
                return false;
            }
            ushort moduleType = 0;
            this.GetSpecTagValue(identityRoot, NodeNameModuleType, true, ref moduleType);
            return moduleType.ToString().Equals("1", StringComparison.Ordinal);
        }

        /// <summary>
        /// Plugin counterpart of IsExpansionIOModuleLoaded: true when the parsed
        /// Identity/ModuleType is 2, such as "2" or "0x2".
        /// </summary>
        public bool IsPluginIOModuleLoaded(XElement xElement)
        {
            XElement identityRoot = this.GetElementNodeWithNamespace(xElement, NodeNameIdentity);
            if (null == identityRoot)
            {
                return false;
            }
            ushort moduleType = 0;
            this.GetSpecTagValue(identityRoot, NodeNameModuleType, true, ref moduleType);
            return moduleType.ToString().Equals("2", StringComparison.Ordinal);
        }
        #endregion
    }
}
