/*
 * Code-behind for the clear-password window: its single password box copies its SecurePassword
 * into the ClearPasswordViewModel's Password1 on every change, so the view model always holds the
 * current entry.
 */
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Diagnostics.Contracts;

namespace JALROTIX.CommonLibrary.Authentication
{
    /// <summary>
    /// Interaction logic for ClearPasswordDialog.xaml
    /// </summary>
    public partial class ClearPasswordDialog : AuthenticationWindowBase
    {
        public ClearPasswordDialog()
        {
            InitializeComponent();
        }

        private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ClearPasswordViewModel viewModel = ViewModel as ClearPasswordViewModel;
            viewModel.Password1 = passwordBox1.SecurePassword;

        }
    }
}
