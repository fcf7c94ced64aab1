/*
 * Code-behind for the LED configuration view; the constructor only loads the XAML content, with no
 * other logic.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for LEDConfigView.xaml
    /// </summary>
    public partial class LEDConfigView : UserControl
    {
        public LEDConfigView()
        {
            this.InitializeComponent();
        }
    }

}
