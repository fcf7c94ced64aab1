/*
 * Hosts a button that opens the wizard browser for the primary module of the DSI node passed to
 * the constructor.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.DSI.Node;
using System.Windows;
using System.Windows.Controls;


namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Interaction logic for DsiWizards.xaml
    /// </summary>
    public partial class DsiWizards : UserControl
    {
        IDsiNode m_dsiNode;

        public DsiWizards() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the node is
        /// stored.
        /// </summary>
        public DsiWizards(IDsiNode dsiNode): this() 
        {
            m_dsiNode = dsiNode;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        { 
            WizardBrowseReference browseReferences = new WizardBrowseReference();
            // Needs the node from the second constructor; passes null as the first argument and
            // the CCW host type.
            WizardBrowseReference.GetWizardBrowser().LaunchWizardBrowser(null, m_dsiNode.PrimaryModule,
                UdcHostAppType.CCW);
        }
    }
}
