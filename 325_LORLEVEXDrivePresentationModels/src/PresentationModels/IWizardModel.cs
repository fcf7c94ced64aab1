using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// An interface defnition for a model that encapsulates the current drive wizards.xml file.
    /// </summary>
    public interface IWizardModel : IPropertyChangedModel
    {
        /// <summary>
        /// Gets the wizards list.
        /// </summary>
        List<IWizardInstance> WizardsList { get; }

        /// <summary>
        /// Launches the wizard.
        /// </summary>
        /// <param name="wiz">The wizard.</param>
        /// <param name="port">The port.</param>
        void LaunchWizard(IWizardInstance wiz, byte port);

        /// <summary>
        /// Determines whether this instance is on line.
        /// </summary>
        bool IsOnline();

        /// <summary>
        /// Determines whether this instance is controlled.
        /// </summary>
        bool IsControlled();

        /// <summary>
        /// Determines whether this instance is read only mode.
        /// </summary>
        bool IsReadOnlyMode();
    }
}
