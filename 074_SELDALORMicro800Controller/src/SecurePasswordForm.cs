using System;
using System.Drawing;
using System.Windows.Forms;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// The controller password prompt. The operation picks the prompt type: the current password
    /// (challenge) to access or clear, the new password twice (change) to set, or both to change.
    /// A password is valid when it is not empty; the new one must match its confirmation.
    /// </summary>
    public class SecurePasswordForm : Form
    {
        public TextBox oldPwdTextBox = new TextBox { UseSystemPasswordChar = true };
        public TextBox newPwdTextBox = new TextBox { UseSystemPasswordChar = true };
        public TextBox confirmPwdTextBox = new TextBox { UseSystemPasswordChar = true };
        private readonly Label warningLabel = new Label { AutoSize = true, ForeColor = Color.Red, Visible = false };
        private readonly Label errorLabel = new Label { AutoSize = true, ForeColor = Color.Red };
        private readonly FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };

        public SecurePasswordForm(SecurePromptType promptType, string caption, string instruction, string warning)
        {
            PromptType = promptType;
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            StartPosition = FormStartPosition.CenterParent;
            layout.Controls.Add(new Label { AutoSize = true, Text = instruction });
            warningLabel.Text = warning;
            layout.Controls.Add(warningLabel);
            if (promptType == SecurePromptType.Challenge || promptType == SecurePromptType.ChallengeAndChange)
            {
                AddField(promptType == SecurePromptType.Challenge ? ControllerStatusRes.SecurePwdForm_Challenge_OldPwdLabel : ControllerStatusRes.SecurePwdForm_ChallengeAndChange_OldPwdLabel, oldPwdTextBox);
            }
            if (promptType == SecurePromptType.Change || promptType == SecurePromptType.ChallengeAndChange)
            {
                AddField(promptType == SecurePromptType.Change ? ControllerStatusRes.SecurePwdForm_Change_NewPwdLabel : ControllerStatusRes.SecurePwdForm_ChallengeAndChange_NewPwdLabel, newPwdTextBox);
                AddField(ControllerStatusRes.SecurePwdForm_Change_ConfirmLabel, confirmPwdTextBox);
            }
            CheckBox showTyping = new CheckBox { AutoSize = true, Text = ControllerStatusRes.SecurePwdForm_ShowTyping };
            showTyping.CheckedChanged += (sender, e) =>
            {
                foreach (TextBox box in new[] { oldPwdTextBox, newPwdTextBox, confirmPwdTextBox })
                {
                    box.UseSystemPasswordChar = !showTyping.Checked;
                }
            };
            layout.Controls.Add(showTyping);
            layout.Controls.Add(errorLabel);
            Button ok = new Button { Text = ControllerStatusRes.SecurePwdForm_ButtonOK_Caption, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = ControllerStatusRes.SecurePwdForm_ButtonCancel_Caption, DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) =>
            {
                // The dialog stays open until what was typed is valid.
                errorLabel.Text = ValidationError();
                if (errorLabel.Text.Length > 0)
                {
                    DialogResult = DialogResult.None;
                }
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            layout.Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(layout);
        }

        public SecurePromptType PromptType { get; private set; }

        /// <summary>The owner of the prompt: the workbench's main window, or none.</summary>
        public static IWin32Window OwnerWindow
        {
            get { return MainWindowWrapper.GetMainWindow(); }
        }

        public static SecurePasswordForm CreateSecurePasswordPromptForm(Operation operation)
        {
            switch (operation)
            {
                case Operation.SetPassword:
                    return new SecurePasswordForm(SecurePromptType.Change, ControllerStatusRes.SecurePwdForm_SetPwd_Caption,
                        ControllerStatusRes.SecurePwdForm_SetPwd_Instruction, ControllerStatusRes.SecurePwdForm_ChangePwd_Warning);
                case Operation.ChangePassword:
                    return new SecurePasswordForm(SecurePromptType.ChallengeAndChange, ControllerStatusRes.SecurePwdForm_ChangePwd_Caption,
                        ControllerStatusRes.SecurePwdForm_ChangePwd_Instruction, ControllerStatusRes.SecurePwdForm_ChangePwd_Warning);
                case Operation.ClearPassword:
                    return new SecurePasswordForm(SecurePromptType.Challenge, ControllerStatusRes.SecurePwdForm_ClearPwd_Caption,
                        ControllerStatusRes.SecurePwdForm_ClearPwd_Instruction, ControllerStatusRes.SecurePwdForm_ClearPwd_Warning);
                default:
                    return new SecurePasswordForm(SecurePromptType.Challenge, ControllerStatusRes.SecurePwdForm_AccessPwd_Caption,
                        ControllerStatusRes.SecurePwdForm_AccessPwd_Instruction, ControllerStatusRes.SecurePwdForm_AccessPwd_Warning);
            }
        }

        /// <summary>Shows that an earlier attempt failed.</summary>
        public void MakeWarningVisible()
        {
            warningLabel.Visible = true;
        }

        public bool HasValidChallengePassword
        {
            get { return oldPwdTextBox.Text.Length > 0; }
        }

        public string ValidChallengePassword
        {
            get { return HasValidChallengePassword ? oldPwdTextBox.Text : null; }
        }

        public bool HasValidChangePassword
        {
            get { return newPwdTextBox.Text.Length > 0 && newPwdTextBox.Text == confirmPwdTextBox.Text; }
        }

        public string ValidChangePassword
        {
            get { return HasValidChangePassword ? newPwdTextBox.Text : null; }
        }

        private void AddField(string label, TextBox box)
        {
            box.Width = 240;
            layout.Controls.Add(new Label { AutoSize = true, Text = label });
            layout.Controls.Add(box);
        }

        private string ValidationError()
        {
            bool challenge = PromptType == SecurePromptType.Challenge || PromptType == SecurePromptType.ChallengeAndChange;
            bool change = PromptType == SecurePromptType.Change || PromptType == SecurePromptType.ChallengeAndChange;
            if ((challenge && !HasValidChallengePassword) || (change && newPwdTextBox.Text.Length == 0))
            {
                return string.Format(ControllerStatusRes.SecurePwdForm_InvalidEntry_ErrorFormat, ControllerStatusRes.SecurePwdForm_Validation_Instruction);
            }
            if (change && !HasValidChangePassword)
            {
                return string.Format(ControllerStatusRes.SecurePwdForm_Confirmation_ErrorFormat, ControllerStatusRes.SecurePwdForm_Change_ConfirmLabel);
            }
            return string.Empty;
        }
    }
}
