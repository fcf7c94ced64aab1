/*
 * Code-behind for the device properties view, whose constructor only loads the XAML-defined
 * content through InitializeComponent and adds no other logic.
 */
using System.Windows.Controls;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.IoWiringTool.ViewModel;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.Workbench.IoWiringTool.View
{
    /// <summary>
    /// Interaction logic for DevicePropertiesView.xaml
    /// </summary>
    public partial class DevicePropertiesView
    {
        public DevicePropertiesView()
        {
            InitializeComponent();
        }
    }
}
