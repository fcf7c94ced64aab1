/*
 * Decides whether a source package updates a target package by comparing the modules in two module
 * profile XML files. Each path is loaded as an XElement, its profile version is read from the
 * root, and a loader registered for that version parses the modules. Each target module is then
 * matched against the source modules on identity fields chosen by module type, and a match must
 * also have a source module of the same revision. Every failure goes through ThrowErrorIssue,
 * which logs when a logger exists and throws an MSPPackageException carrying one error-level
 * ValidationIssue.
 */
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.ModuleInfo;
using SELDALOR.MSP.ModuleProfileLoader;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.Validation.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Base = SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public class PackageModuleProfileIdentification : IPackageModuleProfileIdentification
    {
        /// <summary>
        /// May be null; ThrowErrorIssue checks it before logging, and it is also handed to
        /// GetProfileFileVersion.
        /// </summary>
        private readonly ICCWLogger Logger;

        public PackageModuleProfileIdentification(ICCWLogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Identify wheather the package is update or upgrade.
        /// </summary> 
        /// <param name="targetPath">The path of target package.</param> 
        /// <param name="sourcePath">The path of source package.</param> 
        public bool IsUpdatePackage(string targetPath, string sourcePath)
        {
            // Both profiles are parsed before any check, so a load or loader error on either path
            // is thrown before the module counts are looked at.
            IList<Base.ModuleInfoInterface.IModule> targetModuleList = GetModules(targetPath);
            IList<Base.ModuleInfoInterface.IModule> sourceModuleList = GetModules(sourcePath);
            // An empty source is an error and is checked before the target, so it throws even when
            // the target is empty too.
            if (sourceModuleList.Count == 0)
            {
                ThrowErrorIssue(MSPPackageInstallMgr.ERROR_UPDATEPACKAGE_NONEMODULE, MSPPackageInstallMgr.SOLUTION_UPDATEPACKAGE_NONEMODULE);
            }
            // With no target modules there is nothing to compare against, so the package is not
            // treated as an update.
            if (targetModuleList.Count == 0)
            {
                return false;
            }
            // Counts target modules that have at least one identity match in the source; a
            // revision mismatch throws inside instead of being counted.
            int matchedCount = this.FindUpdateModule(targetModuleList, sourceModuleList);
            if (matchedCount == 0)
            {
                return false;
            }
            // A partial match is rejected: with 3 target modules and 2 matched, this throws naming
            // targetPath; only 3 of 3 returns true. The count cannot exceed the target count
            // because each target module adds at most one.
            if (matchedCount < targetModuleList.Count)
            {
                this.ThrowErrorIssue(MSPPackageInstallMgr.ERROR_UPDATEPACKAGE_IMCOMPATIBILITY_MODULE, string.Format(MSPPackageInstallMgr.SOLUTION_UPDATEPACKAGE_INCOMPATIBILITY_MODULE, targetPath));
            }
            return true;
        }

        /// <summary>
        /// Find update module
        /// </summary> 
        /// <param name="targetModuleList">The module list of target package.</param> 
        /// <param name="sourceModuleList">The module list of source package.</param> 
        private int FindUpdateModule(IList<Base.ModuleInfoInterface.IModule> targetModuleList, IList<Base.ModuleInfoInterface.IModule> sourceModuleList)
        {
            int matchedCount = 0;
            // Each target module adds at most one to the count, however many source modules match
            // it.
            foreach (Base.ModuleInfoInterface.IModule targetModule in targetModuleList)
            {
                // Stays null for module types other than software and equipment, so such target
                // modules are never counted.
                IEnumerable<Base.ModuleInfoInterface.IModule> sourceModuleProfiles = null;
                // Software modules match on module type, UpModuleID and VendorID.
                if (targetModule.IdentityInfo.ModuleType == (byte)(ModuleProfileEnum.ModuleType.SoftwareModule))
                {
                    sourceModuleProfiles = sourceModuleList.Where((Base.ModuleInfoInterface.IModule moduleInfo) =>
                    {
                        if (moduleInfo.IdentityInfo.ModuleType == targetModule.IdentityInfo.ModuleType)
                        {
                            int? upModuleID = ((int?)moduleInfo.IdentityInfo.UpModuleID);
                            int? nullable1 = ((int?)targetModule.IdentityInfo.UpModuleID);
                            // True when both values are present and equal, or when both are null;
                            // one null and one present never matches.
                            if (upModuleID.GetValueOrDefault() == nullable1.GetValueOrDefault() && upModuleID != null == (nullable1 != null))
                            {
                                return moduleInfo.IdentityInfo.VendorID == targetModule.IdentityInfo.VendorID;
                            }
                        }
                        return false;
                    });
                }
                else if (targetModule.IdentityInfo.ModuleType == (byte)(ModuleProfileEnum.ModuleType.EquipmentModule))
                {
                    // Equipment modules match on module type, VendorID, ProductType and
                    // ProductCode.
                    sourceModuleProfiles = sourceModuleList.Where((Base.ModuleInfoInterface.IModule moduleInfo) =>
                    {
                        return moduleInfo.IdentityInfo.ModuleType == targetModule.IdentityInfo.ModuleType
                                 && moduleInfo.IdentityInfo.VendorID == targetModule.IdentityInfo.VendorID
                                 && moduleInfo.IdentityInfo.ProductType == targetModule.IdentityInfo.ProductType
                                 && moduleInfo.IdentityInfo.ProductCode == targetModule.IdentityInfo.ProductCode;
                    });
                }
                // The filter is deferred; ToList runs it here, and the same filter runs again in
                // the revision check below.
                if (sourceModuleProfiles != null && sourceModuleProfiles.ToList().Count != 0)
                {
                    // Among identity matches, one must have the same ModuleRevision; otherwise the
                    // whole check aborts rather than skipping this module.
                    if (sourceModuleProfiles.Where((Base.ModuleInfoInterface.IModule moduleInfo) => moduleInfo.IdentityInfo.ModuleRevision == targetModule.IdentityInfo.ModuleRevision).FirstOrDefault() == null)
                    {
                        // The revision is formatted through GenerateRevision so the message shows
                        // it with the module's CatalogName.
                        string revision = ModuleProfileUtilities.GenerateRevision(targetModule.IdentityInfo.ModuleRevision).ToString();
                        this.ThrowErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_UPDATEPACKAGE_INCOMPATIBILITY_REVISION, revision, targetModule.IdentityInfo.CatalogName), string.Format(MSPPackageInstallMgr.SOLUTION_UPDATEPACKAGE_INCOMPATIBILITY_REVISION, revision, targetModule.IdentityInfo.CatalogName));
                    }
                    matchedCount++;
                }
            }
            return matchedCount;
        }

        /// <summary>
        /// Get modules 
        /// </summary> 
        /// <param name="path">The path of module.</param> 
        private IList<Base.ModuleInfoInterface.IModule> GetModules(string path)
        {
            // The version read from the root selects which loader parses the same root.
            XElement moduleProfileRoot = this.LoadModuleProfileRoot(path);
            return this.LoadModuleProfile(moduleProfileRoot, this.GetModuleProfileVersion(moduleProfileRoot));
        }

        /// <summary>
        /// Load module profileRoot
        /// </summary> 
        /// <param name="path">The path of module profile.</param> 
        private XElement LoadModuleProfileRoot(string path)
        {
            // Errors from XElement.Load for a missing or malformed file are not caught here and
            // reach the caller of IsUpdatePackage.
            return XElement.Load(path);
        }

        /// <summary>
        /// Get module profile version
        /// </summary> 
        /// <param name="moduleProfileRoot">The module profile root.</param> 
        private string GetModuleProfileVersion(XElement moduleProfileRoot)
        {
            return ModuleProfileUtilities.GetProfileFileVersion(Logger, moduleProfileRoot);
        }

        /// <summary>
        /// Load module profile
        /// </summary> 
        /// <param name="moduleProfileRoot">The module profile root element.</param> 
        /// <param name="profileVersion">The module profile version.</param> 
        private IList<Base.ModuleInfoInterface.IModule> LoadModuleProfile(XElement moduleProfileRoot, string profileVersion)
        {
            // The as cast gives null both when no loader is registered for the version and when it
            // is not an IModuleProfileLoader.
            var loader = MSPModuleProfileLoaderManager.Instance.GetFileLoader(profileVersion) as IModuleProfileLoader;
             

            // ThrowErrorIssue always throws, so a null loader never reaches the next call.
            if (loader == null)
            {
                ThrowErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_UPDATEPACKAGE_IMCOMPATIBILITY_MODULEPROFILE, profileVersion), MSPPackageInstallMgr.SOLUTION_UPDATEPACKAGE_INCOMPATIBILITY_MODULEPROFILE);
            }
            return loader.GetModuleProfiles(moduleProfileRoot);
        }

        /// <summary>
        /// Always ends in a throw; callers place no return after calling it and rely on that.
        /// </summary>
        private void ThrowErrorIssue(string desc, string solution)
        {
            string title = MSPPackageInstallMgr.INSTALL_ERROR_TITLE;
            ValidationIssue issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);
            List<ValidationIssue> issueList = new List<ValidationIssue> {
                issue
            };

            if (this.Logger != null)
            {
                this.Logger.ErrorFormat("{0}: {1}", title, desc);
            }

            // The exception carries a list with the single error-level issue built above.
            throw new MSPPackageException(issueList);
        }
    }
}
