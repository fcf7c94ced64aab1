/*
 * Expands a leading %MyDocuments% token in a folder path to the current Documents folder, returns
 * any other path unchanged, and holds a delegate slot for obtaining the preferences dialog.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SELDALOR.ShellInterop
{
    public static class CCWPreferencesDialogUtility
    {
        /// <summary>
        /// The header is a %word% token, a drive such as C: or a lone backslash, followed by
        /// backslash segments of word characters, dots or $; a path containing a space fails to
        /// match and is returned as is.
        /// </summary>
        private const string MyDocumentsPattern = @"^(?<PathHeader>(\%[\w]+\%)|[A-Za-z]\:|\\)(\\[\w\.$]+)*\\?$";
        private const string PathHeaderName = "PathHeader";

        #region getting CCWPreferencesDialog
        public static Func<CCWPreferencesDialog> GetPreferencesDialog;
        #endregion

        public static string ReplaceSpecialFolder(string folderName)
        {
            Dictionary<Environment.SpecialFolder, string> specialFolders = new Dictionary<Environment.SpecialFolder, string>
                {
                    { Environment.SpecialFolder.Personal, "%MyDocuments%" }
                };

            Regex rx = new Regex(MyDocumentsPattern);
            Match match = rx.Match(folderName);

            if (!match.Success)
            {
                return folderName;
            }

            if (!match.Groups[PathHeaderName].Success)
            {
                return folderName;
            }

            foreach (KeyValuePair<Environment.SpecialFolder, string> folder in specialFolders)
            {
                Environment.SpecialFolder key = folder.Key;
                string folderValue = folder.Value;
                if (string.Compare(match.Groups[PathHeaderName].Value, folderValue, StringComparison.Ordinal) == 0)
                {
                    // For example, %MyDocuments%\CCW becomes the Documents path followed by \CCW.
                    return folderName.Replace(folderValue, Environment.GetFolderPath(key));
                }
            }

            return folderName;
        }
    }
}
