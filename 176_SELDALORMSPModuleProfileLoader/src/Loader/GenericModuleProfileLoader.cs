/*
 * Loads generic module profiles on top of the shared loading in the base class. Before loading, it
 * reads the product description list from the profile root. Each instance then becomes a
 * GenericModule that adds the description, a help file name from the instance element, the maximum
 * config data length, config tool support and the config tool path the base class read from disk.
 * Whatever help topic the instance carried is replaced by a fixed topic name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.MSP.ModuleProfileLoader.ModuleInfo;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.ModuleProfileLoader.Loader
{
    [FileLoaderExport(Category = "MSPModuleProfileLoader", Name = "GenericModuleProfileLoader", Version = "3.0")]
    class GenericModuleProfileLoader : AbstractModuleProfileLoader, IFileLoader
    {
        #region Members

        /// <summary>
        /// Help topic name set on every generic module, overwriting the one built by
        /// LoadModuleHelpTopicInfo.
        /// </summary>
        private const string GenericModuleHelpTopic = "CCW_ModuleProfileToolSDK";

        /// <summary>
        /// Set by GetModuleProfiles from the profile root before loading and read by
        /// LoadProductDescription for each instance.
        /// </summary>
        protected IEnumerable<XElement> moduleProfileDes; // Description for product.

        #endregion

        #region Override Core

        protected override IModule LoadModuleInfo(
                                    ModuleBasicInfo basicInfo,
                                    XElement moduleProfile,
                                    XElement moduleInstanceEle,
                                    ModuleInstance moduleInstance)
        {
            // MaxConfigDataLen is narrowed to byte, so a value above 255 keeps only its low 8
            // bits.
            var instance =  new GenericModule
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
                    HelpFileName = LoadGenericModuleHelpFileName(moduleInstanceEle),
                    MaxConfigDataLen = (byte)moduleInstance.MaxConfigDataLen,
                    IsConfigToolSupported = moduleInstance.IsConfigToolSupported,
                    ConfigToolPath = moduleInstance.ConfigToolPath
                };
            ((ModuleHelpTopic)instance.HelpTopicInfo).HelpTopic = GenericModuleHelpTopic;
            // The help topic object set just above is the one LoadModuleHelpTopicInfo built and
            // basicInfo shares, so its topic is replaced. The cast holds because this class's
            // LoadModuleHelpTopicInfo returns a ModuleHelpTopic.
            return instance;
        }

        /// <summary>
        /// The value produced here lasts only until LoadModuleInfo overwrites it with
        /// GenericModuleHelpTopic.
        /// </summary>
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
        /// Read from the instance element, so the help file name can differ between instances of
        /// one type.
        /// </summary>
        private string LoadGenericModuleHelpFileName(XElement moduleInstanceEle)
        {
            string helpFileName = ModuleProfileParser.GetModuleHelpFileName(moduleInstanceEle);
            return helpFileName;
        }

        #endregion

        #region Override members from IModuleProfileLoader
        
        /// <summary>
        /// A null root returns null. The description list is loaded before LoadModuleProfile
        /// because LoadModuleInfo reads it for each instance.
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
