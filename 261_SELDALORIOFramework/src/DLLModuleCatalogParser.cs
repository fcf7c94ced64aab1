using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Reflection;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// DLLModuleCatalogParser
    /// </summary>
    public class DLLModuleCatalogParser : IModuleCatalogParser
    {
        #region IModuleDescriptorParser Members

        /// <summary>
        ///     Returns a list of available IIOModule objects for DLL based modules
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<IIOModule> GetModules()
        {
            // Whatever the module register returns is passed straight back, so the caller gets its
            // list and its handling of a missing or empty folder.
            return ModuleRegister.GetDLLBasedModule(GetSearchDirectory());
        }

        /// <summary>
        /// gets the search directory in which the IO modules are found
        /// </summary>
        /// <returns>the "ModulesToLoad" folder under the parent of the assembly's folder</returns>
        private string GetSearchDirectory()
        {                           

            // Assembly.Location is the loaded file's path, so the folder depends on where this
            // assembly was loaded from; a parent-less folder such as a drive root makes Parent
            // null and the next line throws.
            DirectoryInfo codeBase = new DirectoryInfo(Path.GetDirectoryName(this.GetType().Assembly.Location));
            // For an assembly in C:\App\bin this gives C:\App\ModulesToLoad, a sibling of the
            // assembly's folder rather than a subfolder.
            return Path.Combine(codeBase.Parent.FullName.ToString(), "ModulesToLoad");
        }

        #endregion
    }
}
