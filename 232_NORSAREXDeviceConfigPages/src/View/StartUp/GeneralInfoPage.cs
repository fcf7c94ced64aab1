using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using NORSAREX.DeviceConfigPages.ViewModel.StartUp;
using NORSAREX.Dialogs;
using NORSAREX.Globalization;
using NORSAREX.WpfBase;
using NORSAREX.Base;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for GeneralInfoPage.xaml
    /// </summary>
    public partial class GeneralInfoPage
    {
        /// <summary>
        /// Constructor of GeneralInfoPage for initialize component.
        /// </summary>
        public GeneralInfoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle NameTextBox LostFocus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameTextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var text = sender as AdvancedTextBox;
            if (text == null) return;

            // The name binding uses an explicit update trigger, so the view model changes only
            // when this handler pushes it.
            BindingExpression bindingExpression = text.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null) return;

            GeneralInfoVM viewModel = DataContext as GeneralInfoVM;
            // The name is validated only when it differs from the current name, compared ordinally
            // with case ignored; this keeps the current name from being reported as taken.
            if(viewModel != null && !text.Text.EqualsOrdinal(viewModel.DeviceName, true))
            {
                string msg;
                if (!ValidateName(text.Text, out msg))
                {
                    // Restores the box from the view model so a rejected name is never written
                    // back.
                    bindingExpression.UpdateTarget();
                    // Show error message.
                    LcMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            // Reached when the name is unchanged or valid; only then is the view model updated.
            bindingExpression.UpdateSource();
        }

        /// <summary>
        /// Validates the name.
        /// </summary>
        /// <param name="name">The device name.</param>
        /// <param name="msg"></param>
        /// <returns>bool</returns>
        private static bool ValidateName(string name, out string msg)
        {
            // On success msg stays null; callers read it only when the result is false.
            msg = null;
            //Empty check
            if (string.IsNullOrWhiteSpace(name))
            {
                // Null, empty and whitespace-only names are rejected before any lookup.
                msg = GeneralPageRes.EmptyDeviceNameMessage;
                return false;
            }

            //Check whether name already exixsts
            if (ZalveLiaUtil.IsDeviceNameExist(name))
            {
                // The conflicting name is inserted into the localized message.
                msg = string.Format(GeneralRes.ConflictDeviceNameMessage, name);
                return false;
            }
            return true;
        }
    }
}
