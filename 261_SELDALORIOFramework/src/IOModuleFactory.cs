/*
 * Turns a module profile XML root into the list of IIOModule objects the framework works with.
 * GetIOModules first reads the profile file version. It then asks the loader manager singleton for
 * the loader registered for that version and lets that loader parse the module entries. Each entry
 * is wrapped according to its kind (XAML, DLL or generic), with catalog info built from its
 * identity and channel counts, the profile provider's directory and the page manager. A profile
 * with no matching loader yields an empty list rather than null.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Logger;
using SELDALOR.MSP.ModuleProfileLoader;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.IOFramework
{
    internal static class IOModuleFactory
    {
        /// <summary>
        /// The logger is passed to the version reader, so its messages are tagged with this class.
        /// </summary>
        private static readonly CCWLogger logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the IO modules.
        /// </summary>
        /// <param name="moduleProfileRoot">The module profile root.</param>
        /// <param name="moduleMgr">The module MGR.</param>
        /// <param name="profileProvider">The profile provider.</param>
        /// <returns></returns>
        internal static List<IIOModule> GetIOModules(XElement moduleProfileRoot, IModuleConfigPageMgr moduleMgr,
            IModuleProfileProvider profileProvider)
        {
            // The version string is the key used to select the loader below.
            var moduleProfileVer = GetModuleProfileVersion(moduleProfileRoot);
            var modules = GetModuleListFromModuleProfile(moduleProfileVer, moduleProfileRoot, profileProvider);
            // The page manager and provider pass through unchanged to each module wrapper.
            return FormatIIOModuleList(modules, moduleMgr, profileProvider);
        }

        /// <summary>
        /// Gets the module profile version.
        /// </summary>
        /// <param name="moduleProfileRoot">The module profile root.</param>
        /// <returns></returns>
        private static string GetModuleProfileVersion(XElement moduleProfileRoot)
        {
            return ModuleProfileUtilities.GetProfileFileVersion(logger, moduleProfileRoot);
        }

        /// <summary>
        /// Gets the module list from module profile.
        /// </summary>
        /// <param name="moduleProfileVer">The module profile ver.</param>
        /// <param name="moduleProfileRoot">The module profile root.</param>
        /// <param name="profileProvider">The profile provider.</param>
        /// <returns></returns>
        private static System.Collections.Generic.IList<MSP.ModuleProfileLoader.Base.ModuleInfoInterface.IModule> GetModuleListFromModuleProfile(
            string moduleProfileVer, System.Xml.Linq.XElement moduleProfileRoot, IModuleProfileProvider profileProvider)
        {
            // The as cast turns a loader that is missing or of another type into null.
            var profileLoader = MSPModuleProfileLoaderManager.Instance.GetFileLoader(moduleProfileVer) as IModuleProfileLoader;
            if (profileLoader == null)
            {
                // Null here becomes an empty list in FormatIIOModuleList.
                return null;
            }

            var provider = profileProvider as IGenericModuleProfileProvider;
            // Only a generic provider gets its profile directory pushed into the loader before
            // parsing; other providers leave the loader's directory as it is.
            if (provider != null)
            {
                profileLoader.ModuleProfileDirectory = ((IModuleProfileProvider) provider).ProfileDirectory;
            }

            var modules = profileLoader.GetModuleProfiles(moduleProfileRoot);
            return modules;
        }

        /// <summary>
        /// Formats the ii o module list.
        /// </summary>
        /// <param name="modules">The modules.</param>
        /// <param name="moduleMgr">The module MGR.</param>
        /// <param name="profileProvider">The profile provider.</param>
        /// <returns></returns>
        private static List<IIOModule> FormatIIOModuleList(IList<MSP.ModuleProfileLoader.Base.ModuleInfoInterface.IModule> modules, IModuleConfigPageMgr moduleMgr,
            IModuleProfileProvider profileProvider)
        {
            // The list is created before the null check, so callers get a non-null list in every
            // case.
            List<IIOModule> ioModules = new List<IIOModule>();

            if (modules == null)
            {
                return ioModules;
            }

            foreach (var module in modules)
            {
                // The profile provider is cast to the interface matching the module kind, and the
                // wrapper takes its directory and extra data from it.
                if (module is IXamlModule)
                {
                    var xamlModule = IOModuleFactory.FormatXamlIoModule(module as IXamlModule, moduleMgr,
                            profileProvider as IXamlModuleProfileProvider);
                    ioModules.Add(xamlModule);
                }

                if (module is IDllModule)
                {
                    var dllModule = IOModuleFactory.FormatDllIoModule(module as IDllModule, moduleMgr,
                            profileProvider as IDllModuleProfileProvider);
                    ioModules.Add(dllModule);
                }

                if (module is IGenericModule)
                {
                    var genericModule = IOModuleFactory.FormatGenericIoModule(module as IGenericModule, moduleMgr,
                            profileProvider as IGenericModuleProfileProvider);
                    ioModules.Add(genericModule);
                }
            }

            return ioModules;
        }

        private static IIOModule FormatDllIoModule(IDllModule module, IModuleConfigPageMgr moduleMgr, IDllModuleProfileProvider profileProvider)
        {
            // Besides the directory, the DLL wrapper gets the assembly name and the page manager
            // class name from the provider.
            var directoryPath = ((IModuleProfileProvider)profileProvider).ProfileDirectory;
            var assemblyFullName = profileProvider.AssemblyFullName;
            var configPageMgrClass = profileProvider.ConfigPageMgrClassName;
            return new DLLIOModule(GetModuleCatalogInfo(module), module, assemblyFullName, configPageMgrClass, directoryPath, moduleMgr);
        }

        private static IIOModule FormatGenericIoModule(IGenericModule module, IModuleConfigPageMgr moduleMgr, IGenericModuleProfileProvider profileProvider)
        {
            var directoryPath = ((IModuleProfileProvider)profileProvider).ProfileDirectory;
            // Generic modules need only the directory from the provider.
            return new GenericProfileBasedModule.GenericIOModule(GetModuleCatalogInfo(module), module, directoryPath, moduleMgr);
        }

        private static IIOModule FormatXamlIoModule(IXamlModule module, IModuleConfigPageMgr moduleMgr, IXamlModuleProfileProvider profileProvider)
        {
            var directoryPath = ((IModuleProfileProvider)profileProvider).ProfileDirectory;
            // XAML modules also get the provider's full profile file name.
            var fullPathFilename = profileProvider.ProfileFullName;
            return new XAMLIOModule(GetModuleCatalogInfo(module), module, directoryPath, fullPathFilename, moduleMgr);
        }

        private static IModuleCatalogInfo GetModuleCatalogInfo(IDllModule module)
        {
            // The category is derived from module type, product type and the input and output
            // channel counts; the fourth catalog value is passed as null.
            var category = ModuleProfileUtility.GetCategory(module.IdentityInfo.ModuleType, module.IdentityInfo.ProductType, module.ChannelInfo.NumOfInputs, module.ChannelInfo.NumOfOutputs);
            return new ModuleCatalogInfo(module.IdentityInfo.CatalogName, category, module.ProductDescription, null);
        }

        private static IModuleCatalogInfo GetModuleCatalogInfo(IGenericModule module)
        {
            var category = ModuleProfileUtility.GetCategory(module.IdentityInfo.ModuleType, module.IdentityInfo.ProductType, module.ChannelInfo.NumOfInputs, module.ChannelInfo.NumOfOutputs);
            return new ModuleCatalogInfo(module.IdentityInfo.CatalogName, category, module.ProductDescription, null);
        }

        private static IModuleCatalogInfo GetModuleCatalogInfo(IXamlModule module)
        {
            Categories category = ModuleProfileUtility.GetCategory(module.IdentityInfo.ModuleType,
                                module.IdentityInfo.ProductType, module.ChannelInfo.NumOfInputs,
                                module.ChannelInfo.NumOfOutputs);
            // Unlike the DLL and generic overloads, the description passed here is
            // ProductDescriptionId rather than ProductDescription.
            return new ModuleCatalogInfo(module.IdentityInfo.CatalogName, category, module.ProductDescriptionId, null);        
        }
    }
}
