/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
namespace ZalveLia.ObviFen.Workbench.DeviceView.Themes {
    public partial class ConfigInfoUC : UserControl {
        public ConfigInfoUC() {
            this.InitializeComponent();
        }
    }
}
