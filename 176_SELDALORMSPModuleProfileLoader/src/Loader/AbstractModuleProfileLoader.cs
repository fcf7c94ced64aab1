/*
 * Turns a module profile XML tree into a list of IModule objects, one for each module instance
 * that loads cleanly. LoadModuleProfile walks each module type node and reads its version data. It
 * then hands the type's instances to LoadModuleProfileInstance, which builds the shared sections
 * (identity, channels, config data, limits, images, UDFB) into a ModuleBasicInfo. The subclass
 * turns that bundle into its own module kind through LoadModuleInfo, and also supplies the help
 * topic and the RevisionIsFormatted flag that is passed to the parser. Results collect in
 * moduleProfiles, which each load replaces with a fresh list.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

using SELDALOR.Logger;

using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.MSP.ModuleProfileLoader.ModuleInfo;
using SELDALOR.MSP.ModuleProfileLoader.Parser;

namespace SELDALOR.MSP.ModuleProfileLoader.Loader
{
    abstract class AbstractModuleProfileLoader : IModuleProfileLoader
    {
        #region Constructors

        protected AbstractModuleProfileLoader()
        {
        }

        #endregion

        #region Override members from IModuleProfileLoader

        /// <summary>
        /// Each shown override returns null for a null root. Otherwise it fills the lookup data
        /// that its LoadModuleInfo and LoadModuleHelpTopicInfo read, then calls LoadModuleProfile
        /// and returns moduleProfiles.
        /// </summary>
        public abstract List<IModule> GetModuleProfiles(XElement profileRoot);
        /// <summary>
        /// Folder that holds ConfigToolPathInfo.txt; when it is null or whitespace, every loaded
        /// instance gets an empty config tool path.
        /// </summary>
        public string ModuleProfileDirectory { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Vendor ID for which LoadIdentityInfo does not ask the parser for company info; every
        /// other vendor ID does.
        /// </summary>
        private const ushort OwnVendorId = 1;
        private const string ConfigToolInfoFileName = "ConfigToolPathInfo.txt";

        /// <summary>
        /// Backing field for ModuleProfileParser; the getter creates a parser only while this is
        /// null, so a subclass that sets it first supplies its own parser.
        /// </summary>
        protected IModuleProfileParser moduleProfileParser;
        /// <summary>
        /// ClearModuleProfiles replaces this with a new list on each LoadModuleProfile call, so a
        /// list returned by an earlier call is not changed by a later load.
        /// </summary>
        protected List<IModule> moduleProfiles;

        /// <summary>
        /// Set through SetCCWLogger; passed to each LogUtilities.Error call and to the parser when
        /// the parser is first created.
        /// </summary>
        private ICCWLogger logger;

        #endregion

        #region Core

        /// <summary>
        /// Load module profile from Xml node
        /// </summary>
        /// <param name="moduleInfoRoot"></param>
        protected void LoadModuleProfile(XElement moduleInfoRoot)
        {
            // Init module profiles
            var typeRootNodes = ModuleProfileParser.GetModuleTypes(moduleInfoRoot);
            // The reset comes after the type nodes are read but before any is processed, so a call
            // that finds no types leaves an empty list rather than the previous results.
            ClearModuleProfiles();
            foreach (var typeRootNode in typeRootNodes)
            {
                // A type node without loadable version data is skipped together with all its
                // instances, and the loop goes on with the next type node.
                var versionControlInfo = LoadVersionInfo(typeRootNode);
                if (versionControlInfo == null)
                {
                    LogUtilities.Error(logger, "Failed to load identity info.");
                    continue;
                }

                // A missing instances root or instance list is handled the same way: it is logged,
                // and only this type node is skipped.
                var instancesRoot = ModuleProfileParser.GetInstanceRoot(typeRootNode);
                if (instancesRoot == null)
                {
                    LogUtilities.Error(logger, "Failed to load instancesRoot.");
                    continue;
                }

                var instances = ModuleProfileParser.GetInstances(instancesRoot);
                if (instances == null)
                {
                    LogUtilities.Error(logger, "Failed to load instances.");
                    continue;
                }

                // The whole profile root is passed along because the parser's LoadModuleInstance
                // takes it together with each instance element.
                LoadModuleProfileInstance(moduleInfoRoot, instances, typeRootNode, versionControlInfo);
            } // End iterating module profile root.
        }

        /// <summary>
        /// Builds one IModule for each instance element of a single type node and appends it to
        /// moduleProfiles. An instance that fails to parse or lacks identity data is logged and
        /// skipped, so the result can hold fewer entries than the XML has instances.
        /// </summary>
        private void LoadModuleProfileInstance(XElement moduleInfoRoot, IEnumerable<XElement> instances, XElement moduleProfile, IModuleVersionControl moduleVersionControlInfo)
        {
            // Process each instance.
            foreach (var instance in instances)
            {
                ModuleInstance moduleInstance = null;
                // RevisionIsFormatted comes from the subclass: true for the XAML loader, false for
                // the DLL and generic loaders.
                if (!ModuleProfileParser.LoadModuleInstance(moduleInfoRoot, instance, RevisionIsFormatted, out moduleInstance))
                {
                    LogUtilities.Error(logger, "Failed to load instance.");
                    continue;
                }

                // Add config tool path
                moduleInstance.ConfigToolPath = GetConfigToolPath();

                // Load all info required.
                IModuleIdentity identity = LoadIdentityInfo(moduleProfile, moduleInstance);
                // Identity mixes type-level fields with this instance's revision, so it is built
                // per instance. The config tool path set just before is read from disk again for
                // every instance.
                if (identity == null)
                {
                    LogUtilities.Error(logger, "Failed to load IdentityInfo.");
                    continue;
                }

                // The base class builds these sections, so every subclass gets the same channel,
                // config data, limit, image and UDFB handling; only the help topic comes from a
                // subclass override.
                var basicInfoArrary = new ModuleBasicInfo
                {
                    ChannelInfo = LoadChannelInfo(moduleInstance),
                    ConfigDataInfo = LoadModuleConfigDataInfo(moduleInstance),
                    HelpTopicInfo = LoadModuleHelpTopicInfo(moduleInstance),
                    IdentifyInfo = identity,
                    ImageResource = LoadModuleImageResourceInfo(moduleInstance),
                    LimitInfo = LoadModuleLimitInfo(moduleInstance),
                    UDFBInfo = LoadModuleUdfbInfo(moduleInstance),
                    VersionControlInfo = moduleVersionControlInfo
                };

                // The subclass wraps the bundle in its own module type, and it also gets the type
                // and instance elements so it can read extra fields.
                var moduleInformation = LoadModuleInfo(
                                            basicInfoArrary,
                                            moduleProfile,
                                            instance,
                                            moduleInstance);

                moduleProfiles.Add(moduleInformation);
            } // End iterating instances.
        }

        /// <summary>
        /// Returns the text of ConfigToolPathInfo.txt in ModuleProfileDirectory. It returns an
        /// empty string when the directory is not set, the file is absent or reading throws. Trim
        /// drops outer whitespace and Replace then drops any inner CRLF, e.g. "  a\r\nb\r\n"
        /// becomes "ab".
        /// </summary>
        private string GetConfigToolPath()
        {
            // if directory is empty.
            if (string.IsNullOrWhiteSpace(ModuleProfileDirectory))
            {
                return string.Empty;
            }

            // try to find config tool info file. if exist, then read the info.
            var configToolInfoFilePath = GetConfigToolInfoFilePath();
            // Any exception from the existence check or the read is swallowed and treated as no
            // tool path.
            try
            {
                if (File.Exists(configToolInfoFilePath))
                {
                    var toolInfo = File.ReadAllText(configToolInfoFilePath);
                    return toolInfo.Trim().Replace("\r\n", string.Empty);
                }
            }
            catch
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Joins the directory and the file name with a backslash, e.g. directory "Profiles" gives
        /// "Profiles\ConfigToolPathInfo.txt".
        /// </summary>
        private string GetConfigToolInfoFilePath()
        {
            // if directory is empty.
            if (string.IsNullOrWhiteSpace(ModuleProfileDirectory))
            {
                return string.Empty;
            }

            return string.Format("{0}\\{1}", ModuleProfileDirectory, ConfigToolInfoFileName);
        }

        #endregion // End of Core.

        #region Load Module Info.

        private void ClearModuleProfiles()
        {
            moduleProfiles = new List<IModule>();
        }

        /// <summary>
        /// Returns null when the parser reports failure, which makes the caller skip the type node.
        /// The module's own version from the same call is not kept here; DllModuleProfileLoader
        /// reads it separately.
        /// </summary>
        private IModuleVersionControl LoadVersionInfo(XElement moduleProfile)
        {
            IModuleVersionControl moduleVersionControlInfo = null;

            // Xml element version has different requirement to min CCW version and Min FWOS version.
            System.Version moduleVersion;
            System.Version minFrmWrkOSVersion;
            System.Version minCCWVersion;
            bool isVersionInfoLoaded = ModuleProfileParser.LoadVersionInfo(moduleProfile, out moduleVersion, out minFrmWrkOSVersion, out minCCWVersion);
            if (isVersionInfoLoaded)
            {
                moduleVersionControlInfo = new ModuleVersionControl
                {
                    MinCCWVersion = minCCWVersion,
                    MinFWOSVersion = minFrmWrkOSVersion
                };
            }

            return moduleVersionControlInfo;
        }

        /// <summary>
        /// Returns null when the parser cannot read the identity fields, and the caller then skips
        /// the instance. Revision and default-revision flag come from the parsed instance and the
        /// other fields from the type node, so instances of one type differ only in those two.
        /// </summary>
        private IModuleIdentity LoadIdentityInfo(XElement moduleProfile, ModuleInstance moduleInstance)
        {
            IModuleIdentity identity = null;
            ushort? upModuleId;
            ushort vendorId;
            ushort productTypeId;
            ushort productCode;
            string vendorName;
            string catalogName;
            ushort moduleType;
            if (ModuleProfileParser.LoadIdentity(
                    moduleProfile,
                    out upModuleId,
                    out vendorId,
                    out productTypeId,
                    out productCode,
                    out moduleType,
                    out catalogName,
                    out vendorName))
            {
                ICompanyInfo companyInfo = null;
                // Company info is fetched only for vendors other than OwnVendorId; for vendor ID 1
                // it stays null.
                if (vendorId != OwnVendorId)
                {
                    companyInfo = ModuleProfileParser.GetCompanyInfo(moduleProfile);
                }

                identity = new ModuleIdentity
                {
                    ModuleType = moduleType,
                    UpModuleID = upModuleId,
                    VendorID = vendorId,
                    ProductType = productTypeId,
                    ProductCode = productCode,
                    ModuleRevision = moduleInstance.Revision,
                    VendorName = vendorName,
                    CatalogName = catalogName,
                    IsDefaultRevision = moduleInstance.IsDefRev,
                    CompanyInfo = companyInfo
                };
            }

            return identity;
        }

        /// <summary>
        /// Looks up four channels by exact name; a missing one gives 0 for both its count and its
        /// offset.
        /// </summary>
        private IModuleChannel LoadChannelInfo(ModuleInstance moduleInstance)
        {
            IChannel numOfInputs = moduleInstance.Channels.Find(ch => ch.Name == "NumOfInputs");
            IChannel numOfOutputs = moduleInstance.Channels.Find(ch => ch.Name == "NumOfOutputs");
            IChannel numOfStatus = moduleInstance.Channels.Find(ch => ch.Name == "NumOfStatus");
            IChannel numOfControls = moduleInstance.Channels.Find(ch => ch.Name == "NumOfControls");

            // Each value is narrowed to byte, and in the default unchecked context only the low 8
            // bits are kept, e.g. a count of 300 becomes 44.
            return new ModuleChannel
            {
                NumOfInputs = (byte)GetChannelValue(numOfInputs),
                InputsOffset = (byte)GetChannelOffsetPosition(numOfInputs),
                NumOfInputConfigGrps = (byte)moduleInstance.NumOfInputGrps,

                NumOfOutputs = (byte)GetChannelValue(numOfOutputs),
                OutputsOffset = (byte)GetChannelOffsetPosition(numOfOutputs),
                NumOfOutputConfigGrps = (byte)moduleInstance.NumOfOutputGrps,

                NumOfStatus = (byte)GetChannelValue(numOfStatus),
                StatusOffset = (byte)GetChannelOffsetPosition(numOfStatus),

                NumOfControls = (byte)GetChannelValue(numOfControls),
                ControlOffset = (byte)GetChannelOffsetPosition(numOfControls),

                NumOfUnusedInputs = (byte)moduleInstance.NumOfUnusedInputs,
                NumOfUnusedOutputs = (byte)moduleInstance.NumOfUnusedOutputs
            };
        }

        /// <summary>
        /// Null-safe read used by LoadChannelInfo, so an absent channel counts as 0.
        /// </summary>
        private ushort GetChannelValue(IChannel channel)
        {
            return channel != null ? channel.Value : (ushort)0;
        }

        private ushort GetChannelOffsetPosition(IChannel channel)
        {
            return channel != null ? channel.OffsetPosition : (ushort)0;
        }

        /// <summary>
        /// NumOfConfigData is the default data's count narrowed to byte. DefConfigData is copied
        /// into a new list, so later changes to the instance's list do not reach the module, while
        /// CipClass is handed over as the same list object. With no default data the count is 0 and
        /// the list stays null.
        /// </summary>
        private IModuleConfigData LoadModuleConfigDataInfo(ModuleInstance moduleInstance)
        {
            return new ModuleConfigData
            {
                CipClass = moduleInstance.CipClass,
                NumOfConfigData = moduleInstance.DefConfigData != null ? (byte)moduleInstance.DefConfigData.Count : (byte)0,
                DefConfigData = moduleInstance.DefConfigData != null ? new List<byte>(moduleInstance.DefConfigData) : null,
            };
        }

        private IModuleImageResource LoadModuleImageResourceInfo(ModuleInstance moduleInstance)
        {
            return new ModuleImageResource
            {
                ModuleImageName = moduleInstance.DeviceImageName,
                ModuleIconName = moduleInstance.DeviceIconName
            };
        }

        /// <summary>
        /// UISupport is always 0 here, which the table on ModuleLimit lists as no UI support; the
        /// other limits come straight from the instance.
        /// </summary>
        private IModuleLimit LoadModuleLimitInfo(ModuleInstance moduleInstance)
        {
            return new ModuleLimit
            {
                UISupport = 0,
                TargetFamilies = moduleInstance.TargetFamilies,
                TargetExceptions = moduleInstance.TargetExceptions,
                SupportedSlots = moduleInstance.SupportedSlots,
                MaxNumInSlots = moduleInstance.MaxNumInSlots
            };
        }

        private IModuleUDFB LoadModuleUdfbInfo(ModuleInstance moduleInstance)
        {
            return new ModuleUDFB
            {
                UDFBLibrary = moduleInstance.UDFBLibrary
            };
        }

        /// <summary>
        /// DLL and generic loaders take the instance's raw HelpTopic (the generic one later
        /// overwrites it), while the XAML loader looks it up in its help topic list.
        /// </summary>
        protected abstract IModuleHelpTopic LoadModuleHelpTopicInfo(ModuleInstance moduleInstance);
        /// <summary>
        /// Called once for each parsed instance that has identity data, after the basic info is
        /// built; the returned module is appended to moduleProfiles as is.
        /// </summary>
        protected abstract IModule LoadModuleInfo(ModuleBasicInfo basicInfo, XElement moduleProfileEle, XElement moduleInstanceEle, ModuleInstance moduleInstance);
        /// <summary>
        /// Forwarded to the parser's LoadModuleInstance for every instance; what it changes lies in
        /// the parser.
        /// </summary>
        protected abstract bool RevisionIsFormatted { get; }

        #endregion

        #region Implement interface members from IModuleProfileLoader

        /// <summary>
        /// Only reaches a parser created after this call, since ModuleProfileParser builds its
        /// parser once with the logger value at that moment.
        /// </summary>
        public void SetCCWLogger(ICCWLogger logger)
        {
            this.logger = logger;
        }

        #endregion

        /// <summary>
        /// Creates a ModuleProfileCommParser on first access and reuses it after that, unless
        /// moduleProfileParser was already set.
        /// </summary>
        protected IModuleProfileParser ModuleProfileParser
        {
            get
            {
                return moduleProfileParser ??
                           (moduleProfileParser = new ModuleProfileCommParser(logger));
            }
        }
    }
}
