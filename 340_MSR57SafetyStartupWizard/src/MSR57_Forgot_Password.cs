using System.Drawing;
using System.Windows.Forms;

namespace MSR57SafetyStartupWizard
{
    /// <summary>
    /// Shown when the user has forgotten the relay's password: it shows the relay's serial number
    /// and challenge, which the user gives to the vendor, and takes the vendor password (hex) that
    /// comes back; OK hands it to the pending changes page, which writes it and resets the relay.
    /// </summary>
    public class MSR57_Forgot_Password : Form
    {
        private readonly TextBox vendorPasswordTextBox = new TextBox { Name = "vendorPasswordTextBox", Location = new Point(170, 72), Width = 160 };

        public MSR57_Forgot_Password(string serialNumber, string challenge, ref MSR57_Pending_Changes_Page page)
        {
            MSR57_Pending_Changes_Page target = page;
            Text = "Forgot Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(350, 150);
            Controls.Add(new Label { Text = "Serial number:", Location = new Point(10, 12), AutoSize = true });
            Controls.Add(new TextBox { Name = "serialNumberTextBox", Text = serialNumber, ReadOnly = true, Location = new Point(170, 10), Width = 160 });
            Controls.Add(new Label { Text = "Challenge:", Location = new Point(10, 42), AutoSize = true });
            Controls.Add(new TextBox { Name = "challengeTextBox", Text = challenge, ReadOnly = true, Location = new Point(170, 40), Width = 160 });
            Controls.Add(new Label { Text = "Vendor password (hex):", Location = new Point(10, 75), AutoSize = true });
            Controls.Add(vendorPasswordTextBox);
            Button ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(170, 112) };
            Button cancel = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(255, 112) };
            ok.Click += (s, e) => target.SetVendorPassword(vendorPasswordTextBox.Text);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
