using System.Collections.Generic;
using System.IO;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Module information catalog loader. Currently load module from XML.
    /// </summary>
    public class XAMLModuleCatalogParser : IModuleCatalogParser
    {
        #region IModuleCatalogParser Memebers

        /// <summary>
        /// Check if upgrade is needed and get the modules
        /// </summary>
        /// <returns>the module list</returns>
        public List<IIOModule> GetModules()
        {
            return ModuleRegister.GetXMLBasedModule(GetSearchDirectory());
        }

        /// <summary>
        /// Get search directory
        /// </summary>
        private string GetSearchDirectory()
        {
            // Profiles are searched in "ModulesToLoad" beside the parent folder of this assembly's
            // folder, not relative to the working directory.
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(GetType().Assembly.Location));
            return Path.Combine(directoryInfo.Parent.FullName.ToString(), "ModulesToLoad");
        }        

        #endregion
    }
}
