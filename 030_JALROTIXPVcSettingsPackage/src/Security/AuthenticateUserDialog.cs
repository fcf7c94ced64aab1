/*
 * Prompts for a user name and password and checks them against the security manager for one
 * application id; the dialog closes with DialogResult.OK only when Authenticate returns true.
 * Enter triggers OK and Escape triggers Cancel through the form's accept and cancel buttons.
 */
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcSettingsPackage.Security.VM;
using System;
using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage.Security
{
    /// <summary>
    /// Authenticate User Dialog.
    /// </summary>
    public class AuthenticateUserDialog : Form
    {
        /// <summary>
        /// Both come from the constructor and are passed unchanged to every Authenticate call; with
        /// a null service, clicking OK does nothing.
        /// </summary>
        private readonly IPVcSecurityManager m_Svc = null;
        private readonly int m_AppId = 0;

        public AuthenticateUserDialog(IPVcSecurityManager svc, int appId)
        {
            m_Svc = svc;
            m_AppId = appId;

            this.InitializeComponent();

            m_UserNameText.MaxLength = UserRightsVM.USER_NAME_MAXLENGTH;
            m_PasswordText.MaxLength = UserRightsVM.USER_PASSWORD_MAXLENGTH;
        }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
            // The button is disabled for the duration of the Authenticate call and re-enabled at
            // the end on every path, including after a successful Close.
            m_OkButton.Enabled = false;
            if (m_Svc != null)
            {
                // Make UserName case insensitive.
                m_UserNameText.Text = m_UserNameText.Text.ToUpper().Trim();
                // The name box is rewritten with the normalized name first, so " alice " is both
                // sent and shown as "ALICE"; the password is sent as typed.
                if (m_Svc.Authenticate(m_AppId, m_UserNameText.Text, m_PasswordText.Text))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
                else
                {
                    // The error is cleared and then set again on every failed attempt, and the
                    // password box keeps its text.
                    m_LoginErrProvider.SetError(m_UserNameText, null);
                    m_LoginErrProvider.SetError(m_UserNameText, PVcSettingsPkgStrRes.InvalidUserOrPassword);
                }
            }
            m_OkButton.Enabled = true;
        }

        #region Overriden Event

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Activate brings the form to the foreground when it first loads.
            this.Activate();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_UserNameText;
        private System.Windows.Forms.TextBox m_PasswordText;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.ErrorProvider m_LoginErrProvider;
        private System.Windows.Forms.Label m_InfoLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticateUserDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_UserNameText = new System.Windows.Forms.TextBox();
            this.m_PasswordText = new System.Windows.Forms.TextBox();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_LoginErrProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_InfoLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_LoginErrProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.m_LoginErrProvider.SetError(this.label1, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.ImageKey = PVcSettingsPkgStrRes.String1;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.m_LoginErrProvider.SetError(this.label2, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.ImageKey = PVcSettingsPkgStrRes.String1;
            this.label2.Name = "label2";
            // 
            // m_UserNameText
            // 
            resources.ApplyResources(this.m_UserNameText, "m_UserNameText");
            this.m_LoginErrProvider.SetError(this.m_UserNameText, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.m_UserNameText, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_UserNameText.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.m_UserNameText, ((int)(resources.GetObject("m_UserNameText.IconPadding"))));
            this.m_UserNameText.Name = "m_UserNameText";
            // 
            // m_PasswordText
            // 
            resources.ApplyResources(this.m_PasswordText, "m_PasswordText");
            this.m_LoginErrProvider.SetError(this.m_PasswordText, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.m_PasswordText, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_PasswordText.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.m_PasswordText, ((int)(resources.GetObject("m_PasswordText.IconPadding"))));
            this.m_PasswordText.Name = "m_PasswordText";
            this.m_PasswordText.UseSystemPasswordChar = true;
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_LoginErrProvider.SetError(this.m_OkButton, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.m_OkButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_OkButton.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.m_OkButton, ((int)(resources.GetObject("m_OkButton.IconPadding"))));
            this.m_OkButton.ImageKey = PVcSettingsPkgStrRes.String1;
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_LoginErrProvider.SetError(this.m_CancelButton, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.m_CancelButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_CancelButton.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.m_CancelButton, ((int)(resources.GetObject("m_CancelButton.IconPadding"))));
            this.m_CancelButton.ImageKey = PVcSettingsPkgStrRes.String1;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_LoginErrProvider
            // 
            this.m_LoginErrProvider.ContainerControl = this;
            resources.ApplyResources(this.m_LoginErrProvider, "m_LoginErrProvider");
            // 
            // m_InfoLabel
            // 
            resources.ApplyResources(this.m_InfoLabel, "m_InfoLabel");
            this.m_LoginErrProvider.SetError(this.m_InfoLabel, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.m_InfoLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_InfoLabel.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.m_InfoLabel, ((int)(resources.GetObject("m_InfoLabel.IconPadding"))));
            this.m_InfoLabel.ImageKey = PVcSettingsPkgStrRes.String1;
            this.m_InfoLabel.Name = "m_InfoLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_UserNameText, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_PasswordText, 2, 1);
            this.m_LoginErrProvider.SetError(this.tableLayoutPanel1, PVcSettingsPkgStrRes.String1);
            this.m_LoginErrProvider.SetIconAlignment(this.tableLayoutPanel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel1.IconAlignment"))));
            this.m_LoginErrProvider.SetIconPadding(this.tableLayoutPanel1, ((int)(resources.GetObject("tableLayoutPanel1.IconPadding"))));
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // AuthenticateUserDialog
            // 
            this.AcceptButton = this.m_OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_InfoLabel);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthenticateUserDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.m_LoginErrProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
