/*
 * Registers a package's user manuals: it copies their files into a shared help directory under
 * package-prefixed names and records them in the package's manual configuration file. The
 * constructor resolves that directory from the local-machine registry, or falls back to the common
 * program files folder. It also obtains three configuration accessors: a parser and a writer for
 * the package file, and a parser for a system file. Every public operation first builds a renamed
 * copy of the collection, and all file and configuration work uses that copy. Failures go through
 * ThrowErrorIssue, which logs and throws an MSPPackageException. The backup and restore methods
 * catch that exception and only log it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.Validation.Base;
using SELDALOR.Logger;
using Microsoft.Win32;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class UserManualRegister : IUserManualRegister
    {
        #region --Variables
        /// <summary>
        /// Local-machine registry subkey where SetManualFileTargetDirectory looks up the help
        /// directory.
        /// </summary>
        private const string sysRegisterSubKey = @"SOFTWARE\Fenlevio Automation\Common\Help";
        private IMSPFileSystem ioSystem;
        /// <summary>
        /// Starts with a backslash because it is appended by string concatenation, not
        /// Path.Combine.
        /// </summary>
        private const string helpDirectory = @"\Fenlevio\Help";
        /// <summary>
        /// Value name read under sysRegisterSubKey.
        /// </summary>
        private const string manualRegistryKeyName = "CCWINSTALLDIR";
        #endregion

        #region --Properties
        /// <summary>
        /// The three naming parts below are set once in the constructor, with blank values
        /// normalised to empty, and are joined into every renamed manual file name.
        /// </summary>
        private string VendorName { get; set; }
        private string ModuleName { get; set; }
        private string PackageVersion { get; set; }
        private string InstallPath { get; set; }
        /// <summary>
        /// Set only by Register, where AppendManualInSysConfgFile passes it to the writer.
        /// </summary>
        protected ModuleType ModuleType { get; set; }
        /// <summary>
        /// Directory where registered manual files are stored; it is also the source for
        /// BackupManuals and the destination for RestoreManuals.
        /// </summary>
        protected string ManualFileTargetDirectory { get; set; }
        /// <summary>
        /// The package's own configuration file: it is checked for title conflicts, written on
        /// register, and deleted on unregister.
        /// </summary>
        protected IUserManualConfgFileParser mspConfigParser { get; set; }
        protected IUserManualConfgFileWriter mspConfigWriter { get; set; }
        /// <summary>
        /// Parser for the system configuration file, which must exist before Register proceeds.
        /// </summary>
        protected IUserManualConfgFileParser ccwConfigParser { get; set; }
        /// <summary>
        /// Created lazily on first use unless a replacement has been assigned.
        /// </summary>
        protected IMSPFileSystem IoSystem
        {
            get
            {
                if(ioSystem == null)
                {
                    ioSystem = new MSPFileSystem();
                }

                return ioSystem;
            }
            set
            {
                ioSystem = value;
            }
        }
        protected ICCWLogger logger;
        /// <summary>
        /// Fetched lazily from MSPPkgLogger unless a logger has been assigned.
        /// </summary>
        protected ICCWLogger Logger
        {
            get
            {
                if(logger == null)
                {
                    logger = MSPPkgLogger.GetLogger();
                }

                return logger;
            }

            set
            {
                logger = value;
            }
        }
        #endregion

        #region --Public Functions
        /// <summary>
        /// packageInfo is dereferenced directly, so it must not be null. The target directory and
        /// the configuration accessors are resolved here, before any operation runs.
        /// </summary>
        public UserManualRegister(PackageIdentifyInfo packageInfo, string installPath)
        {
            VendorName = string.IsNullOrWhiteSpace(packageInfo.Vendor) ? string.Empty : packageInfo.Vendor;
            ModuleName = string.IsNullOrWhiteSpace(packageInfo.PackageName) ? string.Empty : packageInfo.PackageName;
            PackageVersion = string.IsNullOrWhiteSpace(packageInfo.PackageVersion) ? string.Empty : packageInfo.PackageVersion;
            InstallPath = string.IsNullOrWhiteSpace(installPath) ? string.Empty : installPath;

            SetManualFileTargetDirectory();
            SetUserManualParserAndWriter(packageInfo);
        }

        /// <summary>
        /// Order matters: validate, check that the system configuration file exists, check for
        /// title conflicts, copy the files, then append the configuration record. Each check
        /// throws, so nothing is copied when a title already exists.
        /// </summary>
        public void Register(PackageUserManualFileInfoCollection userManualInfo)
        {
            CheckManualInfoValidity(userManualInfo);
            ModuleType = userManualInfo.ModuleType;
            PackageUserManualFileInfoCollection renamedUserManual = GetRenamedUserManual(userManualInfo);

            if (!ccwConfigParser.ConfigurationFileExist())
            {
                ThrowErrorIssue(MSPUserManualResource.SysCfgFileMissingDes, MSPUserManualResource.SysCfgFileMissingSln);
            }

            // With checkOtherConfig true, the titles are compared against the system file, the
            // other parsers' files and the package file.
            if (HasSameRecordInConfigFile(renamedUserManual, true))
            {
                ThrowErrorIssue(string.Format(MSPUserManualResource.RegistTitleConflictedDes, renamedUserManual.Target),
                    MSPUserManualResource.RegistTitleConflictedSln);
            }

            // Reads each file under its original name from InstallPath and writes it to the target
            // directory under its renamed name.
            CopyManualFiles(userManualInfo, InstallPath, renamedUserManual, ManualFileTargetDirectory);

            AppendManualInSysConfgFile(renamedUserManual);

            this.Logger.InfoFormat("{0}: Regist user manuals successfully.", userManualInfo.Target);
        }

        /// <summary>
        /// Refuses to proceed if any renamed file in the target directory is currently in use.
        /// </summary>
        public void Unregister(PackageUserManualFileInfoCollection userManualInfo, bool ignoreConfigFile = false)
        {
            CheckManualInfoValidity(userManualInfo);
            PackageUserManualFileInfoCollection renamedUserManual = GetRenamedUserManual(userManualInfo);

            CheckManualIsUsing(renamedUserManual);

            // When the package configuration file is absent, no record check is made and only the
            // files are removed.
            if (mspConfigParser.ConfigurationFileExist())
            {
                if (HasSameRecordInConfigFile(renamedUserManual, false))
                {
                    // Removing the record deletes the whole package configuration file; see
                    // RemoveManualInSysConfgFile.
                    RemoveManualInSysConfgFile(renamedUserManual);
                }
                else if(!ignoreConfigFile)
                {
                    ThrowErrorIssue(string.Format(MSPUserManualResource.FindManualInCfgFailDes, renamedUserManual.Target),
                        MSPUserManualResource.FindManualInCfgFailSln);
                }
            }

            // The names come from the renamed collection, so the prefixed copies in the target
            // directory are deleted.
            List<string> fileNames = GetFileNameRecords(renamedUserManual);
            RemoveManualFiles(fileNames);

            this.Logger.InfoFormat("{0}: Unregist user manuals successfully.", renamedUserManual.Target);
        }

        /// <summary>
        /// Copies the renamed files from the target directory into backupfolder under the same
        /// names. No validity check is made here, so a null collection fails in
        /// GetRenamedUserManual, outside the try.
        /// </summary>
        public void BackupManuals(PackageUserManualFileInfoCollection userManualInfo, string backupfolder)
        {
            PackageUserManualFileInfoCollection renamedUserManual = GetRenamedUserManual(userManualInfo);
            try
            {
                CheckManualIsUsing(renamedUserManual);
                CopyManualFiles(renamedUserManual, ManualFileTargetDirectory, renamedUserManual, backupfolder);
            }
            catch(MSPPackageException ex)
            {
                this.Logger.ErrorFormat("Backup manuals failed: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reverses BackupManuals by copying backupfolder into the target directory under the same
        /// renamed names. Unlike BackupManuals, it makes no in-use check first.
        /// </summary>
        public void RestoreManuals(PackageUserManualFileInfoCollection userManualInfo, string backupfolder)
        {
            PackageUserManualFileInfoCollection renamedUserManual = GetRenamedUserManual(userManualInfo);
            try
            {
                CopyManualFiles(renamedUserManual, backupfolder, renamedUserManual, ManualFileTargetDirectory);
            }
            catch (MSPPackageException ex)
            {
                this.Logger.ErrorFormat("Restore manuals failed: {0}", ex.Message);
            }
        }
        #endregion

        #region --Private Functions
        /// <summary>
        /// Rejects a null collection, a null list or an empty list with a validation error.
        /// </summary>
        private void CheckManualInfoValidity(PackageUserManualFileInfoCollection userManualInfo)
        {
            if(userManualInfo == null || userManualInfo.UserManualInfoList == null || userManualInfo.UserManualInfoList.Count == 0)
            {
                ThrowErrorIssue(MSPUserManualResource.ManualsNullDes, MSPUserManualResource.ManualsNullSln);
            }
        }

        /// <summary>
        /// Uses the registry value when present, or otherwise the default directory, for example
        /// CommonProgramFiles followed by helpDirectory. The cast to string throws
        /// InvalidCastException if the registry value is not a string.
        /// </summary>
        private void SetManualFileTargetDirectory()
        {
            object helpPathObject = null;
            helpPathObject = GetMSPRegisterSystem().GetLocalMachinekeyValue(sysRegisterSubKey, manualRegistryKeyName);
            if(helpPathObject == null)
            {
                helpPathObject = GetDefaultHelpDirectory();
            }

            ManualFileTargetDirectory = (string)helpPathObject;
        }

        /// <summary>
        /// Produces a new collection with the same Target and the same entry order, so index i
        /// still matches the original; CopyManualFiles relies on this. ModuleType is not carried
        /// over. For example, with Target "T" and an entry ("guide.chm", "Intro"), the new entry
        /// becomes ("V_M_1.0_guide.chm", "T - Intro") when the vendor is "V", the module is "M" and
        /// the version is "1.0".
        /// </summary>
        private PackageUserManualFileInfoCollection GetRenamedUserManual(PackageUserManualFileInfoCollection oldUserManualInfo)
        {
            PackageUserManualFileInfoCollection newUserManualInfoList = new PackageUserManualFileInfoCollection();
            newUserManualInfoList.Target = oldUserManualInfo.Target;

            for(int i = 0; i < oldUserManualInfo.UserManualInfoList.Count; i++)
            {
                string newFileName = GetNewUserManualFileName(oldUserManualInfo.UserManualInfoList[i].FileName);
                PackageUserManualFileInfo newManualInfo = new PackageUserManualFileInfo()
                {
                    FileName = newFileName,
                    FileTitle = FormatTitle(oldUserManualInfo.Target, oldUserManualInfo.UserManualInfoList[i].FileTitle),
                    CultureName = oldUserManualInfo.UserManualInfoList[i].CultureName
                };

                newUserManualInfoList.UserManualInfoList.Add(newManualInfo);
            }

            return newUserManualInfoList;
        }

        /// <summary>
        /// Joins vendor, module, version and name with underscores; an empty vendor still leaves
        /// the separator, giving "_M_1.0_guide.chm".
        /// </summary>
        private string GetNewUserManualFileName(string name)
        {
            StringBuilder newName = new StringBuilder();
            newName.Append(VendorName);
            newName.Append("_");
            newName.Append(ModuleName);
            newName.Append("_");
            newName.Append(PackageVersion);
            newName.Append("_");
            newName.Append(name);

            return newName.ToString();
        }

        private string FormatTitle(string targetModule, string title)
        {
            return String.Format("{0} - {1}", targetModule, title);
        }

        private string GetDefaultHelpDirectory()
        {
            StringBuilder defaultHelpDirectory = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
            defaultHelpDirectory.Append(helpDirectory);

            return defaultHelpDirectory.ToString();
        }

        /// <summary>
        /// Returns true on the first title found in the same culture. With checkOtherConfig false,
        /// only the package file is consulted. GetOtherParsers is called again for each entry.
        /// </summary>
        private bool HasSameRecordInConfigFile(PackageUserManualFileInfoCollection userManualInfo, bool checkOtherConfig)
        {
            foreach (PackageUserManualFileInfo manualInfo in userManualInfo.UserManualInfoList)
            {
                if (checkOtherConfig)
                {
                    if(ccwConfigParser.HasTitle(manualInfo.FileTitle, manualInfo.CultureName))
                    {
                        return true;
                    }

                    List<IUserManualConfgFileParser> otherParsers = GetOtherParsers();
                    foreach(IUserManualConfgFileParser parser in otherParsers)
                    {
                        if(parser.HasTitle(manualInfo.FileTitle, manualInfo.CultureName))
                        {
                            return true;
                        }
                    }
                }

                if(mspConfigParser.HasTitle(manualInfo.FileTitle, manualInfo.CultureName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pairs the entries of the two collections by index, so srcManualInfos must have at least
        /// as many entries as renamedManualInfos. Existing destination files are overwritten. Any
        /// copy exception becomes a validation error that stops the loop, and files copied earlier
        /// stay in place.
        /// </summary>
        private void CopyManualFiles(PackageUserManualFileInfoCollection srcManualInfos, string srcDir, PackageUserManualFileInfoCollection renamedManualInfos, string targetDir)
        {
            for (int i = 0; i < renamedManualInfos.UserManualInfoList.Count; i++)
            {
                PackageUserManualFileInfo copiedRenamedManual = renamedManualInfos.UserManualInfoList[i];
                string destinateFilePath = IoSystem.PathCombine(targetDir, copiedRenamedManual.FileName);

                PackageUserManualFileInfo copiedOldManual = srcManualInfos.UserManualInfoList[i];
                string srcFilePath = IoSystem.PathCombine(srcDir, copiedOldManual.FileName);
                try
                {
                    IoSystem.CopyFile(srcFilePath, destinateFilePath, true);
                }
                catch
                {
                    ThrowErrorIssue(string.Format(MSPUserManualResource.CopyManualErrorDes, srcFilePath, ManualFileTargetDirectory),
                        MSPUserManualResource.CopyManualErrorSln);
                }
            }
        }

        /// <summary>
        /// Skips blank file names, so they are never checked for use or deleted.
        /// </summary>
        private List<string> GetFileNameRecords(PackageUserManualFileInfoCollection userManualInfo)
        {
            List<string> fileNames = new List<string>();
            foreach (PackageUserManualFileInfo manualInfo in userManualInfo.UserManualInfoList)
            {
                string fileName = manualInfo.FileName;
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    fileNames.Add(fileName);
                }
            }

            return fileNames;
        }

        /// <summary>
        /// Stops at the first delete failure; files deleted before it stay deleted.
        /// </summary>
        private void RemoveManualFiles(List<string> fileNames)
        {
            foreach (string fileName in fileNames)
            {
                string filePath = IoSystem.PathCombine(ManualFileTargetDirectory, fileName);

                try
                {
                    IoSystem.FileDelete(filePath);
                }
                catch
                {
                    ThrowErrorIssue(string.Format(MSPUserManualResource.RemoveFileErrorDes, filePath),
                        MSPUserManualResource.RemoveFileErrorSln);
                }
            }
        }

        /// <summary>
        /// A false return from the writer is turned into a validation error.
        /// </summary>
        private void AppendManualInSysConfgFile(PackageUserManualFileInfoCollection userManualInfo)
        {
            if(!mspConfigWriter.AppendNewManual(userManualInfo, ModuleType))
            {
                ThrowErrorIssue(MSPUserManualResource.AppendManualInfoErrorDes, MSPUserManualResource.AppendManualInfoErrorSln);
            }
        }

        /// <summary>
        /// Deletes the file named by mspConfigParser.ConfigFileName; any exception is reported
        /// against the collection's Target.
        /// </summary>
        private void RemoveManualInSysConfgFile(PackageUserManualFileInfoCollection userManualInfo)
        {
            try
            {
                IoSystem.FileDelete(mspConfigParser.ConfigFileName);
            }
            catch(Exception)
            {
                ThrowErrorIssue(string.Format(MSPUserManualResource.RemoveManualInCfgFailDes, userManualInfo.Target),
                    MSPUserManualResource.RemoveManualInCfgFailSln);
            }
        }

        /// <summary>
        /// Files that do not exist are skipped; the first file found in use raises an error.
        /// </summary>
        private void CheckManualIsUsing(PackageUserManualFileInfoCollection userManualInfo)
        {
            List<string> fileNames = GetFileNameRecords(userManualInfo);
            foreach (string fileName in fileNames)
            {
                string filePath = IoSystem.PathCombine(ManualFileTargetDirectory, fileName);
                if (IoSystem.FileExists(filePath) && IoSystem.IsFileInUse(filePath))
                {
                    ThrowErrorIssue(string.Format(MSPUserManualResource.ManualIsUsingDes, filePath), string.Format(MSPUserManualResource.ManualIsUsingSln, filePath));
                }
            }
        }

        /// <summary>
        /// All three accessors come from ManualsConfigFileMgr; only the system parser does not
        /// depend on the package.
        /// </summary>
        private void SetUserManualParserAndWriter(PackageIdentifyInfo packageInfo)
        {
            this.mspConfigParser = ManualsConfigFileMgr.GetMSPConfigParser(packageInfo);
            this.mspConfigWriter = ManualsConfigFileMgr.GetMSPConfigWriter(packageInfo);
            this.ccwConfigParser = ManualsConfigFileMgr.GetCCWConfigParser();
        }

        #endregion

        #region --Protected Functions
        /// <summary>
        /// Virtual, so a subclass can supply a different registry accessor for the constructor's
        /// directory lookup. It is called during base construction, before any subclass constructor
        /// body runs.
        /// </summary>
        protected virtual IMSPRegisterSystem GetMSPRegisterSystem()
        {
            return new MSPRegisterSystem();
        }

        /// <summary>
        /// Hands over the package's own configuration file name, so ManualsConfigFileMgr can select
        /// the parsers for the remaining configuration files.
        /// </summary>
        protected virtual List<IUserManualConfgFileParser> GetOtherParsers()
        {
            return ManualsConfigFileMgr.GetOtherParsers(this.mspConfigParser.ConfigFileName);
        }
        #endregion

        #region --Issue with exception thrown
        /// <summary>
        /// Always throws, so callers rely on it to end the current operation. The single issue
        /// carries the shared manual title, the description, the solution and Error level.
        /// </summary>
        private void ThrowErrorIssue(string desc, string solution)
        {
            List<ValidationIssue> validationIssueList = new List<ValidationIssue>();
            string title = MSPUserManualResource.UserManualTitle;
            var issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);
            validationIssueList.Add(issue);

            if (this.Logger != null)
            {
                this.Logger.ErrorFormat("{0}: {1}", title, desc);
            }

            throw new MSPPackageException(validationIssueList);
        }
        #endregion
    }
}
