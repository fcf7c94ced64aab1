using System;
using System.Resources;
using System.Collections.Generic;

using SELDALOR.IOFramework;
using SELDALOR.Expansion.IQx;

namespace SELDALOR.Expansion.IQx
{
    /// <summary>
    /// Resource lookup for the 16-channel module. Page names and the description are returned as
    /// resource keys into IQxResources, not as display text.
    /// </summary>
    public class IQ16ResManager : IModuleResourceMgr
    {
        public List<int> SupportedLanguageLcid
        {
            // The languages are 1033 (English, United States) and 2052 (Chinese, PRC). A new list
            // is returned on every read.
            get { return new List<int>() { 1033, 2052 }; }
        }

        public string ModuleDescriptionID
        {
             //This is a special string resource that is used by the home page and the configuration
             //tool bar as a unique module identifer. 
            get { return "IQ16Description"; } // "Description of this module.";
        }
     
        /// <summary>
        /// Only the General and 16-channel configuration pages have names. Any other ID gets an
        /// empty key.
        /// </summary>
        public string GetPageNameID(Guid pageID)
        {
            if (pageID == CommDefs.GeneralPageID)
                return "GeneralCaption";

            if (pageID == CommDefs.IQ16PageID)
                return "IQxConfigurationPage";

            return string.Empty;
        }

        /// <summary>
        /// Get the UI resource manager.
        /// </summary>
        /// <returns></returns>
        public ResourceManager GetResourceManager()
        {
            Type t = typeof(IQxResources);
            // The base name must match the embedded resource name that the generated IQxResources
            // class also uses.
            ResourceManager rm = new ResourceManager("SELDALOR.Expansion.IQx.IQxResources", t.Assembly);
            return rm;
        }
    }
}
