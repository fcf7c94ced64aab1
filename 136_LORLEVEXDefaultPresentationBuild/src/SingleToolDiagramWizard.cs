using System.Windows.Forms;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.DefaultPresentationBuilders.Properties;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Class for the diagram wizard tool.
    /// </summary>
    public class SingleToolDiagramWizard : SingleToolWizardBase
    {
        private INode m_node;
        /// <summary>
        /// SingleToolDiagramWizard constructor
        /// </summary>
        /// <param name="node">node tool is based off of</param>
        public SingleToolDiagramWizard(INode node) : base(node)
        {
            m_node = node;
            Image = Resources.DiagramsIcon.GetImageSource();
            Name = Resources.Diagrams;
            CustomToolTip = Resources.DiagramsToolTip;
            // Always enabled, without checking HasDiagrams or the connection state.
            IsEnabled = true;

            // Replaces the base class command, so the wizard lookup in SingleToolWizardBase is
            // never used by this tool.
            Command = new RelayCommand(LaunchDiagramsWindow);
        }

        private void LaunchDiagramsWindow(object obj)
        {
            Form diagram;
            
            // The form comes back through an out parameter; if the browser cannot supply one,
            // diagram stays null and nothing is shown.
            var browser = WizardBrowseReference.GetWizardBrowser();
            if (browser == null)
                return;
            browser.GetDiagramsForm(m_node.PrimaryModule, DetermineHostAppType(), out diagram);

            diagram?.ShowDialog();
        }

        /// <summary>
        /// Determines if the connected drive has diagrams.
        /// </summary>
        /// <param name="node">The connected node.</param>
        /// <returns>true if device has diagrams.</returns>
        public static bool HasDiagrams(INode node)
        {
            // Returns false when no wizard browser is available instead of throwing.
            return WizardBrowseReference.GetWizardBrowser()?.HasDiagrams(node.PrimaryModule, DetermineHostAppType())??false;
        }
    }
}
