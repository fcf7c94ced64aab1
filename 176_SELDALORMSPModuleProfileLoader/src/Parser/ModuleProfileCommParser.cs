using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using SELDALOR.Logger;
using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader.Parser
{
    /// <summary>
    /// Parsing common format of xml.
    /// </summary>
    internal class ModuleProfileCommParser : IModuleProfileParser
    {
        #region 1. CCW ModuleProfile Attribute and Tag

        // ModuleProfile file related
        private ICCWLogger logger_;

        private const string AttrNameMinCcwVersion = "MinCCWVersion";
        private const string AttrNameMinFwosVersion = "MinFWOSVersion";
        private const string AttrNameRevision = "Revision";
        private const string AttrNameDefault = "Default";
        private const string NodeNameDeviceImage = "DeviceDetailImage";
        private const string NodeNameIconImage = "IconImage";
        private const string AttrNameSupportedSlots = "SupportedSlots";
        private const string AttrNameMaxNumInSlots = "MaxNumInSlots";
        private const string AttrNameCipClass = "CipClass";
        private const string NodeNameUdfbLibrary = "UDFBLibrary";
        private const string NodeNameHelpTopic = "HelpTopic";
        private const string NodeNameNumOfUnusedInputs = "NumOfUnusedInputs";
        private const string NodeNameNumOfUnusedOutputs = "NumOfUnusedOutputs";
        private const string NodeNameNumOfInputGrps = "NumOfInputGrps";
        private const string NodeNameNumOfOutputGrps = "NumOfOutputGrps";
        private const string NodeNameMaxConfigDataLen = "MaxConfigDataLen";
        private const string NodeNameIdentity = "Identity";
        private const string NodeNameVendorId = "VendorID";
        private const string NodeNameModuleId = "ModuleID";
        private const string NodeNameVendorName = "VendorName";
        private const string NodeNameProductType = "ProductType";
        private const string NodeNameProductCode = "ProductCode";
        private const string NodeNameCatalogNumber = "CatalogNumber";
        private const string NodeNameProductDescription = "ProductDescription";
        private const string NodeNameTargets = "TargetFamilies";
        private const string NodeNameTarget = "TargetFamily";
        private const string NodeNameTargetExceptions = "TargetExceptions";
        private const string NodeNameTargetException = "TargetException";
        private const string NodeNameDefaultConfigData = "DefaultConfigData";
        private const string NodeNameDataType = "DataType";
        private const string NodeNameValue = "Value";
        private const string NodeNameNumOfBytes = "NumOfBytes";

        private const string NodeNameIsSupportThirdPartyConfigTool = "IsSupportThirdPartyConfigTool";

        private const string NodeNameNumOfWords = "NumOfWords";
        private const string NodeNameWordOffset = "WordOffset";
        private const string NodeNameNumOfBits = "NumOfBits";
        private const string NodeNameBitOffset = "BitOffset";
        private const string NodeNameIoType = "IOType";
        private const string NodeNameReadOnly = "ReadOnly";
        private const string NodeNameOffsetPosition = "OffsetPosition";
        private const string NodeNameMonitored = "Monitored";
        private const string NodeNameStringId = "StringID";
        private const string NodeNameText = "Text";
        private const string NodeNameStrings = "Strings";
        private const string NodeNameString = "String";

        // Instances
        private const string NodeNameFeaturePages = "FeaturePages";
        private const string NodeNameFeaturePage = "FeaturePage";
        private const string NodeNameFeaturePageLayouts = "FeaturePageIDs";
        private const string NodeNameFeaturePageLayout = "FeaturePageID";
        private const string NodeNameConfigDataDefs = "ConfigDataIDs";
        private const string NodeNameConfigDataDef = "ConfigDataID";
        private const string NodeNameHelpTopicIDs = "HelpTopicIDs";
        private const string NodeNameHelpTopicId = "HelpTopicID";
        private const string AttrNameId = "ID";
        private const string AttrNamePageId = "PageID";
        private const string NodeNameInstances = "Instances";
        private const string NodeNameInstance = "Instance";
        private const string AttrNameCatalogName = "CatalogName";
        private const string AttrNameFwosMin = "FWOSMin";
        private const string AttrNameFwosMax = "FWOSMax";
        private const string NodeNamePageDefinition = "PageDefinition";
        private const string AttrNameFeaturePageId = "FeaturePageID";
        private const string AttrNameConfigDataId = "ConfigDataID";
        private const string DefaultProfileVersion = "1.0";

        // CompanyInfo
        private const string NodeNameCompanyInfo = "CompanyInfo";
        private const string NodeNameCompanyLogo = "Logo";
        private const string NodeNameCompanyWebsite = "Website";
        private const string NodeNameCompanyContactInfo = "ContactInfo";
        private const string NodeNameCompanySupportInfo = "Support";

        // Feature page
        private const string AttrNameEmbeddedInGeneral = "EmbeddedInGeneral";

        private const string AttrNameFeaturePageName = "FeaturePageName";

        // Root
        private const string AttrNameCcwProfileVersion = "CCWProfileVersion";
        private const string AttrNameModuleProfileToolVersion = "CreatedModuleProfileToolVersion"; //Module Profile Tool ver. 

        private const string NodeNameModuleTypes = "ModuleTypes";
        private const string NodeNameModuleType = "ModuleType";

        private const string AttrNameVersion = "Version";

        public const string NodeNameNumOfInputs = "NumOfInputs";
        public const string NodeNameNumOfOutputs = "NumOfOutputs";
        public const string NodeNameNumOfStatus = "NumOfStatus";

        public const string NodeNameNumOfControls = "NumOfControls";

        public const ushort RAVendorID = 1;

        private const float DefaultModuleProfileToolVersion = 1;
        private const float ModuleProfileToolVersionTolerance = 0.001f;
        

        #endregion

        #region 2. module type, code

        public const ushort PluginModuleTypeCode = 2;
        public const ushort ExpansionModuleTypeCode = 1;

        #endregion

        public const string nodeName_HelpFiles = "HelpFiles";
        public const string nodeName_HelpFile = "HelpFile";

        /// <summary>
        /// Parameter Constructor.
        /// </summary>
        /// <param name="logger">Logger. If null, no logging will be performed.</param>
        public ModuleProfileCommParser(ICCWLogger logger)
        {
            logger_ = logger;
        }

        #region Get Profile Version

        /// <summary>
        /// Get modulProfile version.
        /// </summary>
        /// <param name="moduleInfoRoot">Target ModuleTypes node</param>
        /// <returns>modulProfile version. If root element is invalid, string.Empty.</returns>
        public string GetProfileFileVersion(XElement moduleInfoRoot)
        {
            if (moduleInfoRoot == null)
            {
                return string.Empty;
            }

            var xaVersion = moduleInfoRoot.Attribute(AttrNameCcwProfileVersion);
            if (xaVersion == null)
            {
                // A missing or empty CCWProfileVersion counts as "1.0". Any other text is returned
                // as is, without validation.
                return DefaultProfileVersion;
            }

            if (string.IsNullOrEmpty(xaVersion.Value))
            {
                return DefaultProfileVersion;
            }

            return xaVersion.Value;
        }

        #endregion

        #region Get Module Identity

        /// <summary>
        /// Load identity.
        /// </summary>
        /// <param name="moduleInstance">Target node</param>
        /// <param name="upModuleID">return Module id</param>
        /// <param name="vendorID">return Vendor Id</param>
        /// <param name="prodType">return ProductType</param>
        /// <param name="prodCode">return ProductCode</param>
        /// <param name="moduleType">return ModuleType</param>
        /// <param name="catalogName">return CatalogName</param>
        /// <returns>true:succeede to load identity information, false:failed</returns>
        public bool LoadIdentity(XElement moduleProfile, out ushort? upModuleID,
                                 out ushort vendorID,
                                 out ushort prodType, out ushort prodCode,
                                 out ushort moduleType,
                                 out string catalogName,
                                 out string vendorName)
        {
            upModuleID = null;
            vendorID = 0;
            prodType = 0;
            prodCode = 0;
            moduleType = 0;
            catalogName = string.Empty;
            vendorName = string.Empty;

            if (moduleProfile == null)
            {
                return false;
            }

            var xeIdentity = GetElementNodeWithNamespace(moduleProfile, NodeNameIdentity);
            if (xeIdentity == null)
            {
                return false;
            }

            ushort value = 0;
            // ModuleID is read first, so a missing ModuleID leaves upModuleID null, distinct from
            // a real 0.
            if (GetSpecTagValue(xeIdentity, NodeNameModuleId, true, ref value))
            {
                upModuleID = value;
            }
            else
            {
                return false;
            }

            // The reads short-circuit in this order. If one fails, the out values after it keep
            // their defaults. upModuleID is set only once ModuleID has parsed.
            return GetSpecTagValue(xeIdentity, NodeNameModuleType, true, ref moduleType) &&
                   GetSpecTagValue(xeIdentity, NodeNameVendorId, true, ref vendorID) &&
                   GetSpecTagValue(xeIdentity, NodeNameProductType, true, ref prodType) &&
                   GetSpecTagValue(xeIdentity, NodeNameProductCode, true, ref prodCode) &&
                   GetSpecTagValue(xeIdentity, NodeNameVendorName, true, out vendorName) &&
                   GetSpecTagValue(xeIdentity, NodeNameCatalogNumber, true, out catalogName);
        }

        #endregion

        #region Check whether ModuleProfile File or not for XElement.

        /// <summary>
        /// Check whether module profile file or not.
        /// </summary>
        /// <param name="rootNode">target node</param>
        /// <returns>true:module profile, false:not module profile</returns>       
        public bool IsModuleProfile(XElement rootNode)
        {
            if (rootNode == null)
            {
                return false;
            }

            // Only the root element's local name is checked, case-insensitively. The namespace and
            // content are not checked.
            if (string.Equals(rootNode.Name.LocalName, NodeNameModuleTypes, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether generic module profile file or not.
        /// </summary>
        /// <param name="rootNode">target node</param>
        /// <returns>true:generic module profile, false:not module profile</returns>       
        public bool IsGenericModuleProfile(XElement rootNode)
        {
            if (rootNode == null)
            {
                return false;
            }

            if (!string.Equals(rootNode.Name.LocalName, NodeNameModuleTypes, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // CCWProfileVersion="3.0" is module version for generic module

            var attVersion = rootNode.Attribute(AttrNameCcwProfileVersion);
            if (attVersion == null)
            {
                return false;
            }

            // The comparison is ordinal and exact, so only "3.0" qualifies. For example, "3.00" or
            // " 3.0" does not.
            if (!attVersion.Value.Equals("3.0"))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Load Specific Tag's Value

        /// <summary>
        /// Refer to attribute and node name of moduleprofile
        /// </summary>
        /// <param name="xeInstance">modulProfile element</param>
        /// <param name="tagName">Tag Name, ex) Revision, CIPClass</param>
        /// <param name="isNode">true: node, false: attribute</param>
        /// <param name="value">returned value</param>
        /// <returns>true: succeeded getting tag, false: failed getting tag</returns>
        private bool GetSpecTagValue(XElement parentRootNode, string tagName, bool isNode, out string value,
                                     bool ignoreNodeExistCase = false)
        {
            value = string.Empty;

            #region Check with values got by node or attribute

            string nodeValue;
            if (isNode ? GetNodeValue(parentRootNode, tagName, out nodeValue) :
                         GetAttrValue(parentRootNode, tagName, out nodeValue))
            {
                value = nodeValue;
                return true;
            }

            #endregion

            // A missing tag counts as success only when ignoreNodeExistCase is set. In that case
            // value is left empty.
            if (!ignoreNodeExistCase)
            {
                LogErrorMsg(string.Format("Invalid {0}", tagName));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load bool value
        /// </summary>
        /// <param name="parentRootNode">Target Element Tag name</param>
        /// <param name="tagName">Tag name</param>
        /// <param name="isNode">Node or Attribute</param>
        /// <param name="value">Real value</param>
        /// <param name="ignoreNodeExistCase">Whether node or attribute is null, continue setting</param>
        /// <returns>true:have value, false:don't have value</returns>
        private bool GetSpecTagValue(XElement parentRootNode, string tagName, bool isNode, out bool value,
                                     bool ignoreNodeExistCase = false)
        {
            value = false;

            string strValue;
            if (isNode ? GetNodeValue(parentRootNode, tagName, out strValue) :
                         GetAttrValue(parentRootNode, tagName, out strValue))
            {
                if (!bool.TryParse(strValue, out value))
                {
                    LogErrorMsg(string.Format("Invalid {0}", tagName));
                    return false;
                }

                return true;
            }

            // A present tag that is not "true" or "false" fails even when ignoreNodeExistCase is
            // set. Only absence is tolerated.
            if (!ignoreNodeExistCase)
            {
                LogErrorMsg(string.Format("Invalid {0}", tagName));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refer to attribute and node name of modulProfile
        /// </summary>
        /// <param name="xeInstance">modulProfile element</param>
        /// <param name="tagName">Tag Name, ex) Revision, CIPClass</param>
        /// <param name="isNode">true: node, false: attribute</param>
        /// <param name="value">returned value. Left unchanged if the tag is missing.</param>
        /// <returns>true: succeeded getting tag, false: failed getting tag</returns>
        private bool GetSpecTagValue(XElement parentRootNode, string tagName, bool isNode, ref ushort value,
                                     bool ignoreNodeExistCase = false)
        {
            #region Check with values got by node or attribute

            string nodeValue;
            if (isNode ? GetNodeValue(parentRootNode, tagName, out nodeValue) :
                         GetAttrValue(parentRootNode, tagName, out nodeValue))
            {
                // Convert value
                var rValue = ConvertString2UShort(nodeValue);
                // Unparsable text fails whatever ignoreNodeExistCase says, and the ref value is
                // left unchanged.
                if (rValue == null)
                {
                    LogErrorMsg(string.Format("Invalid {0}", tagName));
                    return false;
                }

                value = rValue.Value;
                return true;
            }

            #endregion

            // When the tag is missing and tolerated, the caller's ref value is left as it was.
            // That is how callers supply defaults for optional tags.
            if (!ignoreNodeExistCase)
            {
                LogErrorMsg(string.Format("Invalid {0}", tagName));
                return false;
            }

            return true;
        }

        #region Refer to the attribute of element

        /// <summary>
        /// Refer to the attribute of specific element
        /// </summary>
        /// <param name="parentRootNode">Parent output element</param>
        /// <param name="tagName">Attribute tag name</param>
        /// <param name="value">Return attribute value string</param>
        /// <returns>true:succeeded to load the attribute, false:faield to load the attribute</returns>
        private bool GetAttrValue(XElement parentRootNode, string tagName, out string value)
        {
            value = string.Empty;

            // Check element and tag name is valid
            if (parentRootNode == null ||
                string.IsNullOrWhiteSpace(tagName))
            {
                return false;
            }

            // Refer to target value
            XAttribute xaAttr = parentRootNode.Attribute(tagName);
            if (xaAttr != null)
            {
                // Get string from target value.
                value = xaAttr.Value.Trim();
                return true;
            }

            return false;
        }

        #endregion

        #region Get node value

        /// <summary>
        /// Get node value
        /// </summary>
        /// <param name="parentRootNode">Node value</param>
        /// <param name="tagName">Tag name</param>
        /// <param name="value">Target values</param>
        /// <returns></returns>
        private bool GetNodeValue(XElement parentRootNode, string tagName, out string value)
        {
            value = string.Empty;

            if (parentRootNode == null || string.IsNullOrWhiteSpace(tagName))
            {
                return false;
            }

            // Get target element
            XElement xeTarget = GetElementNodeWithNamespace(parentRootNode, tagName);
            if (xeTarget != null)
            {
                value = xeTarget.Value.Trim();
                return true;
            }

            return false;
        }

        #endregion

        #endregion

        #region Get Revision

        /// <summary>
        /// p_formatRev = 1.0 => revisionValue = 256 + 0 = 256
        /// p_formatRev = 10.2 => revisionValue = 2560 + 2 = 2562
        /// p_formatRev = 100.15 => revisionValue = 25600 + 15 = 25615
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="formatRev"></param>
        /// <param name="revisionValue"></param>
        /// <returns></returns>
        public bool GetRevisionValue(XElement instance, bool formatRev, out ushort revisonValue)
        {
            revisonValue = 0;
            if (instance == null)
            {
                return false;
            }

            if (!formatRev)
            {
                // Without formatting, the attribute must be a plain ushort, decimal or with a "0x"
                // hex prefix.
                return GetSpecTagValue(instance, AttrNameRevision, false, ref revisonValue);
            }
            else
            {
                string strRevValue;
                if (!GetSpecTagValue(instance, AttrNameRevision, false, out strRevValue) ||
                    string.IsNullOrWhiteSpace(strRevValue))
                {
                    return false;
                }

                // A dotted revision is split at the first dot into major and minor, each parsed as
                // a ushort and combined by GenerateRevisionValue.
                return FormatRevision(strRevValue, out revisonValue);
            }
        }

        /// <summary>
        /// Format revision
        /// </summary>
        /// <param name="attrValue">Revision string</param>
        /// <param name="value">formatted revision</param>
        /// <returns></returns>
        private bool FormatRevision(string attrValue, out ushort value)
        {
            value = 0;

            // Check whether there is '.' in Revision value
            // If there is no '.', RevisionValue is 'attrValue' converted to ushort.
            if (!attrValue.Contains("."))
            {
                var rValue = ConvertString2UShort(attrValue);
                if (rValue == null)
                {
                    return false;
                }

                value = rValue.Value;
                return true;
            }

            // Get major and minor parts
            var indexOfDot = attrValue.IndexOf(".", StringComparison.OrdinalIgnoreCase);
            var major = attrValue.Substring(0, indexOfDot);
            var minor = attrValue.Substring(indexOfDot + 1);

            ushort? wMajor = ConvertString2UShort(major);
            ushort? wMinor = ConvertString2UShort(minor);
            if (wMajor == null || wMinor == null)
            {
                return false;
            }

            value = ModuleProfileUtilities.GenerateRevisionValue(wMajor.Value, wMinor.Value);

            return true;
        }

        #endregion

        #region LoadModuleInstance

        /// <summary>
        /// Load module instance
        /// </summary>
        /// <param name="instance">module instance element</param>
        /// <param name="formatRev">true:Need to format revision value, false:just need to convert it</param>
        /// <param name="moduleInstance">Loaded moduleinstance</param>
        /// <returns>true:good to load, false:wrong xml component</returns>
        public bool LoadModuleInstance(XElement moduleInfoRoot, XElement instance, bool formatRev,
                                       out ModuleInstance moduleInstance)
        {
            moduleInstance = null;

            // Loaded information
            ushort revisionValue;
            // The 65535 defaults apply only when SupportedSlots or MaxNumInSlots is absent,
            // because both are read with ignoreNodeExistCase. A present but unparsable value still
            // fails the load.
            ushort supportedSlots = 65535;
            ushort maxNumInSlots = 65535;
            ushort numOfUnusedInputs = 0;
            ushort numOfUnusedOutputs = 0;
            ushort grpIn = 0;
            ushort grpOut = 0;
            ushort maxConfigDataLen = 0;
            bool bDefault;
            string moduleProfileImagePathName;
            string iconImagePathName;
            string vendorName = String.Empty;

            List<ushort> cipClass = LoadCipClass(instance);
            List<string> targetFamilies = LoadTargetFamilies(instance);
            List<string> targetExceptions = LoadTargetExceptions(instance);

            // Get tags
            string udfbLibrary;
            string helpTopic;
            // The reads short-circuit in this order, so the first failure stops the rest.
            // UDFBLibrary, HelpTopic, the unused-I/O counts, IconImage, DeviceDetailImage, Default
            // and Revision are required. The group counts, MaxConfigDataLen and the slot
            // attributes are optional.
            if (!GetSpecTagValue(instance, NodeNameUdfbLibrary, true, out udfbLibrary) ||
                !GetSpecTagValue(instance, NodeNameHelpTopic, true, out helpTopic) ||
                !GetSpecTagValue(instance, NodeNameNumOfUnusedInputs, true, ref numOfUnusedInputs) ||
                !GetSpecTagValue(instance, NodeNameNumOfUnusedOutputs, true, ref numOfUnusedOutputs) ||
                !GetSpecTagValue(instance, NodeNameIconImage, true, out iconImagePathName) ||
                !GetSpecTagValue(instance, NodeNameNumOfInputGrps, true, ref grpIn, true) ||
                !GetSpecTagValue(instance, NodeNameNumOfOutputGrps, true, ref grpOut, true) ||
                !GetSpecTagValue(instance, NodeNameMaxConfigDataLen, true, ref maxConfigDataLen, true) ||
                !GetSpecTagValue(instance, NodeNameDeviceImage, true, out moduleProfileImagePathName) ||
                !GetSpecTagValue(instance, AttrNameSupportedSlots, false, ref supportedSlots, true) ||
                !GetSpecTagValue(instance, AttrNameMaxNumInSlots, false, ref maxNumInSlots, true) ||
                !GetSpecTagValue(instance, AttrNameDefault, false, out bDefault) ||
                !GetRevisionValue(instance, formatRev, out revisionValue))
            {
                return false;
            }

            // determine whether the 3rd party config dialog is supported
            var isSupportConfigTool = LoadIsSupportConfigTool(instance);

            float moduleProfileToolVersion = LoadModuleProfileToolVersionFromXml(moduleInfoRoot);

            #region IO Channels

            List<IChannel> ioChannels = LoadIoChannels(instance);
            // At least one of the four channel elements must be present, otherwise the instance is
            // rejected.
            if (ioChannels == null || ioChannels.Count == 0)
            {
                LogErrorMsg("Failed to load Channel information");
                return false;
            }

            #endregion

            #region Default Config Data

            List<byte> defConfigData = LoadDefConfigData(instance);
            // A missing DefaultConfigData element rejects the instance. A present element with
            // NumOfBytes 0 yields an empty list instead.
            if (defConfigData == null)
            {
                LogErrorMsg("Failed to load DefConfigurationData information");
                return false;
            }

            #endregion

            // Check whether tool version is matched between profile creator tool and module loader version
            isSupportConfigTool = UpgradeIsConfigToolSupported(isSupportConfigTool, moduleProfileToolVersion);
            supportedSlots = UpgradeSupportedSlot(supportedSlots); //backward compatibility

            // Make module instance
            moduleInstance = new ModuleInstance(revisionValue, bDefault, supportedSlots, maxNumInSlots, cipClass,
                                                moduleProfileImagePathName, iconImagePathName,
                                                targetFamilies, targetExceptions,
                                                udfbLibrary, helpTopic,
                                                numOfUnusedInputs, numOfUnusedOutputs,
                                                grpIn, grpOut,
                                                maxConfigDataLen,
                                                ioChannels,
                                                defConfigData, string.Empty, iconImagePathName,
                                                isSupportConfigTool, vendorName);

            return true;
        }

        /// <summary>
        /// Upgrade function for the backward compatibility.
        /// If module's ModuleProfileToolVersion is 1.x, IsSupportThirdPartyConfigTool become ture.
        /// </summary>
        /// <param name="isConfigToolSupported">is this module supporting configuration tool</param>
        /// <param name="moduleProfileToolVersion">tool version</param>
        /// <returns>same input value or return value refer to module's tool version</returns>
        private bool UpgradeIsConfigToolSupported(bool isConfigToolSupported, float moduleProfileToolVersion)
        {
            // A tool version within 0.001 of 1 forces third-party config tool support on, whatever
            // the profile says. A missing, empty or unparsable tool version attribute also reads
            // as 1, so it forces the same result.
            if (Math.Abs(moduleProfileToolVersion - DefaultModuleProfileToolVersion) < ModuleProfileToolVersionTolerance)
            {
                return true;
            }

            return isConfigToolSupported;
        }

        /// <summary>
        /// Get whether support configuration tool or not.
        /// </summary>
        /// <param name="instance">module instance element</param>
        /// <returns>true:configuration is supported, false:configuration is not suppoted</returns>
        private bool LoadIsSupportConfigTool(XElement instance)
        {
            if (instance == null)
            {
                return false;
            }

            var xeDefConfigData = GetElementNodeWithNamespace(instance, NodeNameDefaultConfigData);
            if (xeDefConfigData == null)
            {
                return false;
            }

            return GetIsSupportConfigTool(xeDefConfigData);
        }

        /// <summary>
        /// Upgrade function for the backward compatibility.
        /// If module's ProfileToolVersion is, Default Support Slot become 0xFFFF.
        /// </summary>
        /// <param name="supportedSlot">slot</param>
        /// <returns>same input value or return value refer to module's tool version</returns>
        private ushort UpgradeSupportedSlot(ushort supportedSlots)
        {
            // The value 255 is widened to 65535, the same value used when SupportedSlots is
            // absent, so both forms mean the same thing downstream. Any other value passes through
            // unchanged.
            if (supportedSlots == 255)
            {
                return 65535;
            }

            return supportedSlots;
        }

        /// <summary>
        /// Get Module Profile Tool Version
        /// </summary>
        /// <param name="instance">module instance element</param>
        /// <returns>true:configuration is supported, false:configuration is not suppoted</returns>
        private float LoadModuleProfileToolVersionFromXml(XElement instance)
        {
            if (instance == null)
            {
                return DefaultModuleProfileToolVersion;
            }

            XAttribute toolVersion = instance.Attribute(AttrNameModuleProfileToolVersion);
            if (toolVersion == null)
            {
                return DefaultModuleProfileToolVersion;
            }

            try
            {
                // An empty attribute and a float.Parse failure both give the default version of 1.
                // The catch keeps a bad attribute from failing the whole instance load.
                return (string.IsNullOrEmpty(toolVersion.Value)) ? DefaultModuleProfileToolVersion : float.Parse(toolVersion.Value, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DefaultModuleProfileToolVersion;
            }
        }


        /// <summary>
        /// get whether support configuration tool or not.
        /// </summary>
        /// <param name="xeDefConfigData">default config data xml element</param>
        /// <returns>true:configuration is supported, false:configuration is not suppoted</returns>
        private bool GetIsSupportConfigTool(XElement xeDefConfigData)
        {
            if (xeDefConfigData == null)
            {
                return false;
            }

            bool isSupportConfigStr = false;
            if (!GetSpecTagBooleanValue(xeDefConfigData, NodeNameIsSupportThirdPartyConfigTool, false, ref isSupportConfigStr))
            {
                return false;
            }

            return isSupportConfigStr;
        }

        /// <summary>
        /// Load bool value
        /// </summary>
        /// <param name="parentRootNode">Target Element Tag name</param>
        /// <param name="tagName">Tag name</param>
        /// <param name="isNode">Node or Attribute</param>
        /// <param name="value">Real value</param>
        /// <returns>true:have value, false:don't have value</returns>
        private bool GetSpecTagBooleanValue(XElement parentRootNode, string tagName, bool isNode, ref bool value)
        {
            // Check with values got by node or attribute
            string nodeValue;
            if ((isNode ? GetNodeValue(parentRootNode, tagName, out nodeValue) :
                          GetAttrValue(parentRootNode, tagName, out nodeValue)) &&
                bool.TryParse(nodeValue, out value))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Error Handling

        /// <summary>
        /// Write log.
        /// </summary>
        /// <param name="errMsg">message</param>
        public void LogErrorMsg(string errMsg)
        {
            if (logger_ != null)
            {
                // GetCurrentMethod is evaluated inside this method, so the prefix is always this
                // method's own name, not the caller's.
                logger_.ErrorFormat("{0}:{1}", MethodBase.GetCurrentMethod().Name, errMsg);
            }
        }

        #endregion

        #region Load Default Configuration Data

        #region Get Configuration Data Type

        /// <summary>
        /// Get DefConfigData's DataType
        /// </summary>
        /// <param name="defConfigNode">Default Configuration Node</param>
        /// <returns>One of DataType Enum Values</returns>
        private DataType GetConfigDataType(XElement defConfigNode)
        {
            if (defConfigNode == null)
            {
                return DataType.UINT;
            }

            var xeValue = GetElementNodeWithNamespace(defConfigNode, NodeNameDataType);
            DataType type;

            if (xeValue != null)
            {
                try
                {
                    // Enum.Parse here is case-sensitive, so the text must match a DataType member
                    // exactly.
                    type = (DataType)Enum.Parse(typeof(DataType), xeValue.Value);
                }
                catch
                {
                    LogErrorMsg("Invalid DataType for DefaultConfigData");
                    // An unrecognised DataType falls back to BOOL. FormatDefConfigData has no BOOL
                    // case, so every value then yields no bytes and the data is all zero padding.
                    type = DataType.BOOL;
                }
            }
            else
            {
                // Set default value
                return DataType.UINT;
            }

            return type;
        }

        #endregion

        #region Get Configuration Data Value List

        /// <summary>
        /// Get Configuration Data List
        /// </summary>
        /// <param name="xeDefConfigData">defConfigData xml element</param>
        /// <returns></returns>
        private List<string> GetDefConfigDataList(XElement xeDefConfigData)
        {
            if (xeDefConfigData == null)
            {
                return null;
            }

            IEnumerable<XElement> xeValues = GetElementsNodeWithNamespace(xeDefConfigData, NodeNameValue);
            List<string> defConfigDataList = new List<string>();

            if (xeValues != null && xeValues.Any())
            {
                defConfigDataList.AddRange(xeValues.Where(configValue => configValue != null)
                                                   .Select(configValue => configValue.Value));
            }

            return defConfigDataList;
        }

        #endregion

        #region Get NumOfBytes

        /// <summary>
        /// Get the value of NumOfBytes
        /// This specifies how many bytes should be used
        /// as Default Config Data Array of ModuleInstance
        /// If available configuration is less than this, pad zero and increase the count.
        /// If available configruation is more than this, This should be 0;
        /// </summary>
        /// <param name="xeDefConfigData">Default ConfigData XML element</param>
        /// <returns>value of NumOfBytes</returns>
        private ushort GetDefConfigDataNum(XElement xeDefConfigData)
        {
            if (xeDefConfigData == null)
            {
                return 0;
            }

            ushort defConfigDataNum = 0;
            // NumOfBytes is read as an attribute of DefaultConfigData, not as a child element.
            if (!GetSpecTagValue(xeDefConfigData, NodeNameNumOfBytes, false, ref defConfigDataNum))
            {
                return 0;
            }

            return defConfigDataNum;
        }

        #endregion

        #region Format Default Configuration Data

        /// <summary>
        /// Format Configuration Data
        /// </summary>
        /// <param name="configDataList">configuration data string list</param>
        /// <param name="configDataType">Type, represent conversion rule</param>
        /// <param name="configDataNum">Number of byte dedicated to the actual data</param>
        /// <returns>byte array which is formatted by configDataList and configDataType</returns>
        private List<byte> FormatDefConfigDataList(IList<string> configDataList, DataType configDataType, ushort configDataNum)
        {
            List<byte> tempBuffer = new List<byte>();

            // Check whether DefConfigDataList is exist.
            if (configDataList == null || !configDataList.Any())
            {
                // With no Value elements at all, the data is NumOfBytes zero bytes.
                tempBuffer.AddRange(InitByteArray(configDataNum));
            }
            else
            {
                // Check once again
                // configDataList.Count might be 0, If any configdata is not valid.
                for (int i = 0; i < configDataList.Count(); i++)
                {
                    // A value that fails to parse adds no bytes, so the bytes of later values move
                    // forward into its place instead of leaving a gap.
                    tempBuffer.AddRange(FormatDefConfigData(configDataList[i], configDataType));
                }

                // Padding is needed before the copy below, because CopyTo reads exactly
                // configDataNum bytes from tempBuffer.
                if (tempBuffer.Count < configDataNum)
                {
                    tempBuffer.AddRange(InitByteArray(configDataNum - tempBuffer.Count));
                }
            }

            // The result always has exactly NumOfBytes entries. Parsed bytes beyond that count are
            // dropped, and a shortfall is filled with zeros. For example, with NumOfBytes 3 and
            // UINT values "1" and "0x10", the four parsed bytes 01 00 10 00 (little-endian host)
            // become 01 00 10.
            var resultArray = new byte[0]; //empty array
            Array.Resize(ref resultArray, configDataNum);
            tempBuffer.CopyTo(0, resultArray, 0, configDataNum);

            return resultArray.ToList();
        }

        /// <summary>
        /// Initiate the part of DefaultConfigData array with zero.
        /// </summary>
        /// <param name="length">length of array initiated</param>
        /// <returns>byte array which is initiated with zero</returns>
        private IEnumerable<byte> InitByteArray(int length)
        {
            var initByteArray = new byte[length];
            Array.Clear(initByteArray, 0, length);
            return initByteArray.ToList();
        }

        /// <summary>
        /// Convert defConfig string to byte array
        /// </summary>
        /// <param name="defConfigData">DefaultConfig string</param>
        /// <param name="configDataType">conversion type</param>
        /// <returns>conversion data list, ex) {10, data->{0x0A}}</returns>
        private List<byte> FormatDefConfigData(string defConfigData, DataType configDataType)
        {
            List<byte> tempBuffer = new List<byte>();

            switch (configDataType)
            {
                case DataType.SINT:
                    {
                        sbyte value;
                        if (ConvertTo(defConfigData, out value))
                        {
                            tempBuffer.Add((byte)value);
                        }
                        break;
                    }
                case DataType.BYTE:
                    {
                        byte value;
                        if (ConvertTo(defConfigData, out value))
                        {
                            tempBuffer.Add(value);
                        }

                        break;
                    }
                case DataType.INT:
                    {
                        short value;
                        if (ConvertTo(defConfigData, out value))
                        {
                            // BitConverter writes in the host byte order, so each value
                            // contributes 2 or 4 bytes in that order, one after another.
                            tempBuffer.AddRange(BitConverter.GetBytes(value));
                        }

                        break;
                    }
                case DataType.UINT:
                    {
                        ushort value;
                        if (ConvertTo(defConfigData, out value))
                        {
                            tempBuffer.AddRange(BitConverter.GetBytes(value));
                        }

                        break;
                    }
                case DataType.DINT:
                    {
                        int value;
                        if (ConvertTo(defConfigData, out value))
                        {
                            tempBuffer.AddRange(BitConverter.GetBytes(value));
                        }

                        break;
                    }
                case DataType.UDINT:
                    {
                        uint value;
                        if (ConvertTo(defConfigData, out value))
                        {
                            tempBuffer.AddRange(BitConverter.GetBytes(value));
                        }

                        break;
                    }
            }

            return tempBuffer;
        }

        /// <summary>
        /// Default Config Data's value can be bool type.
        /// In this case, value should be converted to 1|0
        /// </summary>
        /// <typeparam name="T">Convertible to bool, sbyte, byte, int16, Uint16, int32, Uint32</typeparam>
        /// <param name="configDataStr">string value</param>
        /// <param name="value">Converted value</param>
        /// <returns>true:convert success, false:convert failure</returns>
        private bool ConvertTo<T>(string configDataStr, out T value) where T : struct, IConvertible
        {
            // On any failure, value stays default(T) and false is returned, so the caller adds
            // nothing for this entry.
            value = default(T);

            if (string.IsNullOrWhiteSpace(configDataStr))
            {
                return false;
            }

            var tempStr = configDataStr.Trim();
            // The switch is on the type code of T, and each case parses with the matching helper,
            // so hex input with a "0x" prefix is accepted for every size.
            TypeCode tc = Type.GetTypeCode(typeof(T));
            switch (tc)
            {
                case TypeCode.SByte:
                    {
                        var convertValue = ConvertString2SByte(tempStr);
                        if (convertValue != null)
                        {
                            value = (T)Convert.ChangeType(convertValue.Value, typeof(T), CultureInfo.InvariantCulture.NumberFormat);
                            return true;
                        }

                        break;
                    }
                case TypeCode.Byte:
                    {
                        var convertValue = ConvertString2Byte(tempStr);
                        if (convertValue != null)
                        {
                            value = (T)Convert.ChangeType(convertValue.Value, typeof(T), CultureInfo.InvariantCulture.NumberFormat);
                            return true;
                        }
                        break;
                    }
                case TypeCode.Int16:
                    {
                        var convertValue = ConvertString2Short(tempStr);
                        if (convertValue != null)
                        {
                            value = (T)Convert.ChangeType(convertValue.Value, typeof(T), CultureInfo.InvariantCulture.NumberFormat);
                            return true;
                        }

                        break;
                    }
                case TypeCode.UInt16:
                    {
                        var convertValue = ConvertString2UShort(tempStr);
                        if (convertValue != null)
                        {
                            value = (T)Convert.ChangeType(convertValue.Value, typeof(T), CultureInfo.InvariantCulture.NumberFormat);
                            return true;
                        }
                        break;
                    }
                case TypeCode.Int32:
                    {
                        var convertValue = ConvertString2Int32(tempStr);
                        if (convertValue != null)
                        {
                            value = (T)Convert.ChangeType(convertValue, typeof(T), CultureInfo.InvariantCulture.NumberFormat);
                            return true;
                        }
                        break;
                    }
                case TypeCode.UInt32:
                    {
                        var convertValue = ConvertString2UInt32(tempStr);
                        if (convertValue != null)
                        {
                            value = (T)Convert.ChangeType(convertValue.Value, typeof(T), CultureInfo.InvariantCulture.NumberFormat);
                            return true;
                        }
                        break;
                    }
            }

            return false;
        }

        #endregion

        #region Load Default Configuration Data

        /// <summary>
        /// Load default configuration data
        /// </summary>
        /// <param name="instance">module instance element</param>
        /// <returns>list of bytes, number of </returns>
        private List<byte> LoadDefConfigData(XElement instance)
        {
            if (instance == null)
            {
                return null;
            }

            // Get 'DefaultConfigData' XML element
            var xeDefConfigData = GetElementNodeWithNamespace(instance, NodeNameDefaultConfigData);
            if (xeDefConfigData == null)
            {
                return null;
            }

            #region DataType

            DataType configDataType = GetConfigDataType(xeDefConfigData);

            #endregion

            #region Default Configuration

            IEnumerable<string> tempList = GetDefConfigDataList(xeDefConfigData);

            #endregion

            #region NumOfBytes

            ushort defConfigDataNum = GetDefConfigDataNum(xeDefConfigData);

            #endregion

            // NumOfBytes of 0, or a missing or unparsable NumOfBytes, gives an empty list even
            // when Value elements are present. An empty list is still a successful load for the
            // caller.
            if (defConfigDataNum != 0)
            {
                return FormatDefConfigDataList(tempList.ToList(), configDataType, defConfigDataNum);
            }

            return new List<byte>();
        }

        #endregion

        #endregion

        #region Convert String to Specific Type

        /// <summary>
        /// Convert string(hexadecimal style) to ushort
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>converted value(nullable)</returns>
        private ushort? ConvertString2UShort(string value)
        {
            // Check valid param
            if (string.IsNullOrWhiteSpace(value))
            {
                // Blank input returns null without logging. Only text that is present but
                // unparsable is logged.
                return null;
            }

            // Trim space
            string formatted = value.Trim();
            ushort convResult;

            // Check whether hexadecimal specification is there or not
            if (formatted.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                formatted = formatted.Substring(2);
                // Hex input goes through NumberStyles.HexNumber, which takes no sign. For example,
                // "0x1F" gives 31, and "0x" alone fails.
                if (!ushort.TryParse(formatted, NumberStyles.HexNumber, null, out convResult))
                {
                    LogErrorMsg("Invalid value!");
                    return null;
                }
            }
            else if (!ushort.TryParse(formatted, out convResult))
            {
                LogErrorMsg("Invalid value!");
                return null;
            }

            return convResult;
        }

        /// <summary>
        /// Convert string(hexadecimal style) to ushort
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>converted value(nullable)</returns>
        private short? ConvertString2Short(string value)
        {
            // Check valid param
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // Trim space
            string formatted = value.Trim();
            short convResult;

            // Check whether hexadecimal specification is there or not
            if (formatted.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                formatted = formatted.Substring(2);
                // For a signed type, hex input is read as two's complement. For example, "0xFFFF"
                // gives -1 and "0x8000" gives -32768.
                if (!short.TryParse(formatted, NumberStyles.HexNumber, null, out convResult))
                {
                    LogErrorMsg("Invalid value!");
                    return null;
                }
            }
            else if (!short.TryParse(formatted, out convResult))
            {
                LogErrorMsg("Invalid value!");
                return null;
            }

            return convResult;
        }

        /// <summary>
        /// Convert string(hexidecimal style) to byte
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>converted value(nullable)</returns>
        private byte? ConvertString2Byte(string value)
        {
            // Check valid param
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string formatted = value.Trim();
            byte convResult;

            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                formatted = formatted.Substring(2);
                if (!byte.TryParse(formatted, NumberStyles.HexNumber, null, out convResult))
                {
                    LogErrorMsg("Invalid value!");
                    return null;
                }
            }
            else if (!byte.TryParse(formatted, out convResult))
            {
                LogErrorMsg("Invalid value!");
                return null;
            }

            return convResult;
        }

        /// <summary>
        /// Convert string(hexidecimal string) to sbyte
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>converted value(nullable)</returns>
        private sbyte? ConvertString2SByte(string value)
        {
            // Check valid param
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string formatted = value.Trim();
            sbyte convResult;

            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                formatted = formatted.Substring(2);
                if (!sbyte.TryParse(formatted, NumberStyles.HexNumber, null, out convResult))
                {
                    LogErrorMsg("Invalid value!");
                    return null;
                }
            }
            else if (!sbyte.TryParse(formatted, out convResult))
            {
                LogErrorMsg("Invalid value!");
                return null;
            }

            return convResult;
        }

        /// <summary>
        /// Convert string(hexidecimal string) to int
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>converted value(nullable)</returns>
        private int? ConvertString2Int32(string value)
        {
            // Check valid param
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string formatted = value.Trim();
            int convResult;

            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                formatted = formatted.Substring(2);
                if (!int.TryParse(formatted, NumberStyles.HexNumber, null, out convResult))
                {
                    LogErrorMsg("Invalid value!");
                    return null;
                }
            }
            else if (!int.TryParse(formatted, out convResult))
            {
                LogErrorMsg("Invalid value!");
                return null;
            }

            return convResult;
        }

        /// <summary>
        /// Convert string(hexidecimal string) to int
        /// </summary>
        /// <param name="value">string value</param>
        /// <returns>converted value(nullable)</returns>
        private uint? ConvertString2UInt32(string value)
        {
            // Check valid param
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string formatted = value.Trim();
            uint convResult;

            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                formatted = formatted.Substring(2);
                if (!uint.TryParse(formatted, NumberStyles.HexNumber, null, out convResult))
                {
                    LogErrorMsg("Invalid value!");
                    return null;
                }
            }
            else if (!uint.TryParse(formatted, out convResult))
            {
                LogErrorMsg("Invalid value!");
                return null;
            }

            return convResult;
        }

        #endregion

        #region Load component of modulInstance component

        /// <summary>
        /// Loading CIP Class
        /// </summary>
        /// <param name="instance">module instance element</param>
        /// <returns>List of CIP class value</returns>
        private List<ushort> LoadCipClass(XElement instance)
        {
            List<ushort> temp = new List<ushort>();

            // Check valid parameter
            if (instance == null)
            {
                return temp;
            }

            // Get CipClass value
            var xaCipClass = instance.Attribute(AttrNameCipClass);

            // A missing or blank CipClass gives an empty list, never null.
            if (xaCipClass == null ||
                string.IsNullOrWhiteSpace(xaCipClass.Value))
            {
                return temp;
            }

            // Split string
            // ex) 0,292,1
            string[] cipClassStrArray = xaCipClass.Value.Trim().Split(',');
            IEnumerable<ushort?> cipClassList;

            // Convert string to ushort
            if (cipClassStrArray.Length != 0)
            {
                cipClassList = cipClassStrArray.Select(t => ConvertString2UShort(t));

                temp.AddRange(cipClassList.Where(tempCIPClassValue => tempCIPClassValue != null)
                                          .Select(tempCIPClassValue => tempCIPClassValue.Value));
            }
            return temp;
        }

        /// <summary>
        /// Loading TargetFamiles
        /// </summary>
        /// <param name="instance">moduel instance element</param>
        /// <returns>List of target family</returns>
        private List<string> LoadTargetFamilies(XElement instance)
        {
            if (instance == null)
            {
                // A null instance returns null. A missing TargetFamilies element returns an empty
                // list.
                return null;
            }

            // Intialize target finilies as string type.
            List<string> targetFamilisStrArrays = new List<string>();

            // Get target node
            var xeTargets = GetElementNodeWithNamespace(instance, NodeNameTargets);
            if (xeTargets != null)
            {
                // Get target values
                IEnumerable<XElement> xeTargetFamily = GetElementsNodeWithNamespace(xeTargets, NodeNameTarget);
                if (xeTargetFamily != null && xeTargetFamily.Any())
                {
                    targetFamilisStrArrays.AddRange(xeTargetFamily.Where(targetFamily => targetFamily != null)
                                                                  .Select(targetFamily => targetFamily.Value));
                }
            }

            return targetFamilisStrArrays;
        }

        /// <summary>
        /// Loading TargetFamiles
        /// </summary>
        /// <param name="instance">moduel instance element</param>
        /// <returns>List of target family</returns>
        private List<string> LoadTargetExceptions(XElement instance)
        {
            if (instance == null)
            {
                // A null instance returns null. A missing TargetExceptions element returns an
                // empty list.
                return null;
            }

            // Intialize target finilies as string type.
            List<string> targetExceptionsStrArrays = new List<string>();

            // Get target node
            var xeTargets = GetElementNodeWithNamespace(instance, NodeNameTargetExceptions);
            if (xeTargets != null)
            {
                // Get target values
                IEnumerable<XElement> xeTargetFamily = GetElementsNodeWithNamespace(xeTargets, NodeNameTargetException);
                if (xeTargetFamily != null && xeTargetFamily.Any())
                {
                    targetExceptionsStrArrays.AddRange(xeTargetFamily.Where(targetException => targetException != null)
                                                                  .Select(targetException => targetException.Value));
                }
            }

            return targetExceptionsStrArrays;
        }

        #region Load IO Channels

        /// <summary>
        /// Loading IOChannels (=IChannel).
        /// IOChannel file has 4 IO Channel info which is consist of Input, Out, Status and Control
        /// </summary>
        /// <param name="instance">module instance element</param>
        /// <returns>List of IO channel</returns>
        private List<IChannel> LoadIoChannels(XElement instance)
        {
            if (instance == null)
            {
                return null;
            }

            // Initialize ioChannels
            // Intialize target finilies as string type.
            List<IChannel> ioChannels = new List<IChannel>();

            #region Input

            // Get target node
            XElement xeInput = GetElementNodeWithNamespace(instance, NodeNameNumOfInputs);
            if (xeInput != null)
            {
                Channel temp = LoadChannelInfo(xeInput);
                if (temp != null)
                {
                    ioChannels.Add(temp);
                }
            }

            #endregion

            #region Output

            // Get target node
            XElement xeOutput = GetElementNodeWithNamespace(instance, NodeNameNumOfOutputs);
            if (xeOutput != null)
            {
                Channel temp = LoadChannelInfo(xeOutput);
                if (temp != null)
                {
                    ioChannels.Add(temp);
                }
            }

            #endregion

            #region Status

            // Get target node
            XElement xeStatus = GetElementNodeWithNamespace(instance, NodeNameNumOfStatus);
            if (xeStatus != null)
            {
                Channel temp = LoadChannelInfo(xeStatus);
                if (temp != null)
                {
                    ioChannels.Add(temp);
                }
            }

            #endregion

            #region Control

            XElement xeControl = GetElementNodeWithNamespace(instance, NodeNameNumOfControls);

            if (xeControl != null)
            {
                Channel temp = LoadChannelInfo(xeControl);
                if (temp != null)
                {
                    ioChannels.Add(temp);
                }
            }

            #endregion

            return ioChannels;
        }

        private Channel LoadChannelInfo(XElement xeChannel)
        {
            if (xeChannel == null)
            {
                return null;
            }

            // Initialize returned node
            ushort numOfWords = 0;
            ushort wordOffset = 0;
            ushort numOfBits = 0;
            ushort bitOffset = 0;
            ushort numOfImages = 0;
            ushort offsetPosition = 0;
            DataType dataType = DataType.BOOL;
            IOType ioType = IOType.Input;
            bool readOnly = true;
            bool monitored = false;

            #region Get Element Value

            // Every channel field is optional. A missing or unparsable number keeps the zero
            // default, and failures are not reported to the caller.
            GetSpecTagValue(xeChannel, NodeNameNumOfWords, true, ref numOfWords, true);
            GetSpecTagValue(xeChannel, NodeNameWordOffset, true, ref wordOffset, true);
            GetSpecTagValue(xeChannel, NodeNameNumOfBits, true, ref numOfBits, true);
            GetSpecTagValue(xeChannel, NodeNameBitOffset, true, ref bitOffset, true);
            // The channel's Value element is read as the image count.
            GetSpecTagValue(xeChannel, NodeNameValue, true, ref numOfImages, true);
            GetSpecTagValue(xeChannel, NodeNameOffsetPosition, true, ref offsetPosition, true);
            // The out bool overload sets false before reading, so readOnly and monitored are false
            // whenever their tags are missing, regardless of the initial values above.
            GetSpecTagValue(xeChannel, NodeNameReadOnly, true, out readOnly, true);
            GetSpecTagValue(xeChannel, NodeNameMonitored, true, out monitored, true);

            // data tyep
            var xeValue = GetElementNodeWithNamespace(xeChannel, NodeNameDataType);
            if (xeValue != null)
            {
                try
                {
                    dataType = (DataType)Enum.Parse(typeof(DataType), xeValue.Value);
                }
                catch
                {
                    // An unrecognised DataType keeps BOOL for this channel and the load continues.
                    LogErrorMsg("Invalid DataType for this channel!");
                }
            }

            // ioType
            var xeIoType = GetElementNodeWithNamespace(xeChannel, NodeNameIoType);
            if (xeIoType != null)
            {
                try
                {
                    ioType = (IOType)Enum.Parse(typeof(IOType), xeIoType.Value);
                }
                catch
                {
                    // An unrecognised IOType keeps Input for this channel and the load continues.
                    LogErrorMsg("Invalid IOType for this channel!");
                }
            }

            #endregion

            // The channel is named after its element, for example "NumOfInputs". Channels are
            // added in the order input, output, status, control.
            return new Channel(xeChannel.Name.LocalName, numOfWords, wordOffset, numOfBits, bitOffset, dataType, ioType,
                               readOnly, numOfImages, offsetPosition, monitored); ;
        }



        #endregion

        #endregion

        #region Load ModuleProfile File

        #region Load Attribute

        /// <summary>
        /// Load Version info 
        /// </summary>
        /// <param name="moduleProfile">module profile element</param>
        /// <param name="moduleProfileVer">Moudle Profile version</param>
        /// <param name="minFWOSVer">Minimum fieldbus OS version</param>
        /// <param name="minCCWVer">Min. CCW version</param>
        /// <returns>true:success to load, false:failed to load</returns>
        public bool LoadVersionInfo(XElement moduleProfile, out Version moduleProfileVer,
                                           out Version minFWOSVer, out Version minCCWVer)
        {
            moduleProfileVer = new Version(0, 0);
            minFWOSVer = null;
            minCCWVer = null;

            if (moduleProfile == null)
            {
                return false;
            }

            #region Module Profile version. If there is no value, set 0.0

            var xaVersion = moduleProfile.Attribute(AttrNameVersion);
            if (xaVersion != null)
            {
                // A missing Version gives 0.0. Malformed text makes the Version constructor throw
                // instead of returning false.
                moduleProfileVer = new Version(xaVersion.Value);
            }
            #endregion

            #region Min CCW Version. This value is mandatory.

            // Get the value
            var xaMinCcwVersion = moduleProfile.Attribute(AttrNameMinCcwVersion);
            if (xaMinCcwVersion != null)
            {
                // MinCCWVersion is checked before MinFWOSVersion. If it is missing, minFWOSVer is
                // left null.
                minCCWVer = new Version(xaMinCcwVersion.Value);
            }
            else
            {
                // Because this value is mandatory
                LogErrorMsg("Invalid MinCCWVersion attribute");
                return false;
            }
            #endregion

            #region Min Fieldbus OS Version. This value is mandatory.

            var xaMinFwosVersion = moduleProfile.Attribute(AttrNameMinFwosVersion);
            if (xaMinFwosVersion != null)
            {
                minFWOSVer = new Version(xaMinFwosVersion.Value);
            }
            else
            {
                LogErrorMsg("Invalid MinFWOSVersion attribute");
                return false;
            }
            #endregion

            return true;
        }

        #endregion

        #region Load Tag

        #region Description Node

        /// <summary>
        /// Get module profile description list. It will be used to get specific text from descriptoion.
        /// </summary>
        /// <param name="moduleRoot">module profile root element</param>
        /// <returns>IEnumerable elements of module profile description ex) <String ID='...'><Text LCID='...
        public IEnumerable<XElement> InitModuleDesList(XElement moduleRoot)
        {
            if (moduleRoot == null)
            {
                return null;
            }

            // Get <Strings> tag.
            var xeStrings = GetElementNodeWithNamespace(moduleRoot, NodeNameStrings);
            if (xeStrings != null)
            {
                return GetElementsNodeWithNamespace(xeStrings, NodeNameString);
            }

            return null;
        }

        /// <summary>
        /// Get description.
        /// The text will be matched with LCID
        /// </summary>
        /// <param name="elementRoot">module profile root element</param>
        /// <returns>description string</returns>
        public string GetModuleDescription(XElement elementRoot,
                                                  IEnumerable<XElement> moduleProfileDes)
        {
            if (moduleProfileDes == null || !moduleProfileDes.Any() ||
                elementRoot == null)
            {
                // Missing inputs return null, while no matching text returns an empty string.
                // Callers can tell the two cases apart.
                return null;
            }

            ////Get module description ID (ProductDescription tag) to get element from module profile description tag.
            string productDesID = GetModuleDescriptionID(elementRoot);

            //Find element
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;
            foreach (XElement element in moduleProfileDes)
            {
                // Each String element is matched on its "id" attribute against the
                // ProductDescription StringID, case-insensitively.
                if (string.Equals(element.Attribute("id").Value, productDesID, StringComparison.OrdinalIgnoreCase))
                {
                    // Get Text
                    var langElements = GetElementsNodeWithNamespace(element, NodeNameText)
                        .Where(e => e.Attribute("LCID") != null && e.Attribute("LCID").Value == lcid.ToString());

                    if (!langElements.Any())
                    {
                        //If element is empty, get default value : en-US
                        langElements = GetElementsNodeWithNamespace(element, NodeNameText)
                        .Where(e => e.Attribute("LCID") != null && e.Attribute("LCID").Value == "1033");
                    }

                    if (langElements.Any())
                    {
                        return langElements.FirstOrDefault().Value;
                    }
                }
            }

            return string.Empty;
        }

        #endregion

        #region HelpFile Node

        /// <summary>
        /// Get moduel help file name
        /// </summary>
        /// <param name="moduleInstanceEle">module instance element</param>
        /// <returns>help file name</returns>
        public string GetModuleHelpFileName(XElement moduleInstanceEle)
        {
            if (moduleInstanceEle == null)
            {
                return null;
            }

            // When several HelpFile entries share the current LCID, the last one wins. A missing
            // or empty match falls back to the first entry with LCID 1033.
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;

            XElement helpFilesElement = GetElementNodeWithNamespace(moduleInstanceEle, nodeName_HelpFiles);
            if (helpFilesElement == null)
            {
                return null;
            }

            IEnumerable<XElement> helpFileElements = helpFilesElement.Elements(nodeName_HelpFile);
            string HelpFileValue = null;

            foreach (XElement helpFileElement in helpFileElements)
            {
                if (String.Equals(lcid.ToString(), helpFileElement.Attribute("LCID").Value, StringComparison.OrdinalIgnoreCase))
                {
                    HelpFileValue = helpFileElement.Value;
                }
            }

            if (String.IsNullOrEmpty(HelpFileValue))
            {
                var helpFileElement =
                   GetElementsNodeWithNamespace(helpFilesElement, nodeName_HelpFile)
                                          .Where(e => e.Attribute("LCID") != null && e.Attribute("LCID").Value == "1033");

                if (helpFileElement.Any())
                {
                    HelpFileValue = helpFileElement.First().Value;
                }
            }

            return HelpFileValue;
        }

        #endregion

        /// <summary>
        /// Get module  descriptio ID
        /// This is used to find XML element which contains matched ID in Strings tag 
        /// </summary>
        /// <param name="elementRoot"></param>
        /// <returns></returns>
        public string GetModuleDescriptionID(XElement elementRoot)
        {
            if (elementRoot == null)
            {
                return string.Empty;
            }

            // Get ProductDescription element
            var xeProductDescription = GetElementNodeWithNamespace(elementRoot, NodeNameProductDescription);

            // Check whethery there is Product Description tag or not.
            if (xeProductDescription == null)
            {
                return string.Empty;
            }

            // Get StringIDtag. This tag refers to 
            var xaStringId = xeProductDescription.Attribute(NodeNameStringId);

            // If StringID exists
            if (xaStringId != null)
            {
                return xaStringId.Value;
            }

            return string.Empty;
        }

        #endregion

        #endregion

        #region Load Moduleprofile Xml Document

        /// <summary>
        /// Root XML file initialization
        /// </summary>
        /// <param name="moduleProfilePathName">ModuleProfile file path</param>
        /// <returns></returns>
        public XElement InitXmlDomFromFile(string moduleProfilePathName)
        {
            // Get file name
            var tempFileName = Path.GetFileNameWithoutExtension(moduleProfilePathName);
            var extension = Path.GetExtension(moduleProfilePathName);

            // Check with invalid parameter
            if (tempFileName == null && extension == null)
            {
                return null;
            }

            XElement loadedElement;

            // Get root element from file.
            if (tempFileName.Length > 0 && extension.Length > 0 &&
                string.Compare(extension, ".xml", StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (File.Exists(moduleProfilePathName))
                {
                    try
                    {
                        var readerSettings = new XmlReaderSettings
                        {
                            DtdProcessing = DtdProcessing.Parse,
                            XmlResolver = null,
                            MaxCharactersFromEntities = 10000000,
                            IgnoreWhitespace = true
                        };

                        using (var reader = XmlReader.Create(moduleProfilePathName, readerSettings))
                        {
                            loadedElement = XElement.Load(reader);
                        }
                    }
                    catch (Exception)
                    {
                        // Parse and IO errors are logged and turned into a null result, so callers
                        // see the same null as for a missing file.
                        LogErrorMsg(string.Format("Failed to load the {0}", moduleProfilePathName));

                        loadedElement = null;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            return loadedElement;
        }

        #endregion

        #region Get ModuleTypes, ModuleInstance element from moduleInfoRoot

        /// <summary>
        /// Get IEnumerable XElement of _moduleInfoRoot.Element("ModuleProfile").Elements("ModuleTypes")
        /// </summary>
        /// <param name="moduleInfoRoot">XMl root element</param>
        /// <returns>ModuleTypes element</returns>
        public IEnumerable<XElement> GetModuleTypes(XElement moduleInfoRoot)
        {
            // Check whether module profile xml is valid or not.
            if (moduleInfoRoot != null)
            {
                return GetElementsNodeWithNamespace(moduleInfoRoot, NodeNameModuleType);
            }

            return null;
        }

        /// <summary>
        /// Get module instance root node.
        /// </summary>
        /// <param name="moduleInfoRoot">ModuleTypes element</param>
        /// <returns>IEnumerable XElements of from p_moduleInfoRoot.Element("Instances")</returns>
        public XElement GetInstanceRoot(XElement moduleInfoRoot)
        {
            // Check whether module profile xml is valid or not.
            if (moduleInfoRoot != null)
            {
                return GetElementNodeWithNamespace(moduleInfoRoot, NodeNameInstances);
            }

            return null;
        }

        /// <summary>
        /// Get module instances
        /// </summary>
        /// <param name="instanceRoot">ModuleInstance Node</param>
        /// <returns>IEnumerable module instances</returns>
        public IEnumerable<XElement> GetInstances(XElement instanceRoot)
        {

            // Check whether instance root node is valid or not.
            if (instanceRoot != null)
            {
                return GetElementsNodeWithNamespace(instanceRoot, NodeNameInstance);
            }

            return null;
        }

        #endregion

        #region Load Help Topic

        /// <summary>
        /// Get helptopic id from page definition
        /// </summary>
        /// <param name="pageDefintionNode">Page definition element</param>
        /// <param name="helpTopics">Help topics elements</param>
        /// <returns>help topic string</returns>
        private string GetHelpTopic(XElement pageDefintionNode, IEnumerable<XElement> helpTopics)
        {
            if (pageDefintionNode == null || helpTopics == null)
            {
                return string.Empty;
            }


            // A page without a HelpTopicID attribute gets an empty string. An unknown id yields
            // null from the overload below.
            string helpID = GetHelpTopicId(pageDefintionNode);
            if (!string.IsNullOrEmpty(helpID))
            {
                // Return reference definition value
                return GetHelpTopic(helpID, helpTopics);
            }

            return string.Empty;
        }

        /// <summary>
        /// Get helptopic string
        /// </summary>
        /// <param name="helpId">HelpTopicId</param>
        /// <param name="helpTopicIds">Help topics</param>
        /// <returns>help tpoic string</returns>
        public string GetHelpTopic(string helpId, IEnumerable<XElement> helpTopicIds)
        {
            // Check valid parameter
            if (string.IsNullOrWhiteSpace(helpId))
            {
                // A blank id returns an empty string, while a null list or no match returns null.
                return string.Empty;
            }

            // Check whether configurationtDefinitions are valid or not.
            if (helpTopicIds == null)
            {
                return null;
            }

            // Ids are compared case-insensitively, and the first matching HelpTopicID element's
            // text is returned.
            var helpTopicIdList = (from helpTopicId in helpTopicIds
                                   where String.Equals(helpId, GetDefIDValue(helpTopicId), StringComparison.OrdinalIgnoreCase)
                                   select helpTopicId.Value);

            if (helpTopicIdList.Any())
            {
                return helpTopicIdList.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Get help topic id
        /// </summary>
        /// <param name="pageDefinitionNode">page definition element</param>
        /// <returns></returns>
        private string GetHelpTopicId(XElement pageDefinitionNode)
        {
            // Check whether p_pageDefinitionNode is valid or not.
            if (pageDefinitionNode == null)
            {
                return string.Empty;
            }

            var xaHelpTopicId = pageDefinitionNode.Attribute(NodeNameHelpTopicId);
            if (xaHelpTopicId != null)
            {
                return xaHelpTopicId.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get Elements of help topic
        /// </summary>
        /// <param name="moduleInfoRoot">module profile root element</param>
        /// <returns>help topic elements</returns>
        public IEnumerable<XElement> GetHelpTopics(XElement moduleInfoRoot)
        {
            // Check whether root node is valid or not.
            if (moduleInfoRoot == null)
            {
                return null;
            }

            var xeHelpTopicIds = GetElementNodeWithNamespace(moduleInfoRoot, NodeNameHelpTopicIDs);
            if (xeHelpTopicIds == null)
            {
                return null;
            }

            return GetElementsNodeWithNamespace(xeHelpTopicIds, NodeNameHelpTopicId);
        }

        /// <summary>
        /// Get IDs of feature page
        /// </summary>
        /// <param name="moduleInfoRoot">module info root element</param>
        /// <returns></returns>
        public List<string> GetHelpTopicIDs(XElement moduleInfoRoot)
        {
            // Check whether root node is valid or not.
            if (moduleInfoRoot == null)
            {
                return null;
            }

            // Every HelpTopicID element must carry an ID attribute.
            var helpTopics = GetHelpTopics(moduleInfoRoot);
            if (helpTopics == null)
            {
                return null;
            }

            return helpTopics.Select(helpTopicNode => helpTopicNode.Attribute(AttrNameId).Value).ToList();
        }

        #endregion

        #region Load FeaturePageLayouts

        /// <summary>
        /// Get Element set of FeaturePageDefs elements
        /// </summary>
        /// <param name="moduleInfoRoot">module profile root element</param>
        /// <returns></returns>
        public IEnumerable<XElement> GetFeaturePageLayouts(XElement moduleInfoRoot)
        {
            // Check whether root node is valid or not.
            if (moduleInfoRoot == null)
            {
                return null;
            }

            var xeFeaturePageDefinations = GetElementNodeWithNamespace(moduleInfoRoot, NodeNameFeaturePageLayouts);
            if (xeFeaturePageDefinations == null)
            {
                return null;
            }

            return GetElementsNodeWithNamespace(xeFeaturePageDefinations, NodeNameFeaturePageLayout);
        }

        /// <summary>
        /// Get feature page def ids
        /// </summary>
        /// <param name="moduleInfoRoot">module info root element</param>
        /// <returns>list of featurePageDef id</returns>
        public List<string> GetFeaturePageDefIDs(XElement moduleInfoRoot)
        {
            // Check whether root node is valid or not.
            if (moduleInfoRoot == null)
            {
                return null;
            }

            // Every FeaturePageID element must carry an ID attribute.
            var featurePageLayouts = GetFeaturePageLayouts(moduleInfoRoot);
            if (featurePageLayouts == null)
            {
                return null;
            }

            return featurePageLayouts.Select(featurePageNode => featurePageNode.Attribute(AttrNameId).Value).ToList();
        }

        #endregion

        #region Load ConfigDataDef

        /// <summary>
        /// Get Configuration data definition
        /// </summary>
        /// <param name="moduleInfoRoot">module profile root element</param>
        /// <returns></returns>
        public IEnumerable<XElement> GetConfigDataDef(XElement moduleInfoRoot)
        {
            // Check whether root node is valid or not.
            if (moduleInfoRoot == null)
            {
                return null;
            }

            var xeConfigDefs = GetElementNodeWithNamespace(moduleInfoRoot, NodeNameConfigDataDefs);
            if (xeConfigDefs == null)
            {
                return null;
            }

            return GetElementsNodeWithNamespace(xeConfigDefs, NodeNameConfigDataDef);
        }

        /// <summary>
        /// Get configdatadef ids
        /// </summary>
        /// <param name="moduleInfoRoot">module info root element</param>
        /// <returns>list of configdataid</returns>
        public List<string> GetConfigDataDefIDs(XElement moduleInfoRoot)
        {
            // Check whether root node is valid or not.
            if (moduleInfoRoot == null)
            {
                return null;
            }

            // Every ConfigDataID element must carry an ID attribute.
            var configDataDefs = GetConfigDataDef(moduleInfoRoot);
            if (configDataDefs == null)
            {
                return null;
            }

            return
                configDataDefs.Select(
                    configNodeNode => configNodeNode.Attribute(AttrNameId).Value).ToList();
        }

        #endregion

        #region Load Feature PageDef and def

        #region Get Feature PageDef list

        /// <summary>
        /// Get FeaturePageDefs
        /// </summary>
        /// <param name="moduleInstanceRoot">p_moduleInstanceRoot.Element("Instances")</param>
        /// <param name="moduleFeaturePageLayouts">module feature page layouts</param>
        /// <param name="configDataDefinitions">configuration data definition</param>
        /// <param name="helpTopics">help topic</param>
        /// <returns>Feature page definitions</returns>
        public List<IFeaturePageDef> GetFeaturePageDefs(XElement moduleInstanceRoot,
                                                               IEnumerable<XElement>
                                                                   moduleFeaturePageLayouts,
                                                               IEnumerable<XElement>
                                                                   configDataDefinitions,
                                                               IEnumerable<XElement>
                                                                   helpTopics)
        {
            // Check whether root node is valid or not.
            if (moduleInstanceRoot == null)
            {
                return null;
            }

            List<IFeaturePageDef> featurePageDefs = new List<IFeaturePageDef>();

            // Get feature page node set
            IEnumerable<XElement> featurePageSets = GetFeaturePageNode(moduleInstanceRoot);
            if (featurePageSets == null ||
                !featurePageSets.Any())
            {
                // No FeaturePages element, or one with no FeaturePage children, returns null
                // rather than an empty list.
                return null;
            }

            foreach (XElement featurePageSet in featurePageSets)
            {
                IFeaturePageDef featurePageDef = InitializeFeaturePage(featurePageSet, moduleFeaturePageLayouts,
                                                                            configDataDefinitions, helpTopics);
                if (featurePageDef != null)
                {
                    featurePageDefs.Add(featurePageDef);
                }
            }

            return featurePageDefs;
        }

        /// <summary>
        /// Initialize FeaturePageDef instance
        /// </summary>
        /// <param name="featurePageRoot">featurePage xml element</param>
        /// <param name="featurePageLayouts">featurePageDef xml element</param>
        /// <param name="configDataDefinitions">configDataDef xml element</param>
        /// <param name="helpTopics">help topic</param>
        /// <returns>FeaturePageDef instance which is initialized with given value</returns>
        private IFeaturePageDef InitializeFeaturePage(XElement featurePageRoot,
                                                              IEnumerable<XElement> featurePageLayouts,
                                                              IEnumerable<XElement> configDataDefinitions,
                                                              IEnumerable<XElement> helpTopics)
        {
            // Check whether root node is valid or not.
            if (featurePageRoot == null)
            {
                return null;
            }

            //Set featurepagedef name. Init with featureProperty name
            string featurePage = GetCatalogName(featurePageRoot);
            Version fwosMin = GetFWOSMin(featurePageRoot);
            Version fwosMax = GetFWOSMax(featurePageRoot);

            var pageLayoutDefs = new List<IPageLayoutDef>();
            // Page definitions are read only when the feature page has child elements. If none of
            // them is a PageDefinition, GetPageDefinitions returns null, and that null is passed
            // on.
            if (featurePageRoot.Elements().Any())
            {
                pageLayoutDefs = GetPageDefinitions(featurePageRoot, featurePageLayouts,
                                                           configDataDefinitions, helpTopics);
            }

            return new FeaturePageDef(featurePage, fwosMin, fwosMax, pageLayoutDefs);
        }

        /// <summary>
        /// Get PageDef list 
        /// </summary>
        /// <param name="featurePageRoot">featurePage xml element</param>
        /// <param name="featurePageLayouts">featurePageDef xml element</param>
        /// <param name="configDataDefinitions">configDataDef xml element</param>
        /// <param name="helpTopics">help topic</param>
        /// <returns></returns>
        private List<IPageLayoutDef> GetPageDefinitions(XElement featurePageRoot, IEnumerable<XElement> featurePageLayouts,
                                                               IEnumerable<XElement> configDataDefinitions,
                                                               IEnumerable<XElement> helpTopics)
        {
            // Check whether root node is valid or not.
            if (featurePageRoot == null)
            {
                return null;
            }

            List<IPageLayoutDef> pageLayoutDefs = new List<IPageLayoutDef>();

            // Get page definition node list
            IEnumerable<XElement> xePageDefinationNodes = GetElementsNodeWithNamespace(featurePageRoot, NodeNamePageDefinition);

            // Result return null, xePageDefinationNodes is empty.
            if (xePageDefinationNodes == null
                || !xePageDefinationNodes.Any())
            {
                // An empty PageDefinition set returns null rather than an empty list.
                return null;
            }

            foreach (var pageDefinitionNode in xePageDefinationNodes)
            {
                // An unmatched FeaturePageID gives a default pair, which here means Guid.Empty
                // with a null layout string.
                var featurePage = GetFeaturePage(pageDefinitionNode, featurePageLayouts);
                var configurationDataDef = GetConfigurationDataDef(pageDefinitionNode, configDataDefinitions);
                var helpTopic = GetHelpTopic(pageDefinitionNode, helpTopics);
                var embeddedInGeneral = IsEmbededInGeneralPage(pageDefinitionNode);
                var featureName = GetFeaturePageName(pageDefinitionNode);
                var pageLayoutDef = new PageLayoutDef(featurePage.Value,
                                                                configurationDataDef, embeddedInGeneral, featureName, helpTopic, featurePage.Key);
                pageLayoutDefs.Add(pageLayoutDef);
            }

            return pageLayoutDefs;
        }

        /// <summary>
        /// Get feature page name
        /// </summary>
        /// <param name="pageDefintionNode">PageDefinition xml element</param>
        /// <returns>featurepage name</returns>
        private string GetFeaturePageName(XElement pageDefintionNode)
        {
            // Check whether p_pageDefinitionNode is valid or not.
            if (pageDefintionNode == null)
            {
                return string.Empty;
            }

            // null if there is no object.
            var xaFeaturePageName = pageDefintionNode.Attribute(AttrNameFeaturePageName);
            if (xaFeaturePageName != null)
            {
                return xaFeaturePageName.Value;
            }

            return string.Empty;
        }

        private bool IsEmbededInGeneralPage(XElement pageDefintionNode)
        {
            // Check whether p_pageDefinitionNode is valid or not.
            if (pageDefintionNode == null)
            {
                return false;
            }

            var xaEmbededInGeneral = pageDefintionNode.Attribute(AttrNameEmbeddedInGeneral);
            if (xaEmbededInGeneral == null)//if there is no object, return false.
            {
                return false;
            }
            string val = xaEmbededInGeneral.Value;
            bool isEmbedded = false;
            bool isTryParse = bool.TryParse(val, out isEmbedded);

            // Only a value that parses as true counts. A missing or unparsable attribute means not
            // embedded.
            return (isEmbedded && isTryParse);
        }

        #endregion

        /// <summary>
        /// Get feature page string refer to featurepageID assigned to each PageDefinitions
        /// </summary>
        /// <param name="pageDefintionNode">PageDefinition element</param>
        /// <param name="featurePageLayouts">Target FeaturePageDef elements</param>
        /// <returns>FeaturePage string</returns>
        private KeyValuePair<Guid, string> GetFeaturePage(XElement pageDefintionNode,
                                                        IEnumerable<XElement> featurePageLayouts)
        {
            string featurePageId = GetFeaturePageID(pageDefintionNode);

            foreach (XElement featurePageLayout in featurePageLayouts)
            {
                string defId = GetDefIDValue(featurePageLayout);

                // Ids match case-insensitively, and the first matching layout wins when ids
                // repeat.
                if (string.Equals(featurePageId, defId, StringComparison.OrdinalIgnoreCase))
                {
                    Guid pageId = GetPageIDValue(featurePageLayout);
                    string value = featurePageLayout.Value;
                    return new KeyValuePair<Guid, string>(pageId, value);
                }
            }

            return new KeyValuePair<Guid, string>();
        }

        /// <summary>
        /// Get configdatadefinition string
        /// </summary>
        /// <param name="pageDefintionNode">PageDefinition element</param>
        /// <param name="configDataDefinitions">configdatadefinition elements</param>
        /// <returns>configdatadefinition string</returns>
        private string GetConfigurationDataDef(XElement pageDefintionNode,
                                                      IEnumerable<XElement> configDataDefinitions)
        {
            // Check whether pageDefimition node and configurationDataDefinitions are valid or not.
            if (pageDefintionNode == null || configDataDefinitions == null)
            {
                return string.Empty;
            }

            string configDataId = GetConfigDataID(pageDefintionNode);
            if (string.IsNullOrEmpty(configDataId))
            {
                return string.Empty;
            }

            foreach (XElement configDataDef in configDataDefinitions)
            {
                string defId = GetDefIDValue(configDataDef);

                // The first ConfigDataID whose ID matches, case-insensitively, supplies the
                // definition text.
                if (string.Equals(configDataId, defId, StringComparison.OrdinalIgnoreCase))
                {
                    return configDataDef.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Get DefinitionID attribure's value
        /// </summary>
        /// <param name="defNode">def element</param>
        /// <returns>definition id</returns>
        private string GetDefIDValue(XElement defNode)
        {
            // Check whether defDode is valid or not.
            if (defNode == null)
            {
                return string.Empty;
            }

            var xaDefId = defNode.Attribute(AttrNameId);
            if(xaDefId == null)
            {
                return string.Empty;
            }

            return xaDefId.Value;
        }

        /// <summary>
        /// Get PageIdAttribute's value.
        /// </summary>
        /// <param name="defNode">def element</param>
        /// <returns>Page definition id</returns>
        private Guid GetPageIDValue(XElement defNode)
        {
            // Check whether defDode is valid or not.
            if (defNode == null)
            {
                return Guid.Empty;
            }


            var xaDefId = defNode.Attribute(AttrNamePageId);
            if(xaDefId == null)
            {
                return Guid.Empty;
            }


            try
            {
                // A PageID that is not a valid GUID is treated as absent and becomes Guid.Empty.
                return new Guid(xaDefId.Value);
            }
            catch (Exception)
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Get config data definition's id
        /// </summary>
        /// <param name="pageDefinitionNode">Page definition</param>
        /// <returns>id</returns>
        private string GetConfigDataID(XElement pageDefinitionNode)
        {
            // Check whether pageDefimition node is valid or not.
            if (pageDefinitionNode == null)
            {
                return string.Empty;
            }

            var xaConfigDataId = pageDefinitionNode.Attribute(AttrNameConfigDataId);
            if (xaConfigDataId == null)
            {
                return string.Empty;
            }
            return xaConfigDataId.Value;
        }

        /// <summary>
        /// Get feature def's id
        /// </summary>
        /// <param name="pageDefinitionNode">Page Definition</param>
        /// <returns>Page definition id</returns>
        private string GetFeaturePageID(XElement pageDefinitionNode)
        {
            // Check whether pageDefimition node is valid or not.
            if (pageDefinitionNode == null)
            {
                return string.Empty;
            }

            var xaFeaturePageId = pageDefinitionNode.Attribute(AttrNameFeaturePageId);
            if (xaFeaturePageId != null)
            {
                return xaFeaturePageId.Value;
            }

            return string.Empty;
        }

        #region Helpers

        /// <summary>
        /// Get CatalogName
        /// </summary>
        /// <param name="featurePageRoot">featurepagedef element</param>
        /// <returns>catalog name</returns>
        private string GetCatalogName(XElement featurePageRoot)
        {
            if (featurePageRoot == null)
            {
                return null;
            }

            var xaCatalogName = featurePageRoot.Attribute(AttrNameCatalogName);
            if (xaCatalogName != null)
            {
                return xaCatalogName.Value;
            }

            return null;
        }

        /// <summary>
        /// Get FWOSMin
        /// </summary>
        /// <param name="featurePageRoot">featurepagedef element</param>
        /// <returns>Min. fieldbus OS version</returns>
        private Version GetFWOSMin(XElement featurePageRoot)
        {
            if (featurePageRoot == null)
            {
                return null;
            }

            var xaFwosMin = featurePageRoot.Attribute(AttrNameFwosMin);
            // A missing or blank FWOSMin means 0.0. Text the Version constructor rejects gives
            // null.
            string fwosMin = "0.0";
            if (xaFwosMin != null)
            {
                if (!string.IsNullOrWhiteSpace(xaFwosMin.Value))
                {
                    fwosMin = xaFwosMin.Value;
                }
            }

            try
            {
                return new Version(fwosMin);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get FWOSMax
        /// </summary>
        /// <param name="featurePageRoot">featurepagedef element</param>
        /// <returns>Max. fieldbus OS version</returns>
        private Version GetFWOSMax(XElement featurePageRoot)
        {
            if (featurePageRoot == null)
            {
                return null;
            }

            var xaFwosMax = featurePageRoot.Attribute(AttrNameFwosMax);
            // A missing or blank FWOSMax also means 0.0. Text the Version constructor rejects
            // gives null.
            string fwosMax = "0.0";
            if (xaFwosMax != null)
            {
                if (!string.IsNullOrWhiteSpace(xaFwosMax.Value))
                {
                    fwosMax = xaFwosMax.Value;
                }
            }

            try
            {
                return new Version(fwosMax);
            }
            catch (Exception)
            {
                return null;
            }
        }


        #endregion

        /// <summary>
        /// Get FeaturePages element
        /// </summary>
        /// <param name="instanceRoot">ModuleInstance element</param>
        /// <returns>FeaturePage element</returns>
        private IEnumerable<XElement> GetFeaturePageNode(XElement instanceRoot)
        {
            // Check p_instanceRoot is valid or not.
            if (instanceRoot == null)
            {
                return null;
            }

            XElement xeFeaturePages = GetElementNodeWithNamespace(instanceRoot, NodeNameFeaturePages);

            if (xeFeaturePages == null)
            {
                return null;
            }

            return GetElementsNodeWithNamespace(xeFeaturePages, NodeNameFeaturePage);
        }

        #endregion

        #region Load Identity

        /// <summary>
        /// Get Identity node
        /// </summary>
        /// <param name="moduleProfileNode">module profile node</param>
        /// <returns>Identity node</returns>
        public XElement GetIdentityNode(XElement moduleProfileNode)
        {
            if (moduleProfileNode == null)
            {
                return null;
            }

            return GetElementNodeWithNamespace(moduleProfileNode, NodeNameIdentity);
        }

        #endregion

        #region Load CompanyInfo

        /// <summary>
        /// Get company information from module.
        /// </summary>
        /// <param name="moduleProfileNode"></param>
        /// <returns></returns>
        public ICompanyInfo GetCompanyInfo(XElement moduleProfileNode)
        {
            if (moduleProfileNode == null)
            {
                return null;
            }

            var xeCompanyInfo = GetCompanyInfoNode(moduleProfileNode);
            if (xeCompanyInfo == null)
            {
                return null;
            }

            var logoValue = GetCompanyLogoValue(xeCompanyInfo);
            var websiteVlaue = GetCompanyWebsiteValue(xeCompanyInfo);
            var contactValue = GetCompanyContactInfo(xeCompanyInfo);
            var supportValue = GetCompanySupportInfo(xeCompanyInfo);

            // if there is no information, return null.
            if (string.IsNullOrWhiteSpace(logoValue) &&
                string.IsNullOrWhiteSpace(websiteVlaue) &&
                string.IsNullOrWhiteSpace(contactValue) &&
                string.IsNullOrWhiteSpace(supportValue))
            {
                return null;
            }

            return new CompanyInfo(logoValue, websiteVlaue, contactValue, supportValue);
        }

        /// <summary>
        /// Get companyinfo node from ModuleProfile
        /// </summary>
        /// <param name="moduleProfileNode">ModuleProfile</param>
        /// <returns>companyInfo element</returns>
        private XElement GetCompanyInfoNode(XElement moduleProfileNode)
        {
            if (moduleProfileNode == null)
            {
                return null;
            }

            return GetElementNodeWithNamespace(moduleProfileNode, NodeNameCompanyInfo);
        }

        /// <summary>
        /// Get Company Logo information
        /// </summary>
        /// <param name="companyInfoNode">companyInfo element</param>
        /// <returns>Company logo value</returns>
        private string GetCompanyLogoValue(XElement companyInfoNode)
        {
            if (companyInfoNode == null)
            {
                return string.Empty;
            }

            var xeLogo = GetElementNodeWithNamespace(companyInfoNode, NodeNameCompanyLogo);

            if (xeLogo == null)
            {
                return string.Empty;
            }

            return xeLogo.Value;
        }

        /// <summary>
        /// Get Company Website information
        /// </summary>
        /// <param name="companyInfoNode">company info element</param>
        /// <returns>Company website value</returns>
        private string GetCompanyWebsiteValue(XElement companyInfoNode)
        {
            if (companyInfoNode == null)
            {
                return string.Empty;
            }

            var xeWebsite = GetElementNodeWithNamespace(companyInfoNode, NodeNameCompanyWebsite);

            if (xeWebsite == null)
            {
                return string.Empty;
            }

            return xeWebsite.Value;
        }

        /// <summary>
        /// Get Company ContactInfo information
        /// </summary>
        /// <param name="companyInfoNode">company info element</param>
        /// <returns>Company contact info string</returns>
        private string GetCompanyContactInfo(XElement companyInfoNode)
        {
            if (companyInfoNode == null)
            {
                return string.Empty;
            }

            var xeContactInfo = GetElementNodeWithNamespace(companyInfoNode, NodeNameCompanyContactInfo);
            if (xeContactInfo != null)
            {
                return xeContactInfo.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get Company Support Info
        /// </summary>
        /// <param name="companyInfoNode">company info element</param>
        /// <returns>Company support info string</returns>
        private string GetCompanySupportInfo(XElement companyInfoNode)
        {
            if (companyInfoNode == null)
            {
                return string.Empty;
            }

            var xeSupportInfo = GetElementNodeWithNamespace(companyInfoNode, NodeNameCompanySupportInfo);
            if (xeSupportInfo != null)
            {
                return xeSupportInfo.Value;
            }
            return string.Empty;
        }

        #endregion 

        #region Helper Region

        private XElement GetElementNodeWithNamespace(XElement parentNode, string tagName)
        {
            if (parentNode == null || string.IsNullOrWhiteSpace(tagName)) { return null; }

            // The lookup uses the parent's default namespace and direct children only. A child in
            // another namespace, or deeper in the tree, is not found.
            XNamespace xmlNamespace = parentNode.GetDefaultNamespace();
            return parentNode.Element(xmlNamespace + tagName);
        }

        private IEnumerable<XElement> GetElementsNodeWithNamespace(XElement parentNode, string tagName)
        {
            if (parentNode == null || string.IsNullOrWhiteSpace(tagName)) { return null; }

            // The elements are returned as a deferred query, so each enumeration walks the
            // children again.
            XNamespace xmlNamespace = parentNode.GetDefaultNamespace();
            return parentNode.Elements(xmlNamespace + tagName);
        }

        #endregion

    }//end of class ModuleProfileCommParser
}
