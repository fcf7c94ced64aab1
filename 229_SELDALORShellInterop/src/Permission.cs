using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SELDALOR.ShellInterop
{
    /// <summary>
    /// Folder write checks, network-location checks, and a single process-wide solution-folder lock
    /// held through an open file stream.
    /// </summary>
    public static class Permission
    {
        #region constants
        public const string LockingFileNameR9 = "~UserAccess~.CCW.tmp";
        public const string LockingFileName = "UserAccess.CCW.tmp";
        #endregion

        #region static variables

        /// <summary>
        /// Holds the exclusive lock on the current solution folder. It is null when no lock is
        /// held.
        /// </summary>
        private static FileStream _fsUserAccess = null;

        #endregion

        #region static properties

        public static bool HaveSlnAccess
        {
            get { return _fsUserAccess != null; }
        }

        #endregion

        #region dll import methods

        [DllImport("shlwapi.dll", EntryPoint = "PathIsNetworkPath")]
        private static extern bool PathIsNetworkPath(string pszPath);

        #endregion



        /// <summary>
        /// Checks if current user has write permissions in folder specified in AppRegUtils.DefaultNewProjectFolder
        /// </summary>
        /// <returns>true if current user has write permissions in folder</returns>
        public static bool HasWritePermissions()
        {
            try
            {
                if (Directory.Exists(AppRegUtils.DefaultNewProjectFolder) == false)
                {
                    return false;
                }
                bool haveAllow = false;
                bool haveDeny = false;
                FileSystemSecurity fsAccRules = Directory.GetAccessControl(AppRegUtils.DefaultNewProjectFolder);
                if (fsAccRules == null)
                {
                    return false;
                }

                AuthorizationRuleCollection rules = fsAccRules.GetAccessRules(true, true, typeof(SecurityIdentifier));
                if (rules == null)
                {
                    return false;
                }
                foreach (FileSystemAccessRule rule in rules)
                {
                    // The rule counts only when its rights contain every bit of this mask.
                    if ((278 & (int)rule.FileSystemRights) == 278)
                    {
                        if ((int)rule.AccessControlType == 0)
                        {
                            //0 from rule.AccessControlType is AccessControlType.Allow
                            haveAllow = true;
                        }
                        else if (rule.AccessControlType == AccessControlType.Deny)
                        {
                            //1 from rule.AccessControlType is AccessControlType.Deny
                            haveDeny = true;
                        }
                    }
                }
                // One matching deny rule overrides any number of allow rules. Only
                // UnauthorizedAccessException is caught, so other I/O errors reach the caller.
                return haveAllow && !haveDeny;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

        }

        public static bool HasWritePermissions(string FolderPath)
        {
            try
            {
                if (Directory.Exists(FolderPath) == false)
                {
                    return false;
                }
                bool haveAllow = false;
                bool haveDeny = false;
                FileSystemSecurity fsAccRules = Directory.GetAccessControl(FolderPath);
                if (fsAccRules == null)
                {
                    return false;
                }

                AuthorizationRuleCollection rules = fsAccRules.GetAccessRules(true, true, typeof(SecurityIdentifier));
                if (rules == null)
                {
                    return false;
                }
                foreach (FileSystemAccessRule rule in rules)
                {
                    // The rule counts only when its rights contain every bit of this mask.
                    if ((278 & (int)rule.FileSystemRights) == 278)
                    {
                        if ((int)rule.AccessControlType == 0)
                        {
                            //0 from rule.AccessControlType is AccessControlType.Allow
                            haveAllow = true;
                        }
                        else if (rule.AccessControlType == AccessControlType.Deny)
                        {
                            //1 from rule.AccessControlType is AccessControlType.Deny
                            haveDeny = true;
                        }
                    }
                }
                // One matching deny rule overrides any number of allow rules.
                return haveAllow && !haveDeny;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

        }

        /// <summary>
        /// Checks if default project path specified in AppRegUtils.DefaultNewProjectFolder is on network path
        /// </summary>
        /// <returns>true if default project path is on network path</returns>
        public static bool IsDefaultPathOnNetwork()
        {
            // Queries the shell's PathIsNetworkPath on the currently configured default
            // new-project folder.
            return PathIsNetworkPath(AppRegUtils.DefaultNewProjectFolder);
        }

        public static bool IsDefaultPathOnNetwork(string FolderPath)
        {
            return PathIsNetworkPath(FolderPath);
        }

        /// <summary>
        /// Requests access to a solution file. Creates a temporary lock file in the solution folder.
        /// </summary>
        /// <param name="slnFileName">The path to the solution file to request access to</param>
        /// <returns>true if access rights granted if file lock successfully created; otherwise, false.</returns>
        public static bool RequestSlnAccess(string slnFileName)
        {
            string fname = Path.Combine(Path.GetDirectoryName(slnFileName), LockingFileName);
            string fnameR9 = Path.Combine(Path.GetDirectoryName(slnFileName), LockingFileNameR9);

            if (_fsUserAccess != null)
            {
                // Re-requesting the folder already locked succeeds without reopening, comparing
                // case-insensitively. A different folder releases and deletes the previous lock
                // first.
                if (_fsUserAccess.Name.ToLower() == fname.ToLower())
                {
                    return true;
                }
                else
                {
                    ReleaseSlnAccess();
                }
            }
            // Ensure that we don't lock out matrix/ccw 9 users
            // Access is exclusive, so test open locking file for matrix9 and close immediately
            try
            {
                if (File.Exists(fnameR9))
                {
                    // Opening with FileShare.None fails while another process holds the other lock
                    // file. The catch then makes the whole request fail. The file is opened only
                    // when it already exists, so no file is created here.
                    File.Open(fnameR9, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None).Close();
                }

                // The stream is kept open so other processes cannot open the same lock file until
                // ReleaseSlnAccess runs.
                _fsUserAccess = File.Open(fname, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                // Flick the hidden attribute on to deter too much prying
                FileAttributes attrs = File.GetAttributes(_fsUserAccess.Name);
                File.SetAttributes(_fsUserAccess.Name, attrs | FileAttributes.Hidden);
            }
            catch (Exception)
            {
                // This also covers a failure in the attribute change. Then the lock just acquired
                // is closed and its file deleted, and the method returns false.
                ReleaseSlnAccess();
            }
            return _fsUserAccess != null;
        }

        /// <summary>
        /// Releases access rights to a solution file.
        /// </summary>
        public static void ReleaseSlnAccess()
        {
            // Safe to call repeatedly. With no lock held, nothing happens.
            if (_fsUserAccess != null)
            {
                // If we have an access file, close and attempt to delete it
                string fname = _fsUserAccess.Name;
                _fsUserAccess.Close();
                // The field is cleared before the delete, so a failing delete still leaves no lock
                // recorded.
                _fsUserAccess = null;
                File.Delete(fname);
            }
        }
    }
}
