/*
 * Drives a dialog shown when an active configuration does not match; it embeds a compare view and
 * offers reset, retain or cancel. Reset and Retain store their choice in ConfigureChoice before
 * finishing, so a caller that sees Finish then reads the choice. Cancel leaves ConfigureChoice
 * untouched and signals Cancel. ResetEnabled and ResetMessage default to enabled and the standard
 * dialog text, and the caller can change them.
 */
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Windows.Input;
using static LORLEVEX.Utilities.ThreadingExtensions;

namespace LORLEVEX.OperationComponents
{
    public class ConfigureActiveMismatchViewModel : ProcessDialogUserInput
    {
        private ICommand m_cancelCommand;
        private ICommand m_resetCommand;
        private ICommand m_retainCommand;

        public ICommand CancelCommand { get { return m_cancelCommand; } }

        public bool ResetEnabled { get; set; } = true;

        public string ResetMessage { get; set; } = Resources.ConfigureActiveMismatch_Dialog;

        public ICommand ResetCommand { get { return m_resetCommand; } }

        public ICommand RetainCommand { get { return m_retainCommand; } }

        public ConfigureCheck ConfigureChoice { get; private set; }

        public CompareViewModel CompareViewModel { get; private set; }

        public ConfigureActiveMismatchViewModel(CompareViewModel compareViewModel)
        {
            CompareViewModel = compareViewModel;

            m_cancelCommand = new RelayCommand(Cancel);
            m_resetCommand = new RelayCommand(Reset);
            m_retainCommand = new RelayCommand(Retain);
        }

        private void Cancel(object obj)
        {
            ProcessUserInput(UserInput.Cancel);
        }
        
        private void Reset(object obj)
        {
            // The choice is set before the signal, so the released waiter reads the new value.
            ConfigureChoice = ConfigureCheck.Reset;
            ProcessUserInput(UserInput.Finish);
        }
        private void Retain(object obj)
        {
            ConfigureChoice = ConfigureCheck.Retain;
            ProcessUserInput(UserInput.Finish);
        }
    }
}
