/*
 * Shows the given serial number and security code in read-only boxes and takes a vendor password
 * typed by the user. Clicking the reset button hands that password to the parent form's
 * SetVendorPassword by a late-bound call, then closes this dialog.
 */
using Microsoft.VisualBasic.CompilerServices;
using global::System;
using global::System.Drawing;
using global::System.Runtime.CompilerServices;
using global::System.Windows.Forms;

namespace SafeSpeedMonitorStartupWizard
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class SafeSpeedMonitor_Forgot_Password : global::System.Windows.Forms.Form
    {

        /// <summary>
        /// Typed as object so SetVendorPassword is looked up by name at run time.
        /// </summary>
        private object m_pParentForm;
        public SafeSpeedMonitor_Forgot_Password(string sSerialNumber, string sSecurityCode, ref SafeSpeedMonitor_Pending_Changes_Page pParentForm)
        {
            InitializeComponent();
            {
                serialNumberTextBox.Text = sSerialNumber;
                securityCodeTextBox.Text = sSecurityCode;
                m_pParentForm = pParentForm;
            }
        }

        private void resetPasswordButton_Click(object sender, EventArgs e)
        {
            object parentForm = m_pParentForm;
            var parameters = new object[] { vendorPasswordTextBox.Text };
            // A true flag asks LateCall to copy a by-reference argument back, so any change the
            // parent makes to the password reaches the text box.
            bool[] copyBack = new[] { true };
            NewLateBinding.LateCall(parentForm, null, "SetVendorPassword", parameters, null, null, copyBack, true);
            if (copyBack[0])
                vendorPasswordTextBox.Text = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(parameters[0]), typeof(string));
            // Reached only if the late-bound call returns without throwing.
            Close();
        }

        private void serialNumberLabel_Click(object sender, EventArgs e)
        {
        }
    }
}
