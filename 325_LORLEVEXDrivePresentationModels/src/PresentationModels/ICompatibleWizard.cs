using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Defines interface for a compatible wizard that will be used in the WizardBrowser.
    /// </summary>  
    public interface ICompatibleWizard
    {
        /// <summary>
        /// Gets the assembly of the wizard.
        /// </summary>
        string Assembly { get; }

        /// <summary>
        /// Gets the class of the wizard.
        /// </summary>
        string Class { get; }

        /// <summary>
        /// Gets the wizard name.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the tooltip text.
        /// </summary>
        string DescriptionTip { get; }

        /// <summary>
        /// Gets a value indicating whether the client version is supported .
        /// </summary>
        bool SupportedClientVersion { get; }

        /// <summary>
        /// Gets the wizard type
        /// </summary>
        WizardType WizardType { get; }

        /// <summary>
        /// Gets the supported ports list.
        /// </summary>
        List<byte> PortsList { get; }

        /// <summary>
        /// Gets the SupportedConnections flag for the Wizard.
        /// </summary>
        SupportedConnections SupportedConnections { get; }

        /// <summary>
        /// Gets the wizard access mode.
        /// </summary>
        AccessModes AccessMode { get; }
    }
}
