/*
 * Describes how the module is localised. It supports English (1033) and Chinese (2052) and
 * supplies the resource key for the module description. A caption key is returned only for the
 * general page. GetResourceManager opens the EP24VDCResources resources in this assembly, where
 * those keys can be looked up.
 */
using SELDALOR.IOFramework;
using System.Collections.Generic;
using System.Resources;

namespace SELDALOR.Expansion.EP24VDC
{
    public class EP24VDCResManager : IModuleResourceMgr
    {
        public List<int> SupportedLanguageLcid
        {
            get
            {
                // A fresh list is built on every call, so changes a caller makes do not carry over
                // to later calls.
                return new List<int>() { EnglishLcid, ChineseLcid };
            }
        }

        private const int EnglishLcid = 1033;
        private const int ChineseLcid = 2052;
        private const string ModuleDescriptionId = "EP24VDCDescription";
        private const string GeneralCaptionId = "GeneralCaption"; 

        public string ModuleDescriptionID
        {
            get
            {
                return ModuleDescriptionId;
            }
        }

        public string GetPageNameID(System.Guid pageId)
        {
            // Every page other than the general page gets an empty string instead of a caption
            // key.
            if (pageId != CommDefs.GeneralPageID)
            {
                return string.Empty;
            }

            return GeneralCaptionId;
        }

        public ResourceManager GetResourceManager()
        {
            // A new ResourceManager is created on each call; its base name is the resource class's
            // full type name.
            return new ResourceManager(typeof(EP24VDCResources).FullName, typeof(EP24VDCResources).Assembly);
        }
    }
}
