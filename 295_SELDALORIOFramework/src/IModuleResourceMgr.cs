using System;
using System.Collections.Generic;
using System.Resources;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Resource manager interface to access specific module's resource files.
    /// </summary>
    public interface IModuleResourceMgr
    {
        /// <summary>
        /// Gets the locale identifiers of the supported languages.
        /// </summary>
        List<int> SupportedLanguageLcid { get; }

        /// <summary>
        /// Gets the resource identifier of the module description.
        /// </summary>
        string ModuleDescriptionID { get; }

        /// <summary>
        /// Gets the resource identifier of the page name.
        /// </summary>
        /// <param name="pageID">The page identifier.</param>
        /// <returns>The page name resource identifier.</returns>
        string GetPageNameID(Guid pageID);

        /// <summary>
        /// Gets the module resource manager.
        /// </summary>
        /// <returns>The resource manager.</returns>
        ResourceManager GetResourceManager();
    }
}
