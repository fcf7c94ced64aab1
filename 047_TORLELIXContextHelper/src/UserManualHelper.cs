/*
 * Opens the PDF user manual for a catalog ID. The manual folder comes from a registry value, or
 * from a default under the common program files folder. A localized file name is tried before the
 * default one, and the shell then opens the file. Missing-file and access-denied failures are
 * reported in a message box.
 */
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.ComponentModel;

namespace TORLELIX.ContextHelper
{
    public static class UserManualHelper
    {
        private const string HelpRegistrySubkeyPath = @"SOFTWARE\Fenlevio Automation\Common\Help";
        private const string HelpInstallDirKeyName = "CCWINSTALLDIR";
        private const string HelpDirectory = @"\Fenlevio\Help";
        private const string CR30CatalogId = "440C-CR30-22BBB";

        /// <summary>
        /// Only the one catalog ID constant yields a path. Any other ID returns an empty string,
        /// which OpenUserManual treats as nothing to open.
        /// </summary>
        private static string GetUserManualFullNameByCatalogId(string catalogId)
        {
            string userManualFullName = string.Empty;

            if (catalogId.EqualsOrdinal(CR30CatalogId))
            {
                userManualFullName = GetUserManualFullName(GeneralRes.CR30UserManualName, GeneralRes.CR30DefaultUserManualName);
            }

            return userManualFullName;
        }

        private static string GetUserManualFolder()
        {
            object installFolderAsObject = CCWRegUtilities.GetLocalMachineRegistryValue(HelpRegistrySubkeyPath, HelpInstallDirKeyName);

            // Plain concatenation is used because HelpDirectory starts with a backslash.
            // Path.Combine would treat that part as rooted and drop the program files folder.
            return installFolderAsObject != null ? installFolderAsObject.ToString() : Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + HelpDirectory;
        }

        private static string GetUserManualFullName(string manualFileName, string defaultName)
        {
            string folderPath = GetUserManualFolder();

            if (string.IsNullOrWhiteSpace(folderPath))
            {
                return null;
            }

            //check if the user manual is localized
            var manualFullName = Path.Combine(folderPath, string.Format(manualFileName, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant()));

            //if not, then load the default English user manual
            if (!File.Exists(manualFullName))
            {
                // The default file's existence is not checked here. If it is missing,
                // OpenUserManual gets a Win32Exception when it tries to start the file.
                manualFullName = Path.Combine(folderPath, defaultName);
            }

            return manualFullName;
        }

        public static void OpenUserManual(string catalogId)
        {
            string fullFileName = GetUserManualFullNameByCatalogId(catalogId);

            // Only a path ending in .pdf is opened, so a null or blank lookup result falls through
            // without any message.
            if (!string.IsNullOrWhiteSpace(fullFileName) && Path.GetExtension(fullFileName).EqualsOrdinal(".pdf"))
            {
                try
                {
                    System.Diagnostics.Process.Start(fullFileName);
                }
                catch (Win32Exception ex)
                {
                    // Native error 2 gets the file-not-found message and error 5 the access-denied
                    // message. Any other Win32 error is caught without any message.
                    if (ex.NativeErrorCode == 2)
                    {
                        MessageBox.Show(Application.Current.MainWindow, string.Format(MessageViewRes.FileNotFoundErrorFormatMsg, ex.Message, fullFileName),
                                            GeneralRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (ex.NativeErrorCode == 5)
                    {
                        MessageBox.Show(Application.Current.MainWindow, string.Format(MessageViewRes.FileAccessDenyFormatMsg, ex.Message, fullFileName),
                                            GeneralRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }
    }
}
