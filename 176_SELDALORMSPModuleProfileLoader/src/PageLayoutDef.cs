/*
 * Keeps one page layout definition: the layout and configuration data paths that
 * ModuleProfileUtilities joins to a package path, an embed-in-general-page flag, a page name, a
 * help topic and a Guid id. All of these are fixed at construction and read through
 * IPageLayoutDef.
 */
using System;

using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    class PageLayoutDef : IPageLayoutDef
    {
        /// <summary>
        /// The fields are readonly, so nothing can change them after the constructor.
        /// </summary>
        private readonly string featurePageLayout;

        private readonly string configDataDef;

        private readonly bool embededInGeneralPage;

        private readonly string featurePageName;

        private readonly string helpTopic;

        /// <summary>
        /// Guid is a value type, so this id is never null.
        /// </summary>
        private readonly Guid featurePageId;

        /// <summary>
        /// Values are stored as given. A null or whitespace layout or config path is allowed, and
        /// GetXamlPagePathList and GetDataSourcePathList then skip that path for this definition.
        /// </summary>
        public PageLayoutDef(string featurePageLayout, string configDataDef, bool embededInGeneralPage, string featurePageName, string helpTopic, Guid featurePageId)
        {
            this.featurePageLayout = featurePageLayout;
            this.configDataDef = configDataDef;
            this.embededInGeneralPage = embededInGeneralPage;
            this.featurePageName = featurePageName;
            this.helpTopic = helpTopic;
            this.featurePageId = featurePageId;
        }

        public string FeaturePageLayout
        {
            get
            {
                return featurePageLayout;
            }
        }

        public string ConfigDataDef
        {
            get
            {
                return configDataDef;
            }
        }

        public bool EmbededInGeneralPage
        {
            get
            {
                return embededInGeneralPage;
            }
        }

        public string FeaturePageName
        {
            get
            {
                return featurePageName;
            }
        }

        public string HelpTopic
        {
            get
            {
                return helpTopic;
            }
        }

        public Guid FeaturePageID
        {
            get
            {
                return featurePageId;
            }
        }
    }
}
