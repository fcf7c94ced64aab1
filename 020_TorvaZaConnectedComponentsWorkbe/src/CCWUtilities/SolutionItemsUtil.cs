/*
 * Static helpers that query and change the open solution through the shell's global services: the
 * DTE automation objects, the IVsSolution interfaces, the selection monitor, and the
 * project-system IAcfSolution obtained from a short-lived ServiceProvider wrapped around DTE. The
 * busy checks (build UI context, download sessions, debugger modes) are combined in
 * IsSolutionBusy. CloseSolutionPromptSaveIfDirty first raises a disconnect command while
 * debugging, then closes through the shell. Save-as and backup copy the whole solution folder
 * recursively, test an existing target folder for locks by renaming it away and back, then rename
 * the files that share the solution's base name. Logger and MonitorService are cached lazily in
 * static fields; the other helpers look up services on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using SELDALOR.CatalogService;
using SELDALOR.Logger;
using SELDALOR.ShellInterop;
using SELDALOR.Core.Globalization;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using LORLEVEX.Utilities;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Nodes;
using EnvDTE;
using EnvDTE80;
using Microsoft.Win32;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.DebugEngine;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Utility class to natively get access to solution and project items in the Solution Explorer
    /// </summary>
    public static class SolutionItemsUtil
    {
        #region Constants

        private const string CcwTitleText = "Connected Components Workbench";

        // guid for the device node menu commandSet
        private const string 
            GuidControllerDeviceMenuCmdSetString = "{39D28AF3-E975-4B34-BBE0-7F6FB0E9149A}";
        /// <summary>
        /// Command id raised through DTE Commands.Raise together with
        /// GuidControllerDeviceMenuCmdSetString when a debugging solution is being closed.
        /// </summary>
        private const int CmdIdDisconnect= 0x00001203; 
              
        /// <summary>
        /// Project names are compared exactly and case-sensitively against EnvDTE Project.Name in
        /// CheckForUnsupportedDevices. ControllerProjectType is also matched as a substring of
        /// UniqueName in RemoveControllerProjectInSolution.
        /// </summary>
        private const string GraphicTerminalsProjectType = "PVc Project";
        private const string DrivesProjectType = "IDF Project";
        private const string ControllerProjectType = "Controller";
        private const string SafetyProjectType = "440C_CR30";
        /// <summary>
        /// File name looked up inside a drives project folder; an uninstalled drives product is
        /// reported only when this file exists and its first line is non-empty.
        /// </summary>
        private const string DrivesLibraryFile = "Library.idf";
        private const string LightCurtainProjectType = "Light_Curtain";

        #endregion

        #region Member Variables

        /// <summary>
        /// Set by the Logger property on first use.
        /// </summary>
        private static CCWLogger logger;
        /// <summary>
        /// Set by the MonitorService property; it stays null, and the lookup is retried on the next
        /// access, when the global service lookup fails.
        /// </summary>
        private static IVsMonitorSelection monitorService; 

        #endregion

        #region Instances

        private static CCWLogger Logger
        {
            get
            {
                if (null == logger)
                {
                    // GetCurrentMethod inside the getter yields the getter itself, whose
                    // DeclaringType is this class, so the logger is named after SolutionItemsUtil.
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        public static IVsMonitorSelection MonitorService
        {
            get
            {
                if (monitorService == null)
                {
                    // The 'as' cast leaves the field null when the service is missing, so a later
                    // access tries the lookup again.
                    monitorService = Package.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
                }
                return monitorService;
            }
        }

        #endregion

        #region SolutionItemsUtility Members

        #region Public Methods

        /// <summary>
        /// Determines whether solution/projects are dirty (unsaved changes).
        /// </summary>
        /// <returns><c>true</c> if any opened solution/project is dirty; otherwise, <c>false</c>.</returns>
        public static bool CheckForDirty()
        {
            // check for solution dirty
            IVsSolution shellSolution = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;

            // When the shell solution service is unavailable, the shell's dirty flag is not
            // consulted and only the project documents below are checked.
            if (null != shellSolution)
            {
                object dirty;
                // The flag comes back boxed as object, and the unboxing cast below requires it to
                // be a bool.
                shellSolution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionDirty, out dirty);

                if ((bool)dirty)
                {
                    return true;
                }
            }

            // Beyond the shell flag, each project's CamProject document is checked. Projects
            // without a CamProject or document are skipped, and the first dirty document returns
            // true.
            IAcfSolution solution = GetAcfSolution();
            if (null != solution)
            {
                foreach (IAcfProject project in solution.Projects)
                {
                    if (null != project.CamProject)
                    {
                        // check for project dirty
                        IAcfDocument prjDoc = project.CamProject.Document;
                        if (null != prjDoc && prjDoc.IsDirty)
                        {
                            return true;
                        }
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Close the solution and prompt to save changes if any opened solution/project is modified
        /// </summary>
        public static int CloseSolutionPromptSaveIfDirty()
        {
            // Starts as E_FAIL, so the caller receives a failure code when the shell solution
            // service is unavailable.
            int result = VSConstants.E_FAIL;
            // While debugging, the device tool window is forced open and the disconnect command is
            // raised, so that the session can end before the close.
            if (SolutionItemsUtil.IsDebugging())
            {
                // DTE2 is required for Commands.Raise; without it the disconnect step is skipped
                // and only the re-check below applies.
                DTE2 dte = Package.GetGlobalService(typeof(DTE)) as DTE2;

                // make sure we disconnect from device before closing the solution
                if (dte != null)
                {
                    try
                    {
                        SolutionItemsUtil.ShowMicro800DeviceWindow();
                        object customIn = null;
                        object customOut = null;
                        dte.Commands.Raise(
                            SolutionItemsUtil.GuidControllerDeviceMenuCmdSetString,
                            SolutionItemsUtil.CmdIdDisconnect,
                            ref customIn,
                            ref customOut);
                    }
                    catch (Exception ex)
                    {
                        // A failure is only logged; the second IsDebugging check decides whether
                        // closing goes ahead.
                        Logger.ErrorFormat("Unable to disconnect from controller during solution closing. Reason: {0} ", ex.Message);
                    }
                }
            }

            // Re-checked after the disconnect attempt. If the DTE debugger or the DebuggerListener
            // is still outside design mode, the close is aborted with E_ABORT and nothing is saved
            // or closed.
            if (SolutionItemsUtil.IsDebugging())
            {
                result = VSConstants.E_ABORT;
                return result;
            }

            IVsSolution shellSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (null != shellSolution)
            {
                // PromptSave asks the user about unsaved changes. SkipDocs is OR-ed in only when
                // the project system reports at least one project: 2 projects give
                // PromptSave|SkipDocs, and 0 projects give PromptSave alone.
                uint options = (uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_PromptSave;
                if (GetProjectCount() > 0)
                {
                    options |= (uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_SkipDocs;
                }

                // A null hierarchy and a cookie of 0 target the whole solution; the shell's
                // HRESULT is returned unchanged.
                result = shellSolution.CloseSolutionElement(options, null, 0);
            }
            return result;
        }

        /// <summary>
        /// Gets the count of project in solution.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public static int GetProjectCount()
        {
            IAcfSolution solution = GetAcfSolution();
            if (null == solution)
            {
                return 0;
            }

            // Counts by enumerating solution.Projects with LINQ; a missing project-system solution
            // counts as 0.
            return solution.Projects.Count<IAcfProject>();
        }

        /// <summary>
        /// Gets the first controller's name of each project (eg. Micro820) in the current solution.
        /// </summary>
        /// <returns>List&lt;System.String&gt;.</returns>
        public static List<string> GetProjectNodeNameList()
        {
            // Returns an empty list, never null, when there is no solution or project collection.
            List<string> list = new List<string>();
            IAcfSolution solution = GetAcfSolution();
            if (solution != null)
            {

                IAcfCollection<IAcfProject> projectCollection = solution.Projects;
                if (projectCollection != null)
                {
                    for (int i = 0; i < projectCollection.Count; ++i)
                    {
                        // The tree node for each project's CamProject is looked up. The first
                        // child's caption is taken only when the node has children and is not
                        // itself a ProjectNodeType, so other projects add nothing.
                        IAcfTreeNode node = projectCollection[i].FindTreeNode(projectCollection[i].CamProject);
                        if (node != null)
                        {
                            if (node.Nodes.Count > 0 && !(node.NodeType is ProjectNodeType))
                            { // having its controller node
                                list.Add(node.Nodes[0].Caption);
                            }
                        }
                    }
                }

            }
            return list;
        }

        /// <summary>
        /// Returns 1 when no project-system solution exists and 0 otherwise, whatever the outcome
        /// of the saves. DTE first saves the solution under its current FullName, and the shell
        /// then saves anything still dirty.
        /// </summary>
        public static int SaveProject()
        {
            IAcfSolution solution = GetAcfSolution();
            if (null == solution)
            {
                return 1;
            }
            string path = solution.FullName;
            var dte = (DTE)Package.GetGlobalService(typeof(DTE));
            dte.Solution.SaveAs(path);
            IVsSolution shellSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (null != shellSolution)
            {
                uint options = (uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_SaveIfDirty;
                shellSolution.SaveSolutionElement(options, null, 0);
            }
            return 0;
        }

        /// <summary>
        /// Same two-step save as SaveProject, but to a caller-supplied full name and without first
        /// checking for a project-system solution.
        /// </summary>
        public static void SaveToPath(String fullname)
        {
            var dte = (DTE)Package.GetGlobalService(typeof(DTE));
            dte.Solution.SaveAs(fullname);
            IVsSolution shellSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (null != shellSolution)
            {
                uint options = (uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_SaveIfDirty;
                shellSolution.SaveSolutionElement(options, null, 0);
            }
        }

        /// <summary>
        /// Builds a sibling backup. For source C:\Work\Line1\Line1.ccwsln and suffix _bak, the
        /// folder is C:\Work\Line1_bak and the target file is C:\Work\Line1_bak\Line1_bak.ccwsln.
        /// </summary>
        public static bool BackupSolution(string source, ref string outputMessage, string suffix = "_bak")
        {
            var backupFileName = Path.GetFileNameWithoutExtension(source) + suffix + Path.GetExtension(source);
            var backupFolder = Path.GetDirectoryName(source) + suffix;

            var backupTarget = Path.Combine(backupFolder, backupFileName);
            try
            {
                // GetFullPath is called only to validate the path length and its result is
                // discarded; an over-long path is reported through outputMessage before any
                // copying.
                Path.GetFullPath(backupTarget);
            }
            catch (PathTooLongException)
            {
                outputMessage =
                    string.Format(ShellRes.BackupSolutionExceptionMessage, backupTarget, ShellRes.SaveAsPathTooLongExceptionMessage);
                Logger.Error(outputMessage);
                return false;
            }

            // With cleanTargetBeforeCopy true, an existing backup folder is deleted and replaced.
            // On failure, outputMessage holds whatever SaveAsSolution set.
            if (SaveAsSolution(source, backupTarget, ref outputMessage, true))
            {
                outputMessage =
                    string.Format(ShellRes.BackupSolutionSuccessfulMessage, backupFolder);
                Logger.Info(outputMessage);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the entire folder of the source solution into the target file's folder, then
        /// renames the files named after the source solution to the target's base name.
        /// outputMessage is assigned only on failure paths, and result stays false whenever an
        /// exception is caught.
        /// </summary>
        public static bool SaveAsSolution(string source, string target, ref string outputMessage, bool cleanTargetBeforeCopy = true)
        {
            bool result = false;
            try
            {
                var sourceDir = new FileInfo(source).Directory;
                var targetDir = new FileInfo(target).Directory;

                if (sourceDir == null)
                {
                    outputMessage =
                     string.Format(ShellRes.SaveAsDirectoryExceptionMessage, source);
                    Logger.Error(outputMessage);
                    return false;
                }

                // These checks apply only when the target folder already exists; a new target
                // folder is created later by CopyAll.
                if (targetDir != null && targetDir.Exists)
                {
                    // The lock test renames the folder away and back. A failure there stops the
                    // method before anything is deleted.
                    if (IsFolderLocked(targetDir))
                    {
                        outputMessage =
                            string.Format(ShellRes.SaveAsSolutionExceptionMessage, target, ShellRes.SaveAsIOExceptionMessage);
                        Logger.ErrorFormat(outputMessage);
                        return false;
                    }

                    // Deletion is skipped when target and source are the same folder (compared
                    // case-insensitively), because deleting it would remove the source before the
                    // copy.
                    if (cleanTargetBeforeCopy && !string.Equals(targetDir.FullName, sourceDir.FullName, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            targetDir.Delete(true); // clean up
                        }
                        catch (Exception ex)
                        {
                            outputMessage =
                                string.Format(ShellRes.SaveAsDeleteTargetFolderExceptionMessage, target, ShellRes.SaveAsIOExceptionMessage);
                            Logger.ErrorFormat("{0}. Details: {1}", outputMessage, ex.Message);
                            return false;
                        }
                    }
                }

                // Copying happens before renaming, so the files renamed afterwards are the copies
                // in the target folder, never the source files.
                SolutionItemsUtil.CopyAll(sourceDir, targetDir);
                // The rename step alone decides the returned result once the copy has succeeded.
                result = RenameSolutionFile(new FileInfo(source), new FileInfo(target), ref outputMessage);
            }
            catch (PathTooLongException ptlex)
            {
                outputMessage =
                    string.Format(ShellRes.SaveAsSolutionExceptionMessage, target, ShellRes.SaveAsPathTooLongExceptionMessage);
                Logger.ErrorFormat("{0}. Details: {1}", outputMessage, ptlex.Message);
            }
            catch (IOException ioex)
            {
                outputMessage =
                    string.Format(ShellRes.SaveAsSolutionExceptionMessage, target, ShellRes.SaveAsIOExceptionMessage);
                Logger.ErrorFormat("{0}. Details: {1}", outputMessage, ioex.Message);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Security and access-denied errors get a fixed localized reason in outputMessage
                // instead of the raw exception text; the raw text still goes to the log.
                if (ex is SecurityException || ex is UnauthorizedAccessException)
                {
                    message = ShellRes.SaveAsSecurityExceptionMessage;
                }

                outputMessage =
                    string.Format(ShellRes.SaveAsSolutionExceptionMessage, target, message);
                Logger.ErrorFormat("{0}. Details: {1}", outputMessage, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// CTW_fForceCreate makes FindToolWindow create the tool window if it does not exist yet.
        /// The pane caption is then overwritten with windowtitle, including when the default null
        /// is passed, and the frame is shown.
        /// </summary>
        public static void ShowMicro800DeviceWindow(string windowtitle = null)
        {
            IVsUIShell shell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (null != shell)
            {
                IVsWindowFrame windowFrame = null;
                shell.FindToolWindow((uint)__VSCREATETOOLWIN.CTW_fForceCreate, ref guidMicro800DeviceWindow, out windowFrame);

                object objpane;
                // The frame's DocView property holds the pane object; only a ToolWindowPane has
                // its caption changed.
                windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out objpane);
                ToolWindowPane pane = objpane as ToolWindowPane;
                if (pane != null)
                {
                    pane.Caption = windowtitle;
                }
                windowFrame.Show();               
            }
        }
        #endregion

        #region Internal and Private Methods


        /// <summary>
        /// Recursive copy of the whole tree. Files overwrite existing ones, and each subdirectory
        /// is created under target before recursing. For a source with a.txt and B\b.txt, target
        /// receives a.txt and B\b.txt, and files already in target that are absent from source are
        /// left in place.
        /// </summary>
        internal static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // Check if the target directory exists, if not, create it.
            Directory.CreateDirectory(target.FullName);

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Copy each file. remove tmp file 
                if (!fi.Name.Equals("UserAccess.CCW.tmp", StringComparison.OrdinalIgnoreCase))
                {
                    Logger.DebugFormat(@"Copying {0}\{1}", target.FullName, fi.Name);
                    fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
                }
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        /// <summary>
        /// Requires the source file to exist and its name to end with ccwsln (case-insensitive).
        /// These two failures return false after logging but leave outputMessage unchanged. Only
        /// the source's base name is used: matching files are renamed inside the target folder, not
        /// the source folder.
        /// </summary>
        internal static bool RenameSolutionFile(FileInfo source, FileInfo target, ref string outputMessage)
        {
            if (!(source.Exists) || target.Directory == null || target.DirectoryName == null)
            {
                Logger.ErrorFormat("{0} is not exist", target);
                return false;
            }

            if (!source.Name.EndsWith("ccwsln", StringComparison.OrdinalIgnoreCase))
            {
                Logger.ErrorFormat("{0} should be a ccwsln file", target);
                return false;
            }

            try
            {
                // Example: source Line1.ccwsln and target Line1_bak.ccwsln rename every Line1.*
                // file in the target folder to Line1_bak plus the same ending. A rename exception
                // is turned into outputMessage and false.
                RenameFilesWithNameStartingWith(Path.GetFileNameWithoutExtension(source.Name), target.DirectoryName, Path.GetFileNameWithoutExtension(target.Name));
                return true;
            }
            catch (Exception ex)
            {
                outputMessage =
                    string.Format(ShellRes.SaveAsRenameSolutionExceptionMEssage, target.DirectoryName, ex.Message);
                Logger.Error(outputMessage);
            }

            return false;
        }

        /// <summary>
        /// The pattern startsWith + ".*" selects files whose names begin with the base name and a
        /// dot. The rest of the name after the base, including the dot, is kept: Line1.ccwsln
        /// becomes Line1_bak.ccwsln. File.Move throws when a destination already exists, which
        /// stops the loop part way.
        /// </summary>
        public static void RenameFilesWithNameStartingWith(string startsWith, string path, string renameTo)
        {
            foreach (string file in Directory.EnumerateFiles(path, startsWith + ".*"))
            {
                var extension = Path.GetFileName(file).Remove(0, startsWith.Length);
                var fileDest = Path.Combine(path, renameTo + extension);
                File.Move(file, fileDest);
            }
        }

        /// <summary>
        /// Wraps DTE as an OLE IServiceProvider, or returns null when DTE is unavailable. The
        /// caller owns the returned provider and disposes it, as GetAcfSolution does.
        /// </summary>
        public static ServiceProvider GetServiceProvider()
        {
            DTE2 dte2 = Package.GetGlobalService(typeof(DTE)) as DTE2;
            if (null != dte2)
            {
                return new ServiceProvider(dte2 as IServiceProvider);
            }
            return null;
        }

        /// <summary>
        /// Gets the current solution Project System solution.
        /// </summary>
        /// <returns>IAcfSolution.</returns>
        public static IAcfSolution GetAcfSolution()
        {
            // The wrapper is disposed when the method returns, while the service object obtained
            // from it is returned to the caller. A null provider is allowed by the using block and
            // yields null.
            using (ServiceProvider serviceProvider = GetServiceProvider())
            {
                return serviceProvider != null ? serviceProvider.GetService(typeof(IAcfSolution)) as IAcfSolution : null;
            }
        }

        /// <summary>
        /// Same lookup as GetAcfSolution, but for the IAcfSolution2 service.
        /// </summary>
        public static IAcfSolution2 GetAcfSolution2()
        {
            using (ServiceProvider serviceProvider = GetServiceProvider())
            {
                return serviceProvider != null ? serviceProvider.GetService(typeof(IAcfSolution2)) as IAcfSolution2 : null;
            }
        }

        public static bool IsSolutionOpen()
        {
            DTE dte2 = Package.GetGlobalService(typeof(DTE)) as DTE;
            // False when DTE or its Solution is missing; otherwise the Solution's IsOpen flag.
            return null == dte2 || null == dte2.Solution ? false : dte2.Solution.IsOpen;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is debugging.
        /// </summary>
        public static bool IsDebugging()
        {
            // Two independent sources are checked: the DTE debugger in any mode other than design,
            // and the DebuggerListener singleton in any mode other than design. Either one alone
            // makes the result true.
            var ret = false;
            DTE2 dte2 = Package.GetGlobalService(typeof(DTE)) as DTE2;
            if (dte2 != null && dte2.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode)
            {
                ret = true;
            }

            if (DebuggerListener.Instance.DebugMode != AcfDBGMODE.DBGMODE_Design)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// Determines whether a project or projects are downloading within this solution, or not.
        /// </summary>
        /// <returns><c>true</c> if are downloading; otherwise, <c>false</c>.</returns>
        public static bool IsDownloading()
        {
            // Only online session managers of the concrete AcfOnlineSessionManager type are
            // consulted. Projects whose manager is null or another type count as not downloading.
            IAcfSolution solution = GetAcfSolution();
            if (null != solution)
            {
                foreach (IAcfProject project in solution.Projects)
                {
                    IAcfCamProject camProject = project.CamProject;
                    if (null != camProject)
                    {
                        AcfOnlineSessionManager onlineSessionMgr = camProject.OnlineSessionManager as AcfOnlineSessionManager;

                        if (null != onlineSessionMgr && onlineSessionMgr.IsDownloading)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool IsBuildingContext()
        {
            // Resolves the SolutionBuilding UI context to a cookie and asks whether it is active.
            // A failed cookie lookup yields false, and only a pfActive value of exactly 1 counts
            // as building.
            if (MonitorService != null)
            {
                uint pdwCookie;
                Guid context = VSConstants.UICONTEXT_SolutionBuilding;
                if (MonitorService.GetCmdUIContextCookie(ref context, out pdwCookie) == VSConstants.S_OK)
                {
                    int pfActive;
                    MonitorService.IsCmdUIContextActive(pdwCookie, out pfActive);

                    if (pfActive == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool CreateEmptySolution(string projectName)
        {
            // The solution folder is the default directory plus projectName; CreateSolution then
            // combines it with projectName again for the permission check. With default
            // C:\Docs\CCW and name Line1, the location is C:\Docs\CCW\Line1. Only S_OK counts as
            // success.
            var solutionName = Path.Combine(GetDefaultDirectory(), projectName);
            if (CreateSolution(solutionName, projectName, 0) == VSConstants.S_OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create a solution given a directory and solution name.  Solution is the Microsoft term,
        /// this method will create a new solution folder
        /// </summary>
        public static int CreateSolution(string lpszLocation, string lpszName, uint grfCreateFlags = 0)
        {
            int retValue = VSConstants.S_OK;

            try
            {
                // Directory-creation errors are only logged at debug level; the permission check
                // and the shell call still run.
                if (!Directory.Exists(lpszLocation))
                {
                    Directory.CreateDirectory(lpszLocation);
                }
            }
            catch (Exception e)
            {
                Logger.DebugFormat("Exception creating project directory.{0}", e);
            }

            string projectLocation = Path.Combine(lpszLocation, lpszName);
            // Access is requested for the combined location\name path. When it is denied, an error
            // box is shown and E_ACCESSDENIED is returned without calling the shell.
            bool projectAllowed = Permission.RequestSlnAccess(projectLocation);
            
            if (projectAllowed)
            {
                // bring in the loaded service
                IVsSolution shellSolution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                // The shell's HRESULT is returned unchanged; grfCreateFlags is passed through and
                // defaults to 0.
                retValue = shellSolution.CreateSolution(lpszLocation, lpszName, grfCreateFlags);
            }
            else
            {
                const string TitleText = "Connected Components Workbench";
                MessageBox.Show(
                    string.Format(ShellRes.CmdPackageOpenSolutionErrorMessage, projectLocation),
                    TitleText,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                retValue = VSConstants.E_ACCESSDENIED;
            }
            
            return retValue;
        }

        /// <summary>
        /// Reads DefaultNewProjectLocation from the shell's user-settings registry root; a missing
        /// or empty value falls back to the Personal folder plus \CCW. Unlike
        /// ReadRegistryForDefaultProjectLocation, exceptions propagate to the caller.
        /// </summary>
        public static string GetDefaultDirectory()
        {
            using (var ccwRoot = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                var location = (string)ccwRoot.GetValue("DefaultNewProjectLocation");

                if (string.IsNullOrEmpty(location))
                {
                    location = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CCW";
                }

                return location;
            }
        }

        /// <summary>
        /// This method reads the default directory location to create a new project from 
        /// the user settings registry root, value "DefaultNewProjectLocation"
        /// </summary>
        public static string ReadRegistryForDefaultProjectLocation()
        {
            string location;

            try
            {
                const string KEY_DEFAULT_PATH = "DefaultNewProjectLocation";

                using (RegistryKey ccwRoot = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    location = (string)ccwRoot.GetValue(KEY_DEFAULT_PATH);

                    if (String.IsNullOrEmpty(location))
                    {
                        location = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CCW";
                    }
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("SolutionItemUtil.ReadRegistryForDefaultProjectLocation: Unexpected Exception", e);
                // Any exception, such as a non-string registry value failing the cast, yields an
                // empty string instead of a path.
                return string.Empty;
            }
            return location;
        }

        /// <summary>
        /// Get latest project folder.
        /// </summary>
        public static string GetLatestProjectFolder(string projectsLocation)
        {
            // Returns only the folder name, such as Project3 when Project1 and Project2 already
            // exist under projectsLocation.
            return GetLatestUniqueFolder(projectsLocation, "Project");
        }

        public static bool IsDeviceAlreadyPresent(string camProjectType)
        {
            IAcfSolution acfsolution = GetAcfSolution();
            // A missing project-system solution gives the same false as finding no matching
            // project.
            if (acfsolution == null)
            {
                return false;
            }

            // Matching uses the full runtime type name of the CamProject, e.g.
            // "SELDALOR.Micro800CamLibrary.Micro800CamLibrary", compared with case; a project with a
            // null CamProject does not match.
            return acfsolution.Projects.Where(prj => prj.CamProject != null && (prj.CamProject).GetType().ToString().Equals(camProjectType)).Any();
        }

        /// <summary>
        /// Get the number of Cam project with same type.
        /// </summary>
        public static int GetNumOfCamProjectWithSameType(string camProjectType)
        {
            IAcfSolution acfsolution = GetAcfSolution();
            if (acfsolution == null)
            {
                return 0;
            }

            // Uses the same case-sensitive full-type-name match as IsDeviceAlreadyPresent, so 0
            // means either no solution or no match.
            return acfsolution.Projects.Where(prj => prj.CamProject != null && (prj.CamProject).GetType().ToString().Equals(camProjectType)).Count();
        }

        /// <summary>
        /// Get the Configuration number within one Cam project.
        /// </summary>
        public static int GetConfigNumberWithInOneCamProject(string camProjectType)
        {
            IAcfSolution acfsolution = GetAcfSolution();
            if (acfsolution == null)
            {
                return 0;
            }

            // Only the first project of the given type is inspected. If its CamProject is an
            // Isa5Library, the count of its Libraries is returned; otherwise the result is 0.
            IAcfProject camProject = acfsolution.Projects.Where(prj =>
                prj.CamProject != null && (prj.CamProject).GetType().ToString().Equals(camProjectType)).FirstOrDefault();

            if (camProject == null)
            {
                return 0;
            }

            Isa5Library isa5Lib = camProject.CamProject as Isa5Library;
            if (isa5Lib != null)
            {
                return isa5Lib.Libraries.Count();
            }
            return 0;
        }
        /// <summary>
        /// Returns true when every project is a trending project. A solution with 0 projects gives
        /// true, while 2 trending projects plus 1 other give 3 != 2 and false. With no
        /// project-system solution the result is false.
        /// </summary>
        public static bool IsSolutionEmpty()
        {
            IAcfSolution acfsolution = GetAcfSolution();
            if (acfsolution == null)
            {
                return false;
            }
            int trendProject = 0;
            foreach (IAcfProject project in acfsolution.Projects)
            {
                if (project.CamProject is ITrendingProject)
                {
                    trendProject++;
                }
            }
            return acfsolution.Projects.Count == trendProject;
        }
        /// <summary>
        /// Used to check if atleast on trending project is exist
        /// </summary>
        public static bool IsExistTrendProject()
        {
            IAcfSolution acfsolution = GetAcfSolution();
            if (acfsolution == null)
            {
                return false;
            }
            // Stops at the first project whose CamProject implements ITrendingProject; a null
            // CamProject fails the 'is' test.
            foreach (IAcfProject project in acfsolution.Projects)
            {
                if (project.CamProject is ITrendingProject)
                {
                    return true;
                }
            }
            return false;
        }

        #region Private Methods
        /// <summary>
        /// Probes prefix1, prefix2 and so on under location, returning the first name that does not
        /// exist as a directory: with Project1 and Project2 present and prefix Project, it yields
        /// Project3. With returnFolderNameOnly false, the full path is returned. Any exception
        /// yields an empty string.
        /// </summary>
        private static string GetLatestUniqueFolder(string location, string prefix, bool returnFolderNameOnly = true)
        {
            try
            {
                int i = 1;
                string projBaseName;

                while (true)
                {
                    projBaseName = prefix + i;
                    if (!Directory.Exists(Path.Combine(location, projBaseName)))
                    {
                        break;
                    }
                    i++;
                }

                return returnFolderNameOnly ? projBaseName : Path.Combine(location, projBaseName);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("SolutionItemUtil.GetLatestUniqueFolder: Unexpected Exception {0}", e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Tests for a lock by renaming the folder to a free sibling name and back. For
        /// C:\Work\Line1_bak, the temporary name is C:\Work\Line1_bak1 or the next free number. A
        /// failed move in either direction counts as locked, and missing or root folders count as
        /// not locked.
        /// </summary>
        private static bool IsFolderLocked(DirectoryInfo folder)
        {
            if (folder == null || !folder.Exists)
            {
                return false;
            }

            if (folder.Parent == null)
            {
                return false;
            }

            var newFolder = GetLatestUniqueFolder(folder.Parent.FullName, folder.Name, false);

            var locked = false;
            try
            {
                Directory.Move(folder.FullName, newFolder);
            }
            catch (Exception ex)
            {
                locked = true;
                Logger.ErrorFormat("Unable to rename the folder {0}. The folder is in used by other process or user or no permission. \nException: {1}", folder.FullName, ex);
            }
            finally
            {
                // The rename-back runs in finally so the folder is restored even when later code
                // depends on it; the Exists check skips the move when the first rename did not
                // happen.
                try
                {
                    if (Directory.Exists(newFolder))
                    {
                        Directory.Move(newFolder, folder.FullName);
                    }
                }
                catch (Exception ex)
                {
                    locked = true;
                    Logger.ErrorFormat("Unable to rename back the folder to {0}. \nException: {1}", folder.FullName, ex);
                }
            }

            return locked;
        }

        /// <summary>
        /// Gets the solution full path.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetSolutionPath()
        {
            // Reads the Path property from the DTE solution's Properties collection. Returns null
            // when no Solution2 is available or the value is not a string.
            Solution2 solution = GetSolution2();
            if (solution != null)
            {
                return solution.Properties.Item("Path").Value as string;
            }

            return null;
        }

        /// <summary>
        /// Gets the solution directory path.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetSolutionDirectory()
        {
            string solutionPath = GetSolutionPath();

            if (solutionPath != null)
            {
                // The folder holding the solution file, for example C:\Work\Line1 for
                // C:\Work\Line1\Line1.ccwsln.
                return Path.GetDirectoryName(solutionPath);
            }

            return null;
        }

        /// <summary>
        /// Gets the interface to the solution by DTE2.
        /// </summary>
        /// <returns>Solution2.</returns>
        public static Solution2 GetSolution2()
        {
            Solution2 solution = null;

            // Solution2 comes from casting DTE's Solution; the result is null when DTE is missing
            // or the cast fails.
            DTE dte2 = Package.GetGlobalService(typeof(DTE)) as DTE;
            if (dte2 != null)
            {
                solution = dte2.Solution as Solution2;
            }
            return solution;
        }

        /// <summary>
        /// Closes the solution.
        /// </summary>
        public static void CloseSolution()
        {
            Solution2 solution = GetSolution2();
            if (solution != null)
            {
                // Close(true) has DTE save before closing. Unlike CloseSolutionPromptSaveIfDirty,
                // there is no debugging check and no prompt.
                solution.Close(true);
            }
        }


        /// <summary>
        /// Gets a list of projects in the solution.
        /// </summary>
        /// <returns>List&lt;System.String&gt;.</returns>
        public static List<string> GetProjectList()
        {
            // Returns null, not an empty list, when no Solution2 is available; otherwise it
            // returns each project's UniqueName in enumeration order.
            Solution2 solution = GetSolution2();
            if (solution != null)
            {
                List<string> list = new List<string>();
                foreach (Project prj in solution.Projects)
                {
                    list.Add(prj.UniqueName);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Adds a project to solution.
        /// </summary>
        /// <param name="prjFile">The PRJ file.</param>
        public static void AddProjectToSolution(string prjFile)
        {
            if (GetSolution2() != null)
            {
                // Exclusive false adds the project to the currently open solution instead of
                // opening it in a new one.
                GetSolution2().AddFromFile(prjFile, false);
            }
        }

        /// <summary>
        /// Removes the controller project in solution.
        /// </summary>
        public static void RemoveControllerProjectInSolution()
        {
            Solution2 solution = GetSolution2();
            if (solution != null)
            {
                // Removes only the first project whose UniqueName contains the controller text (a
                // case-sensitive substring match). It returns at once, so enumeration does not
                // continue over a collection that has just changed.
                foreach (Project prj in solution.Projects)
                {
                    if (prj.UniqueName.Contains(ControllerProjectType))
                    {
                        solution.Remove(prj);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the solution with solution path.
        /// </summary>
        /// <param name="solutionPath">The solution path.</param>
        public static int OpenSolution(string solutionPath)
        {
            // Returns E_FAIL when the file does not exist or the IVsSolution2 service is
            // unavailable; otherwise it returns the shell's HRESULT from OpenSolutionFile with no
            // flags.
            var result = VSConstants.E_FAIL;
            var file = new FileInfo(solutionPath);
            if (file.Exists)
            {
                IVsSolution2 vsSolution = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution2;
                if (null != vsSolution)
                {
                    result = vsSolution.OpenSolutionFile(0, solutionPath);
                }
            }
            return result;
        }

        /// <summary>
        /// Determines whether solution is busy by some operations.
        /// </summary>
        public static bool IsSolutionBusy()
        {
            // Evaluated left to right with short-circuiting: the build context first, then
            // download sessions, then debug modes.
            return IsBuildingContext() || IsDownloading() || IsDebugging();
        }

        /// <summary>
        /// Is Micro800 project selected 
        /// </summary>
        public static bool IsMicro800Project(IAcfCamProject camproject)
        {
            // Compares the CamProject's full runtime type name exactly and case-sensitively;
            // camproject must not be null.
            if (camproject.GetType().ToString().Equals("SELDALOR.Micro800CamLibrary.Micro800CamLibrary"))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Determines compatibility of CCW version with the current solution 
        /// </summary>
        public static string CheckForUnsupportedDevices()
        {
            // Builds one line per uninstalled product, each being "- " plus a localized device
            // name and a newline, one entry for every matching project. An empty string results
            // when everything is installed, when the catalog service is missing, or when any
            // exception occurs, so callers cannot tell these cases apart.
            string unsupportedDeviceStr = string.Empty;

            try
            {
                ICatalogService catalogService = Package.GetGlobalService(typeof(SCatalogService)) as ICatalogService;
                var solutionPath = SolutionItemsUtil.GetSolutionDirectory();

                if(catalogService != null)
                {
                    foreach (EnvDTE.Project project in SolutionItemsUtil.GetSolution2().Projects)
                    {
                        // Only the last folder name in the project's UniqueName is used, combined
                        // with the solution directory. Projects whose folder is absent on disk are
                        // skipped.
                        var uniqueName = new FileInfo(project.UniqueName);
                        if (uniqueName.Directory != null)
                        {// Directory name is controller name
                            string prjDir = Path.Combine(solutionPath, uniqueName.Directory.Name);

                            if (Directory.Exists(prjDir))
                            {
                                // Project.Name is matched exactly against the type constants; a
                                // name matching none of them adds nothing.
                                if (project.Name.Equals(GraphicTerminalsProjectType))
                                {
                                    if (!catalogService.IsProductInstalled(CCWProductEnum.GraphicTerminal))
                                    {
                                        unsupportedDeviceStr += "- " + ShellRes.GraphicTerminal + Environment.NewLine;
                                    }
                                }
                                else if (project.Name.Equals(ControllerProjectType))
                                {
                                    if (!catalogService.IsProductInstalled(CCWProductEnum.Controller))
                                    {
                                        unsupportedDeviceStr += "- " + ShellRes.Controller + Environment.NewLine;
                                    }
                                }
                                else if (project.Name.Equals(DrivesProjectType))
                                {
                                    if (!catalogService.IsProductInstalled(CCWProductEnum.Drives))
                                    {
                                        // An uninstalled drives product is reported only when the
                                        // library file exists and its first line is non-empty, so
                                        // a drives project with an empty library file raises no
                                        // entry.
                                        FileInfo drivesProjectFile = new FileInfo(Path.Combine(prjDir, DrivesLibraryFile));
                                        if (drivesProjectFile.Exists)
                                        {
                                            using (StreamReader readFile = drivesProjectFile.OpenText())
                                            {
                                                if (!string.IsNullOrEmpty(readFile.ReadLine()))
                                                    unsupportedDeviceStr += "- " + ShellRes.Drive + Environment.NewLine;
                                            }
                                        }
                                    }
                                }
                                else if (project.Name.Equals(SafetyProjectType))
                                {
                                    if (!catalogService.IsProductInstalled(CCWProductEnum.Safety))
                                    {
                                        unsupportedDeviceStr += "- " + ShellRes.Safety + Environment.NewLine;
                                    }
                                }
                                else if (project.Name.Equals(LightCurtainProjectType))
                                {
                                    if (!catalogService.IsProductInstalled(CCWProductEnum.LightCurtain))
                                    {
                                        unsupportedDeviceStr += "- " + ShellRes.Safety + Environment.NewLine;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception discards the entries collected so far and returns an empty string.
                unsupportedDeviceStr = string.Empty;
                Logger.ErrorFormat("Failed checking for unsupported devices", e);
            }

            return unsupportedDeviceStr;
        }


        /// <summary>
        /// Get the list of installed products
        /// </summary>
        private static ReadOnlyCollection<InstalledProduct> GetInstalledProducts()
        {
            // Returns null when the catalog service is unavailable; IsDeviceSupported treats that
            // as unsupported.
            ICatalogService catalogService = Package.GetGlobalService(typeof(SCatalogService)) as ICatalogService;
            if (catalogService != null)
            {
                return catalogService.InstalledProducts;
            }
            return null;
        }

        /// <summary>
        /// Check whether trend is supporting or not
        /// </summary>
        public static bool IsTrendSupported()
        {
            // True only when the catalog service exists and has at least one trend catalog
            // provider.
            ICatalogService catalogService = Package.GetGlobalService(typeof(SCatalogService)) as ICatalogService;

            if (catalogService != null
                && catalogService.TrendCatalogProviders != null
                && catalogService.TrendCatalogProviders.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Query to install the supported device products
        /// </summary>
        public static bool IsDeviceSupported(string projectUniqueFileName)
        {
            ReadOnlyCollection<InstalledProduct> instProdList = GetInstalledProducts();
            if (instProdList == null)
            {
                return false;
            }

            
            // Exact, case-sensitive match against each installed product's ProjectUniqueName; an
            // empty product list gives false.
            return instProdList.Any(x => x.ProjectUniqueName.Equals(projectUniqueFileName));
        }
        
        #endregion

        #endregion

        /// <summary>
        /// Tool window id passed by ref to FindToolWindow in ShowMicro800DeviceWindow; a ref
        /// argument must be a variable, which this static field provides.
        /// </summary>
        static Guid guidMicro800DeviceWindow = new Guid("78188AE3-316D-4a6b-8AD1-D985B7B8D0ED");
    }
}
