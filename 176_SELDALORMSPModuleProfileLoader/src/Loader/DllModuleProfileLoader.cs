/*
 * Loads DLL-type module profiles. It reads the product description list from the profile root,
 * then runs the shared loading in the base class and wraps each instance's basic info in a
 * DllModule. Each module also gets a product description, found through its type node's identity
 * node, and the module version read from the type node's version data. Help topics are taken
 * unchanged from the instance, and revisions are parsed with RevisionIsFormatted false.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.MSP.ModuleProfileLoader.ModuleInfo;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.ModuleProfileLoader.Loader
{
    [FileLoaderExport(Category = "MSPModuleProfileLoader", Name = "DllModuleProfileLoader", Version = "1.0")]
    class DllModuleProfileLoader : AbstractModuleProfileLoader, IFileLoader
    {
        #region Members

        /// <summary>
        /// Filled by GetModuleProfiles before loading starts and read by LoadProductDescription for
        /// each instance; it holds the values from the latest call.
        /// </summary>
        protected IEnumerable<XElement> moduleProfileDes; // Description for product.

        #endregion

        #region Override Core

        /// <summary>
        /// Copies every basic section across as is; the same type node supplies the description and
        /// the version for all instances of that type.
        /// </summary>
        protected override IModule LoadModuleInfo(
                                    ModuleBasicInfo basicInfo,
                                    XElement moduleProfile,
                                    XElement moduleInstanceEle,
                                    ModuleInstance moduleInstance)
        {
            return new DllModule
            {
                ChannelInfo = basicInfo.ChannelInfo,
                ConfigDataInfo = basicInfo.ConfigDataInfo,
                HelpTopicInfo = basicInfo.HelpTopicInfo,
                IdentityInfo = basicInfo.IdentifyInfo,
                ImageResourceInfo = basicInfo.ImageResource,
                LimitInfo = basicInfo.LimitInfo,
                UDFBInfo = basicInfo.UDFBInfo,
                VersionControlInfo = basicInfo.VersionControlInfo,
                ProductDescription = LoadProductDescription(moduleProfile),
                ModuleVersion = LoadModuleVersion(moduleProfile),
            };
        }

        protected override IModuleHelpTopic LoadModuleHelpTopicInfo(ModuleInstance moduleInstance)
        {
            return new ModuleHelpTopic
            {
                HelpTopic = moduleInstance.HelpTopic
            };
        }

        private string LoadProductDescription(XElement moduleProfile)
        {
            var identityNode = ModuleProfileParser.GetIdentityNode(moduleProfile);
            string productDescription = ModuleProfileParser.GetModuleDescription(identityNode, moduleProfileDes);
            return productDescription;
        }

        /// <summary>
        /// Reads the version data again through the parser and keeps only the product version. The
        /// minimum versions are discarded here, since the base class already holds them in
        /// VersionControlInfo.
        /// </summary>
        private System.Version LoadModuleVersion(XElement moduleProfile)
        {
            System.Version productVersion = null,ccwVersion = null, fwosVersion = null;
            ModuleProfileParser.LoadVersionInfo(moduleProfile, out productVersion, out fwosVersion, out ccwVersion);
            return productVersion;
        }

        #endregion

        #region Override members from IModuleProfileLoader

        /// <summary>
        /// A null root gives null rather than an empty list. The description list is read first
        /// because LoadModuleProfile calls LoadModuleInfo, which uses it.
        /// </summary>
        public override List<IModule> GetModuleProfiles(XElement profileRoot)
        {
            if (profileRoot == null)
            {
                return null;
            }

            // Load ECS info.
            moduleProfileDes = ModuleProfileParser.InitModuleDesList(profileRoot);

            // Load module profiles.
            LoadModuleProfile(profileRoot);

            return moduleProfiles;
        }

        #endregion

        #region Implement interface members from IModuleProfileLoader

        protected override bool RevisionIsFormatted
        {
            get { return false; }
        }

        #endregion
    }
}
