using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Core.Globalization;
using SELDALOR.ShellInterop;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Wires the Recent Projects menu commands to a registry-backed list and keeps the recent
    /// connection lists.
    /// </summary>
    public static class MRUItemsUtil
    {
        private const string guidCCW_Shell_FileRecentProjectsCmdSet = "218210f7-9410-4770-a3c4-16a49C525ad0";
        private const uint cmdidFileRecentProjectsCmd = 0x0105;
        /// <summary>
        /// Found in Shell\Proj\src\package\GlobalCmds.vsct
        /// </summary>
        private const int baseMRUID = 0x0500;
        private const int maxMruItemsToDisplay = 6; 

        /// <summary>
        /// Helper class to manage Recent Projects list
        /// </summary>
        private static MruList m_mruList;

        /// <summary>
        /// This method to initialize each of the MRU command, with GUID and ID for each command
        /// </summary>
        /// <param name="mcs"></param>
        public static void InitMRUMenu(OleMenuCommandService mcs)
        {
            InitializeMRUList();
            // 24 command ids, baseMRUID to baseMRUID+23, match the 24-entry capacity given to the
            // MruList below.
            for (int i = 0; i < 24; i++)
            {
                CommandID mruItemCmdID = new CommandID(new Guid(guidCCW_Shell_FileRecentProjectsCmdSet), baseMRUID + i);
                OleMenuCommand menuItem = new OleMenuCommand(new EventHandler(OnMRUExec), mruItemCmdID);
                menuItem.BeforeQueryStatus += OnMRUQueryStatus;
                mcs.AddCommand(menuItem);
            }
        }

        /// <summary>
        /// Initializes the MRUList to read/write to the registry
        /// </summary>
        private static void InitializeMRUList()
        {
            if (m_mruList == null)
            {
                // The registry root name includes the hive prefix; everything up to the first
                // backslash is cut, so MruList gets a path relative to the hive.
                string regPath = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings).Name + "\\ProjectMRU";
                int removeHKeyCU = regPath.IndexOf('\\');
                m_mruList = new MruList(regPath.Substring(removeHKeyCU + 1), 24);
            }

            // Reloads on every init, even when the list already exists, so changes written by
            // other instances are picked up.
            m_mruList.LoadFromRegistry();
        }

        /// <summary>
        /// This method handles the before query of each MRU List item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnMRUQueryStatus(object sender, EventArgs e)
        {
            // The registry setting is reread on each query. Zero, negative or missing values fall
            // back to 6. GetValue returning a non-int would throw on the cast.
            m_MruItemsToDisplay = maxMruItemsToDisplay;
            using (RegistryKey clientRoot = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            using (RegistryKey generalSettings = clientRoot.OpenSubKey("General", false))
            {
                int configuredMruItems = generalSettings != null ? (int)generalSettings.GetValue("MRUListItemCount", maxMruItemsToDisplay) : maxMruItemsToDisplay;
                if (configuredMruItems > 0)
                {
                    m_MruItemsToDisplay = configuredMruItems;
                }
            }

            var menuItem = sender as OleMenuCommand;
            if (menuItem != null)
            {
                // The command id maps to a list slot; for example id 0x0502 gives index 2.
                var index = menuItem.CommandID.ID - baseMRUID;
                if (index >= 0 && index < m_mruList.Count && index < m_MruItemsToDisplay)
                {
                    menuItem.Visible = true;
                    menuItem.Text = m_mruList[index];

                    // if solution (from current instance) open, should be enable load of MRU solutions
                    menuItem.Enabled = !SolutionItemsUtil.IsBuildingContext() &&
                        !SolutionItemsUtil.IsDebugging() &&
                        !SolutionItemsUtil.IsDownloading();
                }
                else
                {
                    menuItem.Visible = false;
                }
            }
        }

        /// <summary>
        /// Method executed for each menu item. Opens a Solution if possible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnMRUExec(object sender, EventArgs e)
        {
            var menuItem = sender as OleMenuCommand;
            if (menuItem != null)
            {
                int index = menuItem.CommandID.ID - baseMRUID;
                // Not checked against the display limit, since hidden items cannot be invoked.
                if (index >= 0 && index < m_mruList.Count)
                {
                    var fileName = m_mruList[index];
                    // Stays E_FAIL when the file is missing, which leads to the remove prompt
                    // below.
                    int hr = VSConstants.E_FAIL;

                    var file = new FileInfo(fileName);
                    if (file.Exists)
                    {
                        var solution = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution2;
                        hr = solution.OpenSolutionFile(0, fileName);
                    }

                    if (hr != VSConstants.S_OK || !SolutionItemsUtil.IsSolutionOpen())
                    {
                        // E_ABORT means the user cancelled, so the entry is kept and no prompt is
                        // shown.
                        if (hr == VSConstants.E_ABORT)
                        {
                            // either the solution load cancelled, either the current solution could not be closed
                            return;
                        }
                        else
                        {
                            var msgBoxResult = MessageBox.Show(string.Format(SELDALOR.Core.Globalization.ShellRes.CmdPackageRemoveMruItemPromptMessage, fileName), "Connected Components Workbench", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (msgBoxResult == DialogResult.No)
                            {
                                return;
                            }

                            // otherwise, the project should be removed from MRU
                            m_mruList.Remove(fileName);
                            // Saving then reloading keeps the in-memory list in step with what the
                            // registry actually holds.
                            m_mruList.SaveToRegistry();
                            m_mruList.LoadFromRegistry();
                        }
                    }
                    else
                    {
                        // add it to MRU List
                        AddToMRUList(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Add an item to MRU List
        /// </summary>
        /// <param name="itemToAdd"></param>
        public static void AddToMRUList(string itemToAdd)
        {
            // Ignored before InitMRUMenu has created the list or for empty input.
            if ((m_mruList != null) && (!string.IsNullOrEmpty(itemToAdd)))
            {
                m_mruList.Add(itemToAdd);
                m_mruList.SaveToRegistry();
                m_mruList.LoadFromRegistry();
            }
        }

        /// <summary>
        /// Removes an item from the MRU List
        /// </summary>
        /// <param name="itemToRemove"></param>
        /// <returns></returns>
        public static bool RemoveFromMruList(string itemToRemove)
        {
            bool retValue = false;
            if ((m_mruList != null) && (!string.IsNullOrEmpty(itemToRemove)))
            {
                retValue = m_mruList.Remove(itemToRemove);
                m_mruList.SaveToRegistry();
                m_mruList.LoadFromRegistry();
            }

            return retValue;
        }

        public static List<string> GetMruList()
        {
            // Always capped at 6, whatever MRUListItemCount says. Throws if called before the list
            // is initialized.
            return m_mruList.Take(maxMruItemsToDisplay).ToList();
        }

        #region Recent Connection List Methods

        /// <summary>
        /// One connection history per network edition, each kept under its own key and limited to 6
        /// entries.
        /// </summary>
        private static MruList mruRecentConnectionWithRslcList = new MruList("SOFTWARE\\TorvaZa\\CCW\\MRU", 6);
        private static MruList mruRecentConnectionWithFtlList = new MruList("SOFTWARE\\TorvaZa\\CCW\\MRU_FTL", 6);

        /// <summary>
        /// Gets the Recent Connection List.
        /// Note: This method gets the Registry Value each time it is invoked. 
        /// </summary>
        /// <returns></returns>
        public static List<string> GetRecentConnections()
        {
            // Returns an empty list rather than null when no edition is selected.
            MruList currentMruList = GetCurrentMruList();
            if (currentMruList == null)
            {
                return new List<string>();
            }
            currentMruList.LoadFromRegistry();
            return currentMruList.ToList();
        }

        /// <summary>
        /// Adds the Connection name to the Recent Connection List.
        /// </summary>
        /// <param name="connectionPath">Path of the Connection file (*.acd file)</param>
        public static void AddToRecentConnectionsList(string connectionPath)
        {
            MruList currentMruList = GetCurrentMruList();

            if (currentMruList != null)
            {
                // Loads before adding so entries written elsewhere are merged instead of
                // overwritten on save.
                currentMruList.LoadFromRegistry();
                currentMruList.Add(connectionPath);
                currentMruList.SaveToRegistry();
            }
        }

        /// <summary>
        /// Retrieves the currently selected Mru List based on the Settings.xml property
        /// </summary>
        /// <returns></returns>
        public static MruList GetCurrentMruList()
        {
            if (PreferencesRSLinxEdition.GetCurrentRSLinxEdition() == RSLinxEdition.RSLC)
            {
                return mruRecentConnectionWithRslcList;
            }
            else if (PreferencesRSLinxEdition.GetCurrentRSLinxEdition() == RSLinxEdition.FTL)
            {
                return mruRecentConnectionWithFtlList;
            }

            // If no Edition is selected then return null
            return null;
        }

        #endregion Recent Connlection List Methods

        private static int m_MruItemsToDisplay = 6;
    }
}
