using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Every action is virtual so that tests or other callers can override it instead of touching
    /// dialogs, the disk or the clock.
    /// </summary>
    public class OSFactory
    {
        /// <summary>
        /// Wrapper over OpenFileDialog Interface
        /// </summary>
        /// <param name="filter">file type filter</param>
        /// <returns>selected file path</returns>
        public virtual string GetOpenDialogPath(string filter)
        {
            OpenFileDialog fileBrowser = new OpenFileDialog() { Filter = filter };

            // Cancel or close returns null, so callers must handle null rather than an empty path.
            if (fileBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return null;

            // Surrounding spaces are removed from the chosen path before it is returned.
            return fileBrowser.FileName.Trim();
        }

        /// <summary>
        /// Wrapper over MessageBox Interface
        /// </summary>
        /// <param name="text">Text emssage need to be displayed</param>
        /// <param name="caption">Title of the MsgBox to be displayed</param>
        /// <param name="buttons">Type of button to be used</param>
        /// <param name="icon">Icon to be displayed</param>
        /// <returns>MessageBoxReult Enum</returns>
        public virtual DialogResult MessageBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// Wrapper to check if file is in use or not
        /// </summary>
        /// <param name="fileName">file path</param>
        /// <param name="access">Access enum for file</param>
        /// <returns>true if file is in use, otherwize (false)</returns>
        public virtual bool IsFileInUse(string fileName, System.IO.FileAccess access)
        {
            bool blnInUse = false;
            FileStream fileStream = null;

            try
            {
                // OpenOrCreate creates an empty file when none exists, so checking a missing path
                // leaves a new file behind. FileShare.None makes the open fail while any other
                // handle is held.
                fileStream = new FileStream(fileName, FileMode.OpenOrCreate, access, FileShare.None);
            }
            catch
            {
                blnInUse = true;
            }
            finally
            {
                // The stream is closed straight away so the check itself never keeps the file
                // locked.
                if (fileStream != null) fileStream.Close();
            }

            return blnInUse;
        }

        /// <summary>
        /// Wrapper to check if file is Exists or not
        /// </summary>
        /// <param name="fileName">file path</param>
        /// <returns>true if file Exists, otherwize (false)</returns>
        public virtual bool IsFileExists(string fileName)
        {
            return System.IO.File.Exists(fileName);
        }


        public virtual string GetSaveDialogPath(string filter, bool overwritePrompt)
        {
            // With overwritePrompt false, choosing an existing file is accepted without asking.
            SaveFileDialog fileBrowser = new SaveFileDialog() { Filter = filter, OverwritePrompt = overwritePrompt };

            if (fileBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return null;

            return fileBrowser.FileName.Trim();
        }

        public virtual void FileDelete(string path)
        {
            System.IO.File.Delete(path);
        }

        public virtual void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }

        /// <summary>
        /// The owner window keeps the message box in front of that form.
        /// </summary>
        public virtual DialogResult MessageBoxShow(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
