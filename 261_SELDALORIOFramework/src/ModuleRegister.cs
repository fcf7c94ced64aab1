/*
 * Builds IIOModule lists from module packages found on disk, from three sources: DLL assemblies
 * scanned for ConfigPageMgrBase subclasses, XAML-style XML module profiles that must pass package
 * validation, and generic XML module profiles. Each public Get* method first checks that the
 * folder exists. It then collects candidate files recursively and passes each one, or each
 * qualifying folder, to a RegisterSingle* loader. That loader builds a page manager and takes its
 * Modules. The two XML paths then drop duplicate modules with TrimModules. A failure on one file
 * is logged or reported, and the scan moves on to the next file. The logger and the package
 * validator are static, created on first use and shared by every call.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using SELDALOR.Logger;
    using SELDALOR.MSP.ModuleProfileLoader;
    using SELDALOR.MSP.Validation;
    using SELDALOR.MSP.Validation.Base;
    using SELDALOR.MSP.Validation.Logic;
    using SELDALOR.MSP.Validation.RuleSet;
    using SELDALOR.MSP.XamlConfig.Base;
    using SELDALOR.ExceptionReporter;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

    /// <summary>
    /// Module loading class. which contains all logic to load module either in XAML or code-based mode.
    /// </summary>
    internal class ModuleRegister
    {
        /// <summary>
        /// the logger.
        /// </summary>
        private static CCWLogger logger;
        /// <summary>
        /// Created on first read of ModulePackageValidator; RegisterSingleModule uses it to accept
        /// or reject each page manager instance built from a DLL before taking its modules.
        /// </summary>
        private static IMSPValidator modulePackageValidator;

        /// <summary>
        /// Gets CCWLogger property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created on first read and reused afterwards; the logger is keyed to the type
                // declaring this getter, which is ModuleRegister.
                if (logger == null)
                {
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger;
            }
        }

        /// <summary>
        /// Gets the module package validator.
        /// </summary>
        private static IMSPValidator ModulePackageValidator
        {
            get
            {
                // Lazily built once; every later DLL registration reuses the same validator
                // instance.
                if (modulePackageValidator == null)
                {
                    modulePackageValidator = new ModulePackageValidator();
                }

                return modulePackageValidator;
            }
        }

        /// <summary>
        /// This method is used to load those modules matched to the specified target folder.
        /// The match is based on the file path only.
        /// </summary>
        /// <param name="targetFolder">
        /// Incoming parameter.
        /// </param>
        /// <returns>
        /// Enumerable module collection loaded from target folder.
        /// </returns>
        public static List<IIOModule> GetDLLBasedModule(string targetFolder)
        {
            // A missing folder yields null rather than an empty list, so callers must handle both
            // results.
            if (!Directory.Exists(targetFolder))
            {
                return null;
            }

            List<IIOModule> modules = new List<IIOModule>();
            // Every subfolder is searched, and each .dll found is tried as a module package; an
            // assembly with no page manager types simply adds nothing.
            string[] moduleFiles = Directory.GetFiles(targetFolder, "*.dll", SearchOption.AllDirectories);
            if (moduleFiles != null)
            {
                foreach (string moduleFile in moduleFiles)
                {
                    List<IIOModule> loadedModules = RegisterSingleModule(moduleFile);
                    if (loadedModules != null && loadedModules.Count > 0)
                    {
                        modules.AddRange(loadedModules);
                    }
                }
            }

            // DLL-based results skip TrimModules, so the same module declared by two assemblies
            // appears twice.
            return modules;
        }

        /// <summary>
        /// Loads generic XML module profiles. It first keeps only folders holding at least one
        /// generic profile, then loads each folder as a unit and removes duplicate modules.
        /// </summary>
        public static List<IIOModule> GetGenericProfileModule(string targetFolder)
        {
            if (!Directory.Exists(targetFolder))
            {
                return null;
            }

            List<IIOModule> modules = new List<IIOModule>();
            // The helper returns directory paths, not files, so `file` below is a folder. Because
            // each folder is then scanned recursively, a parent folder and its subfolder can both
            // be listed and load the same profile twice.
            List<string> genericProfileFiles = GetValidGenreicXMLBaseModulePath(Directory.GetFiles(targetFolder, "*.xml", SearchOption.AllDirectories));
            if (genericProfileFiles != null)
            {
                foreach (string file in genericProfileFiles)
                {
                    List<IIOModule> loadedModules = RegisterSingleXMLBasedGenericModule(file);
                    if (loadedModules != null && loadedModules.Count > 0)
                    {
                        modules.AddRange(loadedModules);
                    }
                }
            }

            // Duplicates, including those from overlapping parent and child folder scans, are
            // dropped here.
            return TrimModules(modules);
        }

        /// <summary>
        /// Keeps the first module seen for each identity and drops later ones, comparing each
        /// module against all kept so far, which takes quadratic time. The key depends on the
        /// incoming module: if its UpModuleID is above zero, a match needs equal UpModuleID,
        /// VendorID and MajorRev. Otherwise a match needs equal VendorID, ProductType, ProductCode
        /// and MajorRev. For example, two modules with UpModuleID 5, VendorID 1 and MajorRev 2
        /// collapse to the first, whatever their product codes.
        /// </summary>
        private static List<IIOModule> TrimModules(List<IIOModule> genericModules)
        {
            List<IIOModule> targetModules = new List<IIOModule>();
            foreach (var module in genericModules)
            {
                bool found = false;
                foreach (var target in targetModules)
                {
                    // The branch is chosen by the incoming module's UpModuleID only; the kept
                    // target's UpModuleID is compared but not used to pick the rule.
                    if (module.UpModuleID > 0)
                    {
                        if (module.UpModuleID == target.UpModuleID &&
                            module.VendorID == target.VendorID &&
                            module.MajorRev == target.MajorRev)
                        {
                            found = true;
                            break;
                        }
                    }
                    else if (module.VendorID == target.VendorID &&
                        module.ProductType == target.ProductType &&
                        module.ProductCode == target.ProductCode &&
                        module.MajorRev == target.MajorRev)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    targetModules.Add(module);
                }
            }

            return targetModules;
        }

        /// <summary>
        /// This method is used to load those modules matched to the specified target folder.
        /// The match is based on the file path only.
        /// </summary>
        /// <param name="targetFolder">
        /// Incoming parameter.
        /// </param>
        /// <returns>
        /// Enumerable module collection loaded from target folder.
        /// </returns>
        public static List<IIOModule> GetXMLBasedModule(string targetFolder)
        {
            if (!Directory.Exists(targetFolder))
            {
                return null;
            }

            List<IIOModule> modules = new List<IIOModule>();
            // Returns the qualifying folders; building the list already runs package validation on
            // every non-generic profile in those folders.
            List<string> xamlProfileFiles = GetValidXMLBaseModulePath(Directory.GetFiles(targetFolder, "*.xml", SearchOption.AllDirectories));
            if (xamlProfileFiles != null)
            {
                foreach (string file in xamlProfileFiles)
                {
                    // RegisterSingleXMLBasedModule rescans the folder through
                    // GetModuleProfileFile, so each profile is validated again at load time.
                    List<IIOModule> loadedModules = RegisterSingleXMLBasedModule(file);
                    if (loadedModules != null && loadedModules.Count > 0)
                    {
                        modules.AddRange(loadedModules);
                    }
                }
            }

            // XML-based modules are deduplicated with the same identity rules as generic ones.
            return TrimModules(modules);
        }

        /// <summary>
        /// Reduces XML file paths to the distinct folders containing them, in order of first
        /// appearance, and keeps a folder only if its recursive scan finds at least one generic
        /// module profile. Each folder is scanned once, however many XML files it holds.
        /// </summary>
        public static List<string> GetValidGenreicXMLBaseModulePath(string[] modulePaths)
        {
            List<string> result = new List<string>();
            List<string> tempPath = new List<string>();
            foreach (string file in modulePaths)
            {
                string path = Path.GetDirectoryName(file);
                // tempPath records every folder already examined; List.Contains is an exact,
                // case-sensitive string match.
                if (!tempPath.Contains(path))
                {
                    List<string> moduleProfiles = GetModuleGenericProfileFile(path);
                    if (moduleProfiles != null && moduleProfiles.Any())
                    {
                        result.Add(path);
                    }

                    // A folder is recorded even when it holds no generic profile, so it is never
                    // rescanned for later files in the same folder.
                    tempPath.Add(path);
                }
            }

            return result;
        }

        /// <summary>
        /// Validate the modules file. checking whether
        /// it containing the required parameter or not
        /// </summary>
        /// <param name="modulePaths">incoming parameter</param>
        /// <returns>return the valid XAML file list</returns>
        private static List<string> GetValidXMLBaseModulePath(string[] modulePaths)
        {
            // Each folder is checked once through tempPath; unlike the generic variant, a folder
            // counts only if at least one profile in it also passes ValidateModuleProfile.
            List<string> result = new List<string>();
            List<string> tempPath = new List<string>();
            foreach (string file in modulePaths)
            {
                string path = Path.GetDirectoryName(file);
                if (!tempPath.Contains(path))
                {
                    List<string> moduleProfiles = GetModuleProfileFile(path);
                    if (moduleProfiles != null && moduleProfiles.Any())
                    {
                        result.Add(path);
                    }

                    tempPath.Add(path);
                }
            }

            return result;
        }

        /// <summary>
        /// This function is used to find the modulePath assembly
        /// </summary>
        /// <param name="moduleName">moduleName incoming parameter.</param>
        /// <param name="modulePath">Path module found.</param>
        /// <returns>returns whether the module path is found.</returns>
        private static bool FindModulePath(string moduleName, out string modulePath)
        {
            // The search root is the parent of the current working directory, not of the executing
            // assembly. For a working directory root\bin, every folder under root, including bin
            // itself, is searched recursively, except a folder named INSTALL in any letter case.
            bool rtnValue = false;
            modulePath = string.Empty;
            DirectoryInfo assemblyPathInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo rootPathInfo = new DirectoryInfo(assemblyPathInfo.Parent.FullName);
            foreach (DirectoryInfo packagePathInfo in rootPathInfo.GetDirectories())
            {
                if (!string.Equals(packagePathInfo.Name, "INSTALL", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (string dll in Directory.GetFiles(packagePathInfo.FullName, "*.dll", SearchOption.AllDirectories))
                    {
                        // File names are compared case-insensitively, and the first match found is
                        // returned, so duplicate DLL names resolve to whichever the file system
                        // lists first.
                        if (string.Equals(Path.GetFileName(dll), moduleName, StringComparison.OrdinalIgnoreCase))
                        {
                            modulePath = dll;
                            return true;
                        }
                    }
                }
            }

            return rtnValue;
        }

        /// <summary>
        /// This function is used to find the pagemanager class obj of the specified assembly
        /// </summary>
        /// <param name="assembly">assembly incoming parameter.</param>
        /// <returns>returns found page manager class object list</returns>
        public static List<Type> GetPageMgrClassObjs(Assembly assembly)
        {
            // A null assembly gives an empty list rather than null.
            List<Type> retVal = new List<Type>();
            if (assembly != (Assembly)null)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // The types that did load (under Mono, all but the WPF views).
                    Logger.ErrorFormat(ex.Message);
                    // ex.Types holds null entries for the types that failed to load, which is why
                    // the loop below checks for null.
                    types = ex.Types;
                }
                foreach (Type type in types)
                {
                    // IsSubclassOf is true for direct and indirect subclasses, abstract ones
                    // included; those later fail in Activator.CreateInstance and are caught by the
                    // callers.
                    if (type != null && type.IsSubclassOf(typeof(ConfigPageMgrBase)))
                    {
                        retVal.Add(type);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Instantiates each page manager type in order and returns the first instance whose
        /// identity matches the arguments; non-matching instances are discarded. A type that cannot
        /// be created is logged and skipped, and null is returned when nothing matches.
        /// </summary>
        public static IModuleConfigPageMgr GetPageMgrClassObj(Assembly assembly, ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            List<Type> pageMgrClasses = GetPageMgrClassObjs(assembly);
            if (pageMgrClasses != null && pageMgrClasses.Count > 0)
            {
                foreach (Type pageMgrType in pageMgrClasses)
                {
                    try
                    {
                        IModuleConfigPageMgr pageMgr = (IModuleConfigPageMgr)Activator.CreateInstance(pageMgrType);
                        if (IsModuleConfigPageMgrMatched(pageMgr, upModuleID, vendorID, prodType, prodCode, revision))
                        {
                            return pageMgr;
                        }
                    }
                    catch
                    {
                        Logger.ErrorFormat("Failed to created instance of {0}", pageMgrType.Name);
                    }
                }
            }

            return null;
        }

        private static bool IsModuleConfigPageMgrMatched(IModuleConfigPageMgr pageMgrObj, ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            // There are two ways to match. The first needs both UpModuleIDs present, the manager's
            // not equal to PPICDConstants.ModulePhysicalID_INVALID, and UpModuleID, VendorID and
            // Revision all equal. The second needs only VendorID, ProdType and ProdCode equal. For
            // example, a manager with null UpModuleID, vendor 1, type 10 and code 5 matches any
            // request with those three values, whatever its revision.
            if (pageMgrObj != null
                    && ((pageMgrObj.UpModuleID != null && upModuleID != null && ((int?)pageMgrObj.UpModuleID != PPICDConstants.ModulePhysicalID_INVALID)
                    && pageMgrObj.UpModuleID == upModuleID && pageMgrObj.VendorID == vendorID && pageMgrObj.Revision == revision) || (pageMgrObj.VendorID == vendorID && pageMgrObj.ProdType == prodType && pageMgrObj.ProdCode == prodCode)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function is used to load a Module dll using the ModuleLoaderAttribute
        /// in the PageManger class file.
        /// </summary>
        /// <param name="moduleName">dll module name.</param>
        /// <returns> Module package. </returns>
        private static List<IIOModule> RegisterSingleModule(string moduleName)
        {
            // Loads one DLL, instantiates each page manager type in it, and collects the modules
            // of every instance that passes validation. It returns an empty list, never null, when
            // the file cannot be loaded or yields nothing.
            string errStr = string.Empty;
            List<IIOModule> modules = new List<IIOModule>();

            // Paths from GetDLLBasedModule are full and contain a backslash, so only bare file
            // names are resolved through FindModulePath. An unresolved bare name is left as is and
            // then checked relative to the current directory.
            if (moduleName.IndexOf("\\") <= -1)
            {
                // workaround. need correct module name from CCW object module. it doesn't contain folder structure now.
                string modulePath = string.Empty;
                if (FindModulePath(moduleName, out modulePath))
                {
                    moduleName = modulePath;
                }
            }

            Assembly asm = LoadModuleControlAssembly(moduleName, ref errStr);
            // LoadModuleControlAssembly has already logged the error; it is also echoed to the
            // console, and registration stops for this file.
            if (asm == (Assembly)null)
            {
                Console.WriteLine(errStr);
                return modules;
            }

            try
            {
                List<Type> pageMgrClasses = GetPageMgrClassObjs(asm);
                if (pageMgrClasses != null && pageMgrClasses.Count > 0)
                {
                    foreach (Type pageMgrType in pageMgrClasses)
                    {
                        if (pageMgrType.IsSubclassOf(typeof(ConfigPageMgrBase)))
                        {
                            object obj = null;
                            IModuleConfigPageMgr moduleMgr;
                            try
                            {
                                // Should handle exception because module dll may be loaded but external library is not.
                                obj = Activator.CreateInstance(pageMgrType);
                            }
                            catch (FileNotFoundException e)
                            {
                                // FileNotFoundException may be thrown, just to continue, no impact on other module dlls
                                Logger.ErrorFormat(e.Message);
                                continue;
                            }
                            catch (Exception ex)
                            {
                                // Exception may be thrown, just to continue, no impact on other module dlls
                                Logger.ErrorFormat(ex.Message);
                                continue;
                            }

                            if (obj != null)
                            {
                                // A rejected instance contributes no modules, but the remaining
                                // page manager types in the same DLL are still tried.
                                if (!ModulePackageValidator.Validate(obj as IModuleConfigPageMgr))
                                {
                                    Logger.ErrorFormat("Module package {0} is rejected to load into CCW : Unauthenticated package", obj.ToString());
                                    continue;
                                }

                                moduleMgr = obj as IModuleConfigPageMgr;
                                // Every module the manager declares is added; duplicates are not
                                // filtered on this path.
                                modules.AddRange(moduleMgr.Modules);
                            }
                        }
                    }
                }
            }
            catch (ReflectionTypeLoadException ex)
            {
                // ReflectionTypeLoadException may be thrown, just to continue, no impact on other module dlls
                Logger.ErrorFormat(ex.Message);
            }

            // If type enumeration throws partway, modules collected before the exception are still
            // returned.
            return modules;
        }

        /// <summary>
        /// filePath here is a folder from GetValidGenreicXMLBaseModulePath. Every generic profile
        /// found under it is built into a GenericPageMgr. A blank path or a folder without profiles
        /// returns null, which GetGenericProfileModule treats like an empty list.
        /// </summary>
        private static List<IIOModule> RegisterSingleXMLBasedGenericModule(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            List<IIOModule> modules = new List<IIOModule>();
            List<string> moduleProfileFiles = GetModuleGenericProfileFile(filePath);

            if (moduleProfileFiles == null || !moduleProfileFiles.Any())
            {
                return null;
            }

            foreach (string moduleProfileFile in moduleProfileFiles)
            {
                IModuleConfigPageMgr moduleConfigMgr = null;
                try
                {
                    moduleConfigMgr = new GenericPageMgr(moduleProfileFile, null, null);
                    modules.AddRange(moduleConfigMgr.Modules);
                }
                catch (Exception)
                {
                    // Only the file name is logged; the exception detail is dropped, and the next
                    // profile is tried.
                    Logger.Error(string.Format("Fail to load {0}", moduleProfileFile));
                    continue;
                }
            }

            return modules;
        }

        /// <summary>
        /// This function is used to load a xml file holding it's attribute.
        /// It loads the correct modules from the xml file Modules info.
        /// </summary>
        /// <param name="filePath">xml file with module info.</param>
        /// <returns> list of modules from the xml file. </returns>
        private static List<IIOModule> RegisterSingleXMLBasedModule(string filePath)
        {
            // Each profile under the folder is rescanned and revalidated by GetModuleProfileFile
            // before a XAMLPageMgr is built from it.
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            List<IIOModule> modules = new List<IIOModule>();
            List<string> moduleProfileFiles = GetModuleProfileFile(filePath);
            
            if (moduleProfileFiles == null || !moduleProfileFiles.Any())
            {
                return null;
            }

            foreach (string moduleProfileFile in moduleProfileFiles)
            {
                IModuleConfigPageMgr moduleConfigMgr = null;
                try
                {
                    moduleConfigMgr = new XAMLPageMgr(moduleProfileFile, null, null);
                    modules.AddRange(moduleConfigMgr.Modules);
                }
                catch (TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.CCWException cex)
                {
                    // CCWException may be thrown, just to continue, no impact on other xml module files.
                    MessageReporter.Instance.ClearWindow(Globalization.Resource.MSPFeatureTitle);
                    // The feature's message window is cleared, then the CCWException is reported
                    // through MSPExceptionReporter; other profiles in the folder still load.
                    MSPExceptionReporter.Instance.Report(string.Empty, cex);
                    continue;
                }
                catch (Exception e)
                {
                    // Exception may be thrown, just to continue, no impact on other xml module files.
                    MessageReporter.Instance.ClearWindow(Globalization.Resource.MSPFeatureTitle);
                    // Exceptions of any other type are wrapped in a CCWException carrying the
                    // generic unexpected-error text, so they are reported the same way.
                    TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.CCWException cEx = new TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.CCWException(Globalization.Resource.UnexpectedMessgae, e);
                    MSPExceptionReporter.Instance.Report(string.Empty, cEx);
                    continue;
                }
            }

            return modules;
        }

        private static List<string> GetModuleGenericProfileFile(string filePath)
        {
            List<string> xamlFilePathList = new List<string>();

            // Any XML file that fails to parse, or makes the profile check throw, is skipped
            // silently.
            foreach (string fileName in Directory.GetFiles(filePath, "*.xml", SearchOption.AllDirectories))
            {
                try
                {
                    var doc = XElement.Load(fileName);
                    if (!ModuleProfileUtilities.IsGenericModuleProfile(logger as ICCWLogger, doc))
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                    continue;
                }

                xamlFilePathList.Add(fileName);
            }

            return xamlFilePathList;
        }

        private static List<string> GetModuleProfileFile(string filePath)
        {
            List<string> xamlFilePathList = new List<string>();
            
            foreach (string fileName in Directory.GetFiles(filePath, "*.xml", SearchOption.AllDirectories))
            {
                try
                {
                    var doc = XElement.Load(fileName);
                    // A file qualifies only if it is not a generic profile, is a module profile,
                    // and passes ValidateModuleProfile. The || short-circuits, so validation,
                    // which can post messages, runs only for non-generic module profiles.
                    if (ModuleProfileUtilities.IsGenericModuleProfile(logger as ICCWLogger, doc)
                        || !ModuleProfileUtilities.IsModuleProfile(logger as ICCWLogger, doc)
                        || !ValidateModuleProfile(fileName))
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                    // Parsing and profile-check failures skip the file without any report;
                    // ValidateModuleProfile catches and reports its own errors.
                    continue;
                }

                xamlFilePathList.Add(fileName);
            }

            return xamlFilePathList;
        }

        /// <summary>
        /// Runs XamlPackageLoadRuleSet over the profile together with the resource files of its
        /// folder. Any validation issue is posted to the message window, and the profile is
        /// rejected. If validation throws, a failed-to-load message naming the file and the error
        /// is posted, and false is returned.
        /// </summary>
        private static bool ValidateModuleProfile(string filePath)
        {
            var xamlPackageInfo = new XamlPackageInfo()
            {
                ModuleProfileInfoPath = filePath,
                ResourceFilePath = GetResourceFilePath(filePath)
            };

            IRuleSet ruleSet = new XamlPackageLoadRuleSet(xamlPackageInfo, null, (ICCWLogger)Logger);
            try
            {
                IDictionary<Guid, IEnumerable<ValidationIssue>> validationResult = PackageValidator.Validate(ruleSet, null);
                if (validationResult.Any())
                {
                    MessageReporter.Instance.Report(Globalization.Resource.MSPFeatureTitle, FormatOutputMessage(validationResult));
                }

                // Any issue at all, warnings included, rejects the profile.
                return !validationResult.Any();
            }
            catch (Exception ex)
            {
                List<TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage> msgLog = new List<TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage>();
                msgLog.Add(new TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage(string.Format(Globalization.Resource.MSPFailedToLoadMSPPackage, filePath, ex.Message), TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.MessageType.Error));
                MessageReporter.Instance.Report(Globalization.Resource.MSPFeatureTitle, msgLog);
            }

            return false;
        }

        /// <summary>
        /// Looks up the package resource manager for the profile's folder. It returns null for a
        /// blank path or an unknown package, otherwise a new list of that package's resource files.
        /// </summary>
        private static IList<string> GetResourceFilePath(string moduleProfilePath)
        {
            if (string.IsNullOrWhiteSpace(moduleProfilePath))
            {
                return null;
            }

            string packagePath = Path.GetDirectoryName(moduleProfilePath);
            IPkgResMgr pkgResMgr = PkgResLoaderMgr.Instance.GetPackageResMgr(packagePath);

            if (pkgResMgr == null)
            {
                return null;
            }

            return pkgResMgr.ResourceFiles.ToList();
        }

        private static IEnumerable<TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage> FormatOutputMessage(IDictionary<Guid, IEnumerable<ValidationIssue>> validationIssues)
        {
            List<TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage> msgLog = new List<TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage>();

            // The rule-set keys are ignored; issues from all groups are flattened into one message
            // list in dictionary order.
            foreach (var validationIssue in validationIssues.Select(validationIssue => validationIssue.Value.ToList()))
            {
                foreach (var singleValidationIssue in validationIssue)
                {
                    var outputMsgType = Convert2MessageType(singleValidationIssue.Level);
                    var outputBuilder = new StringBuilder();
                    outputBuilder.Append(singleValidationIssue.Description);
                    outputBuilder.Append(Environment.NewLine);
                    // Each issue becomes one message: its description followed by a newline, with
                    // the level converted by Convert2MessageType.
                    msgLog.Add(new TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage(outputBuilder.ToString(), outputMsgType));
                }
            }

            return msgLog;
        }

        private static TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.MessageType Convert2MessageType(ValidationIssueLevel level)
        {
            // The mapping shifts each level down by one: Error becomes Warning and Warning becomes
            // Information; every other level becomes Warning.
            switch (level)
            {
                case ValidationIssueLevel.Error:
                    return TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.MessageType.Warning;

                case ValidationIssueLevel.Warning:
                    return TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.MessageType.Information;

                default:
                    return TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.MessageType.Warning;
            }
        }

        /// <summary>
        ///  This functions loads pathName as assembly. pathName must be a full file path.
        /// </summary>
        /// <param name="pathName">pathName incoming parameter.</param>
        /// <param name="errStr">stderr output.</param>
        /// <returns>
        /// loaded assembly.
        /// </returns>
        public static Assembly LoadModuleControlAssembly(string pathName, ref string errStr)
        {
            // A relative path is resolved against the current directory; a missing file sets
            // errStr, logs it and returns null without attempting a load.
            if (!new FileInfo(pathName).Exists)
            {
                errStr = string.Format("{0} does not exist", pathName);
                Logger.ErrorFormat(errStr);
                return null;
            }

            try
            {
                // The assembly is loaded with Assembly.LoadFrom; any failure is logged with a
                // generic message, and the original exception is dropped.
                return Assembly.LoadFrom(pathName);
            }
            catch
            {
                errStr = string.Format("Failed to load module support package:{0}", pathName);
                Logger.ErrorFormat(errStr);
                return null;
            }
        }
    }
}
