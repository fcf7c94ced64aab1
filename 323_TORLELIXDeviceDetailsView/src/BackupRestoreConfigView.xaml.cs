/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined content, and the
 * view has no logic of its own.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for BackupRestoreConfigView.xaml
    /// </summary>
    public partial class BackupRestoreConfigView : UserControl
    {
        public BackupRestoreConfigView()
        {
            this.InitializeComponent();
        }
    }

}
