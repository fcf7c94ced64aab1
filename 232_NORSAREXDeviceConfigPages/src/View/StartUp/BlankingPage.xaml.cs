using System.Windows;
using System.Windows.Controls;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for BlankingPage.xaml
    /// </summary>
    public partial class BlankingPage
    {

        /// <summary>
        /// Constructor of BlankingPage for initialize component.
        /// </summary>
        public BlankingPage()
        {
            // The teach method label and combo box come from markup; the constructor only loads
            // them.
            InitializeComponent();
        }

    
    }
}
