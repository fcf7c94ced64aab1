/*
 * Code-behind for the set-password window: two password boxes copy their SecurePassword into
 * Password1 and Password2 of a SetPasswordViewModel on each edit, so the view model always sees
 * the current entries. The ViewModel must be of that type.
 */
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Authentication
{
    /// <summary>
    /// Interaction logic for SetPasswordDialog.xaml
    /// </summary>
    public partial class SetPasswordDialog : AuthenticationWindowBase
    {
        public SetPasswordDialog()
        {
            InitializeComponent();
        }

        private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            SetPasswordViewModel viewModel = ViewModel as SetPasswordViewModel;
            viewModel.Password1 = passwordBox1.SecurePassword;

        }

        private void passwordBox2_PasswordChanged(object sender, RoutedEventArgs e)
        {
            SetPasswordViewModel viewModel = ViewModel as SetPasswordViewModel;
            viewModel.Password2 = passwordBox2.SecurePassword;
        }
    }
}
