/*
 * Represents one wizard in a wizard list, exposing its name, its compatible ports and a launch
 * command. Whether it is enabled and what error text it shows are worked out on each read from the
 * wizard's access and connection settings and the model's current read-only, online and controlled
 * states. Every ModelChanged event from the model re-raises both properties so views re-query
 * them. Launching passes the selected port's number to the model.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using LORLEVEX.DrivePresentationModels;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class WizardItemViewModel : NotifyPropertyChanged, IWizardItemViewModel
    {
        private IWizardInstance m_wizard;
        private WizardPort m_selectedPort;
        private IWizardModel m_model;

        public IEnumerable<WizardPort> CompatiblePorts
        {
            get
            {
                return m_wizard.SupportedPorts;
            }
        }

        public string WizardName
        {
            get
            {
                return m_wizard.Name;
            }
        }

        public bool IsWizardEnabled
        {
            get
            {
                return DetermineErrorText().IsNullOrEmpty();
            }
        }

        public string ErrorText
        {
            get
            {
                return DetermineErrorText();
            }
        }

        public ICommand LaunchCommand { get; private set; }

        public WizardPort SelectedPort
        {
            get
            {
                if (m_selectedPort == null)
                {
                    // Defaults to the first compatible port on first read; First throws if the
                    // wizard supports no ports.
                    m_selectedPort = CompatiblePorts.First();
                }
                return m_selectedPort;
            }

            set
            {
                m_selectedPort = value;
                RaisePropertyChanged("SelectedPort");
            }
        }

        public IWizardInstance Wizard
        {
            get
            {
                return m_wizard;
            }
        }

        public WizardItemViewModel(IWizardInstance wizard, IWizardModel model)
        {
            m_wizard = wizard;
            LaunchCommand = new RelayCommand(LaunchWiz);
            m_model = model;
            m_model.ModelChanged += ModelChangedHandler;
        }

        private void LaunchWiz(object obj)
        {
            m_model.LaunchWizard(m_wizard, SelectedPort.PortNumber);
        }

        private string DetermineErrorText()
        {
            string errorText = string.Empty;
            // In read-only mode only wizards whose access mode is ReadOnly stay usable, and this
            // message returns at once, before any other check.
            if (m_model.IsReadOnlyMode() && !IsWizardAvailableInReadOnly())
            {
                errorText = Resources.UnavailableInHardMode;
                return errorText;
            }
            // Wizards supporting both connection kinds skip the online/offline check. For example,
            // an offline-only wizard while online gets the offline message, and an online-only one
            // while offline gets the online message.
            if (m_wizard.SupportedConnections != SupportedConnections.OfflineAndOnline)
            {
                if (m_model.IsOnline())
                {
                    if (!IsWizardAvailableOnline())
                    {
                        errorText = Resources.OnlyAvailableOffline;
                    }
                }
                else
                {
                    if (IsWizardAvailableOnline())
                    {
                        errorText = Resources.OnlyAvailableOnline;
                    }
                }
            }
            // An open control bar overrides any connection message set above.
            if (m_model.IsControlled())
            {
                errorText = Resources.WizardError_UnavailableWhileControlbarOpen;
            }
            return errorText;
        }

        private bool IsWizardAvailableOnline()
        {
            // True for every connection setting other than Offline, including OfflineAndOnline.
            return m_wizard.SupportedConnections != SupportedConnections.Offline;
        }

        private bool IsWizardAvailableInReadOnly()
        {
            return m_wizard.AccessMode == AccessModes.ReadOnly;
        }

        private void RefreshProperties()
        {
            RaisePropertyChanged("IsWizardEnabled");
            RaisePropertyChanged("ErrorText");
        }

        private void ModelChangedHandler(object sender, System.EventArgs e) 
        {
            // Model state feeds DetermineErrorText, so both computed properties are re-raised on
            // each change.
            RefreshProperties();
        }
    }
}
