/*
 * Builds the warning window from its markup; loading, the background device connection and the
 * disconnect on close all come from AuthenticationWindowBase.
 */
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;


namespace JALROTIX.CommonLibrary.Authentication
{
    /// <summary>
    /// Interaction logic for AuthenticationWarningDialog.xaml
    /// </summary>
    public partial class AuthenticationWarningDialog : AuthenticationWindowBase
    {
        public AuthenticationWarningDialog()
        {
            InitializeComponent();
        }
    }


}
