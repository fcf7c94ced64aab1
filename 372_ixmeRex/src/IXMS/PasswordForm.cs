/*
 * Asks the user for a password in a small dialog: the text box masks input, OK and Cancel set the
 * form's DialogResult, and the caller reads the typed text through GetUserResponse after the
 * dialog closes.
 */
using System;
using System.Windows.Forms;

namespace ixmeRex.IXMS
{
    public class PasswordForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox txtPassword;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button btnPWOK;

        private System.Windows.Forms.Button btnPWCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PasswordForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the text as typed, which is an empty string if nothing was entered; the form
        /// does no checking of it.
        /// </summary>
        public string GetUserResponse()
        {
            return this.txtPassword.Text;
        }

        private void btnPWOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
            // return this value.
            this.DialogResult = DialogResult.OK;
        }

        private void btnPWCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not during finalization,
            // when disposing is false.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method
        /// with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPWOK = new System.Windows.Forms.Button();
            this.btnPWCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(128, 38);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Size = new System.Drawing.Size(189, 22);
            this.txtPassword.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(47, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Password:";
            // 
            // btnPWOK
            // 
            this.btnPWOK.Location = new System.Drawing.Point(128, 79);
            this.btnPWOK.Name = "btnPWOK";
            this.btnPWOK.Size = new System.Drawing.Size(75, 23);
            this.btnPWOK.TabIndex = 2;
            this.btnPWOK.Text = "OK";
            this.btnPWOK.UseVisualStyleBackColor = true;
            this.btnPWOK.Click += new System.EventHandler(this.btnPWOK_Click);
            // 
            // btnPWCancel
            // 
            this.btnPWCancel.Location = new System.Drawing.Point(242, 79);
            this.btnPWCancel.Name = "btnPWCancel";
            this.btnPWCancel.Size = new System.Drawing.Size(75, 23);
            this.btnPWCancel.TabIndex = 3;
            this.btnPWCancel.Text = "Cancel";
            this.btnPWCancel.UseVisualStyleBackColor = true;
            this.btnPWCancel.Click += new System.EventHandler(this.btnPWCancel_Click);
            // 
            // PasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 123);
            this.Controls.Add(this.btnPWCancel);
            this.Controls.Add(this.btnPWOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPassword);
            this.Name = "PasswordForm";
            this.Text = "PasswordForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
