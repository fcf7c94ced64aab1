/*
 * Gives the I/O framework the module's localisation data: its supported language codes, resource
 * IDs for the description and page captions, and a ResourceManager over the OV16Resources
 * resources in this assembly.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using SELDALOR.IOFramework;
using System.Reflection;

namespace SELDALOR.Expansion.OV16
{
    public class OV16ResManager : IModuleResourceMgr
    {
        #region IModuleResourceMgr Members

        public List<int> SupportedLanguageLcid
        {
            get { return new List<int>() { 1033, 2052 }; }
        }

        public String ModuleDescriptionID
        {
            get { return "OV16Description"; }
        }

        public string GetPageNameID(System.Guid pageID)
        {
            if (pageID == CommDefs.GeneralPageID)
            {
                return "GeneralCaption";
            }

            // Any page other than the general page gets an empty ID.
            return String.Empty;
        }

        public ResourceManager GetResourceManager()
        {
            return new ResourceManager("SELDALOR.Expansion.OV16.OV16Resources", typeof(OV16Resources).Assembly);
        }

        #endregion
    }
}
