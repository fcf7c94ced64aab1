using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ionic.Zip;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// A static class defining some useful IO/FileIO helper methods
    /// </summary>
    public static class IO
    {
        /// <summary>
        /// Copies a folder to a new destination and its subfolders. If the destination directory doesn't
        /// exist, it will be created.
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        /// <param name="copySubDirs"></param>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            // GetDirectories runs before the Exists check, so a missing source throws from here
            // rather than with the custom message below.
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: " + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                // Don't copy the user access file as that's written by CCW in the temp folder
                if (file.Name.Equals("UserAccess.CCW.tmp") == false)
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    // overwrite is false, so copying onto existing files throws IOException
                    // partway through the copy.
                    file.CopyTo(temppath, false);
                }
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        public static void DeleteDirectory(string dir)
        {
            if (Directory.Exists(dir))
            {
                DirectoryInfo d = new DirectoryInfo(dir);
                foreach (FileInfo fi in d.GetFiles())
                {
                    fi.Delete();
                }
                foreach (DirectoryInfo di in d.GetDirectories())
                {
                    // Files and subfolders are deleted before the folder itself, because Delete()
                    // without recursion fails on a non-empty directory.
                    di.Delete(true);
                }
                d.Delete();
            }
        }

        /// <summary>
        /// Creates a new zip from a directory.
        /// </summary>
        /// <param name="zipFileToCreate"></param>
        /// <param name="directoryToZip"></param>
        public static void ZipDirectory(string zipFileToCreate, string directoryToZip)
        {
            using (ZipFile zip = new ZipFile(System.Text.Encoding.UTF8))
            {
                // Progress text for every entry is written to the console.
                zip.StatusMessageTextWriter = System.Console.Out;

                zip.AddDirectory(directoryToZip);
                zip.Save(zipFileToCreate);
            }
        }

        /// <summary>
        /// Extracts a zip file to a given location
        /// </summary>
        /// <param name="zipFile"></param>
        /// <param name="directoryToExtract"></param>
        public static void ExtractZipFile(string zipFile, string directoryToExtract)
        {
            using (ZipFile zip = ZipFile.Read(zipFile, new ReadOptions { Encoding = System.Text.Encoding.UTF8 }))
            {
                foreach (ZipEntry entryItem in zip)
                {
                    // Every entry is checked before anything is written, so one bad entry aborts
                    // the extraction with no partial output.
                    VerifyEntryWithinFolder(directoryToExtract, entryItem.FileName);
                }
                zip.ExtractAll(directoryToExtract);
            }
        }

        /// <summary>
        /// Throws if the given zip entry name would resolve to a location outside the given folder.
        /// </summary>
        private static void VerifyEntryWithinFolder(string folder, string entryName)
        {
            // An empty folder means the current directory; the trailing separator stops a sibling
            // such as "dir2" from passing the prefix test for "dir".
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // Leading slashes are trimmed so that Path.Combine cannot treat the entry as rooted
            // and discard the base path.
            string relativeName = (entryName ?? string.Empty).TrimStart('/', '\\');
            string targetPath = Path.GetFullPath(Path.Combine(basePath, relativeName));
            // The comparison ignores case, which fits case-insensitive Windows paths.
            if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Zip entry '" + entryName + "' resolves outside of the extraction folder.");
            }
        }

        /// <summary>
        /// Gets a zip entry from a zip file as a memory stream. The
        /// entry name is relative to the zip file that was the resource.
        /// </summary>
        public static MemoryStream GetZipEntry(string zipFile, string entryFile)
        {
            MemoryStream retMemStream = new MemoryStream();
            // A missing entry makes the indexer return null and throws; the returned stream is
            // positioned at its end, so callers must rewind it before reading.
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                zip[entryFile].Extract(retMemStream);
            }

            return retMemStream;
        }

        /// <summary>
        /// Checks the Invalid character in both.ccwsln/.ccwsuo and .rev files, Replaces the invalid charcters
        /// with Project/project + revision no
        /// </summary>   
        public static string CheckInvalidCharacters(string zipFile, string projectName)
        {            
            string regexSearch = "[~#%&*{}<>?+|\"]";//#, %, &, *, {, }, <, >, ?, +, |, ", ~            
            string tempFolderName = "Temp";
            string revisionFolderName = "Rev";
            string fileExtToEdit = "*.rev";
            // Entry names containing '?' are the only trigger for the repair.
            string isCCMessed = "?";

            string fileToReturn = string.Empty;
            Regex r= null;

            try
            {
                bool replaceCharacter = false;
                string tempFolder;
                using (ZipFile zip = ZipFile.Read(zipFile))
                {
                    foreach (ZipEntry entryItem in zip)
                    {
                        // Returns an empty string when no entry needs repair, and callers should
                        // treat that as "use the original file".
                        if (entryItem.FileName.Contains(isCCMessed))
                        {
                            replaceCharacter = true;
                            break;
                        }
                    }
                }
                //Get out if no charater to replace
                if (!replaceCharacter)
                    return fileToReturn;

                //FileName have project file and file name contains invalid character
                //It can happen only if Project name deleted and again added as "Project?"
                if (string.IsNullOrEmpty(projectName))
                {
                    using (ZipFile zip = ZipFile.Read(zipFile))
                    {
                        foreach (ZipEntry entryItem in zip)
                        {
                            // The dots are regex wildcards, so names such as "xccwsln" also match.
                            if (r == null)
                                r = new Regex(".ccwsln|.ccwsuo");
                            if (r.IsMatch(entryItem.FileName))
                            {
                                projectName = Path.GetFileNameWithoutExtension(entryItem.FileName);
                                break;
                            }
                        }
                    }
                    // If no solution entry is found, projectName stays null or empty and this line
                    // throws.
                    if (projectName.Contains(isCCMessed))
                    {
                        string defaultName = "Project";
                        r = new Regex(regexSearch);
                        string temp = r.Replace(projectName, string.Empty).Trim();
                        projectName = defaultName + temp;
                    }
                }

                // The temp folder name depends on the project name, so two repairs of the same
                // project share and overwrite each other's folder.
                tempFolder = Path.GetTempPath() + tempFolderName + projectName;
                using (ZipFile zip = ZipFile.Read(zipFile))
                {
                    tempFolder = Path.GetTempPath() + tempFolderName + projectName;

                    // To clean up the directory if exists
                    if (Directory.Exists(tempFolder))
                    {
                        Directory.Delete(tempFolder, true);
                    }
                    Directory.CreateDirectory(tempFolder);
                    // To modify the Solution and Scratch Pad files and to replace invalid charcter to project name
                    ReplaceZipEntry(zipFile, projectName, tempFolder);

                    // To replace the file names under revisions folder
                    string[] revisionFiles = System.IO.Directory.GetFiles(tempFolder, fileExtToEdit, System.IO.SearchOption.AllDirectories);
                    foreach (string levelDataFile in revisionFiles)
                    {
                        // The revision extraction folder is a sibling named after the temp folder
                        // plus "Rev", not a folder inside it.
                        string levelDataFilePath = tempFolder + revisionFolderName;
                        // To modify the loadDatafiles and to replace invalid charcter to project name and to add _revision as sufix  
                        ReplaceZipEntry(levelDataFile, projectName, levelDataFilePath);
                        // Create the revision file after updating existing revision file any way it will be overriden
                        if (System.IO.Directory.Exists(levelDataFilePath))
                        {
                            // Each .rev file is itself a zip; it is repaired, then replaced in
                            // place by re-zipping its extracted contents.
                            System.IO.File.Delete(levelDataFile);
                            ZipDirectory(levelDataFile, levelDataFilePath);
                            System.IO.Directory.Delete(levelDataFilePath, true);
                        }
                    }
                    // The result sits next to the input, with "Temp" added before the extension,
                    // for example C:\p\A.ccw becomes C:\p\ATemp.ccw.
                    fileToReturn = Path.Combine(Path.GetDirectoryName(zipFile), Path.GetFileNameWithoutExtension(zipFile));
                    fileToReturn = fileToReturn + tempFolderName + Path.GetExtension(zipFile);
                    ZipDirectory(fileToReturn, tempFolder);
                    // To clean up the directory if exists
                    System.IO.Directory.Delete(tempFolder, true);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return fileToReturn;
        }

        /// <summary>
        /// Replaces the entries with invalid charater after decompressing them to the temp folder
        /// </summary>   
        public static void ReplaceZipEntry(string zipFile, string projectName, string tempFolderToExtract)
        {
            string isCCMessed = "?";
            string regexSearch = "[~#%&*{}<>?+|\"]";
            string revision = "Revisions";
            Regex r = new Regex(regexSearch);
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                // To clean up the directory if exists
                if (System.IO.Directory.Exists(tempFolderToExtract))
                {
                    System.IO.Directory.Delete(tempFolderToExtract, true);
                }
                System.IO.Directory.CreateDirectory(tempFolderToExtract);

                foreach (ZipEntry entryItem in zip)
                {
                    if (entryItem.FileName.Contains(isCCMessed))
                    {
                        // The position of the first '?' comes from the original name, but the
                        // insertion happens after all characters in the class are stripped, so
                        // earlier stripped characters shift where the name lands.
                        int indexOf = entryItem.FileName.IndexOf(isCCMessed);
                        string replaceString = r.Replace(entryItem.FileName, string.Empty).Trim();
                        replaceString = replaceString.Insert(indexOf, projectName);
                        // This are the scenario is 
                        // Revisions folder is there  and its items messedup "?", In this case Revisions folder   
                        // doesn't capture "?"
                        if (entryItem.FileName.Contains(".rev") && entryItem.FileName.Contains("_") && entryItem.FileName.Contains(revision))
                        {
                            indexOf = entryItem.FileName.IndexOf("/");
                            int index = entryItem.FileName.LastIndexOf('_');
                            // secondIndex is the second-to-last underscore, so lastpart keeps the
                            // trailing "_x_y.rev" suffix; with only one underscore, Substring(-1)
                            // throws.
                            int secondIndex = (index > 0) ? entryItem.FileName.LastIndexOf('_', index - 1) : -1;
                            string firstpart = entryItem.FileName.Substring(0, indexOf);
                            string lastpart = entryItem.FileName.Substring(secondIndex);
                            string projectPart = entryItem.FileName.Substring(indexOf + 1, secondIndex - firstpart.Length - 1);
                            if (!string.IsNullOrEmpty(projectName))
                            {
                                // The project segment is replaced only when it has the same length
                                // as the new name; otherwise the stripped name from above is kept.
                                if (projectPart.Length == projectName.Length)
                                {
                                    replaceString = Path.Combine(firstpart, projectName + lastpart);
                                }
                            }
                            else
                                replaceString = Path.Combine(firstpart, "Project" + lastpart);
                        }
                        entryItem.FileName = entryItem.FileName.Replace(entryItem.FileName, replaceString);
                    }
                    // Extract each entry to the temp folder
                    VerifyEntryWithinFolder(tempFolderToExtract, entryItem.FileName);
                    entryItem.Extract(tempFolderToExtract, ExtractExistingFileAction.OverwriteSilently);
                }
            }
        }

        /// <summary>
        /// Updates a zip entry from a zip file.
        /// </summary>
        public static void UpdateZipEntry(string zipFile, string entryFile, MemoryStream newContent)
        {
            using (ZipFile zip = ZipFile.Read(zipFile, new ReadOptions { Encoding = System.Text.Encoding.UTF8 }))
            {
                // The stream is rewound so the whole content is stored, whatever its position was;
                // the archive is rewritten in place.
                newContent.Seek(0, SeekOrigin.Begin);
                zip.UpdateEntry(entryFile, newContent);
                zip.Save();
            }
        }
    }
}
