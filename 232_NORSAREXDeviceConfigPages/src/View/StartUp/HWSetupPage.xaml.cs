/*
 * Code-behind for the hardware setup page, whose constructor loads the XAML layout and whose combo
 * box wheel handler consumes mouse wheel events.
 */
using NORSAREX.ConfigViewInterface;
using NORSAREX.CustomControls;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Dialogs;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.ViewModelCommon;
using NORSAREX.WpfBase;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for HWSetupPage.xaml
    /// </summary>
    public partial class HWSetupPage : ConfigPageBase
    {
        public HWSetupPage()
        {
            InitializeComponent();
        }

        private void comboBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the routed event handled stops further handlers from acting on the wheel, so
            // scrolling over the combo box does nothing past this point.
            e.Handled = true;
        }
    }
}
