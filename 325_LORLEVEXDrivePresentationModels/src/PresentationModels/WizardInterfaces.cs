using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORLEVEX.Model.Core;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Used to used to track the different values for the SupportedConnections flag
    /// </summary>
    public enum SupportedConnections
    {
        /// <summary>
        /// Online and Offline are separate bits; OfflineAndOnline is 3, their combination, so test
        /// with a bitwise and.
        /// </summary>
        Offline = 1,
        Online = 2,
        OfflineAndOnline = 3
    }

    /// <summary>
    /// Used to identify the host application.
    /// The current supported values are found in RaProductIDDefines
    /// </summary>
    public enum UdcHostAppType
    {
        /// <summary>
        /// Default value if not set.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Drive Explorer.
        /// </summary>
        DriveExplorer = 1,

        /// <summary>
        /// Drive Tools.
        /// </summary>
        DriveTools = 2,

        /// <summary>
        /// Used to identify this instance as being called from an Add-On Profile.
        /// <para> Note: DE 8.20.01: only supported from SMC</para>
        /// </summary>
        AddOnProfile = 3,

        /// <summary>
        /// A Reserved enum - Not Used this has not been implemented and is reserved for this functionality.
        /// </summary>
        [Obsolete(@"This is a reserved item in the Wizards", true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        NewApp = 4,

        /// <summary>
        /// Control Configuration
        /// </summary>
        CCW = 5
    }

    /// <summary>
    /// The WizardBrowser interface.
    /// </summary>
    public interface IWizardBrowser
    {
        /// <summary>
        /// Creates a new instance by reinitializing the wizardBrowser object.
        /// </summary>
        IWizardBrowser CreateNewBrowser();

        /// <summary>
        /// Determines if there are wizards present that support the specified module.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="hostApp">The host application.</param>
        bool HasWizards(IModule module, UdcHostAppType hostApp);

        /// <summary>
        /// Launches wizard browser to select a wizard.
        /// </summary>
        /// <param name="ownerWindow">The owner window.</param>
        /// <param name="module">The module.</param>
        /// <param name="hostApp">The host application.</param>
        void LaunchWizardBrowser(IWin32Window ownerWindow, IModule module, UdcHostAppType hostApp);

        /// <summary>
        /// Determines if there are any diagrams that support the specified module.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="hostApp">The host application.</param>
        bool HasDiagrams(IModule module, UdcHostAppType hostApp);

        /// <summary>
        /// Gets a form containing all the diagrams that support the specified module.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="hostApp">The host application.</param>
        /// <param name="diagramForm">The diagram form.</param>
        Result GetDiagramsForm(IModule module, UdcHostAppType hostApp, out Form diagramForm);

        /// <summary>
        /// Gets a list of wizards that support the specified module.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="clientInstallLevel">The client install level.</param>
        /// <param name="hostApp">The host application.</param>
        /// <param name="allowNonReadyWizards">if set to <c>true</c> allow non-ready wizards.</param>
        /// <param name="wizards">The wizards.</param>
        Result GetListOfWizards(IModule module, int clientInstallLevel, UdcHostAppType hostApp, bool allowNonReadyWizards, out List<ICompatibleWizard> wizards);

        /// <summary>
        /// Launches a wizard.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="module">The module.</param>
        /// <param name="hostApp">The host application.</param>
        /// <param name="wizard">The wizard.</param>
        /// <param name="wizardReturn">The wizard return.</param>
        Result LaunchWizard(IWin32Window owner, IModule module, UdcHostAppType hostApp, IWizardInstance wizard, out int wizardReturn);
    }
}
