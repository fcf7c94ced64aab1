using System.Windows;
using System.Windows.Input;
using NORSAREX.Device.Interfaces;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for ApplicationInfoPage.xaml
    /// </summary>
    public partial class ApplicationInfoPage
    {
        /// <summary>
        /// Only one decimal point is accepted per text box; a second "." is rejected while the box
        /// already holds one.
        /// </summary>
        private const string DecimalPoint = ".";

        /// <summary>
        /// Constructor of ApplicationInfoPage for initialize component.
        /// </summary>
        public ApplicationInfoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle OnPreviewTextInput of the time, resolution and distance text boxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender as System.Windows.Controls.TextBox != null)
            {
                if (e.Text.Equals(DecimalPoint))
                {
                    // Handled set to true swallows the typed text, so "1.5" stays as is when
                    // another "." is typed.
                    e.Handled = ((System.Windows.Controls.TextBox) sender).Text.Contains(DecimalPoint);
                    return;
                }
            }
            // Every other input must pass the numeric check, so letters and signs never reach the
            // text box.
            e.Handled = !LcUtilities.IsNumeric(e.Text);
        }
    }
}
