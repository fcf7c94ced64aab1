using System;
using System.Resources;
using System.Collections.Generic;

using SELDALOR.IOFramework;
using SELDALOR.Expansion.IQx;

namespace SELDALOR.Expansion.IQx
{
    /// <summary>
    /// Resource lookup for the 32-channel module. It shares the IQxResources keys with the
    /// 16-channel module except for the description.
    /// </summary>
    public class IQ32ResManager : IModuleResourceMgr
    {
        public List<int> SupportedLanguageLcid
        {
            // These are English (1033) and Chinese (2052). A fresh list is returned on each read.
            get { return new List<int>() { 1033, 2052 }; }
        }

        public string ModuleDescriptionID
        {
             //This is a special string resource that is used by the home page and the configuration
             //tool bar as a unique module identifer. 
            get { return "IQ32Description"; } // "Description of this module.";
        }
     
        /// <summary>
        /// Only the General and 32-channel configuration pages map to names. Other IDs get an empty
        /// key.
        /// </summary>
        public string GetPageNameID(Guid pageID)
        {
            if (pageID == CommDefs.GeneralPageID)
                return "GeneralCaption";

            if (pageID == CommDefs.IQ32PageID)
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
            // The base name must match the embedded IQxResources resource.
            ResourceManager rm = new ResourceManager("SELDALOR.Expansion.IQx.IQxResources", t.Assembly);
            return rm;
        }
    }
}
