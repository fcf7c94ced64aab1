using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

using System.Xml;
using SELDALOR.MSP.ModuleProfileLoader.Parser;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    /// <summary>
    /// The utilities about the Module Profile XML file
    /// </summary>
    public static class ModuleProfileUtilities
    {
        /// <summary>
        /// The scale factor to be used in Major and Minor computing
        /// </summary>
        private const UInt16 FormatRevScale = 256;
        /// <summary>
        /// The value to indicate that the Module Instance Definition supports all the slots
        /// </summary>
        public const UInt16 SupportAllSlot = 0xFFFF;
        /// <summary>
        /// The value to indicate that the Module Instance Definition supports all the slots, this is kept for compatibility
        /// with Adapter Module Profiles currently
        /// </summary>
        public const UInt16 OriginalSupportAllSlot = 0xFF;

        /// <summary>
        /// maximum module instance count
        /// </summary>
        public const UInt16 MaxModuleInstanceCount = 65535;
        /// <summary>
        /// Generate the value for rev
        /// </summary>
        /// <param name="preVaue"></param>
        /// <param name="postValue"></param>
        /// <returns></returns>
        internal static UInt16 GenerateRevisionValue(UInt16 preVaue, UInt16 postValue)
        {
            // The product is cast back to UInt16 before adding, so only preVaue values below 256
            // keep their meaning. Higher values wrap modulo 65536, and so does a sum that passes
            // 65535. Example: pre 1, post 2 gives 1*256+2 = 258.
            return (UInt16)((UInt16)(preVaue * FormatRevScale) + postValue);
        }

        /// <summary>
        /// Generate the Revision from the Revision Value in featureAssemblyDef.profile file
        /// </summary>
        /// <param name="revisionValue"></param>
        /// <returns></returns>
        public static Version GenerateRevision(UInt16 revisionValue)
        {
            // This reverses GenerateRevisionValue. The high byte is the major number, e.g. 258 /
            // 256 = 1.
            UInt16 major = (UInt16)(revisionValue / FormatRevScale);
            // The low byte is the minor number, e.g. 258 % 256 = 2, so 258 becomes version 1.2.
            UInt16 minor = (UInt16)(revisionValue % FormatRevScale);
            return new Version(major, minor);
        }

        /// <summary>
        /// Get the profile format version (e.g. "1.0.0.0")
        /// </summary>
        /// <returns>format version or null if no version available</returns>
        public static string GetProfileFileVersion(SELDALOR.Logger.ICCWLogger logger, XElement moduleInfoRoot)
        {
            // Each call builds a fresh ModuleProfileCommParser with the caller's logger, so these
            // helpers keep no state between calls. Format version checks therefore run through the
            // common parser, not through a version-specific loader.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).GetProfileFileVersion(moduleInfoRoot);
        }

        /// <summary>
        /// Check if it is a module profile
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static bool IsModuleProfile(SELDALOR.Logger.ICCWLogger logger, XElement root)
        {
            // This is used to tell a module profile apart from other XML before any
            // version-specific loader is chosen.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).IsModuleProfile(root);
        }

        /// <summary>
        /// Check if it is a generic module profile
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="root"></param>
        /// <returns></returns>
        public static bool IsGenericModuleProfile(SELDALOR.Logger.ICCWLogger logger, XElement root)
        {
            // The common parser decides what counts as generic. This wrapper only forwards the
            // call.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).IsGenericModuleProfile(root);
        }

        /// <summary>
        /// Get the morphed modules from a module profile XML file
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static IEnumerable<XElement> GetModuleTypes(SELDALOR.Logger.ICCWLogger logger, XElement root)
        {
            // The morphed module elements are returned as the parser yields them. Whether the
            // sequence is lazy depends on the parser.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).GetModuleTypes(root);
        }

        /// <summary>
        /// Get all the unique paths to the FeaturePage and XamlModule nodes on a module profile string.
        /// </summary>
        /// <param name="root">Module Profile Xml object.</param>
        /// <returns>List of all unique FeaturePage and XamlModule paths.</returns>
        public static List<string> GetFeaturePageDefIDs(SELDALOR.Logger.ICCWLogger logger, XElement root)
        {
            // According to its summary, the parser is expected to return unique paths. This
            // wrapper does no deduplication of its own.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).GetFeaturePageDefIDs(root);
        }

        /// <summary>
        /// Get all the unique paths to the ConfigurationData nodes on a module profile string.
        /// </summary>
        /// <param name="root">Module Profile Xml object.</param>
        /// <returns>List of all unique ConfigurationData paths.</returns>
        public static List<string> GetConfigDataDefIDs(SELDALOR.Logger.ICCWLogger logger, XElement root)
        {
            // The same rules as GetFeaturePageDefIDs apply, but for ConfigurationData nodes.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).GetConfigDataDefIDs(root);
        }

        /// <summary>
        /// Get all the unique paths to the Help Topic nodes on a module profile string.
        /// </summary>
        /// <param name="root">Module Profile Xml object.</param>
        /// <returns>List of all unique HelpTopic paths.</returns>
        public static List<string> GetHelpTopicIDs(SELDALOR.Logger.ICCWLogger logger, XElement root)
        {
            // The same rules as GetFeaturePageDefIDs apply, but for HelpTopic nodes.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).GetHelpTopicIDs(root);
        }

        /// <summary>
        /// Load the identity data from the featureAssemblyDef.profile file
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="moduleProfile"></param>
        /// <param name="upModuleID"></param>
        /// <param name="vendorID"></param>
        /// <param name="prodType"></param>
        /// <param name="prodCode"></param>
        /// <param name="moduleType"></param>
        /// <param name="catalogName"></param>
        /// <param name="vendorName"></param>
        /// <returns></returns>
        public static bool LoadIdentity(SELDALOR.Logger.ICCWLogger logger, XElement moduleProfile, out Nullable<UInt16> upModuleID, out UInt16 vendorID, out UInt16 prodType, out UInt16 prodCode, out UInt16 moduleType, out string catalogName, out string vendorName)
        {
            // All out values come from the parser. upModuleID is nullable because a profile may
            // not define it. Callers should check the returned bool before using the out values.
            return ((IModuleProfileParser)new ModuleProfileCommParser(logger)).LoadIdentity(moduleProfile, out upModuleID, out vendorID, out prodType, out prodCode, out moduleType, out catalogName, out vendorName);
        }

        /// <summary>
        /// Gets the PageLayoutDefs defined in ModuleInfo object hierarchy.
        /// </summary>
        /// <param name="modules">Modules list from a ModuleInfo instance where the PageLayoutDefs are defined.</param>
        /// <returns>List of PageLayoutDefs.</returns>
        public static IList<IPageLayoutDef> GetPageLayoutDefs(IList<IModule> modules)
        {
            // An empty list is returned instead of null, so callers can enumerate the result
            // without a null check.
            IList<IPageLayoutDef> pagelayoutDefs = new List<IPageLayoutDef>();

            // A null module list counts as having no layouts. It does not throw.
            if (modules == null)
            {
                return pagelayoutDefs;
            }

            // The result list is filled in place, keeping module order, then feature page order,
            // then layout order.
            LoadPageLayoutDef(modules, pagelayoutDefs);

            return pagelayoutDefs;
        }

        /// <summary>
        /// This walks every module and appends its page layouts to the shared list. No duplicates
        /// are removed here.
        /// </summary>
        private static void LoadPageLayoutDef(IList<IModule> modules, IList<IPageLayoutDef> pagelayoutDefs)
        {
            foreach (IModule module in modules)
            {
                ParseXamlModuleObject(module, pagelayoutDefs);
            }
        }

        /// <summary>
        /// The module is expected to implement IXamlModule. A module without feature pages adds
        /// nothing.
        /// </summary>
        private static void ParseXamlModuleObject(IModule module, IList<IPageLayoutDef> pagelayoutDefs)
        {
            List<IFeaturePageDef> featurePageDefs = (module as IXamlModule).FeaturePages;

            if (featurePageDefs == null)
            {
                return;
            }

            foreach (IFeaturePageDef featurePageDef in featurePageDefs)
            {
                ParseFeaturePageObject(featurePageDef, pagelayoutDefs);
            }
        }

        /// <summary>
        /// Every layout of the feature page is appended as is, including ones that repeat layouts
        /// already added.
        /// </summary>
        private static void ParseFeaturePageObject(IFeaturePageDef featurePageDef, IList<IPageLayoutDef> pagelayoutDefs)
        {
            foreach (IPageLayoutDef pageLayoutDef in featurePageDef.FeaturePages)
            {
                pagelayoutDefs.Add(pageLayoutDef);
            }
        }

        /// <summary>
        /// Get the module profile parent path.
        /// </summary>
        /// <param name="moduleProfilePath"></param>
        /// <returns></returns>
        public static string GetModuleParentPath(string moduleProfilePath)
        {
            // This splits on the last backslash only, so forward slashes are not treated as
            // separators. Example: "a\\b\\c.xml" gives "a\\b".
            int lastIndex = moduleProfilePath.LastIndexOf('\\');
            // If the path has no backslash, lastIndex is -1 and Substring throws
            // ArgumentOutOfRangeException.
            return moduleProfilePath.Substring(0, lastIndex);
        }

        /// <summary>
        /// Load the module profile
        /// </summary>
        /// <param name="moduleProfileRoot"></param>
        /// <param name="profileVersion"></param>
        /// <returns></returns>
        public static IList<IModule> LoadModuleProfile(XElement moduleProfileRoot, string profileVersion)
        {
            // The manager picks the loader registered for profileVersion. That loader is then used
            // to build the IModule list from the XML root.
            return (MSPModuleProfileLoaderManager.Instance.GetFileLoader(profileVersion) as IModuleProfileLoader).GetModuleProfiles(moduleProfileRoot);
        }

        /// <summary>
        /// Gets the DataSource path list based on the given PageLayoutDefLists and packagePath
        /// </summary>
        /// <param name="pageLayoutDefList">PageLayoutDefList to extract data source from.</param>
        /// <param name="packagePath">Path to the root of the package.</param>
        /// <returns>A list of unique DataSource paths based on the given PageLayoutDefList.</returns>
        public static IList<string> GetDataSourcePathList(IList<IPageLayoutDef> pageLayoutDefList, string packagePath)
        {
            // A HashSet is used so that layouts sharing a ConfigDataDef add only one combined
            // path. The output order is not guaranteed.
            ISet<string> dataSourcePathSet = new HashSet<string>();

            foreach (IPageLayoutDef pageLayoutDef in pageLayoutDefList)
            {
                // Blank or whitespace-only ConfigDataDef values are skipped, so Path.Combine never
                // gets an empty entry.
                if (!string.IsNullOrWhiteSpace(pageLayoutDef.ConfigDataDef) && !ContainsDataSource(pageLayoutDef, dataSourcePathSet, packagePath))
                {
                    dataSourcePathSet.Add(System.IO.Path.Combine(packagePath, pageLayoutDef.ConfigDataDef));
                }
            }

            // This copies the set into a new list, so the caller owns the result.
            return dataSourcePathSet.ToList<string>();
        }

        /// <summary>
        /// Gets the XamlPages path list based on the given PageLayoutDefLists and packagePath
        /// </summary>
        /// <param name="pageLayoutDefList">PageLayoutDefList to extract xaml pages from.</param>
        /// <param name="packagePath">Path to the root of the package.</param>
        /// <returns>A list of unique xaml page paths based on the given PageLayoutDefList.</returns>
        public static IList<string> GetXamlPagePathList(IList<IPageLayoutDef> pageLayoutDefList, string packagePath)
        {
            // This follows the same dedup rules as GetDataSourcePathList, but for
            // FeaturePageLayout.
            ISet<string> xamlPagePathSet = new HashSet<string>();

            foreach (IPageLayoutDef pageLayoutDef in pageLayoutDefList)
            {
                // Blank layouts are skipped. Paths are compared only after being combined with
                // packagePath, and the comparison is ordinal and case-sensitive.
                if (!string.IsNullOrWhiteSpace(pageLayoutDef.FeaturePageLayout) && !ContainsXamlPage(pageLayoutDef, xamlPagePathSet, packagePath))
                {
                    xamlPagePathSet.Add(System.IO.Path.Combine(packagePath, pageLayoutDef.FeaturePageLayout));
                }
            }

            return xamlPagePathSet.ToList<string>();
        }

        /// <summary>
        /// Membership is tested on the combined path, so it must use the same Path.Combine form as
        /// the value that is added.
        /// </summary>
        private static bool ContainsDataSource(IPageLayoutDef pageLayoutDef, ISet<string> dataSourcePathSet, string packagePath)
        {
            return dataSourcePathSet.Contains(System.IO.Path.Combine(packagePath, pageLayoutDef.ConfigDataDef));
        }

        /// <summary>
        /// This must combine the path exactly as GetXamlPagePathList does, or duplicates will slip
        /// through.
        /// </summary>
        private static bool ContainsXamlPage(IPageLayoutDef pageLayoutDef, ISet<string> xamlPagePathSet, string packagePath)
        {
            return xamlPagePathSet.Contains(System.IO.Path.Combine(packagePath, pageLayoutDef.FeaturePageLayout));
        }

    }
}
