/*
 * Supplies the 1794-IF4 module's localization data: supported languages, the description key, a
 * resource manager over the shared IFxResources, and the resource key for each page GUID.
 */
using System.Collections.Generic;
using System.Resources;
using SELDALOR.IOFramework;

namespace SELDALOR.Expansion.IFx
{
    /// <summary>
    /// 1794-IF4 支持的语言和本地化
    /// </summary>
    internal class IF4ResManager : IModuleResourceMgr
    {
        /// <summary>
        /// A new list is built on every read, so callers may change it freely.
        /// </summary>
        public List<int> SupportedLanguageLcid
        {
            get
            {
                return new List<int>
                {
                    1033,  // English
                    2052   // Chinese-simple,
                };
            }
        }

        public string ModuleDescriptionID
        {
            get { return "IF4Description"; }
        }

        public ResourceManager GetResourceManager()
        {
            return new ResourceManager("SELDALOR.Expansion.IFx.IFxResources", typeof(IFxResources).Assembly);
        }

        /// <summary>
        /// Returns the resource key for the General page or one of the four IF4 channel pages; any
        /// other GUID, including an IF8 page, gives an empty string.
        /// </summary>
        public string GetPageNameID(System.Guid pageID)
        {
            if (pageID == CommDefs.GeneralPageID)
            {
                return "GeneralCaption";
            }
            else if (pageID == CommDefs.IF4Page0ID)
            {
                return "IFxCH0PageName";
            }
            else if (pageID == CommDefs.IF4Page1ID)
            {
                return "IFxCH1PageName";
            }
            else if (pageID == CommDefs.IF4Page2ID)
            {
                return "IFxCH2PageName";
            }
            else if (pageID == CommDefs.IF4Page3ID)
            {
                return "IFxCH3PageName";
            }
            return string.Empty;
        }
    }
}
