/*
 * Shows a list of download differences with a fixed footer and lets the user continue or cancel.
 * Each command only sets the inherited user input to Finish or Cancel and releases the waiting
 * side. The list is stored as passed in, not copied, so later changes by the caller show through.
 */
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.Windows.Input;
using static LORLEVEX.Utilities.ThreadingExtensions;

namespace LORLEVEX.OperationComponents
{
    public class DownloadDifferenceViewModel : ProcessDialogUserInput
    {
        public ICommand CancelCommand { get; private set; }

        public ICommand ContinueCommand { get; private set; }

        public List<IDownloadDifference> DownloadDifferences { get; private set; }

        public string DownloadFooter { get; private set; }

        public DownloadDifferenceViewModel(List<IDownloadDifference> downloadDifferences)
        {
            DownloadDifferences = downloadDifferences;
            DownloadFooter = Resources.DownloadDifferences_Footer;

            ContinueCommand = new RelayCommand(Continue);
            CancelCommand = new RelayCommand(Cancel);
        }

        private void Cancel(object obj)
        {
            ProcessUserInput(UserInput.Cancel);
        }

        private void Continue(object obj)
        {
            ProcessUserInput(UserInput.Finish);
        }
    }
}
