using System;
using System.Windows.Forms;
using JALROTIX.PVcSettingsPackage.Security.VM;

namespace JALROTIX.PVcSettingsPackage.Security
{
    /// <summary>
    /// Asks for a user's new password twice; OK only when both entries are the same.
    /// </summary>
    public class ResetPasswordDialog : Form
    {
        private readonly TextBox m_PasswordText = new TextBox { UseSystemPasswordChar = true, MaxLength = UserRightsVM.USER_PASSWORD_MAXLENGTH };
        private readonly TextBox m_ConfirmPasswordText = new TextBox { UseSystemPasswordChar = true, MaxLength = UserRightsVM.USER_PASSWORD_MAXLENGTH };
        private readonly ErrorProvider m_Error = new ErrorProvider();

        public ResetPasswordDialog(string userName)
        {
            Text = userName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            layout.Controls.Add(new Label { Text = PVcSettingsPkgStrRes.Password, AutoSize = true }, 0, 0);
            layout.Controls.Add(m_PasswordText, 1, 0);
            layout.Controls.Add(new Label { Text = "Confirm password", AutoSize = true }, 0, 1);
            layout.Controls.Add(m_ConfirmPasswordText, 1, 1);
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += OnOk;
            layout.Controls.Add(ok, 0, 2);
            layout.Controls.Add(cancel, 1, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            AutoSize = true;
        }

        public string Password
        {
            get { return m_PasswordText.Text; }
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (m_PasswordText.Text != m_ConfirmPasswordText.Text)
            {
                m_Error.SetError(m_ConfirmPasswordText, PVcSettingsPkgStrRes.NewPasswordAndConfirmNewPasswordNotMatch);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
