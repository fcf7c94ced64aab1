/*
 * Imports a font file in several steps. The user picks a file, then a separate FileImport.exe from
 * the install folder is run with elevation, and the outcome is reported. TryImportFontEx drives
 * the flow: it shows the open dialog and calls ImportFont, which builds the start info and runs it
 * through a ProcessDelegate. The helper's exit code is read as an ImportResult. The method then
 * either reads the family name and raises the static NewFontImport event, or shows an error box.
 * The static entry points share one instance, and a subclass can override the virtual steps.
 */
using System;
using System.Diagnostics;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Designtime.FileImport
{
    /// <summary>
    ///     it executes subproc,include the function of font file import
    /// </summary>
    public class FileImport
    {
        /// <summary>
        /// The single shared instance behind the static entry points. Because the constructor is
        /// protected, only subclasses can create others.
        /// </summary>
        private static readonly FileImport Instance = new FileImport();

        public static event NewFontImportHandler NewFontImport;

        public static string TryImportFont()
        {
            var fileName = string.Empty;
            return Instance.TryImportFontEx(out fileName);
        }

        public static string TryImportFont(out string fileName)
        {
            return Instance.TryImportFontEx(out fileName);
        }

        protected FileImport()
        {
        }

        /// <summary>
        /// Returns the font family name, or an empty string if the dialog is cancelled or the
        /// import or name read fails. On success, or when the destination already exists, fileName
        /// receives the copied file's name.
        /// </summary>
        public string TryImportFontEx(out string fileName)
        {
            var fontName = string.Empty;
            fileName = string.Empty;

            string filename;
            var showFileDialogResult = ShowOpenFontDialog(out filename);
            if (showFileDialogResult != DialogResult.OK)
            {
                return fontName;
            }

            try
            {
                var processDeletegate = new ProcessDelegate();
                var ret = ImportFont(processDeletegate, filename, out fileName);

                switch (ret)
                {
                    case ImportResult.ImportOK:
                        // The family name is read from the picked source path, not from the copied
                        // file. The event is raised only when a name was read and there is a
                        // subscriber.
                        if (!string.IsNullOrEmpty(fileName) && ReadFontNameFromFile(filename, ref fontName) && NewFontImport != null)
                        {
                            NewFontImport(fontName);
                        }
                        break;
                    case ImportResult.DstFileExist:
                        ShowMessageBox(string.Format(PVcCommonLibraryStrRes.FontFileExists, fileName), MessageBoxIcon.Error);
                        break;
                    default:
                        ShowMessageBox(string.Format(PVcCommonLibraryStrRes.FontImportFailed, fileName), MessageBoxIcon.Error);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception from the import or the font read ends in an error box, and an
                // empty name is returned.
                ShowMessageBox(e.Message, MessageBoxIcon.Error);
            }

            return fontName;
        }

        public virtual DialogResult ShowMessageBox(string inofor, MessageBoxIcon icon, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            // Wraps the main window's handle as the owner so the box is parented to the
            // application window, with the application name as caption.
            var newWindow = new NativeWindow();
            newWindow.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
            var currentApplictionName = SystemInfo.CurrentApplicationName;
            return MessageBox.Show(newWindow, inofor, currentApplictionName, buttons, icon);
        }

        public virtual DialogResult ShowOpenFontDialog(out string fontName)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = PVcCommonLibraryStrRes.OpenFontDialog_Extension,
                Multiselect = false,
                ValidateNames = true
            };
            var result = openFileDialog.ShowDialog();
            fontName = string.Empty;
            if (result == DialogResult.OK)
            {
                fontName = openFileDialog.FileName;
            }
            return result;
        }

        public virtual bool ReadFontNameFromFile(string fontFileName, ref string fontName)
        {
            var pfCollection = new PrivateFontCollection();
            pfCollection.AddFontFile(fontFileName);
            // A file with no font families yields false and leaves fontName as it was.
            if (!pfCollection.Families.Any())
            {
                return false;
            }
            fontName = pfCollection.Families[0].Name;
            return true;
        }

        public virtual ImportResult ImportFont(ProcessDelegate process, string filepath, out string fontName, bool overWrite = false)
        {
            fontName = string.Empty;
            var fileinfo = new FileInfo(filepath);
            var installFolder = SystemInfo.GetInstallFolder();
            var appPath = installFolder + "\\FileImport.exe";

            // Runs the helper through the shell with the runas verb, which asks Windows for
            // elevation. The arguments are a leading 1, the quoted full path and the overwrite
            // flag as True or False, for example 1 "<full path>" False.
            var newProcessInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                FileName = appPath,
                Verb = "runas",
                Arguments = 1 + " \"" + fileinfo.FullName + "\" " + overWrite,
                UseShellExecute = true,
                RedirectStandardError = false,
                RedirectStandardOutput = false
            };

            ImportResult result;
            try
            {
                result = process.Run(newProcessInfo);
            }
            catch (Exception)
            {
                // A failure to start or wait on the helper, including a declined elevation prompt,
                // is reported as CopyFailed.
                result = ImportResult.CopyFailed;
            }

            // Only these two outcomes set fontName, to the file name without its folder;
            // TryImportFontEx uses it in its messages.
            if (result == ImportResult.ImportOK || result == ImportResult.DstFileExist)
            {
                fontName = fileinfo.Name;
            }

            return result;
        }
    }

    public class ProcessDelegate
    {
        private Process mUacProcess;

        /// <summary>
        /// Starts the process, blocks until it exits and casts its exit code to ImportResult.
        /// </summary>
        public virtual ImportResult Run(ProcessStartInfo newProcessInfo)
        {
            mUacProcess = new Process
            {
                StartInfo = newProcessInfo
            };
            mUacProcess.Start();
            mUacProcess.WaitForExit();
            return (ImportResult) mUacProcess.ExitCode;
        }
    }
}
