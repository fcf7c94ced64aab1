/*
 * Exports the open solution to a zipped archive, and imports such an archive as a new solution
 * under the default project folder. Export copies the solution directory into a working folder
 * beside the target, optionally strips revisions, writes a revision-info file, renames the
 * solution to its export name and zips the folder. Import extracts to the temp directory, checks
 * the archive's recorded version against the running one, restores the solution name, copies into
 * a free folder and opens it. NextAvailableFolderName and GetNextProjectName supply numbered names
 * for clashes in both flows. Errors are logged and shown rather than rethrown, and finally blocks
 * remove working folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SELDALOR.ActivationPkg;
using SELDALOR.Core.Globalization;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel
{
    /// <summary>
    /// Class, which provides functions for export and import of the project.
    /// </summary>
    public static class ImportExportManager
    {
        /// <summary>
        /// Separates a base name from its numeric suffix in generated names, and joins the project
        /// name to the timestamp in export revision names.
        /// </summary>
        private const string _separator = "_";

        /// <summary>
        /// Gets the flag that is true for developer edition, false otherwise.
        /// </summary>
        public static bool IsDeveloperEdition
        {
            // Read on each access; DeleteRevisionFolder keeps imported revisions only when this is
            // true.
            get { return SELDALOR.ActivationPkg.FeatureMatrix.IsDeveloperEditionInstall; }
        }

        private static CCWLogger _logger;

        /// <summary>
        ///     Gets the logger.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created on first use. Inside this getter the current method's declaring type is
                // this class, so the logger is named after it.
                if (_logger == null)
                {
                    _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return _logger;
            }
        }

        /// <summary>
        /// Set by the static initializer, so the first use of the class reads the registry and may
        /// create the import/export folder on disk.
        /// </summary>
        private static string _importExportPath = GetImportExportDirectory();

        /// <summary>
        /// Gets or sets the import export path.
        /// </summary>
        public static string ImportExportPath
        {
            get { return _importExportPath; }
            set { _importExportPath = value; }
        }

        #region Import Export Project 

        public static void ExportProject(string pathToExport, bool includeRevisions)
        {
            string projectTempFolder = String.Empty;
            bool deleteFolder = true;
            try
            {
                // Validate the selected path.
                string solutionDirectory = SolutionItemsUtil.GetSolutionDirectory();
                // Nothing is exported without an open solution directory or a chosen path.
                if (solutionDirectory == null || pathToExport == null)
                {
                    return;
                }

                // Targets inside the solution directory are refused, compared case-insensitively
                // by prefix, because the whole solution directory is copied into a folder beside
                // the target.
                if (Path.GetDirectoryName(pathToExport).StartsWith(solutionDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(ShellRes.ProjectVersionControlExportToProjectLocationError,
                        ShellRes.GeneralUtilitiesConnectedComponentsWorkbench, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
                }

                // Pending edits are saved so the copied files match what is open in the editor.
                SolutionItemsUtil.SaveProject();

                string projectName = Path.GetFileNameWithoutExtension(pathToExport);
                projectTempFolder = Path.GetDirectoryName(pathToExport);

                // When the archive file already exists, the user can accept a numbered name. For
                // example, an existing Plant archive proposes Plant_1, unless an archive of that
                // name exists as well.
                if (File.Exists(pathToExport))
                {
                    string extension = Path.GetExtension(pathToExport);
                    string nextAvailableFolderName = NextAvailableFolderName(projectName, projectTempFolder, false);
                    if (
                        MessageBoxResult.OK ==
                        MessageBox.Show(
                            string.Format(ShellRes.ExportOverwriteWarningMessage, projectName + extension,
                                Environment.NewLine, nextAvailableFolderName + extension),
                            ShellRes.ExportProjectDialogTitle, MessageBoxButton.OKCancel,
                            MessageBoxImage.Asterisk))
                    {
                        pathToExport = Path.Combine(projectTempFolder, nextAvailableFolderName + extension);
                        projectName = nextAvailableFolderName;
                    }
                    else
                    {
                        // At this point projectTempFolder still names the target's own directory,
                        // so the flag stops the finally block from deleting it.
                        deleteFolder = false;
                        return;
                    }
                }

                // The working copy goes beside the target archive under the project name, or the
                // next free numbered name if that folder exists, and is deleted in the finally block.
                string exportDirectory = projectTempFolder;
                projectTempFolder = Path.Combine(exportDirectory, projectName);
                if (Directory.Exists(projectTempFolder))
                {
                    projectTempFolder = Path.Combine(exportDirectory, NextAvailableFolderName(projectName, exportDirectory, true));
                }

                // Copy the project directory recursively
                IO.DirectoryCopy(solutionDirectory, projectTempFolder, true);

                // Without revisions, the revision folder is removed from the copy only; the
                // solution's own folder is untouched.
                if (!includeRevisions)
                {
                    IO.DeleteDirectory(Path.Combine(projectTempFolder, ProjectArchiveHelper.RevisionFolder));
                }

                // The export name comes from the solution file, not from the chosen archive name.
                // It is stored as ProjectName so that import can restore it.
                string exportProjectName = Path.GetFileNameWithoutExtension(SolutionItemsUtil.GetSolutionPath());

                DateTime exportTimeStamp = DateTime.Now;
                // The hh specifier gives the 12-hour hour, so a solution Demo exported at 14:05:09
                // gets Demo_, then the date, then _02-05-09.
                string revisionInfoFileName = exportProjectName + _separator + exportTimeStamp.ToString("yyyy-MM-dd_hh-mm-ss");

                RevisionInfo exportRevisionInformation = new RevisionInfo()
                                                       {
                                                           CCWVersion = ProjectArchiveHelper.GetCcwVersion(),
                                                           Description = String.Empty,
                                                           Timestamp = exportTimeStamp,
                                                           RevFileName = Path.GetFileName(revisionInfoFileName + ".rev"),
                                                           ProjectName = exportProjectName
                                                       };

                // Write the .revInfo file inside the exported folder
                ProjectArchiveHelper.WriteRevisionInfoFile(Path.Combine(projectTempFolder,ProjectArchiveHelper.RevisionInfoFile), exportRevisionInformation);
                // The rename happens in the copy after the info file is written; ImportProject
                // reverses it with RenameExportNameToSolution using ProjectName.
                ProjectArchiveHelper.RenameSolutionToExportName(projectTempFolder, exportProjectName);

                // Zip the Project Folder to selected Export path.
                IO.ZipDirectory(pathToExport, projectTempFolder);

                // Success is reported in the general output pane rather than in a dialog.
                OutputWindowUtility.WriteToGeneralOutputPane(
                    string.Format(ShellRes.ExportProjectSuccessfulMessage, Environment.NewLine, pathToExport), true,
                    true);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above ends here: the message is logged and shown, and
                // the finally block still removes the working copy.
                string message = String.Format(ShellRes.ExportProjectUnsuccessfulMessage, Environment.NewLine, ex.Message);
                Logger.Error(ex.Message);
                MessageBox.Show(message, ShellRes.GeneralUtilitiesConnectedComponentsWorkbench, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                try
                {
                    // Cleanup failures are only logged, so they cannot replace the export result.
                    if (deleteFolder && Directory.Exists(projectTempFolder))
                    {
                        IO.DeleteDirectory(projectTempFolder);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the revision info from inside the archive before extraction. It passes the archive
        /// path and the stored project name to IO.CheckInvalidCharacters and returns that result. A
        /// missing file or any exception yields an empty string, which makes ImportProject extract
        /// the selected file unchanged.
        /// </summary>
        private static string ValidateTheRevisionFileBeforeImport(string zipFile)
        {
            if (!File.Exists(zipFile))
            {
                return string.Empty;
            }

            MemoryStream ms = null;

            try
            {
                ms = IO.GetZipEntry(zipFile, ProjectArchiveHelper.RevisionInfoFile);

                var revisionInfoDetail = ProjectArchiveHelper.LoadRevisionInfo(ms);

                if (ms != null)
                {
                    ms.Close();
                    // Setting the variable to null after closing keeps the finally block from
                    // closing the stream a second time.
                    ms = null;
                }

                var revfileName =  IO.CheckInvalidCharacters(zipFile, revisionInfoDetail.ProjectName);
                return revfileName;

            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
                
            }

            return string.Empty;

        }

        public static void ImportProject(string importProjectPath)
        {
            string extractToDirectory = String.Empty;
            string sourceFolderInDesitination = String.Empty;
            string oldImportProjectPath = importProjectPath;
            try
            {
                // Thrown here so the general catch below reports it like any other import failure.
                if (!File.Exists(importProjectPath))
                {
                    throw new FileNotFoundException(String.Format(ShellRes.FileNotPresentException, importProjectPath));
                }

                string projectName = Path.GetFileNameWithoutExtension(importProjectPath);
                if(projectName == null)
                {
                    return;
                }

                // The extraction folder in the temp directory is named after the archive and wiped
                // first, so leftovers from an earlier import cannot mix in.
                extractToDirectory = Path.Combine(Path.GetTempPath(), projectName);
                if (Directory.Exists(extractToDirectory))
                {
                    IO.DeleteDirectory(extractToDirectory);
                }

                Cursor.Current = Cursors.WaitCursor;
                var sourceFolderPath = ValidateTheRevisionFileBeforeImport(importProjectPath);

                if (!String.IsNullOrEmpty(sourceFolderPath))
                {
                    // A non-empty result replaces the path to extract; the original path is kept
                    // in oldImportProjectPath for the finally block.
                    importProjectPath = sourceFolderPath;
                }

                IO.ExtractZipFile(importProjectPath, extractToDirectory);

                string revInfoFilePath = Path.Combine(extractToDirectory, ProjectArchiveHelper.RevisionInfoFile);
                // Throws if the archive lacks revision info or was made by a newer version, before
                // anything is copied to the destination.
                CheckArchiveCompatibility(importProjectPath, revInfoFilePath);

                var revInfoFile = ProjectArchiveHelper.LoadRevisionInfo(revInfoFilePath);
                // Archives without a stored project name keep the extracted solution names as they
                // are.
                if (!String.IsNullOrEmpty(revInfoFile.ProjectName))
                {
                    ProjectArchiveHelper.RenameExportNameToSolution(extractToDirectory, revInfoFile.ProjectName);
                }

                sourceFolderInDesitination = GetDefaultDirectory();
                // If a folder with the archive's name already exists, the next free numbered
                // folder is offered, such as Plant_1, or Plant_2 when Plant_1 exists. Cancelling
                // discards the extraction.
                if (Directory.Exists(Path.Combine(sourceFolderInDesitination, projectName)))
                {
                    var nextAvailableFolderName = NextAvailableFolderName(projectName, sourceFolderInDesitination, true);
                    if (MessageBoxResult.OK ==
                        MessageBox.Show(
                            string.Format(ShellRes.ImportProjectWarningMessage, projectName, Environment.NewLine,
                                nextAvailableFolderName), ShellRes.ImportProjectDialogTitle,
                            MessageBoxButton.OKCancel, MessageBoxImage.Warning))
                    {
                        sourceFolderInDesitination = Path.Combine(sourceFolderInDesitination, nextAvailableFolderName);
                    }
                    else
                    {
                        Directory.Delete(extractToDirectory, true);
                        return;
                    }
                }
                else
                {
                    sourceFolderInDesitination = Path.Combine(sourceFolderInDesitination, projectName);
                }

                // Deep copy of the extracted directory to the destination folder
                IO.DirectoryCopy(extractToDirectory,sourceFolderInDesitination, true);

                Directory.Delete(extractToDirectory, true);

                // Any open solution is closed before the imported one is opened.
                if (SolutionItemsUtil.IsSolutionOpen())
                {
                    SolutionItemsUtil.CloseSolution();
                }
                // First throws when the copied folder holds no .ccwsln file, and the general catch
                // then reports the failure.
                string solutionFile = Directory.GetFiles(sourceFolderInDesitination, "*.ccwsln").First();
                OpenSolutionFile(solutionFile);

                OutputWindowUtility.WriteToGeneralOutputPane(
                    String.Format(ShellRes.ImportProjectSuccessfulMessage, Environment.NewLine, solutionFile),
                    true,
                    false);

                OutputWindowUtility.BringUpOutputWindow();
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Only this one COM error code is handled as a cancellation: the copied
                // destination is removed and a cancelled message is written. Any other COM error
                // returns without a message.
                if (e.ErrorCode != -2147467260)
                {
                    return;
                }

                if (Directory.Exists(sourceFolderInDesitination))
                {
                    Directory.Delete(sourceFolderInDesitination, true);
                }
                OutputWindowUtility.WriteToGeneralOutputPane(ShellRes.ImportOperationCancelledMessage, true, true);
            }
            catch (Exception ex)
            {
                // The cursor is reset before the error dialog is shown.
                Cursor.Current = Cursors.Default;
                String message = String.Format(ShellRes.ImportProjectUnsuccessfulMessage, Environment.NewLine, ex.Message);
                Logger.Error(message);
                MessageBox.Show(message, ShellRes.GeneralUtilitiesConnectedComponentsWorkbench, MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                try
                {
                    // The temp extraction is removed whether the import succeeded, failed or was
                    // cancelled.
                    if (Directory.Exists(extractToDirectory))
                    {
                        IO.DeleteDirectory(extractToDirectory);
                    }
                    // Delete the revisions folder from the destination folder if present.
                    DeleteRevisionFolder(sourceFolderInDesitination);

                    //Case when the temp folder is created with extracting the zip file. So once extracted delete it
                    if (File.Exists(importProjectPath) && importProjectPath.Contains("Temp")
                        && !string.Equals(importProjectPath, oldImportProjectPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // The selected file is deleted and the checked archive is moved to its
                        // name, so the selected path afterwards holds that archive.
                        File.Delete(oldImportProjectPath);
                        File.Move(importProjectPath,oldImportProjectPath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
        }
       
        /// <summary>
        /// Revision history is dropped from imports only when the developer edition is not
        /// installed.
        /// </summary>
        private static void DeleteRevisionFolder(string defaultDirectory)
        {
            var revisionDirectory = System.IO.Path.Combine(defaultDirectory, ProjectArchiveHelper.RevisionFolder);
            if (!IsDeveloperEdition && Directory.Exists(revisionDirectory))
            {
                IO.DeleteDirectory(revisionDirectory);
            }
        }

        private static void CheckArchiveCompatibility(string importProjectPath, string revisionInfoFilePath)
        {
            // The extracted info file must exist, yet the version itself is read again from the
            // zip entry.
            if (!File.Exists(revisionInfoFilePath))
            {
                throw new Exception(string.Format(ShellRes.ImportRevisionFileMissingError, Environment.NewLine));
            }
            RevisionInfo selectedRevisionInfo = new RevisionInfo();
            var ms = new MemoryStream();
            try
            {
                //Get the selected archive .revInfo from the .ccwArchive archive.
                ms = IO.GetZipEntry(importProjectPath, ProjectArchiveHelper.RevisionInfoFile);
                // An empty entry leaves CCWVersion as the new RevisionInfo's default; otherwise
                // the value of the first matching XML element is taken.
                if (ms.Length > 0)
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    //Creates an XML document by loading the archive .revInfo XML
                    XDocument xDoc = XDocument.Load(ms);
                    selectedRevisionInfo.CCWVersion = xDoc.Descendants(ProjectArchiveHelper.InfoNodeName_CCWVersion).First().Value;
                }
            }
            finally
            {
                ms.Close();
            }
            //Checks if the CCW version of the selected project is greater then the current CCW version
            if (Convert.ToInt16(selectedRevisionInfo.CCWVersion) >
                Convert.ToInt16(ProjectArchiveHelper.GetCcwVersion()))
            {
                throw new Exception(String.Format(ShellRes.CCWHigherVersionErrorMessage, Environment.NewLine,
                    Convert.ToDecimal(selectedRevisionInfo.CCWVersion)));
            }
        }

        public static string GetDefaultDirectory()
        {
            string defaultDirectory;
            using (var userSettingsKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                // Uses the Visual Studio user-settings location for new projects. If that value is
                // missing or empty, it falls back to a CCW folder under the user's documents
                // folder.
                string projectLocation = (string)userSettingsKey.GetValue("DefaultNewProjectLocation");
                if (string.IsNullOrEmpty(projectLocation))
                {
                    projectLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CCW";
                }
                defaultDirectory = projectLocation;
            }
            return defaultDirectory;
        }

        private static void OpenSolutionFile(string solutionFile)
        {
            if (string.IsNullOrWhiteSpace(solutionFile))
            {
                return;
            }

            // AddToCurrent is passed as the open option, and ImportProject has already closed any
            // open solution. If the solution service is unavailable, nothing is opened.
            IVsSolution vsSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (vsSolution != null)
            {
                vsSolution.OpenSolutionFile((uint)__VSSLNOPENOPTIONS.SLNOPENOPT_AddToCurrent, solutionFile);
            }
        }

        public static string NextAvailableFolderName(string folderName, string destinationPath, bool isImport)
        {
            bool isSuffix = false;
            int currentSuffix = 0;
            string extraZeroes = string.Empty;
            // A suffix is recognised only after a separator that is neither the first nor the last
            // character, and only if it parses as an integer; its leading zeros are kept as a
            // fixed prefix. For example, Plant_007 gives the base Plant, current value 7 and
            // prefix 00, so the first candidate is Plant_008. Plant, with no separator, starts at
            // Plant_1.
            if (folderName.LastIndexOf(_separator, StringComparison.Ordinal) > 0
                && folderName.LastIndexOf(_separator, StringComparison.Ordinal) != folderName.Length - 1)
            {
                string suffix = folderName.Substring(folderName.LastIndexOf(_separator, StringComparison.Ordinal) + 1);
                if (Int32.TryParse(suffix, out currentSuffix))
                {
                    isSuffix = true;
                    folderName = folderName.Substring(0, (folderName.LastIndexOf(_separator, StringComparison.Ordinal)));
                    var extraZeroCount = suffix.Length - currentSuffix.ToString().Length;
                    if (extraZeroCount > 0)
                    {
                        extraZeroes = new string('0', extraZeroCount);
                    }
                }
            }

            return GetNextProjectName(Path.Combine(destinationPath, folderName), _separator + extraZeroes + "{0}", isSuffix, currentSuffix, isImport);
        }

        private static string GetNextProjectName(string path, string suffix, bool isSuffix, int currentSuffix, bool isImport)
        {
            string tempSolutionName = path + suffix;
            // Counting goes up until no folder of that name (import), or no archive file of that
            // name with the archive extension (export), exists in the destination.
            int nextSuffix = isSuffix ? currentSuffix + 1 : 1;
            if (isImport)
            {
                while (Directory.Exists(String.Format(tempSolutionName, nextSuffix)))
                {
                    nextSuffix++;
                }
            }
            else
            {
                while (File.Exists(String.Format(tempSolutionName, nextSuffix) + "." + ShellRes.CCWArchiveExtension))
                {
                    nextSuffix++;
                }
            }
            // Only the last path segment is returned, so callers combine it with their own
            // directory and extension.
            DirectoryInfo di = new DirectoryInfo(String.Format(tempSolutionName, nextSuffix));
            return di.Name;
        }

        private static string GetImportExportDirectory()
        {
            string dir = GetDefaultDirectory();

            try
            {
                // The folder is created if missing. If that fails, the error is logged and the
                // combined path is still returned.
                dir = Path.Combine(dir, ShellRes.ImportExportDirectoryName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return dir;
            }
        }

        #endregion Import Export Project
    }
}
