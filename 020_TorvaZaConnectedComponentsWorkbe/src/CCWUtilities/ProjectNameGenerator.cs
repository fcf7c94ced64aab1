/*
 * Picks a project folder name that does not yet exist under a destination folder, by splitting a
 * trailing "_number" off the given name and counting upward from it while keeping its leading
 * zeros.
 */
using System;
using System.IO;
using SELDALOR.ShellInterop;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public class ProjectNameGenerator
    {
        private const string SEPARATOR = "_";

        public static string NextAvailableProjectName(string projectName,
                                                      string sourcePath)
        {
            // Uses the registered default new-project folder as the destination.
            return NextAvailableProjectName(projectName, AppRegUtils.DefaultNewProjectFolder, sourcePath);
        }

        public static string NextAvailableProjectName(string projectName,
                                                      string destinationPath,
                                                      string sourcePath)
        {
            var suffixPresent = false;
            var currentSuffix = 0;
            var offsetIndex = string.Empty;
            if (Path.HasExtension(projectName))
            {
                //File path has been input, strip out extension
                projectName = Path.GetFileNameWithoutExtension(projectName);
            }

            // The separator must lie past index 0 and not be the last character, so "_7" and
            // "Proj_" keep their full names.
            if (projectName.LastIndexOf(SEPARATOR) > 0 &&
                projectName.LastIndexOf(SEPARATOR) != (projectName.Length - 1))
            {
                var suffix = projectName.Substring(projectName.LastIndexOf(SEPARATOR) + 1);

                if (Int32.TryParse(suffix, out currentSuffix))
                {
                    suffixPresent = true;
                    projectName = projectName.Substring(0, projectName.LastIndexOf(SEPARATOR));
                    // Counts leading zeros to keep: "Proj_007" gives suffix "007", currentSuffix
                    // 7, offset 3 - 1 = 2, padding "00" and format "_00{0}".
                    var offset = suffix.Length - currentSuffix.ToString().Length;

                    if (offset > 0)
                    {
                        offsetIndex = new String('0', offset);
                    }
                }
            }

            return GetNextProjectName(Path.Combine(destinationPath, projectName), SEPARATOR + offsetIndex + "{0}",
                                      suffixPresent, currentSuffix);
        }

        private static string GetNextProjectName(string path,
                                                 string suffix,
                                                 bool isSuffix,
                                                 int currentSuffix)
        {
            var filePath = path + suffix;

            // Starts one past the parsed number or at 1: "Proj" tries "Proj_1", "Proj_007" tries
            // "Proj_008"; the padding is fixed, so "Proj_009" gives "Proj_0010".
            int tempSuffix = isSuffix ? currentSuffix + 1 : 1;
            while (Directory.Exists(String.Format(filePath, tempSuffix)))
            {
                ++tempSuffix;
            }

            // Returns only the folder name, not the full destination path.
            return new DirectoryInfo(String.Format(filePath, tempSuffix)).Name;
        }
    }
}
