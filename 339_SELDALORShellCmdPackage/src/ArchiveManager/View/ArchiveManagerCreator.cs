using System.IO;
using System.Windows.Forms;
using System.Windows.Interop;
using SELDALOR.Core.Globalization;
using SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.View
{
    /// <summary>
    /// Starts the File menu's archive commands: the revision manager window, and the export and
    /// import of a project archive through the file dialogs.
    /// </summary>
    public static class ArchiveManagerCreator
    {
        /// <summary>
        /// Shows the revision manager of the open project as a modal window.
        /// </summary>
        public static void ShowArchiveManagerWindow()
        {
            var viewModel = new ArchiveManagerViewModel();
            var window = new ArchiveManagerWindow(viewModel);
            new WindowInteropHelper(window).Owner = MainWindowWrapper.GetMainWindow().Handle;
            window.ShowModal();
        }

        /// <summary>
        /// Asks where to save the archive of the open project, and whether its revisions go with it
        /// in the developer edition, then exports it.
        /// </summary>
        public static void ExecuteExportOperation()
        {
            var dialog = new SaveFileDialog
            {
                Title = ShellRes.ExportProjectDialogTitle,
                Filter = ArchiveFilter,
                InitialDirectory = ImportExportManager.ImportExportPath,
                FileName = Path.GetFileNameWithoutExtension(SolutionItemsUtil.GetSolutionPath()),
                OverwritePrompt = false
            };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            ImportExportManager.ImportExportPath = Path.GetDirectoryName(dialog.FileName);
            bool includeRevisions = ImportExportManager.IsDeveloperEdition &&
                MessageBox.Show(ShellRes.IncludeProjectArchivesCaption, ShellRes.ExportProjectDialogTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            ImportExportManager.ExportProject(dialog.FileName, includeRevisions);
        }

        /// <summary>
        /// Asks for a project archive and imports it into the default project folder.
        /// </summary>
        public static void ExecuteImportOperation()
        {
            var dialog = new OpenFileDialog
            {
                Title = ShellRes.ImportProjectDialogTitle,
                Filter = ArchiveFilter,
                InitialDirectory = ImportExportManager.ImportExportPath
            };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            ImportExportManager.ImportExportPath = Path.GetDirectoryName(dialog.FileName);
            ImportExportManager.ImportProject(dialog.FileName);
        }

        private static string ArchiveFilter
        {
            get
            {
                return string.Format(ShellRes.CmdPackageFileOpenandSaveFilterCaption, "CCW",
                    string.Format("(*.{0})|*.{0}", ShellRes.CCWArchiveExtension));
            }
        }
    }
}
