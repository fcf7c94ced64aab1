/*
 * Loads XAML-based module profiles. GetModuleProfiles first reads feature page layouts, config
 * data definitions and help topic entries from the profile root, then runs the shared loading.
 * During that loading these lists resolve each instance's help topic and build its feature pages.
 * Each result is a XamlModule that carries a product description ID instead of description text,
 * and revisions are parsed with RevisionIsFormatted true.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.MSP.ModuleProfileLoader.ModuleInfo;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.ModuleProfileLoader.Loader
{
    [FileLoaderExport(Category = "MSPModuleProfileLoader", Name = "XamlModuleProfileLoader", Version = "2.0")]
    class XamlModuleProfileLoader : AbstractModuleProfileLoader, IFileLoader
    {
        #region Members

        /// <summary>
        /// All three lists are replaced on each GetModuleProfiles call and read during that call's
        /// loading.
        /// </summary>
        private IEnumerable<XElement> moduleFeaturePageLayouts; //Layout info for XAML.
        private IEnumerable<XElement> helpTopicIds;
        private IEnumerable<XElement> configDataDefinitions;

        #endregion

        #region Override Core

        protected override IModule LoadModuleInfo(
                                    ModuleBasicInfo basicInfo,
                                    XElement moduleProfileEle,
                                    XElement moduleInstanceEle,
                                    ModuleInstance moduleInstance)
        {
            // Feature pages are built from this instance's element together with the three lists
            // read from the root.
            return new XamlModule
                   {
                       ChannelInfo = basicInfo.ChannelInfo,
                       ConfigDataInfo = basicInfo.ConfigDataInfo,
                       HelpTopicInfo = basicInfo.HelpTopicInfo,
                       IdentityInfo = basicInfo.IdentifyInfo,
                       ImageResourceInfo = basicInfo.ImageResource,
                       LimitInfo = basicInfo.LimitInfo,
                       UDFBInfo = basicInfo.UDFBInfo,
                       VersionControlInfo = basicInfo.VersionControlInfo,
                       FeaturePages = ModuleProfileParser.GetFeaturePageDefs(moduleInstanceEle, moduleFeaturePageLayouts, configDataDefinitions, helpTopicIds),
                       ProductDescriptionId = GetDescriptionID(moduleProfileEle),
                   };
        }

        /// <summary>
        /// Takes the description ID from the type node's identity node, so all instances of one
        /// type share it.
        /// </summary>
        private string GetDescriptionID(XElement moduleProfileEle)
        {
            var identityNode = ModuleProfileParser.GetIdentityNode(moduleProfileEle);
            var descriptionId = ModuleProfileParser.GetModuleDescriptionID(identityNode);
            return descriptionId;
        }

        /// <summary>
        /// Maps the instance's help topic value through the help topic list read from the root, so
        /// helpTopicIds has to be set before loading.
        /// </summary>
        protected override IModuleHelpTopic LoadModuleHelpTopicInfo(ModuleInstance moduleInstance)
        {
            var helpTopic = ModuleProfileParser.GetHelpTopic(moduleInstance.HelpTopic, helpTopicIds);
            return new ModuleHelpTopic
            {
                HelpTopic = helpTopic
            };
        }

        #endregion

        #region Implement interface members from IModuleProfileLoader

        /// <summary>
        /// The three lists are read before LoadModuleProfile because the help topic and
        /// LoadModuleInfo overrides use them while it runs; a null root returns null.
        /// </summary>
        public override List<IModule> GetModuleProfiles(XElement profileRoot)
        {
            if (profileRoot == null)
            {
                return null;
            }

            moduleFeaturePageLayouts = ModuleProfileParser.GetFeaturePageLayouts(profileRoot);
            configDataDefinitions = ModuleProfileParser.GetConfigDataDef(profileRoot);
            helpTopicIds = ModuleProfileParser.GetHelpTopics(profileRoot);
            LoadModuleProfile(profileRoot);

            return moduleProfiles;
        }

        #endregion

        protected override bool RevisionIsFormatted
        {
            get { return true; }
        }
    }
}
