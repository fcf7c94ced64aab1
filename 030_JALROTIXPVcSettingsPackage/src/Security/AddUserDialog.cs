/*
 * Shows a modal form that collects a new user's name, a password typed twice, and a yes/no choice
 * on whether the password may be modified, and checks them before accepting. The caller passes the
 * list of existing users, shows the dialog, and on DialogResult.OK reads UserName, Password and
 * IsPasswordModifiable, which read straight from the controls. Clicking Add, or pressing Enter
 * since it is the accept button, runs ValidateData. ValidateData normalizes the name in place and
 * consults IsUserNameExist against that list, and only a fully valid form closes with OK. Cancel
 * and Escape close with DialogResult.Cancel through the designer-set cancel button.
 */
using JALROTIX.PVcSettingsPackage.Security.VM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage.Security
{
    /// <summary>
    /// Add User Dialog.
    /// </summary>
    public class AddUserDialog : Form
    {
        #region Private Member
        /// <summary>
        /// User collection.
        /// </summary>
        private readonly IList<VMUser> m_User = null;

        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="AddUserDialog"/> class.
        /// </summary>
        /// <param name="user">Users.</param>
        public AddUserDialog(IList<VMUser> user)
        {
            // Only the reference is kept, and IsUserNameExist reads it on each Add click, so
            // changes the caller makes to the list before then are seen. A null list throws on the
            // Count read once a non-empty name is validated.
            m_User = user;

            this.InitializeComponent();

            // Set after InitializeComponent because the text boxes exist only once it has run. The
            // limits come from UserRightsVM, which the authentication dialog also uses for its
            // boxes.
            m_UserNameText.MaxLength = UserRightsVM.USER_NAME_MAXLENGTH;
            m_PasswordText.MaxLength = UserRightsVM.USER_PASSWORD_MAXLENGTH;
            m_ConfirmPasswordText.MaxLength = UserRightsVM.USER_PASSWORD_MAXLENGTH;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Gets the user name.
        /// </summary>
        public string UserName
        {
            get
            {
                // After a successful Add this returns the trimmed, upper-cased name, since
                // ValidateData rewrote the box.
                return m_UserNameText.Text;
            }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public string Password
        {
            get
            {
                return m_PasswordText.Text;
            }
        }

        /// <summary>
        /// Gets value indicate that can changed password.
        /// </summary>
        public bool IsPasswordModifiable
        {
            get
            {
                // The designer checks the Yes button at start, so this is true unless the user
                // picks No.
                return m_PwdModYesRdo.Checked;
            }
        }
        #endregion

        #region Private Method


        /// <summary>
        /// "Add" Button click event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">EventArgs.</param>
        private void m_AddButton_Click(object sender, EventArgs e)
        {
            if (this.ValidateData())
            {
               // On a failed check the dialog stays open with its error icons showing; on success
               // the OK result is what the caller tests.
               this.DialogResult = System.Windows.Forms.DialogResult.OK ;
               
               Close();
            }
        }
        /// <summary>
        /// Linear scan with an ordinal, case-insensitive compare that stops at the first match; an
        /// empty list returns false. For example, an existing name "Admin" matches the typed
        /// "ADMIN".
        /// </summary>
        private bool IsUserNameExist(string userName)
        {
            bool isExist = false;
            for (int index = 0; index < m_User.Count; index++)
            {
                if (string.Compare(m_User[index].Name, userName, StringComparison.OrdinalIgnoreCase ) == 0)
                {
                    isExist = true;
                    break;
                    
                }
            }

            return isExist;
        }

        /// <summary>
        /// Check data validity.
        /// </summary>
        /// <returns>return true if all data are right.</returns>
        private bool ValidateData()
        {
            bool valid = true;
            // The name is trimmed and upper-cased in the text box itself, so the user sees the
            // form that is returned: "  bob " becomes "BOB".
            m_UserNameText.Text = m_UserNameText.Text.Trim();

            // Make UserName case insensitive when adding new user.
            m_UserNameText.Text = m_UserNameText.Text.ToUpper();

            // The name checks are exclusive: an empty name is never looked up, and a valid name
            // clears any earlier icon by passing null.
            if(string.IsNullOrEmpty(m_UserNameText.Text))
            {
                valid = false;
                m_NameErrProvider.SetError(m_UserNameText, PVcSettingsPkgStrRes.UsernameCanNotBeBlank);
            }
            else if( IsUserNameExist(m_UserNameText.Text))
            {
                valid = false;
                m_NameErrProvider.SetError(m_UserNameText, PVcSettingsPkgStrRes.UsernameAlreadyExist);
            }
            else
            {
                m_NameErrProvider.SetError(m_UserNameText, null);
            }

            // Runs whatever the name result was, so both errors can show at once. The compare is
            // ordinal and case-sensitive, and two empty boxes match and pass because no length or
            // blank check is made here.
            if (String.CompareOrdinal(m_PasswordText.Text, m_ConfirmPasswordText.Text) != 0)
            {
                valid = false;
                m_PasswordErrProvider.SetError(m_ConfirmPasswordText, PVcSettingsPkgStrRes.PasswordAndConfirmPasswordNotMatch);
            }
            else
            {
                m_PasswordErrProvider.SetError(m_ConfirmPasswordText, null);
            }

            return valid;

        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_UserNameText;
        private System.Windows.Forms.TextBox m_PasswordText;
        private System.Windows.Forms.TextBox m_ConfirmPasswordText;
        private System.Windows.Forms.RadioButton m_PwdModNoRdo;
        private System.Windows.Forms.Button m_AddButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.ErrorProvider m_NameErrProvider;
        private System.Windows.Forms.ErrorProvider m_PasswordErrProvider;
        private System.Windows.Forms.RadioButton m_PwdModYesRdo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the two error providers created in InitializeComponent, so
            // disposing it releases them with the form.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUserDialog));
            this.m_PwdModYesRdo = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_UserNameText = new System.Windows.Forms.TextBox();
            this.m_PasswordText = new System.Windows.Forms.TextBox();
            this.m_ConfirmPasswordText = new System.Windows.Forms.TextBox();
            this.m_PwdModNoRdo = new System.Windows.Forms.RadioButton();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_NameErrProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_PasswordErrProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_NameErrProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PasswordErrProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_PwdModYesRdo
            // 
            resources.ApplyResources(this.m_PwdModYesRdo, "m_PwdModYesRdo");
            this.m_PwdModYesRdo.Checked = true;
            this.m_PwdModYesRdo.Name = "m_PwdModYesRdo";
            this.m_PwdModYesRdo.TabStop = true;
            this.m_PwdModYesRdo.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_UserNameText
            // 
            resources.ApplyResources(this.m_UserNameText, "m_UserNameText");
            this.tableLayoutPanel1.SetColumnSpan(this.m_UserNameText, 2);
            this.m_UserNameText.Name = "m_UserNameText";
            // 
            // m_PasswordText
            // 
            resources.ApplyResources(this.m_PasswordText, "m_PasswordText");
            this.tableLayoutPanel1.SetColumnSpan(this.m_PasswordText, 2);
            this.m_PasswordText.Name = "m_PasswordText";
            this.m_PasswordText.UseSystemPasswordChar = true;
            // 
            // m_ConfirmPasswordText
            // 
            resources.ApplyResources(this.m_ConfirmPasswordText, "m_ConfirmPasswordText");
            this.tableLayoutPanel1.SetColumnSpan(this.m_ConfirmPasswordText, 2);
            this.m_ConfirmPasswordText.Name = "m_ConfirmPasswordText";
            this.m_ConfirmPasswordText.UseSystemPasswordChar = true;
            // 
            // m_PwdModNoRdo
            // 
            resources.ApplyResources(this.m_PwdModNoRdo, "m_PwdModNoRdo");
            this.m_PwdModNoRdo.Name = "m_PwdModNoRdo";
            this.m_PwdModNoRdo.TabStop = true;
            this.m_PwdModNoRdo.UseVisualStyleBackColor = true;
            // 
            // m_AddButton
            // 
            resources.ApplyResources(this.m_AddButton, "m_AddButton");
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.m_AddButton_Click);
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_NameErrProvider
            // 
            this.m_NameErrProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_PwdModNoRdo, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_UserNameText, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_PasswordText, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_ConfirmPasswordText, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_PwdModYesRdo, 2, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.TabStop = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_PasswordErrProvider
            // 
            this.m_PasswordErrProvider.ContainerControl = this;
            // 
            // AddUserDialog
            // 
            this.AcceptButton = this.m_AddButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_AddButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddUserDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.m_NameErrProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PasswordErrProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
