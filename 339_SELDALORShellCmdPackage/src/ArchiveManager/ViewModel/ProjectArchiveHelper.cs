/*
 * Archives the open solution's folder as zipped .rev files kept in a Revisions folder beside the
 * solution, lists them, edits their stored descriptions, deletes them and restores one over the
 * current solution. Archiving copies the solution folder to the temp path, adds an XML
 * RevisionInfo.txt entry, strips the nested Revisions copy, renames solution-named files to the
 * Project prefix, zips the result and moves it. Listing opens each archive's info entry, repairs
 * stale file or project names in place and sorts newest first. Restoring extracts to the temp
 * path, renames files back, keeps a -bak copy of the current folder and reopens the solution.
 * Every path is derived from the Visual Studio DTE solution, read afresh on each call.
 */
using System;
using System.Windows;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Core.Globalization;
using SELDALOR.UI.Framework;
using SELDALOR.Logger;
using System.Reflection;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel
{
    public static class ProjectArchiveHelper
    {
        /// <summary>
        /// Name of the XML entry stored at the root of each archive; CreateTempProject writes it,
        /// and LoadProjectArchives and RestoreArchive read it back.
        /// </summary>
        public static string RevisionInfoFile = "RevisionInfo.txt";
        /// <summary>
        /// Folder beside the solution file that holds the .rev archives; it is left out of each new
        /// archive and copied back in on restore.
        /// </summary>
        public static string RevisionFolder = "Revisions";
        public static string InfoNodeName_CCWVersion = "CCWVersion";
        static string _revisionFileExtension = ".rev";
        /// <summary>
        /// Element names of the revision info XML; WriteRevisionInfoFile, LoadProjectArchives and
        /// UpdateRevisionDescription each build the same layout, so a change here affects all three
        /// writers and both LoadRevisionInfo overloads.
        /// </summary>
        static string _infoNodeName_Root = "RevisionInfo";
        static string _infoNodeName_Timestamp = "Timestamp";
        static string _infoNodeName_Description = "Description";
        static string _infoNodeName_RevFileName = "RevFileName";
        static string _infoNodeName_ProjectName = "ProjectName";
        static string _warning = "Warning";
        /// <summary>
        /// Limit checked against the deepest path the archive flow produces in the temp folder,
        /// which is the .rev file under the Revisions subfolder.
        /// </summary>
        const int MaxPath = 260;
        /// <summary>
        /// Neutral prefix that files named after the solution are given inside an archive, and are
        /// renamed from on restore.
        /// </summary>
        static string _exportProjectName = "Project";
        private static CCWLogger _logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created on first use; GetCurrentMethod inside this getter resolves to
                // ProjectArchiveHelper, so log entries are attributed to this class.
                if (_logger == null)
                {
                    _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return _logger;
            }
        }

        /// <summary>
        /// Puts the finished .rev file into the Revisions folder under its own file name; File.Move
        /// throws if a file of that name is already there, and ArchiveProject catches and reports
        /// that.
        /// </summary>
        static void MoveZipFileToProjectFolder(string zipFile)
        {
            // Create the "Revisions" folder. Don't throw an exception if it already exists.
            string revisionsFolder = GetRevisionsFolder();
            if (!Directory.Exists(revisionsFolder))
                Directory.CreateDirectory(revisionsFolder);

            string destinationFilePath = Path.Combine(revisionsFolder, Path.GetFileName(zipFile));
            File.Move(zipFile, destinationFilePath);
        }

        /// <summary>
        /// Builds the folder that gets zipped and returns its path, or returns an empty string when
        /// the path would be too long or the copy fails, which ArchiveProject treats as a quiet
        /// stop because a message has already been shown.
        /// </summary>
        static string CreateTempProject(string description)
        {
            string solutionPath = GetSolutionPath();

            string localPath = Path.GetDirectoryName(solutionPath);
            string solutionName = Path.GetFileNameWithoutExtension(solutionPath);

            string tempPath = Path.GetTempPath();
            DateTime time = DateTime.Now;
            
            // The folder and the archive share this stamp; a solution named Pump_A yields
            // Pump_A_yyyy-MM-dd_hh-mm-ss, and LoadProjectArchives can recover Pump_A by cutting at
            // the second-last underscore.
            string localTemp = solutionName + "_" + time.ToString("yyyy-MM-dd_hh-mm-ss");
            string tempPathSub = Path.Combine(tempPath, localTemp);

            //project path will determine how robust project need to be created.
            if (Path.Combine(tempPathSub, RevisionFolder, localTemp + _revisionFileExtension).Length > MaxPath)
            {
                // Reached before anything is copied, because a long solution name makes the path
                // of temp folder, Revisions and stamp.rev exceed the limit.
                CCWMessageBox.Show(ShellRes.PathtooLongExceptionMessage, ShellRes.ArchiveManagerWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }

            // Copies the whole solution folder, Revisions included; when this returns false,
            // CopyDirectory has already shown and logged the too-long path error.
            if (!CopyDirectory(localPath, tempPathSub, true))
            {
                return string.Empty;
            }

            // RevFileName is only the stamp plus .rev, the name the zip carries after
            // MoveZipFileToProjectFolder, so LoadProjectArchives finds a match and leaves the
            // entry alone.
            RevisionInfo revInfo = new RevisionInfo() { CCWVersion = GetCcwVersion(), Description = description, Timestamp = time, RevFileName = Path.GetFileName(localTemp + _revisionFileExtension), ProjectName = solutionName };
            WriteRevisionInfoFile(Path.Combine(tempPathSub, RevisionInfoFile), revInfo);

            // Removing the copied Revisions folder stops earlier archives from being nested inside
            // each new one.
            IO.DeleteDirectory(Path.Combine(tempPathSub, RevisionFolder));

            // Done last so the renamed files are the ones that get zipped; RestoreArchive reverses
            // it with RenameExportNameToSolution.
            RenameSolutionToExportName(tempPathSub, solutionName);

            return tempPathSub;
        }

        /// <summary>
        /// Returns Revisions under the solution's folder, or an empty string when the solution path
        /// is null; GetSolutionPath itself returns an empty string rather than null when no DTE or
        /// solution is available.
        /// </summary>
        static string GetRevisionsFolder()
        {
            string solutionPath = GetSolutionPath();
            if (solutionPath != null)
            {
                string solutionFolder = Path.GetDirectoryName(solutionPath);

                return Path.Combine(solutionFolder, RevisionFolder);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the full solution file path from the DTE solution's "path" property; callers take
        /// its directory as the project folder.
        /// </summary>
        static string GetSolutionPath()
        {
            string result = string.Empty;

            DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
            if (dte != null)
            {
                Solution2 solution = dte.Solution as Solution2;
                if (solution != null)
                    result = solution.Properties.Item("path").Value.ToString();
            }

            return result;
        }

        /// <summary>
        /// Close(true) saves the solution before closing it, so unsaved edits land in the folder
        /// that RestoreArchive then backs up to -bak.
        /// </summary>
        static void CloseSolution()
        {
            DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
            if (dte != null)
            {
                Solution2 solution = dte.Solution as Solution2;
                if (solution != null)
                    solution.Close(true);
            }
        }

        /// <summary>
        /// Opens a solution through the IVsSolution service; a blank path or a missing service
        /// means nothing is opened.
        /// </summary>
        static void OpenSolutionFile(string solutionFile)
        {
            if (!string.IsNullOrWhiteSpace(solutionFile))
            {
                IVsSolution vsSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                if (vsSolution != null)
                    vsSolution.OpenSolutionFile(1, solutionFile);
            }
        }

        /// <summary>
        /// Writes the five info values as child elements of a RevisionInfo root; Timestamp is
        /// written in XML date form, which DateTime.Parse in LoadRevisionInfo reads back.
        /// </summary>
        public static void WriteRevisionInfoFile(string file, RevisionInfo revInfo)
        {
            new XDocument(
                    new XElement( _infoNodeName_Root,
                        new XElement( InfoNodeName_CCWVersion, revInfo.CCWVersion ),
                        new XElement( _infoNodeName_Timestamp, revInfo.Timestamp ),
                        new XElement( _infoNodeName_Description, revInfo.Description ),
                        new XElement( _infoNodeName_RevFileName, revInfo.RevFileName ),
                        new XElement( _infoNodeName_ProjectName, revInfo.ProjectName )
                    )
                ).Save(file);
        }
        /// <summary>
        /// Returns an empty list when the Revisions folder does not exist. Each .rev file is read
        /// through its info entry, and a file whose entry is empty is skipped. Any exception while
        /// reading or repairing one file is logged and only that file is skipped, so one bad
        /// archive does not hide the rest.
        /// </summary>
        public static ObservableCollection<RevisionInfo> LoadProjectArchives()
        {
            ObservableCollection<RevisionInfo> result = new ObservableCollection<RevisionInfo>();
            // Shared across iterations; the finally block closes it and resets it to null, so a
            // file that fails before GetZipEntry returns does not close the previous stream a
            // second time.
            MemoryStream ms = null;

            // Revisions folder doesn't exist yet.
            string revisionsFolder = GetRevisionsFolder();
            if (!Directory.Exists(revisionsFolder))
                return result;

            // Collect all the rev files.
            DirectoryInfo di = new DirectoryInfo(revisionsFolder);
            foreach (FileInfo fi in di.GetFiles())
            {
                // The extension match is exact and case-sensitive, so a file ending in .REV is
                // ignored.
                if (fi.Extension == _revisionFileExtension)
                {
                    try
                    {
                        // Open the revision file, and load the xml stream of the revision info.
                        ms = IO.GetZipEntry(fi.FullName, RevisionInfoFile);
                        if (ms.Length > 0)
                        {
                            // get the revision info.
                            RevisionInfo revInfo = LoadRevisionInfo(ms);

                            // validate the revision info.
                            if (Convert.ToInt16(revInfo.CCWVersion) > Convert.ToInt16(GetCcwVersion()))
                            {
                                revInfo.WarningToolTip = String.Format(ShellRes.CCWHigherVersionErrorMessage, Environment.NewLine, Convert.ToDecimal(revInfo.CCWVersion));
                                revInfo.WarningIconStatus = _warning;
                            }

                            // check if the revision info needs to be updated
                            if (!fi.Name.Equals(revInfo.RevFileName) || String.IsNullOrEmpty(revInfo.ProjectName)
                                || fi.Name.Equals(revInfo.ProjectName))
                            {
                                // update the revision info.
                                revInfo.RevFileName = fi.Name;
                                // For Pump_A_yyyy-MM-dd_hh-mm-ss.rev the last underscore precedes
                                // the time and the second-last precedes the date, which gives
                                // Pump_A. With fewer than two underscores secondLast is -1,
                                // Substring throws, and the catch skips the file.
                                int lastIndex = fi.Name.LastIndexOf('_');
                                int secondLast = lastIndex > 0 ? fi.Name.LastIndexOf('_', lastIndex - 1) : -1;
                                revInfo.ProjectName = fi.Name.Substring(0, secondLast);

                                // write the updated info to the memory stream, and then save to the revision file.
                                using (MemoryStream ms_tmp = new MemoryStream())
                                {
                                    // Same layout as WriteRevisionInfoFile, saved to a stream so
                                    // it can replace the info entry inside the zip instead of a
                                    // loose file.
                                    new XDocument(
                                                new XElement(_infoNodeName_Root,
                                                    new XElement(InfoNodeName_CCWVersion, revInfo.CCWVersion),
                                                    new XElement(_infoNodeName_Timestamp, revInfo.Timestamp),
                                                    new XElement(_infoNodeName_Description, revInfo.Description),
                                                    new XElement(_infoNodeName_RevFileName, revInfo.RevFileName),
                                                    new XElement(_infoNodeName_ProjectName, revInfo.ProjectName)
                                                )
                                            ).Save(ms_tmp);
                                    // revInfo.RevFileName now holds fi.Name, so this writes into
                                    // the archive being read.
                                    IO.UpdateZipEntry(Path.Combine(revisionsFolder, revInfo.RevFileName), RevisionInfoFile, ms_tmp);
                                }
                            }
                            // Added even when it carries a version warning.
                            result.Add(revInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The continue still runs the finally block, so the stream is closed
                        // before the next file is read.
                        Logger.Error(ex.Message);
                        continue;
                    }
                    finally
                    {
                        if (ms != null)
                        {
                            ms.Close();
                            ms = null;
                        }
                    }
                }
            }
            // Newest archive first; ToObservableCollection builds a new collection, which replaces
            // the one filled above.
            result = result.OrderByDescending(x => x.Timestamp).ToObservableCollection();

            return result;
        }

        /// <summary>
        /// Inside the temp copy, files whose names start with the solution name are renamed to
        /// start with Project; RenameExportNameToSolution below swaps the prefix back using the
        /// project name stored in the archive.
        /// </summary>
        public static void RenameSolutionToExportName(string localPath, string solutionName)
        {
            SolutionItemsUtil.RenameFilesWithNameStartingWith(solutionName, localPath, _exportProjectName);
        }

        public static void RenameExportNameToSolution(string localPath, string solutionName)
        {
            SolutionItemsUtil.RenameFilesWithNameStartingWith(_exportProjectName, localPath, solutionName);
        }

        /// <summary>
        /// Shared by both LoadRevisionInfo overloads: a document that contains a DTD throws
        /// XmlException instead of being processed, and no external resources are resolved.
        /// </summary>
        static XmlReaderSettings CreateReaderSettings()
        {
            return new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        }

        /// <summary>
        /// Reads an extracted info file. CCWVersion and Timestamp are required, and First throws
        /// InvalidOperationException if either element is missing; the other three fall back to an
        /// empty string. Timestamp is parsed by the current culture's rules.
        /// </summary>
        public static RevisionInfo LoadRevisionInfo(string revisionFile)
        {
            RevisionInfo revInfo = new RevisionInfo();

            XDocument xDoc;
            using (XmlReader reader = XmlReader.Create(revisionFile, CreateReaderSettings()))
                xDoc = XDocument.Load(reader);
            revInfo.CCWVersion = xDoc.Descendants(InfoNodeName_CCWVersion).First().Value;
            revInfo.Timestamp = DateTime.Parse(xDoc.Descendants(_infoNodeName_Timestamp).First().Value);
            revInfo.Description = xDoc.Descendants(_infoNodeName_Description).Count() > 0 ? xDoc.Descendants(_infoNodeName_Description).First().Value : string.Empty;
            revInfo.RevFileName = xDoc.Descendants(_infoNodeName_RevFileName).Count() > 0 ? xDoc.Descendants(_infoNodeName_RevFileName).First().Value : string.Empty;
            revInfo.ProjectName = xDoc.Descendants(_infoNodeName_ProjectName).Count() > 0 ? xDoc.Descendants(_infoNodeName_ProjectName).First().Value : string.Empty;

            return revInfo;
        }

        /// <summary>
        /// Stream variant for info read from inside a zip. An empty stream returns a RevisionInfo
        /// with null strings and a default Timestamp, a case LoadProjectArchives never reaches
        /// because it checks Length first.
        /// </summary>
        public static RevisionInfo LoadRevisionInfo(Stream revisionStream)
        {
            RevisionInfo revInfo = new RevisionInfo();
            if (revisionStream.Length > 0)
            {
                // Rewinds because the stream may sit at its end after being filled;
                // XmlReader.Create leaves the stream open, so the caller still closes it.
                revisionStream.Seek(0, SeekOrigin.Begin);
                XDocument xDoc;
                using (XmlReader reader = XmlReader.Create(revisionStream, CreateReaderSettings()))
                    xDoc = XDocument.Load(reader);
                revInfo.CCWVersion = xDoc.Descendants(InfoNodeName_CCWVersion).First().Value;
                revInfo.Timestamp = DateTime.Parse(xDoc.Descendants(_infoNodeName_Timestamp).First().Value);
                revInfo.Description = xDoc.Descendants(_infoNodeName_Description).Count() > 0 ? xDoc.Descendants(_infoNodeName_Description).First().Value : string.Empty;
                revInfo.RevFileName = xDoc.Descendants(_infoNodeName_RevFileName).Count() > 0 ? xDoc.Descendants(_infoNodeName_RevFileName).First().Value : string.Empty;
                revInfo.ProjectName = xDoc.Descendants(_infoNodeName_ProjectName).Count() > 0 ? xDoc.Descendants(_infoNodeName_ProjectName).First().Value : string.Empty;
            }

            return revInfo;
        }

        /// <summary>
        /// Rewrites the whole info entry of the archive named by revInfo.RevFileName from the given
        /// object, not only the description; nothing happens when the Revisions folder is missing.
        /// </summary>
        public static void UpdateRevisionDescription(RevisionInfo revInfo)
        {
            string revisionsFolder = GetRevisionsFolder();
            if (Directory.Exists(revisionsFolder))
            {
                MemoryStream ms = new MemoryStream();
                // RevFileName is cut down to its file name, so a full path held in the object does
                // not end up in the stored XML.
                new XDocument(
                            new XElement(_infoNodeName_Root,
                                new XElement(InfoNodeName_CCWVersion, revInfo.CCWVersion),
                                new XElement(_infoNodeName_Timestamp, revInfo.Timestamp),
                                new XElement(_infoNodeName_Description, revInfo.Description),
                                new XElement(_infoNodeName_RevFileName, Path.GetFileName(revInfo.RevFileName)),
                                new XElement(_infoNodeName_ProjectName, revInfo.ProjectName)
                            )
                        ).Save(ms);
                IO.UpdateZipEntry(Path.Combine(revisionsFolder, revInfo.RevFileName), RevisionInfoFile, ms);
            }
        }

        /// <summary>
        /// Removes the .rev file by name from the Revisions folder; a file that is already gone is
        /// ignored.
        /// </summary>
        public static void DeleteArchive(RevisionInfo selectedRevision)
        {
            string revisionsFolder = GetRevisionsFolder();

            string revisionFile = Path.Combine(revisionsFolder, selectedRevision.RevFileName);

            if (File.Exists(revisionFile))
                File.Delete(revisionFile);
        }

        /// <summary>
        /// Replaces the open solution's folder with the contents of the chosen archive. The
        /// solution is closed first, and the archive is extracted to a temp folder named after the
        /// .rev file. Files are renamed back and the current Revisions folder is copied in so the
        /// archive list survives. The current folder is then copied to folder-bak and emptied, and
        /// the extracted copy is copied in. Only IOException is caught and reported here; other
        /// exceptions pass up after the finally block.
        /// </summary>
        public static void RestoreArchive(RevisionInfo selectedRevision)
        {
            Cursor.Current = Cursors.WaitCursor;
            // close the current project
            string revisionsFolder = GetRevisionsFolder();
            string solutionFile = GetSolutionPath();
            
            string revisionFile = Path.Combine(revisionsFolder, selectedRevision.RevFileName);
            string destinationPath = Path.Combine(Path.GetTempPath(), selectedRevision.RevFileName);
            // Keeps the archive's original path; revisionFile may be redirected below, and the
            // finally block uses this to put a replacement back under the original name.
            string updatedfile = revisionFile;
            CloseSolution();

            try
            {
                // A non-empty result is extracted in place of the original archive; an empty
                // result keeps the original.
                string newFilePath = IO.CheckInvalidCharacters(revisionFile, selectedRevision.ProjectName);
                if (!string.IsNullOrEmpty(newFilePath))
                {
                    revisionFile = newFilePath;
                }

                // delete the whole folder in case it exists
                if (Directory.Exists(destinationPath))
                    IO.DeleteDirectory(destinationPath);

                // extract the archive to the temporary destination
                IO.ExtractZipFile(revisionFile, destinationPath);

                // load the revision info
                RevisionInfo revInfo = LoadRevisionInfo(Path.Combine(destinationPath, RevisionInfoFile));

                //If oldname match with project it will rename to project+projectextension, if new project name is different with old one
                RenameExportNameToSolution(destinationPath, revInfo.ProjectName);

                // delete the "RevisionInfo.txt" from the destination
                string revInfoFile = Path.Combine(destinationPath, RevisionInfoFile);
                if (File.Exists(revInfoFile))
                    File.Delete(revInfoFile);

                // copy over the "Revisions" folder to the destination
                if (!CopyDirectory(revisionsFolder, Path.Combine(destinationPath, RevisionFolder), true))
                {
                    // Reached when the Revisions copy failed on a too-long path, which
                    // CopyDirectory has already reported; the current project folder has not been
                    // touched yet.
                    return;
                }

                // move the current solution to a backer
                string projectFolder = Path.GetDirectoryName(solutionFile);
                // An earlier backup under this name is deleted first, so only the most recent
                // restore keeps a backup.
                string backerFolder = projectFolder + "-bak";
                if (Directory.Exists(backerFolder))
                {
                    IO.DeleteDirectory(backerFolder);
                }
                // The project folder is emptied only after the backup copy has succeeded.
                if (CopyDirectory(projectFolder, backerFolder, true))
                {
                    // clean up the project folder before moving the existing project files
                    DirectoryInfo di = new DirectoryInfo(projectFolder);
                    foreach (FileInfo file in di.GetFiles())
                        file.Delete();

                    foreach (DirectoryInfo subDir in di.GetDirectories())
                        subDir.Delete(true);

                    // move the project back
                    if (!CopyDirectory(destinationPath, projectFolder, true))
                    {
                        // put the current project back from the backer and reopen it
                        foreach (FileInfo file in di.GetFiles())
                            file.Delete();
                        foreach (DirectoryInfo subDir in di.GetDirectories())
                            subDir.Delete(true);
                        // Copies the backup back into the emptied folder; the original solution is
                        // reopened only if that copy succeeds.
                        if (CopyDirectory(backerFolder, projectFolder, true))
                            OpenSolutionFile(solutionFile);
                        return;
                    }
                    // Open project solution
                    OpenSolutionFile(Directory.GetFiles(projectFolder, "*.ccwsln").First());

                    // finally show a message about the project being moved to the backer folder and oped the new solution file
                    OutputWindowUtility.WriteToGeneralOutputPane(String.Format(ShellRes.GoToArchiveBackupProjectMessage, Environment.NewLine, backerFolder), true, false);
                    OutputWindowUtility.BringUpOutputWindow();
                }

            }
            catch (IOException ex)
            {
                // Reset here so the cursor is normal while the modal message box is shown; the
                // finally block resets it again.
                Cursor.Current = Cursors.Default;
                string logMessage = String.Format(ShellRes.GoToArchiveUnseccessful, Environment.NewLine, ex.Message);
                Logger.Error(logMessage);
                System.Windows.MessageBox.Show(logMessage, ShellRes.GeneralUtilitiesConnectedComponentsWorkbench, System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;

                // Update the changes in the existing file if revision is replace.
                if (File.Exists(revisionFile))
                {
                    // When the archive used for extraction is a different file whose name contains
                    // Temp, it replaces the original: the original is deleted and the other file
                    // is moved to the original's path.
                    if (Path.GetFileName(revisionFile).Contains("Temp"))
                    {
                        if (!revisionFile.Equals(updatedfile, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(updatedfile);
                            File.Move(revisionFile, updatedfile);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps only the number before the first dot of the product version, as an
        /// invariant-culture string; it is stored in each archive and compared in
        /// LoadProjectArchives.
        /// </summary>
        public static string GetCcwVersion()
        {
            var version = System.Version.Parse(ProductInfo.GetProductVersion());
            return version.Major.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Builds the temp copy, zips it, moves the zip into Revisions and deletes the temp copy.
        /// Any exception is logged and shown in a message box, and a step that fails before the
        /// delete leaves the temp copy in place.
        /// </summary>
        public static void ArchiveProject(string description)
        {
            try
            {
                string tempProject = CreateTempProject(description);
                if (tempProject == string.Empty)
                    return;

                // The zip sits beside the temp folder rather than inside it, so ZipDirectory does
                // not take in its own output, and its name matches the RevFileName written into
                // the info.
                string zipFile = tempProject + _revisionFileExtension;
                IO.ZipDirectory(zipFile, tempProject);

                MoveZipFileToProjectFolder(zipFile);

                // the temporary copy is no longer needed once the archive is in place
                IO.DeleteDirectory(tempProject);
            }
            catch (Exception ex)
            {
                string logMessage = String.Format(ShellRes.ProjectArchiveUnseccessful, Environment.NewLine, ex.Message);
                Logger.Error(logMessage);

                System.Windows.MessageBox.Show(string.Format(ShellRes.ProjectArchiveUnseccessful, Environment.NewLine, ex.Message), ShellRes.GeneralUtilitiesConnectedComponentsWorkbench, System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Wraps IO.DirectoryCopy so a PathTooLongException becomes a message box, a log entry and
        /// a false return; other exceptions reach the caller.
        /// </summary>
        static bool CopyDirectory(string source, string destination, bool includeSubDir)
        {
            try
            {
                IO.DirectoryCopy(source, destination, includeSubDir);
            }
            catch (PathTooLongException ex)
            {
                CCWMessageBox.Show(ShellRes.PathtooLongExceptionMessage, ShellRes.ArchiveManagerWindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex.Message);
                return false;
            }
            return true;
        }
    }    
}
