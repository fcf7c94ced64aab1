using Microsoft.VisualStudio.PlatformUI;
using SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.View
{
    /// <summary>
    /// The revision manager: the project's revisions with their descriptions, and the archive,
    /// restore and delete commands of its view model.
    /// </summary>
    public partial class ArchiveManagerWindow : DialogWindow
    {
        public ArchiveManagerWindow(ArchiveManagerViewModel viewModel)
        {
            InitializeComponent();
            // The view model closes the window before a restore.
            viewModel.CloseWindow += sender => Close();
            DataContext = viewModel;
        }

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
    }
}
