namespace SELDALOR.Expansion.IM8
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Resources;

    using SELDALOR.IOFramework;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    /// <summary>
    /// IM8 resource manager for locating strings and views for this module.
    /// </summary>
    public class IM8ResManager : IModuleResourceMgr
    {
        /// <summary>
        /// Get the list of supported languages of the module.
        /// </summary>
        public List<int> SupportedLanguageLcid
        {
            get 
            {
                // LCID 0x0409 is English (United States) and 0x0804 is Chinese (PRC), the two
                // languages this module supplies.
                return new List<int> { 0x0409, 0x0804 };
            }
        }

        /// <summary>
        /// Module description string ID.
        /// </summary>
        public string ModuleDescriptionID
        {
            get { return "IM8Description"; }
        }

        /// <summary>
        /// Reture the resource string ID for the specified page ID.
        /// </summary>
        /// <param name="pageID">The page ID to get the resource string ID for.</param>
        /// <returns>The resource string ID that corresponds to the specified page ID.</returns>
        public string GetPageNameID(Guid pageID)
        {
            // Only the general page has a caption; any other page ID yields an empty string ID.
            if (pageID == CommDefs.GeneralPageID) return "GeneralCaption";
            return string.Empty;
        }

        /// <summary>
        /// Return the resource manager for this module.
        /// </summary>
        /// <returns>The module resources.</returns>
        public ResourceManager GetResourceManager()
        {
            // The base name must match the namespace-qualified name of the embedded IM8Resources
            // file, or lookups fail at runtime with MissingManifestResourceException.
            return new ResourceManager("SELDALOR.Expansion.IM8.IM8Resources", typeof(IM8Resources).Assembly);
        }
    }
}
