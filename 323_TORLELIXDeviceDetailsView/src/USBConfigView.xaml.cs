/*
 * Code-behind for the USB view; the constructor only loads the XAML-defined content.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public partial class USBConfigView : UserControl
    {
        public USBConfigView()
        {
            this.InitializeComponent();
        }
    }
}
