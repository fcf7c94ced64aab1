/*
 * Carries port conflict details into a dialog that shows an error message, its resolution and the
 * conflict list, and turns Continue or Cancel into Finish or Cancel user input for the surrounding
 * process.
 */
using System.Collections.Generic;
using System.Windows.Input;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Immutable record of one conflict; all values are fixed in the constructor.
    /// </summary>
    public class PortConflictInfo
    {
        /// <summary>
        /// Port number where the conflict was found
        /// </summary>
        public byte PortNumber { get; }

        /// <summary>
        /// The description of the peripheral (e.g., "22A-AIO2, 11FRS-VB-RY, 1468-PMKF, or blank)").
        /// </summary>
        public string PeripheralType { get; }

        /// <summary>
        /// Stored as passed; no formatting is applied here.
        /// </summary>
        public string ConflictDetails { get; }

        public PortConflictInfo(
          byte portNumber, 
          string peripheralType, 
          string conflictDetails)
        {
            this.PortNumber = portNumber;
            this.PeripheralType = peripheralType;
            this.ConflictDetails = conflictDetails;
        }
    }
    public class VerifyPortsViewModel : ProcessDialogUserInput
    {
        public VerifyPortsViewModel(string errorInfo, string errorResolution,
            List<PortConflictInfo> portConflictInfos)
        {
            this.ErrorInfoMessage = errorInfo;
            this.ErrorResolutionMessage = errorResolution;
            // The list is stored by reference, so later changes by the caller are seen through
            // ConflictsList.
            this.ConflictsList = portConflictInfos;
            this.ContinueCommand = new RelayCommand(this.ContinueMethod);
            this.CancelCommand = new RelayCommand(this.CancelMethod);
        }

        public string ErrorInfoMessage { get; private set; }

        public string ErrorResolutionMessage { get; private set; }

        public List<PortConflictInfo> ConflictsList { get; private set; }

        public ICommand ContinueCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        private void CancelMethod(object obj)
        {
            this.ProcessUserInput(UserInput.Cancel);
        }

        private void ContinueMethod(object obj)
        {
            // Continue reports Finish; the dialog itself makes no choice about the conflicts.
            this.ProcessUserInput(UserInput.Finish);
        }
    }
}
