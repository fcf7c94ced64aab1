namespace NORSAREX.ContextHelper
{
    using System;
    using System.Globalization;
    using System.IO;
    using NORSAREX.Base;

    /// <summary>
    /// This class is used to manage the user manual of LC.
    /// </summary>
    public static class UserManualHelper
    {
        /// <summary>
        /// The sub register key of Help steup
        /// </summary>
        private const string HelpRegistrySubkeyPath = "SOFTWARE\\Fenlevio Automation\\Common\\Help";

        /// <summary>
        /// The key name of Help install directory in registry
        /// </summary>
        private const string HelpInstallDirKeyName = "CCWINSTALLDIR";

        /// <summary>
        /// The manual path
        /// </summary>
        private const string HelpDirectory = "\\Fenlevio\\Help";

        /// <summary>
        /// The LC catalog identifier
        /// </summary>
        private const string LcCatalogId = "450L";

        /// <summary>
        /// Gets the full path name of the user manual by specified catalog numbers.
        /// </summary>
        /// <param name="catalogId">The catalog identifier.</param>
        /// <returns>Return the full path of user manual.</returns>
        private static string GetUserManualFullNameByCatalogId(string catalogId)
        {
            var userManualFilePath = string.Empty;

            // Only the 450L catalog identifier is matched, ordinally; any other value returns an
            // empty string, not null.
            if (StringEx.EqualsOrdinal(catalogId, LcCatalogId, false))
            {
                userManualFilePath = GetUserManualFullName(
                                        Globalization.GeneralRes.LC450LUserManualName,
                                        Globalization.GeneralRes.LC450LDefaultUserManualName);
            }

            return userManualFilePath;
        }

        /// <summary>
        /// Gets the user manual folder.
        /// </summary>
        /// <returns>Return the full path of User manual.</returns>
        private static string GetUserManualFolder()
        {
            // A registry value for the help install folder takes priority over the default folder
            // under Common Program Files.
            var installFolder = CCWRegUtilities.GetLocalMachineRegistryValue(HelpRegistrySubkeyPath, HelpInstallDirKeyName);
            if (installFolder != null)
            {
                return installFolder.ToString();
            }

            // The fallback path is built by concatenation, so HelpDirectory keeps its leading
            // backslash.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + HelpDirectory;
        }

        /// <summary>
        /// Gets the full name of the user manual.
        /// </summary>
        /// <param name="manualFileName">Name of the manual file.</param>
        /// <param name="defaultName">The default file Name.</param>
        /// <returns>Return the full path of Help file.</returns>
        private static string GetUserManualFullName(string manualFileName, string defaultName)
        {
            var helpFilePath = GetUserManualFolder();
            // A blank folder yields null, so callers may get null, an empty string, or a path.
            if (string.IsNullOrWhiteSpace(helpFilePath))
            {
                return null;
            }

            // The manual name is a format pattern; placeholder {0} takes the upper-cased
            // two-letter UI language, so a French UI gives "FR".
            string localHelpFilePath = Path.Combine(
                helpFilePath,
                string.Format(manualFileName, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant()));

            // When the localized manual is missing, the default name is returned without checking
            // that it exists either.
            if (!File.Exists(localHelpFilePath))
            {
                localHelpFilePath = Path.Combine(helpFilePath, defaultName);
            }

            return localHelpFilePath;
        }
    }
}
