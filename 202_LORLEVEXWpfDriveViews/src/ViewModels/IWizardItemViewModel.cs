/*
 * Describes one launchable wizard: its name, the ports it works with, whether it can start, error
 * text, and a launch command.
 */
using System.Collections.Generic;
using LORLEVEX.DrivePresentationModels;
using System.Windows.Input;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public interface IWizardItemViewModel
    {
        string WizardName { get; }

        IEnumerable<WizardPort> CompatiblePorts { get; }

        bool IsWizardEnabled { get;  }

        string ErrorText { get; }

        ICommand LaunchCommand { get; }

        /// <summary>
        /// This property has only a getter, so the contract offers no way to set the port.
        /// </summary>
        WizardPort SelectedPort { get; }
    }
}
