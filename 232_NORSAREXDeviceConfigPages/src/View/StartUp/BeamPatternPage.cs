namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for BeamPatternPage.xaml
    /// </summary>
    public partial class BeamPatternPage
    {
        /// <summary>
        /// Constructor of BeamPatternPage for initialize component.
        /// </summary>
        public BeamPatternPage()
        {
            // The beam pattern page is defined in markup; its content is built inside RootGrid.
            InitializeComponent();
        }
    }
}
