using System.Windows.Controls;

namespace TORLELIX.ExtensionModules.Modules
{
    /// <summary>
    /// Interaction logic for DigitalConfigView.xaml
    /// </summary>
    public partial class DigitalConfigView : UserControl
    {
        /// <summary>
        /// Display only; every value comes from the bound DigitalPluginViewModel.
        /// </summary>
        public DigitalConfigView()
        {
            InitializeComponent();
        }
    }
}
