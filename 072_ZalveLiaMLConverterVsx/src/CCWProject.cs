using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Build.Framework;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Types;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Vsx;
using SELDALOR.AutomationInterface;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using Microsoft.VisualStudio;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Used to create and open CCW Projects/Solutions
    /// </summary>
    public class CCWProject : SCCWProject, ICCWProject, ICCWSolution
    {
        #region Public Methods
        /// <summary>
        /// Create a CCW project with the given name in the give solution folder.
        /// </summary>
        /// <param name="solutionFolderName">Full path to the solution folder that will be used by all projects created in this solution.</param>
        /// <param name="catalogIdName">Project will be created based on this catalog number.</param>
        /// <returns>True if the project was created and opened, false if cancelled or failed.</returns>
        public bool CreateProject(string solutionFolderName, string catalogIdName)
        {
            bool success = true;
            // CloseSolutionPromptSaveIfDirty returns a nonzero value when the user cancels, which
            // aborts the creation.
            int cancel = 0;  // 0: close solution
            
            if (SolutionItemsUtil.IsSolutionOpen())
                cancel = SolutionItemsUtil.CloseSolutionPromptSaveIfDirty();

            if (cancel == 0)
            {
                if (CreateSolutionProject(solutionFolderName, catalogIdName) == null)
                    return false;

                // The solution file is named after the folder, for example C:\CCW\Foo gives
                // C:\CCW\Foo\Foo.ccwsln.
                var solutionName = ValidFileName(Path.GetFileNameWithoutExtension(solutionFolderName));
                var solutionFolder = Path.Combine(Directory.GetParent(solutionFolderName).FullName, solutionName);
                SolutionItemsUtil.OpenSolutionFile(Path.ChangeExtension(Path.Combine(solutionFolder, solutionName), SolutionFileExtention));
                Save();
            }
            else
                success = false; //cancelled

            return success ;
        }

        /// <summary>
        /// Saves the current CCW solution to disk.
        /// </summary>
        public void Save()
        {
            // Get a reference to the IVsUIShell
            var shell = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(SVsUIShell)) as IVsUIShell;

            if (shell == null)
                throw new InvalidOperationException("SvsUIShell service is unavailable.");

            // Send the save solution command to the shell
            object notUsed = new[] {String.Empty};
            // Standard command set GUID; SaveSolution is posted asynchronously, so the save
            // happens after this method returns.
            Guid standardCommandSet2010 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819"); // standard command set 97
            shell.PostExecCommand(ref standardCommandSet2010, (uint)VSConstants.VSStd97CmdID.SaveSolution, 0, ref notUsed);
        }
        #endregion


        #region Private methods

        /// <summary>
        /// CreateSolutionFolder and project only if solutionFolderName and catalogName exist.
        /// </summary>
        /// <param name="solutionFolderName"></param>
        /// <param name="catalogName"></param>
        /// <returns>Solution file that was created, otherwise null.</returns>
        private ICcwMicro800Project CreateSolutionProject(string solutionFolderName, string catalogName)
        {
            ICcwMicro800Project solutionProject = null;
            var solutionName = Path.GetFileNameWithoutExtension(solutionFolderName);
            if (solutionName != null)
            {
                // Characters such as % # ` ; & ' are replaced with '_'; a name left empty throws.
                solutionName = ValidFileName(solutionName);
                if (String.IsNullOrEmpty(solutionName))
                {
                    throw new ArgumentException("solutionFolderName");
                }
                // Only catalog ids in the compatible list are accepted; an unknown one yields null
                // and nothing is created.
                var controller = DeviceCatalog.GetCatalogItems().FirstOrDefault(deviceCatalogItem => deviceCatalogItem.CatalogId == catalogName);
                if (controller != null)
                {
                    var parentFolder = Directory.GetParent(solutionFolderName);
                    // The solution is created in the folder's parent, under the folder's own name.
                    var ccwSolution = AIFactory.Instance.CreateCcwSolution(solutionName, parentFolder.FullName, false);
                    solutionProject = ccwSolution.CreateControllerProject(controller);
                    if (solutionProject == null)
                        DisplayError(UIResources.Output_ErrorCreatingProject);
                    // Closed even when project creation failed; the file is reopened later through
                    // the shell.
                    ccwSolution.Close();
                }
            }

            return solutionProject;
        }

        /// <summary>
        /// Removes invalid characters from a string to make it a valid file name.
        /// </summary>
        public static string ValidFileName(string fileName)
        {
            if (!String.IsNullOrEmpty(fileName))
            {
                fileName = fileName.Replace("%", "_");
                fileName = fileName.Replace("#", "_");
                fileName = fileName.Replace("`", "_");
                fileName = fileName.Replace(";", "_");
                fileName = fileName.Replace("&", "_");
                fileName = fileName.Replace("'", "_");
                return fileName;
            }
            // Null becomes empty, which callers treat as invalid.
            return string.Empty;
        }

        private void DisplayError(string message)
        {
            const string subcategory = null;
            const string code = null;
            const string helpkeyword = null;
            // Reported through the build logger so the error shows in the output window, without
            // file or line position.
            var eventArgs = new BuildErrorEventArgs(null, subcategory, code, 0, 0, 0, 0, message, helpkeyword, "CCWProject");
            Report.GetReporter().LogErrorEvent(eventArgs);
        }

        #endregion
        // Private Methods

        #region CCW project properties

        /// <summary>
        /// Just like new projects in VS, CCW default location is saved in the registry.
        /// </summary>
        public string CcwDefaultNewSolutionFolder
        {
            get
            {
                string path;
                using (var rootkey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    // Read from the user settings registry; missing or empty falls back to
                    // Documents\CCW.
                    path = (string)rootkey.GetValue("DefaultNewProjectLocation");
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        path += (@"\CCW");
                    }
                }
                return path;
            }

            set
            {
                using (var rootkey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    rootkey.SetValue("DefaultNewProjectLocation", value);
                }
            }
        }

        /// <summary>
        /// do not change, it is "ccwsln" unless a newer CCW release breaks backward compatibility
        /// </summary>
        public string SolutionFileExtention
        {
            get { return "ccwsln"; }
        }
        #endregion
        // CCW project properties

        #region SCCWSolution Members
        /// <summary>
        /// Returns the conversion report folder inside the given solution folder, so that all
        /// conversion reports end up in the same folder of the output solution.
        /// </summary>
        public new DirectoryInfo MakeNewConversionReportFolder(string solutionFolder)
        {
            // Only builds the path; the folder is created by MakeNewSolutionFolder.
            var solutionFolderInfo = new DirectoryInfo(Path.Combine(solutionFolder, ConversionReportDecorate.ConversionReportFolder));
            return solutionFolderInfo;
        }

        public string FindANewSolutionFolder(string solutionName)
        {
            var defaultSolutionFolder = CcwDefaultNewSolutionFolder;

            if (!string.IsNullOrEmpty(solutionName))
            {
                // Dots are removed so the folder name is not later read as having an extension by
                // Path.GetFileNameWithoutExtension.
                solutionName = solutionName.Replace(".", string.Empty);
            }

            int indx = 1;
            var baseName = "Project";

            if (!string.IsNullOrEmpty(solutionName))
            {
                baseName = solutionName;
                // A named solution tries its own name first, then Name1, Name2; without a name the
                // search starts at Project1.
                indx = 0;  // "ProjectName" instead of "ProjectName1"
            }
            string name;
            string fullName;
            // Stops at the first folder that does not exist; the check and the later creation are
            // not atomic.
            while (true)
            {
                name = baseName + (indx == 0 ? String.Empty : indx.ToString(CultureInfo.InvariantCulture));
                fullName = Path.Combine(defaultSolutionFolder, name);
                if (!Directory.Exists(fullName))
                    break;
                indx++;
            }

            return fullName;
        }

        public new DirectoryInfo MakeNewSolutionFolder(string solutionName)
        {
            var fullName = FindANewSolutionFolder(solutionName);
            Directory.CreateDirectory(fullName);
            // The report folder is created up front so every conversion report lands inside the
            // new solution.
            Directory.CreateDirectory(Path.Combine(fullName, ConversionReportDecorate.ConversionReportFolder));
            return new DirectoryInfo(fullName);
        }

        #endregion
    }
}
