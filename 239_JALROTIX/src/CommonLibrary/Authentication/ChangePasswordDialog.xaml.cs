/*
 * Code-behind for the change-password window. Each of the three password boxes copies its
 * SecurePassword into the matching Password1, Password2 or Password3 property on every edit,
 * because a PasswordBox's password cannot be data-bound. The dialog expects its ViewModel to be a
 * ChangePasswordViewModel; with any other type the as-cast yields null and the handlers fail.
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
    /// Interaction logic for ChangePasswordDialog.xaml
    /// </summary>
    public partial class ChangePasswordDialog : AuthenticationWindowBase
    {
        public ChangePasswordDialog()
        {
            InitializeComponent();        
        }

        private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ChangePasswordViewModel viewModel = ViewModel as ChangePasswordViewModel;
            viewModel.Password1 = passwordBox1.SecurePassword;

        }

        private void passwordBox2_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ChangePasswordViewModel viewModel = ViewModel as ChangePasswordViewModel;
            viewModel.Password2 = passwordBox2.SecurePassword;
        }

        private void passwordBox3_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ChangePasswordViewModel viewModel = ViewModel as ChangePasswordViewModel;
            viewModel.Password3 = passwordBox3.SecurePassword;
        }
    }
}
