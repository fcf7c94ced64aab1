/*
 * Code-behind for the USB connection page, a ConfigPageBase whose constructor only loads its XAML
 * layout.
 */
using NORSAREX.ConfigViewInterface;
using NORSAREX.WpfBase;
using System.Diagnostics.CodeAnalysis;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for UsbConnectionPage.xaml
    /// </summary>
    public partial class UsbConnectionPage : ConfigPageBase
    {
        public UsbConnectionPage()
        {
            InitializeComponent();
        }
    }
}
