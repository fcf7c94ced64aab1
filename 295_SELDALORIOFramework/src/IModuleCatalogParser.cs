using SELDALOR.DataAccessor;
using System.Collections.Generic;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Module Catalog parser interface
    /// </summary>
    public interface IModuleCatalogParser
    {
        /// <summary>
        /// Gets the module list.
        /// Frameworker modules and user defined modules
        /// </summary>
        /// <returns>Module List</returns>
        List<IIOModule> GetModules();
    }
}
