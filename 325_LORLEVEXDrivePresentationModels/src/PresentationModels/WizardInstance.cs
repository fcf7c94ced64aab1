using LORLEVEX.Utilities;
using System.Collections.Generic;
using LORLEVEX.DrivePresentationModels.Properties;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents an instance of a wizard as created from the wizards.xml file.
    /// </summary>
    public class WizardInstance : IWizardInstance
    {
        /// <summary>
        /// Gets a string name for the wizard used in the list views.
        /// </summary>
        /// <value>The display name for the wizard.</value>
        public string Name { get; }

        /// <summary>
        /// Gets the the tool tip for the wizard used in the list view.
        /// </summary>
        /// <value>The tool tip for the wizard.</value>
        public string ToolTip { get; }

        /// <summary>
        /// Gets the the wizard type.
        /// </summary>
        /// <value>The type of the wizard.</value>
        public string Type { get; }

        /// <summary>
        /// Gets the the AssemblyDLL for the wizard.
        /// </summary>
        /// <value>The AssemblyDLL for the wizard.</value>
        public string AssemblyDll { get; }

        /// <summary>
        /// Gets the class name for the wizard.
        /// </summary>
        /// <value>The class name for the wizard.</value>
        public string ClassName { get; }

        /// <summary>
        /// Gets the SupportedConnections flag for the Wizard. 
        /// </summary>
        /// <value>The SupportedConnections for the wizard.</value>
        public SupportedConnections SupportedConnections { get; }

        /// <summary>
        /// Gets a list of ports supported by the wizard.
        /// </summary>
        /// <value>The list of ports supported by the wizard.</value>
        public IEnumerable<WizardPort> SupportedPorts { get; }
        
        /// <summary>
        /// Gets the Wizard Access Mode 
        /// </summary>
        public AccessModes AccessMode { get; }

        /// <summary>
        /// Gets the wizard list group.
        /// </summary>
        /// <value>The wizard list group.</value>
        public WizardType ListGroup { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardInstance"/> class.
        /// </summary>
        /// <param name="name">The name property of the wizard.</param>
        /// <param name="toolTip">The tool tip property of the wizard.</param>
        /// <param name="type">The type property of the wizard.</param>
        /// <param name="assemblyDll">The AssemblyDLL property of the wizard.</param>
        /// <param name="className">The assembly class property of the wizard.</param>
        /// <param name="supportedConnections">the SupportedConnections flag property of the Wizard.</param>
        /// <param name="supportedPorts">the supported ports list property of the wizard.</param>
        /// <param name="accessMode">Wizard Access Mode.</param>
        public WizardInstance(string name, string toolTip, WizardType type, string assemblyDll, string className, SupportedConnections supportedConnections, IEnumerable<WizardPort> supportedPorts, AccessModes accessMode)
        {
            // Type holds the name of the type argument, which also feeds ListGroup.
            this.Name = name;
            this.Type = type.ToString();
            this.ToolTip = toolTip;
            this.AssemblyDll = assemblyDll;
            this.ClassName = className;
            this.SupportedConnections = supportedConnections;
            this.SupportedPorts = supportedPorts;
            this.AccessMode = accessMode;
            // The type is mapped into ListGroup for grouping the wizard list.
            this.ListGroup = this.DetermineListOrder(type);
        }

        /// <summary>
        /// Determines the display order for the wizard in the tree view.
        /// </summary>
        /// <param name="type">The type of the wizard.</param>
        private WizardType DetermineListOrder(WizardType type)
        {
            if (type == WizardType.Startup)
            {
                return WizardType.Startup;
            }

            if (type == WizardType.Application)
            {
                return WizardType.Application;
            }

            if (type == WizardType.Diagnostic)
            {
                return WizardType.Diagnostic;
            }

            return WizardType.Other;
        }
    }
}
