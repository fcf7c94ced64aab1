/*
 * Supplies localization data for the module: the supported language IDs, the resource key of the
 * module description, a resource manager over the OF4Resources resources, and the resource key of
 * each page's name.
 */
using SELDALOR.IOFramework;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace SELDALOR.Expansion.OF4
{
    class OF4ResManager : IModuleResourceMgr
    {
         
        #region IModuleResourceMgr Members

        public List<int> SupportedLanguageLcid
        {
            get { return new List<int>() { 1033, 2052 }; }
        }

        public string ModuleDescriptionID
        {
            get { return "OF4Description"; }
        }

        public ResourceManager GetResourceManager()
        {

            // A new ResourceManager is created on each call; the base name must match the embedded
            // resources of OF4Resources.
            return new ResourceManager("SELDALOR.Expansion.OF4.OF4Resources", typeof(OF4Resources).Assembly);
        }

        public string GetPageNameID(Guid pageID)
        {
            // Keys match the OF4Resources properties the page manager uses for captions; an
            // unknown page yields an empty string.
            if (pageID == CommDefs.GeneralPageID)
            {
                return "GeneralCaption";
            }
            else if (pageID == CommDefs.OF4Page0IDStr)
            {
                return "OF4CH0PageName";
            }
            else if (pageID == CommDefs.OF4Page1IDStr)
            {
                return "OF4CH1PageName";
            }
            else if (pageID == CommDefs.OF4Page2IDStr)
            {
                return "OF4CH2PageName";
            }
            else if (pageID == CommDefs.OF4Page3IDStr)
            {
                return "OF4CH3PageName";
            }
            else
                return string.Empty;
        }

        #endregion
    }
}
