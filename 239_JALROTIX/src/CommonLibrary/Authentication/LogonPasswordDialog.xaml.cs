/*
 * Code-behind for the logon window: each change in the password box copies its SecurePassword into
 * Password1 of the ViewModel. The ViewModel must be a ChallengePasswordViewModel, since the
 * as-cast otherwise returns null.
 */
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using System.Security;
using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.CommonLibrary.Authentication
{
    /// <summary>
    /// Interaction logic for LogonPasswordDialog.xaml
    /// </summary>
    public partial class LogonPasswordDialog : AuthenticationWindowBase
    {
        public LogonPasswordDialog()
        {
            InitializeComponent();
        }

        private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ChallengePasswordViewModel viewModel = ViewModel as ChallengePasswordViewModel;
            viewModel.Password1 = passwordBox1.SecurePassword;
        }
    }
}
