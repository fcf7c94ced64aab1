/*
 * Adds a confirmation step before Clean and Rebuild in a Visual Studio project configuration, and
 * manages the password of a Jet .mdb database together with a db.ini file kept beside it.
 * StartClean and StartBuild both go through ContinueToRebuildOrClean. That method reads the IDE's
 * Projects/Build option for the operation and, unless the option is "True", asks the user with a
 * Yes/No box; a No answer cancels the operation. SetPasswordOnMdb rewrites the database password
 * through DAO and then writes or deletes db.ini, and ReadDbIni reads back the DA= value stored
 * there.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Shell.Interop;
using DAO;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Project;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// Build configuration whose clean and rebuild paths may stop on a user prompt, while plain
    /// builds go straight to Build.
    /// </summary>
    public class Isa5BuildableProjectConfiguration : BuildableProjectConfiguration
    {
        public Isa5BuildableProjectConfiguration(ProjectConfiguration config)
            : base(config)
        {
        }

        /// <summary>
        /// Returns 0 without cleaning when the user declines, so a cancelled clean is reported the
        /// same way as a started one.
        /// </summary>
        public override int StartClean(IVsOutputWindowPane pIVsOutputWindowPane, uint options)
        {
            if (!ContinueToRebuildOrClean(false))
            {
                return 0;
            }

            return base.StartClean(pIVsOutputWindowPane, options);
        }

        /// <summary>
        /// Returns false only when the user answers No. A disabled confirmation flag, a missing
        /// DTE, a missing Projects/Build property set or a stored "True" option all let the
        /// operation continue. bRebuild selects both the option name and the base-class flag that
        /// switches the whole check on.
        /// </summary>
        private bool ContinueToRebuildOrClean(bool bRebuild)
        {
            var strItemName = "DontAskBeforeClean";
            var bIsOperationToBeConfirmed = CleanEnabled;

            if (bRebuild)
            {
                strItemName = "DontAskBeforeRebuild";
                bIsOperationToBeConfirmed = RebuildEnabled;
            }

            if (bIsOperationToBeConfirmed)
            {
                var dte = ((HierarchyManager)ProjectMgr).Site.GetService(typeof(SDTE)) as EnvDTE.DTE;
                EnvDTE.Properties props = null;
                // Looking up the Projects/Build property page can throw InvalidCastException,
                // which is treated like a missing page, so no prompt is shown.
                try
                {
                    if (dte != null)
                        props = dte.Properties["Projects", "Build"];
                }
                catch (InvalidCastException)
                {
                    props = null;
                }

                if (props != null)
                {
                    var b = false;
                    // An unknown option name throws ArgumentException, which is handled as "not
                    // set", so the user is asked.
                    try
                    {
                        var prop = props.Item(strItemName);
                        if (prop != null)
                            b = prop.Value.ToString().Equals("True", StringComparison.InvariantCultureIgnoreCase);
                    }
                    catch (ArgumentException)
                    {
                        b = false;
                    }

                    // b is true when the option reads "True" in any letter case, meaning the user
                    // chose not to be asked.
                    if (!b)
                    {
                        var uiShell = ((HierarchyManager)ProjectMgr).Site.GetService(typeof(SVsUIShell)) as IVsUIShell;
                        var g = Guid.Empty;
                        if (uiShell != null)
                        {
                            int result;
                            // Shows the localized LoseOnlineUpdate text with the first button as
                            // default, and result receives the button pressed, compared below with
                            // DialogResult.No (7, the same value as the Win32 IDNO).
                            uiShell.ShowMessageBox(0, ref g, string.Empty, ZalveLia.ObviFen.Build.Globalization.Build.LoseOnlineUpdate, null, 0, OLEMSGBUTTON.OLEMSGBUTTON_YESNO,
                                                   OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_QUERY, 0, out result);

                            if (result == (int)DialogResult.No)
                            {
                                // Before returning false, queues command 0x36A of the standard
                                // VS97 command set with no argument; PostExecCommand posts the
                                // command for later rather than running it at once.
                                uiShell.PostExecCommand(ref _myGuid, 0x36A, 0, ref _myNone);
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// _myNone stays null and is passed by ref as the command argument; _myGuid is a field
        /// because PostExecCommand takes the group GUID by ref.
        /// </summary>
        private object _myNone;
        private Guid _myGuid = VSConstants.GUID_VSStandardCommandSet97;

        /// <summary>
        /// Bit 0x1 of options selects the rebuild path, which asks first and returns 0 without
        /// building if the user declines, while any other options build directly. When a build
        /// runs, the result is 0 if Build returns 1 and 1 for any other value; for example, Build
        /// returning 0 gives 1.
        /// </summary>
        public override int StartBuild(IVsOutputWindowPane pIVsOutputWindowPane, uint options)
        {
            int result = 0;
            if ((options & 0x1) != 0)
            {
                if (ContinueToRebuildOrClean(true))
                {
                    result = (Build(pIVsOutputWindowPane, "ReBuild") == 1 ? 0 : 1);
                }
            }
            else
            {
                result = (Build(pIVsOutputWindowPane, "Build") == 1 ? 0 : 1);
            }
            return result;
        }
    }

    /// <summary>
    /// Static helpers for the password of a Jet database and the db.ini file kept in the same
    /// folder.
    /// </summary>
    internal class Isa5Mdb
    {
        /// <summary>
        /// Set a new password, or remove an existing password, by rewriting the mdb file.
        /// </summary>
        /// <param name="fullPath">the full path of the mdb files</param>
        /// <param name="oldPassword">the previous password</param>
        /// <param name="newPassword">the current password, or null or empty to remove an existing password</param>
        internal static bool SetPasswordOnMdb(string fullPath, string oldPassword, string newPassword)
        {
            bool res = false;
            // Opens the file through a Jet workspace as user admin, exclusively and writable,
            // passing the old password in the connect string.
            var dbEngine = new DBEngineClass();
            Workspace w = dbEngine.CreateWorkspace("", "admin", "", WorkspaceTypeEnum.dbUseJet);
            Database db = w.OpenDatabase(fullPath, true, false, ";pwd=" + oldPassword);

            if (oldPassword == null)
                oldPassword = "";

            // If the change with the given old password raises a COM error, it is tried once more
            // with an empty old password, and a second failure propagates to the caller.
            try
            {
                db.NewPassword(oldPassword, newPassword);
            }
            catch (COMException e)
            {
                Isa5Logger.Logger.Warn("Change password failed. Trying with no old password.", e);
                oldPassword = "";
                db.NewPassword(oldPassword, newPassword);
            }

            db.Close();

            // db.ini sits next to the .mdb. It is removed when the new password is null or empty
            // and otherwise rewritten as an [APP] section with a single DA= line holding the
            // encrypted password. The method returns true only when a directory can be taken from
            // fullPath, even though the password was already changed by then.
            string directoryPath = Path.GetDirectoryName(fullPath);
            if (directoryPath != null)
            {
                string path = Path.Combine(directoryPath, "db.ini");
                if (string.IsNullOrEmpty(newPassword))
                {
                    File.Delete(path);
                }
                else
                {
                    File.WriteAllLines(path, new[] { "[APP]", "DA=" + Isa5PasswordEncryption.EncryptPassword(newPassword.ToCharArray()) });
                }
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Returns the database encrypted password, stored as a key in the 'db.ini' file, at the same location of the fullPath file.
        /// </summary>
        /// <param name="fullPath">the full path of the mdb files</param>
        /// <returns>string.Empty if there is no 'db.ini', or no global password</returns>
        internal static string ReadDbIni(string fullPath)
        {
            // Returns the text after the first line that starts with DA= in any letter case and
            // has something after it, still in encrypted form. For example, lines "[APP]" and
            // "da=Q1" give "Q1", and a bare "DA=" line is skipped.
            var iniPassword = string.Empty;

            string directoryPath = Path.GetDirectoryName(fullPath);
            if (directoryPath != null)
            {
                string path = Path.Combine(directoryPath, "db.ini");
                if (File.Exists(path))
                {
                    var lines = File.ReadAllLines(path);
                    foreach (var line in lines)
                    {
                        if (line.Length > "DA=".Length && string.Compare("DA=", 0, line, 0, "DA=".Length, ignoreCase: true) == 0)
                        {
                            iniPassword = line.Substring("DA=".Length);
                            break;
                        }
                    }
                }
            }
            return iniPassword;
        }
    }
}
