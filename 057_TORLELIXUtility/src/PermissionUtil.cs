/*
 * Wraps two Windows directory operations. The first asks the shell API whether a path is a network
 * path. The second removes a Deny FullControl entry for a folder's owner from that folder's access
 * control list. Errors from the removal are logged and swallowed, so callers get neither a result
 * nor an exception.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using TORLELIX.Logger;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Permission Utility
    /// </summary>
    public static class PermissionUtil
    {
        private static GSRLogger logger_;

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// This Windows shell function reports whether a path string names a network resource.
        /// </summary>
        [DllImport("shlwapi.dll")]
        private static extern bool PathIsNetworkPath(string pszPath);

        /// <summary>
        /// 判断当前文件夹是否在网络上
        /// </summary>
        /// <param name="folderPath">文件夹路径</param>
        /// <returns>true-是；false-否</returns>
        public static bool IsPathOnNetwork(string folderPath)
        {
            return PathIsNetworkPath(folderPath);
        }

        /// <summary>
        /// 移除网络路径的拒绝访问权限
        /// </summary>
        /// <param name="folderPath">文件夹路径</param>
        public static void RemoveDenyPermission(string folderPath)
        {
            if (!string.IsNullOrWhiteSpace(folderPath))
            {
                try
                {
                    var directorySecurity = Directory.GetAccessControl(folderPath);
                    // The rule targets the directory's owner SID, not the current user.
                    var aimIdentity = directorySecurity.GetOwner(typeof(System.Security.Principal.SecurityIdentifier));
                    //需要删除指定组或用户的拒绝访问权限
                    FileSystemAccessRule aimRule = new FileSystemAccessRule(aimIdentity
                        , FileSystemRights.FullControl
                        , AccessControlType.Deny);

                    // RemoveAccessRule changes only the in-memory security object: it takes the
                    // listed rights out of matching Deny entries for that SID and reports whether
                    // any entry matched. So the log line reports that match, not the write that
                    // follows.
                    bool result = directorySecurity.RemoveAccessRule(aimRule);
                    string successInfo = string.Format("Remove the deny access rule from network path {0} {1}", folderPath, result ? "successfully" : "failed");
                    Logger.Info(successInfo);
                    // The ACL is written back even when nothing matched. Writing requires the
                    // right to change the folder's access rules, and any failure falls into the
                    // catch below.
                    Directory.SetAccessControl(folderPath, directorySecurity);
                   
                   
                }
                catch (Exception ex)
                {
                    // Only the message is logged; the exception is not rethrown.
                    Logger.ErrorFormat("Removing the deny access authority occurs exception {0}.", ex.Message);
                }
            }
        }
    }
}
