using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.DrivePresentationModels.PresentationModels;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Interaction logic for DpiWizards.xaml
    /// </summary>
    public partial class DpiWizards : UserControl
    {
        private IDpiNode m_dpiNode;

        public DpiWizards()
        {
            InitializeComponent();
        }

        public DpiWizards(IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
        }

        /// <summary>
        /// Opens the wizard browser for the node's primary module for the workbench host (CCW). The
        /// HasWizards result is not used, and a node set by the parameterless constructor is null
        /// here.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            WizardBrowseReference reference = new WizardBrowseReference();
            IWizardBrowser b = WizardBrowseReference.GetWizardBrowser();
            bool has = b.HasWizards(m_dpiNode.PrimaryModule, UdcHostAppType.CCW);
            b.LaunchWizardBrowser(null, m_dpiNode.PrimaryModule, UdcHostAppType.CCW);
        }


    }
}
