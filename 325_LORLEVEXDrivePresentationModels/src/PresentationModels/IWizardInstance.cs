using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents an interface for an instance of a wizard as created from the wizards.xml file.
    /// </summary>
    public interface IWizardInstance
    {
        /// <summary>
        /// Gets the a string name for the wizard used in the list views.
        /// </summary>
        /// <value>The display name for the wizard.</value>
        string Name { get; }

        /// <summary>
        /// Gets the the tool tip for the wizard used in the list view.
        /// </summary>
        /// <value>The tool tip for the wizard.</value>
        string ToolTip { get; }

        /// <summary>
        /// Gets the the wizard type.
        /// </summary>
        /// <value>The type of the wizard.</value>
        string Type { get; }

        /// <summary>
        /// Gets the the AssemblyDLL for the wizard.
        /// </summary>
        /// <value>The AssemblyDLL for the wizard.</value>
        string AssemblyDll { get; }

        /// <summary>
        /// Gets the class name for the wizard.
        /// </summary>
        /// <value>The class name for the wizard.</value>
        string ClassName { get; }

        /// <summary>
        /// Gets the flag indicating which type of connections are supported for the wizard.
        /// </summary>
        /// <value>The specifier indicating the supported connection of the wizard.</value>
        SupportedConnections SupportedConnections { get; }

        /// <summary>
        /// Gets the port list for the wizard.
        /// </summary>
        /// <value>The port list for the wizard.</value>
        IEnumerable<WizardPort> SupportedPorts { get; }

        /// <summary>
        /// Gets the access mode (ReadWrite/ReadOnly) value for the wizard.
        /// </summary>
        /// <value>The identifier indicating the supported access type of the wizard.</value>
        AccessModes AccessMode { get; }

        /// <summary>
        /// Gets the wizard list group.
        /// </summary>
        /// <value>The wizard list group.</value>
        WizardType ListGroup { get; }
    }
}
