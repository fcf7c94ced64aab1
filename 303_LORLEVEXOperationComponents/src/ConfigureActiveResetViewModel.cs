/*
 * Asks whether to reset an active configuration. Both answers finish the dialog, so the answer is
 * carried only by ConfigureChoice, which is set to Reset or Cancel before the signal is raised.
 */
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Windows.Input;
using static LORLEVEX.Utilities.ThreadingExtensions;

namespace LORLEVEX.OperationComponents
{
    public class ConfigureActiveResetViewModel : ProcessDialogUserInput
    {
        private ICommand m_resetNo;
        private ICommand m_resetYes;
        
        public ICommand ResetNoQuery { get { return m_resetNo; } }

        public ICommand ResetYesQuery { get { return m_resetYes; } }

        public ConfigureCheck ConfigureChoice { get; private set; }

        public ConfigureActiveResetViewModel ()
        {
            m_resetYes = new RelayCommand(Reset);
            m_resetNo = new RelayCommand(NoReset);
        }
        

        private void NoReset(object obj)
        {
            // Declining is reported as Finish with a Cancel choice, not as a cancelled dialog, so
            // callers must check ConfigureChoice.
            ConfigureChoice = ConfigureCheck.Cancel;
            ProcessUserInput(UserInput.Finish);
        }

        private void Reset(object obj)
        {
            ConfigureChoice = ConfigureCheck.Reset;
            ProcessUserInput(UserInput.Finish);
        }
    }
}
