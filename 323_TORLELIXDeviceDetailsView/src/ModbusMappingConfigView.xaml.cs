/*
 * Code-behind for the Modbus mapping view; the constructor only loads the XAML-defined content,
 * and the view has no logic of its own.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for ModbusMappingConfigView.xaml
    /// </summary>
    public partial class ModbusMappingConfigView : UserControl
    {
        public ModbusMappingConfigView()
        {
            this.InitializeComponent();
        }
    }

}
