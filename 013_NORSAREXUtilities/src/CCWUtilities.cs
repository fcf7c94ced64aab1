using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Core.Authoring;
using NORSAREX.Base;
using NORSAREX.Logger;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace NORSAREX.Utilities
{
    /// <summary>
    /// Useful utilities for CCW software.
    /// </summary>
    public static class CCWUtilities
    {
        /// <summary>
        /// MaxMruItemsToDisplay is a const, so its value is ready here even though it is declared
        /// after these fields.
        /// </summary>
        private static readonly MruList MruRecentConnectionListClassic =
            new MruList(@"SOFTWARE\Fenlevio Automation\CCW\MRU", MaxMruItemsToDisplay);
        private static readonly MruList MruRecentConnectionListRsLe =
            new MruList(@"SOFTWARE\Fenlevio Automation\CCW\MRU_FTL", MaxMruItemsToDisplay);
        private const int MaxMruItemsToDisplay = 6;

        /// <summary>
        /// Picks which registry list is used. Each caller reads IsRsLinxClassic again, so changing
        /// it redirects all later reads and writes.
        /// </summary>
        private static MruList MruRecentConnectionList
        {
            get { return IsRsLinxClassic ? MruRecentConnectionListClassic : MruRecentConnectionListRsLe; }
        }

        public static bool IsRsLinxClassic { get; set; }

        #region Modify CCW settings in the Registry
        public static bool IsLightCurtainSelected()
        {
            IAcfCamProject camproject = ZalveLiaUtil.GetSelectedCamProject();
            // With no selected CAM project, the existence of a Light Curtain node alone counts as
            // selected.
            if (null == camproject)
            {
                if (ZalveLiaUtil.IsLightCurtainNodeExist())
                {
                    return true;
                }

                LcLogger.Debug(typeof (CCWUtilities).ToString(), "Failed to get the selected CAM project.");
                return false;
            }
            if (!ZalveLiaUtil.IsLightCurtainNodeExist())
            {
                return false;
            }
            IAcfProject selProj = ZalveLiaUtil.GetCurrentSelectedProject();
            // With no selected project, the CAM project's runtime type name is compared instead.
            // This is why the type name "NORSAREX.Vsx.LcLibrary" is accepted below.
            string projectName = (null != selProj) ? selProj.Name : camproject.GetType().ToString();

            // Both comparisons ignore case.
            return projectName.EqualsOrdinal("Light Curtain", true) || projectName.EqualsOrdinal("NORSAREX.Vsx.LcLibrary", true);
        }

        /// <summary>
        /// Returns a list of recently connections used. Most used
        /// is the most recent, if it should be supported in the UI.
        /// </summary>
        /// <remarks>Extension of MRU list class to preserve capabilities 
        /// of the list itself, should extension of MRU needed in the future.</remarks>
        public static List<string> GetRecentConnections()
        {
            // Reloads first, so the result reflects writes made since the last load.
            MruRecentConnectionList.LoadFromRegistry();
            return MruRecentConnectionList.ToList();
        }

        public static void AddToRecentConnectionsList(string connectionPath)
        {
            // This property always returns one of two static fields, so this check never fails.
            if (MruRecentConnectionList != null)
            {
                // Load, add, then save, in that order. Saving without loading would overwrite
                // entries stored since the last load, and the list keeps at most
                // MaxMruItemsToDisplay (6) entries.
                MruRecentConnectionList.LoadFromRegistry();
                MruRecentConnectionList.Add(connectionPath);
                MruRecentConnectionList.SaveToRegistry();
            }
        }
        #endregion

        #region Create new solution
        /// <summary>
        /// Read Registry for the stored default project folder location
        /// </summary>
        /// <returns></returns>
        public static string ReadRegistryForDefaultProjectLocation()
        {
            try
            {
                string projectLocation;
                const string DefaultNewProjectLocation = @"DefaultNewProjectLocation";

                using (RegistryKey reg = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    projectLocation = (string)reg.GetValue(DefaultNewProjectLocation);

                    // Unlike DefaultNewProjectFolder, only null or empty falls back to
                    // Documents\CCW here.
                    if (string.IsNullOrEmpty(projectLocation))
                    {
                        projectLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\CCW";
                    }
                }

                return projectLocation;
            }
            catch (Exception ex)
            {
                LcLogger.ErrorFormat("SolutionItemUtil.ReadRegistryForDefaultProjectLocation: Unexpected Exception {0}", ex.Message);
                // An empty string signals failure to callers; they get no exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the latest ndw project location.
        /// </summary>
        public static string GetLatestProjectFolder(string projectsLocation)
        {
            // Returns the name only, for example "Project3" when Project1 and Project2 already
            // exist.
            return GetLatestUniqueFolder(projectsLocation, "Project", true);
        }

        /// <summary>
        /// Get the latest unique project location.
        /// </summary>
        public static string GetLatestUniqueFolder(string location, string prefix, bool returnFolderNameOnly = true)
        {
            try
            {
                // Numbering starts at 1 and takes the first gap. If Project1 and Project3 exist,
                // the result is "Project2".
                int i = 1;
                string folderName;
                while (true)
                {
                    folderName = prefix + i;
                    string pathToCheck = Path.Combine(location, folderName);
                    // Only directories count; a file with the same name does not make the name
                    // taken. The check happens before creation, so another process could take the
                    // name in between.
                    if (!Directory.Exists(pathToCheck))
                    {
                        break;
                    }
                    i++;
                }
                return returnFolderNameOnly ? folderName : Path.Combine(location, folderName);
            }
            catch (Exception ex)
            {
                LcLogger.ErrorFormat("SolutionItemUtil.GetLatestUniqueFolder: Unexpected Exception {0}", ex.Message);
                // An empty string is returned on failure, for example from an invalid path,
                // whatever returnFolderNameOnly is.
                return string.Empty;
            }
        }

        /// <summary>
        /// Create solution
        /// </summary>
        public static int CreateSolution(string lpszLocation, string lpszName, uint grfCreateFlags)
        {
            //create the directory for the solution if it does not exist yet
            try
            {
                if (!Directory.Exists(lpszLocation))
                {
                    Directory.CreateDirectory(lpszLocation);
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged. The solution service is still called and reports its
                // own error code.
                LcLogger.DebugFormat("Exception creating project directory.{0}", ex.Message);
            }

            //call IVsSolution to let it create the sln directory
            IVsSolution vss = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            // Returns S_FALSE when the solution service is unavailable; otherwise the service's
            // HRESULT is passed through.
            return null == vss ? VSConstants.S_FALSE : vss.CreateSolution(lpszLocation, lpszName, grfCreateFlags);
        }
        #endregion
    }
}
