/*
 * Hosts the FTP settings view: after loading its XAML it binds to a VMFTPSettings built on a new
 * VisualStudioShellInstance.
 */
using System.Windows.Controls;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcSettingsPackage.VM;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Interaction logic for FTPSettingsEditorWPF.xaml
    /// </summary>
    public partial class FTPSettingsEditorWPF : UserControl
    {
        #region Constructors

        public FTPSettingsEditorWPF()
        {
            InitializeComponent();
            DataContext = new VMFTPSettings(new VisualStudioShellInstance());
        }

        #endregion
    }
}
