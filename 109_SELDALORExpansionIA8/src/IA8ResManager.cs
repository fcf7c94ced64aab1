using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using SELDALOR.IOFramework;

namespace SELDALOR.Expansion.IA8
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
    Justification = "reviewed for class coupling")]
    public class IA8ResManager : IModuleResourceMgr
    {
        #region Interface Implementations
        /// <summary>
        /// Get list of all languages supported by the module.
        /// English and Chinese (Simplified).
        /// </summary>
        public List<int> SupportedLanguageLcid
        {
            // LCIDs 1033 (English, United States) and 2052 (Chinese, Simplified); a new list is
            // built on every read.
            get { return new List<int>() { 1033, 2052 }; }
        }

        /// <summary>
        /// Gets a string which corresponds to the ID for module description for the module.
        /// </summary>
        public string ModuleDescriptionID
        {
            get { return "IA8Description"; }
        }

        /// <summary>
        /// Gets the ID for NodeText which represents the page name. 
        /// This string is used as an ID to get the localized NodeText from the resource manager used in module dll.
        /// </summary>
        /// <param name="pageID">Page ID</param>
        public string GetPageNameID(Guid pageID)
        {

            // Only the General page has a caption ID; any other page gets an empty ID.
            if (pageID == CommDefs.GeneralPageID) return "GeneralCaption";
            return string.Empty;

        }

        /// <summary>
        /// Returns the IOPageResource manager, which corresponds 
        /// to language used in the environment.
        /// </summary>
        public ResourceManager GetResourceManager()
        {
            // This base name must match the namespace and name of the embedded IA8Resources file,
            // or resource lookups fail at run time.
            return new ResourceManager("SELDALOR.Expansion.IA8.IA8Resources", typeof(IA8Resources).Assembly);
        }
        #endregion
    }
}
