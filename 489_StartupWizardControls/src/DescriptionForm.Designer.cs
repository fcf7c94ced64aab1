using System;
using System.Windows.Forms;

namespace StartupWizardControls
{
    public class DescriptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Register the DescriptionForm
        /// </summary>
        public DescriptionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write text to the box.
        /// </summary>
        public String Text
        {
            set
            {
                HomingInfoTextBox.Text = value;
                DeselectText();
            }
        }

        /// <summary>
        /// Windows stuff.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            BeginInvoke(new DeselectText_del(DeselectText));
        }
        private delegate void DeselectText_del();
        // Do not select any of the text in the description box
        private void DeselectText()
        {
                HomingInfoTextBox.SelectionStart = 0;
                HomingInfoTextBox.SelectionLength = 0;
        }

        /// <summary>
        /// Hide the textbox if it's clicked on
        /// </summary>
        /// <param name="sender">button that was clicked</param>
        /// <param name="e">not used</param>
        private void HomingInfoTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            Hide();
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.HomingInfoTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // HomingInfoTextBox
            // 
            this.HomingInfoTextBox.BackColor = System.Drawing.SystemColors.Info;
            this.HomingInfoTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.HomingInfoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HomingInfoTextBox.Location = new System.Drawing.Point(0, 0);
            this.HomingInfoTextBox.Multiline = true;
            this.HomingInfoTextBox.Name = "HomingInfoTextBox";
            this.HomingInfoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.HomingInfoTextBox.Size = new System.Drawing.Size(292, 270);
            this.HomingInfoTextBox.TabIndex = 0;
            // 
            // DescriptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.ControlBox = false;
            this.Controls.Add(this.HomingInfoTextBox);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DescriptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HomingDescriptionForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox HomingInfoTextBox;
    }
}
