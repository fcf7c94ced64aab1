/*
 * Builds the generic-profile module search path from the folder above this assembly's own
 * directory, passes it to ModuleRegister.GetGenericProfileModule, and returns that call's list
 * unchanged.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Collections.Generic;
using System.IO;

namespace SELDALOR.IOFramework.CatalogParser
{
    internal class GenericProfileCatalogParser : IModuleCatalogParser
    {
        #region Public methods

        /// <summary>
        /// Get the supported modules after parsing the location in which it is located
        /// </summary>
        /// <returns></returns>
        public List<IIOModule> GetModules()
        {
            return ModuleRegister.GetGenericProfileModule(GetSearchDirectory());
        }

        #endregion Public methods

        #region Non-Public methods

        private string GetSearchDirectory()
        {
            DirectoryInfo exeAsmDir = new DirectoryInfo(Path.GetDirectoryName(GetType().Assembly.Location));

            // Parent is one level above the assembly folder, so an assembly in <root>\bin searches
            // <root>\ModulesToLoad\GenericProfile.
            return Path.Combine(exeAsmDir.Parent.FullName.ToString(), "ModulesToLoad\\GenericProfile");
        }

        #endregion Non-Public methods
    }
}
