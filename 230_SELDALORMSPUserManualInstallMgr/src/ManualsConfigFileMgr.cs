/*
 * Builds the parsers, writer and backup manager that work on the user manual configuration files,
 * handing each one a file name rather than a full path. The shared controller file has a fixed
 * name. Each package gets its own file named from its vendor, package name and version, so the
 * parser, writer and backup manager built for one package all point at the same file.
 * GetOtherParsers lists the other per-package files that sit beside a given one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class ManualsConfigFileMgr
    {
        private const string CCW_USER_MANUAL_CONFIG_FILE_NAME = @"Manual3-Controllers.xml";

        private const string MSP_USER_MANUAL_CONFIG_FILE_NAME = @"Manual2-MSPModules-{0}.xml";
        private const string MSP_USER_MANUAL_CONFIG_FILE_NAME_PATTERN = @"Manual2-MSPModules-*.xml";
        private const string MSP_USER_MANUAL_CONFIG_BACKUP_FILE_NAME = @"Manual2-MSPModules-{0}.bak";

        public static IUserManualConfgFileParser GetCCWConfigParser()
        {
            return new UserManualConfgFileParser(CCW_USER_MANUAL_CONFIG_FILE_NAME);
        }

        public static IUserManualConfgFileParser GetMSPConfigParser(PackageIdentifyInfo packageInfo)
        {
            // For vendor V, package P and version 1.0 this yields Manual2-MSPModules-V_P_1.0.xml.
            return new UserManualConfgFileParser(string.Format(MSP_USER_MANUAL_CONFIG_FILE_NAME, GetIdentityString(packageInfo)));
        }

        public static List<IUserManualConfgFileParser> GetOtherParsers(string configName)
        {
            List<IUserManualConfgFileParser> otherParsers = new List<IUserManualConfgFileParser>();
            // A blank name gives an empty list without touching the disk.
            if (string.IsNullOrWhiteSpace(configName))
            {
                return otherParsers;
            }
            string[] otherConfigs = Directory.GetFiles(Path.GetDirectoryName(configName), MSP_USER_MANUAL_CONFIG_FILE_NAME_PATTERN);
            foreach (var config in otherConfigs)
            {
                // This is an exact, case-sensitive comparison against the full paths that
                // Directory.GetFiles returns, so the file passed in is left out only when it is
                // spelled the same way.
                if (!String.Equals(configName, config))
                {
                    otherParsers.Add(new UserManualConfgFileParser(config));
                }
            }
            return otherParsers;
        }

        public static IUserManualConfgFileWriter GetMSPConfigWriter(PackageIdentifyInfo packageInfo)
        {
            return new UserManualConfgFileWriter(string.Format(MSP_USER_MANUAL_CONFIG_FILE_NAME, GetIdentityString(packageInfo)));
        }

        public static IUserManualConfigBackupMgr GetBackupMgr(PackageIdentifyInfo packageInfo)
        {
            // The backup name reuses the identity string, so V, P and 1.0 give
            // Manual2-MSPModules-V_P_1.0.bak alongside the .xml name.
            return new UserManualConfigBackupMgr(string.Format(MSP_USER_MANUAL_CONFIG_FILE_NAME, GetIdentityString(packageInfo)), string.Format(MSP_USER_MANUAL_CONFIG_BACKUP_FILE_NAME, GetIdentityString(packageInfo)));
        }

        /// <summary>
        /// Joins vendor, package name and version with underscores, so two packages with the same
        /// three values share one configuration file.
        /// </summary>
        private static string GetIdentityString(PackageIdentifyInfo packageInfo)
        {
            System.Text.StringBuilder identityString = new System.Text.StringBuilder();
            identityString.Append(packageInfo.Vendor);
            identityString.Append("_");
            identityString.Append(packageInfo.PackageName);
            identityString.Append("_");
            identityString.Append(packageInfo.PackageVersion);
            return identityString.ToString();
        }
    }
}
