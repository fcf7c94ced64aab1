/*
 * Backs a confirmation dialog that tells the user a device's address differs and lets them
 * continue or cancel. The constructor stores the device type and node info text and wires both
 * commands. Each command records its choice through the inherited ProcessUserInput, which releases
 * whoever waits on the dialog. DialogText is built from the stored strings and the operation name,
 * so OperationName should be set before the text is read.
 */
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Globalization;
using System.Windows.Input;
using static LORLEVEX.Utilities.ThreadingExtensions;

namespace LORLEVEX.OperationComponents
{
    public class AddressDifferenceViewModel : ProcessDialogUserInput, IWorkflowSpecificUserInput
    {
        private ICommand m_cancelCommand;
        private ICommand m_continueCommand;
        private string m_deviceType;
        private string m_info;
        private OperationAttributes m_operation;

        public ICommand CancelCommand { get { return m_cancelCommand; } }

        public ICommand ContinueCommand { get { return m_continueCommand; } }

        /// <summary>
        /// Rebuilt on every read from a resource format taking, in order, the device type, the node
        /// info and the localized operation name lower-cased in the current culture.
        /// </summary>
        public string DialogText { get
            {
                return String.Format(CultureInfo.CurrentCulture, Resources.AddressDifference_Dialog, m_deviceType, m_info, OperationName.ToLocalString().ToLower(CultureInfo.CurrentCulture));
            }
        }
            

        public OperationAttributes OperationName
        {
            get
            {
                return m_operation;
            }
            set
            {
                m_operation = value;
                RaisePropertyChanged("OperationName");
            }
        }

        public AddressDifferenceViewModel(string deviceType, string nodeInfoString)
        {
            m_deviceType = deviceType;
            m_info = nodeInfoString;
            m_continueCommand = new RelayCommand(Continue);
            m_cancelCommand = new RelayCommand(Cancel);
        }

        private void Cancel(object obj)
        {
            // Cancel and Finish are the two outcomes the waiting side reads back from
            // DesiredUserInput.
            ProcessUserInput(UserInput.Cancel);
        }

        private void Continue(object obj)
        {
            ProcessUserInput(UserInput.Finish);
        }
    }
}
