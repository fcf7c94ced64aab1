/*
 * Parses a package configuration XML document into identifier, help, user manual, resource and
 * help-certification data. Load must succeed first, because every getter reads the document's root
 * element through MSPXMLFileNodeManager, and that class throws MSPPackageException when given a
 * null node. Before any load, the root element is null. The getters look for the Identifier,
 * Helps, UserManuals and Resources children of the root, matching names without regard to case.
 * Some return null when their section is missing and others return an empty string. The export
 * attribute lets ConfigFileParserFactory find this class under version "1.0".
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SELDALOR.Logger;
using SELDALOR.VersionControlFramework;


namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// The Category and Version values are what MSPPackageConfigFileLoader's version lookup is
    /// matched against.
    /// </summary>
    [FileLoaderExportAttribute(Category = ConfigFileParserFactory.categoryName,
        Name = "MSPPackageConfigFileParser", Version = "1.0")]
    public class MSPPackageConfigFileParser : IMSPPackageConfigFileParser, IFileLoader
    {
        #region common node constant name

        private const string IDENTIFIER_NODE = "Identifier";
        private const string IDENTIFIER_VENDOR_NODE = "Vendor";
        private const string IDENTIFIER_VERSION_NODE = "Version";
        private const string IDENTIFIER_PACKAGENAME_NODE = "PackageName";
        private const string NODE_FILE = "File";
        private const string MODULEPROFILE_NODE = "ModuleProfile";
        
        #endregion common node constant name

        #region manifest file consts 

        private const string RESOURCES_NODE = "Resources";
        private const string HELP_CERTIFICATION_NODE = "HelpCertification";
        
        #endregion manifest file consts      

        #region help file consts
        /// <summary>
        /// Despite the suffix, this is used as an attribute name on help, resource and user manual
        /// file elements.
        /// </summary>
        private const string FILENAME_NODE = "FileName";
        private const string HELPS_NODE = "Helps";
        
        #endregion help file const

        #region User Manuals
        private const string USERMANUALS_NODE = "UserManuals";
        private const string USERMANUAL_MODULETYPE_ATTRIBUTE = "ModuleType";
        private const string USERMANUAL_FILE_NODE = "File";
        private const string USERMANUAL_TARGET_ATTRIBUTE = "Target";
        private const string USERMANUAL_CULTURENAME_ATTRIBUTE = "CultureName";
        private const string USERMANUAL_TITLE_ATTRIBUTE = "Title";
        #endregion User Manuals

        #region Private Fields
        /// <summary>
        /// Protected, so a subclass for a later file version can reuse the loaded document.
        /// </summary>
        protected XmlDocument XmlDoc { get; set; }
        
        private IMSPXMLFileNodeManager MSPXMLFileNodeManager { get; set; }

        private ICCWLogger Logger { get; set; }

        #endregion Private Fields

        #region Constructors and Destructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public MSPPackageConfigFileParser()
        {
            XmlDoc = new XmlDocument();
            // No resolver is set, so external DTDs and entities are not fetched when the document
            // loads.
            XmlDoc.XmlResolver = null;
            MSPXMLFileNodeManager = new MSPXMLFileNodeManager();
            Logger=MSPPkgLogger.GetLogger();
        }

        #endregion

        #region load file

        /// <summary>
        /// Load xml file and get xml document from file.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool Load(string file)
        {
            // A blank path returns false without logging, whereas a load failure is logged before
            // returning false.
            if (string.IsNullOrWhiteSpace(file))
            {
                return false;
            }

            try
            {
                XmlDoc.Load(file);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Load configuration file failed : {0}",ex.Message);
                return false;
            }

            return true;
        }

        #endregion load file

        #region identifier node method

        /// <summary>
        /// Get identify info from document.
        /// </summary>
        /// <returns></returns>
        public PackageIdentifyInfo GetIdentifyInfo()
        {
            PackageIdentifyInfo packageIdentifyInfo = new PackageIdentifyInfo();

            // Get Identifier node
            XmlNode identifyNode = MSPXMLFileNodeManager.GetChildNodeByName(XmlDoc.DocumentElement,
                IDENTIFIER_NODE);
            // A missing Identifier section returns null rather than an empty PackageIdentifyInfo,
            // so callers must check for null.
            if (identifyNode==null)
            {
                Logger.Error("Get identify node failed.");
                return null;
            }

            // Get Vendor
            packageIdentifyInfo.Vendor = MSPXMLFileNodeManager.GetChildValueByName(identifyNode, IDENTIFIER_VENDOR_NODE);

            // Get Version
            packageIdentifyInfo.PackageVersion
                = MSPXMLFileNodeManager.GetChildValueByName(identifyNode, IDENTIFIER_VERSION_NODE);

            // Get PackageType
            packageIdentifyInfo.PackageName
                = MSPXMLFileNodeManager.GetChildValueByName(identifyNode, IDENTIFIER_PACKAGENAME_NODE);

            // Get ModuleProfile
            packageIdentifyInfo.ModuleProfile
                = MSPXMLFileNodeManager.GetChildValueByName(identifyNode, MODULEPROFILE_NODE);

            return packageIdentifyInfo;
        }
        #endregion identifier node method

        #region help file
        public IEnumerable<string> GetHelpFilesInfo()
        {
            List<string> helpFileNameCollection = new List<string>();

            // Get Helps node
            XmlNode helpsNode
                = MSPXMLFileNodeManager.GetChildNodeByName(XmlDoc.DocumentElement, HELPS_NODE);

            // A missing Helps section returns null. A Helps section with no usable FileName
            // attributes returns an empty list.
            if (helpsNode==null)
            {
                Logger.Error("Get helps node failed.");
                return null;
            }
            // Text and comment children have no attributes, so GetAttributeValue returns an empty
            // string for them and the check below skips them.
            foreach(XmlNode helpNode in helpsNode.ChildNodes)
            {
                string helpFileName = MSPXMLFileNodeManager.GetAttributeValue(helpNode, FILENAME_NODE);
                if (!string.IsNullOrWhiteSpace(helpFileName))
                {
                    helpFileNameCollection.Add(helpFileName);
                }
            }

            return helpFileNameCollection;
        }

        #endregion help file        

        #region User Manual file

        /// <summary>
        /// Get user manual file info
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PackageUserManualFileInfoCollection> GetUserManualFilesInfo()
        {
            List<PackageUserManualFileInfoCollection> userManualInfoList = new List<PackageUserManualFileInfoCollection>();

            // Get UserManuals node
            XmlNode userManualsNode
                = MSPXMLFileNodeManager.GetChildNodeByName(XmlDoc.DocumentElement, USERMANUALS_NODE);

            // As with Helps, a missing section gives null and an empty section gives an empty
            // list.
            if (userManualsNode == null)
            {
                Logger.Error("Get user manuals node failed.");
                return null;
            }

            // get userManual's info
            foreach (XmlNode userManualNode in userManualsNode.ChildNodes)
            {
               // Children that are not elements, such as comments, become null through the as cast
               // and are dropped by the check below.
               PackageUserManualFileInfoCollection userManualInfo = GetUserManualNodeInfo(userManualNode as XmlElement);
                if (null != userManualInfo)
                {
                    userManualInfoList.Add(userManualInfo);
                }
            }
            return userManualInfoList;
        }

        private PackageUserManualFileInfoCollection GetUserManualNodeInfo(XmlElement userManualNode)
        {
            if (null == userManualNode)
            {
                return null;
            }

            // A ModuleType attribute that is missing or not an enum name makes Enum.Parse throw,
            // and the exception propagates out of GetUserManualFilesInfo. The match is case
            // sensitive, so "PlugIn" parses but "plugin" does not, and a numeric string such as
            // "1" gives Expansion.
            PackageUserManualFileInfoCollection userManualCollectionInfo = new PackageUserManualFileInfoCollection();

            // get target
            userManualCollectionInfo.Target = MSPXMLFileNodeManager.GetAttributeValue(userManualNode, USERMANUAL_TARGET_ATTRIBUTE);

            // get moduletype
            userManualCollectionInfo.ModuleType = (ModuleType)Enum.Parse(typeof(ModuleType), MSPXMLFileNodeManager.GetAttributeValue(userManualNode, USERMANUAL_MODULETYPE_ATTRIBUTE));
            userManualCollectionInfo.UserManualInfoList = new List<PackageUserManualFileInfo>();
            // get detail file list
                if (userManualNode.HasChildNodes)
                {
                    // Every child node becomes an entry, with no check of its name or type. An
                    // attribute that is absent comes back as an empty string.
                    foreach (XmlNode fileNode in userManualNode)
                    {
                        PackageUserManualFileInfo fileInfo = new PackageUserManualFileInfo();
                        fileInfo.CultureName
                            = MSPXMLFileNodeManager.GetAttributeValue(fileNode, USERMANUAL_CULTURENAME_ATTRIBUTE);

                        fileInfo.FileName = MSPXMLFileNodeManager.GetAttributeValue(fileNode, FILENAME_NODE);
                        fileInfo.FileTitle = MSPXMLFileNodeManager.GetAttributeValue(fileNode, USERMANUAL_TITLE_ATTRIBUTE);
                        userManualCollectionInfo.UserManualInfoList.Add(fileInfo);
                    }
                }
            

            return userManualCollectionInfo;
        }

        #endregion User Manual file        
        
        #region resource file
        public IEnumerable<string> GetResourcesNameList()
        {
            // Get resource node
            XmlNode resourcesNode
                = MSPXMLFileNodeManager.GetChildNodeByName(XmlDoc.DocumentElement, RESOURCES_NODE);

            // A missing Resources section returns null; a present one returns a list, which may be
            // empty.
            if (null == resourcesNode)
            {
                Logger.ErrorFormat("Get Resources node failed.");
                return null;
            }
            List<string> resourceNameCollection=new List<string>();
            // Iterates all child nodes. Nodes with no FileName attribute, including text and
            // comments, give an empty name and are skipped.
            foreach (XmlNode resourceNode in resourcesNode)
            {
                string resourceName = MSPXMLFileNodeManager.GetAttributeValue(resourceNode, FILENAME_NODE);
                if (!string.IsNullOrWhiteSpace(resourceName))
                {
                    resourceNameCollection.Add(resourceName);
                }
            }
            return resourceNameCollection;
        }

        #endregion resource file

        #region HelpCertification note

        public string GetHelpCertification()
        {
            // Get Helps node holding the HelpCertification attribute
            XmlNode helpCertificationNode =
                MSPXMLFileNodeManager.GetChildNodeByName(XmlDoc.DocumentElement, HELPS_NODE);
            // Unlike GetHelpFilesInfo, a missing Helps section here returns an empty string
            // instead of null.
            if (helpCertificationNode == null)
            {
                return string.Empty;
            }

            // HelpCertification is read as an attribute of the Helps element, not as a child
            // element; when the attribute is absent the result is empty.
            return MSPXMLFileNodeManager.GetAttributeValue(helpCertificationNode, HELP_CERTIFICATION_NODE);
        }

        #endregion
    }
}
