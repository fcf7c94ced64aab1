/*
 * Supplies localization data for the 1794-IF8 module: its languages, a description key, a resource
 * manager over the shared IFxResources, and the resource key for each of its nine pages.
 */
using System.Collections.Generic;
using System.Resources;
using SELDALOR.IOFramework;

namespace SELDALOR.Expansion.IFx
{
    /// <summary>
    /// Mirrors the IF4 resource manager, except for the description key and the eight channel page
    /// GUIDs.
    /// </summary>
    internal class IF8ResManager : IModuleResourceMgr
    {
        /// <summary>
        /// Returns a newly built list on every read, so changes by a caller do not persist.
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
            get { return "IF8Description"; }
        }

        /// <summary>
        /// A new ResourceManager is created on each call, over the IFxResources base name in the
        /// assembly that defines IFxResources.
        /// </summary>
        public ResourceManager GetResourceManager()
        {
            return new ResourceManager("SELDALOR.Expansion.IFx.IFxResources", typeof(IFxResources).Assembly);
        }

        /// <summary>
        /// Maps the General page and channel pages 0 to 7 to their caption keys; IF4 page GUIDs and
        /// any unknown GUID give an empty string.
        /// </summary>
        public string GetPageNameID(System.Guid pageID)
        {
            if (pageID == CommDefs.GeneralPageID)
            {
                return "GeneralCaption";
            }
            else if (pageID == CommDefs.IF8Page0ID)
            {
                return "IFxCH0PageName";
            }
            else if (pageID == CommDefs.IF8Page1ID)
            {
                return "IFxCH1PageName";
            }
            else if (pageID == CommDefs.IF8Page2ID)
            {
                return "IFxCH2PageName";
            }
            else if (pageID == CommDefs.IF8Page3ID)
            {
                return "IFxCH3PageName";
            }
            else if (pageID == CommDefs.IF8Page4ID)
            {
                return "IFxCH4PageName";
            }
            else if (pageID == CommDefs.IF8Page5ID)
            {
                return "IFxCH5PageName";
            }
            else if (pageID == CommDefs.IF8Page6ID)
            {
                return "IFxCH6PageName";
            }
            else if (pageID == CommDefs.IF8Page7ID)
            {
                return "IFxCH7PageName";
            }
            return string.Empty;
        }
    }
}
